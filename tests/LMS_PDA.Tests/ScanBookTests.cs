/*
 * Covers the scan-booking screens for inspection, returns, LT shipping orders and at-once receipt.
 * Each fact scans serials and checks the strings each action returns. It then reads SERIAL_MST,
 * SERIAL_HIST, SHIP_INSP or DN tables to confirm what was written. Steps depend on the earlier
 * ones in the same fact.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CALLAVIO.UserControls;
using Xunit;

namespace LMS_PDA.Tests
{
    public class ScanBookTests
    {
        [Fact]
        public void A008_ChecksEachSerialAndRecordsTheInspection()
        {
            App.Screen("PDA_A008", f =>
            {
                // button1 acts as save here, and pressing it with an empty list gives
                // SYS_PDA_0001.
                Assert.Contains("[SYS_PDA_0001]", App.Click(f, "button1").Single());
                Assert.Empty(App.Scan("SN7001"));
                Assert.Empty(App.Scan("SN7002"));
                Assert.StartsWith("S/N : SN7002", Ui.Get<Label>(f, "lblInfo").Text);
                Assert.Contains("[SYS_COMM_0025]", App.Scan("SN7001").Single());
                Assert.Contains("[SYS_INV_0002]", App.Scan("SN3001").Single());
                Assert.Equal(2, App.List(f).Rows.Count);

                // The confirmed save writes one SHIP_INSP row per listed serial, under admin, the
                // user the screen runs as.
                Assert.Contains("[SYS_COMM_0001]", App.Click(f, "button1", "Yes").Single());
                Assert.Equal("2", App.Value("SELECT COUNT(*) FROM LMS.SHIP_INSP WHERE SERIAL IN ('SN7001', 'SN7002') AND INSP_USER = 'admin'"));
                // Once inspected, SN7001 is refused with SYS_SHIP_0052 rather than the
                // SYS_COMM_0025 seen before saving.
                Assert.Contains("[SYS_SHIP_0052]", App.Scan("SN7001").Single());
            });
        }

        [Fact]
        public void A009_BooksEachScannedShippedSerialAsReturned()
        {
            App.Screen("PDA_A009", f =>
            {
                Assert.Empty(App.Scan("SN7101"));
                Assert.Equal("SN7101", App.List(f).Rows[0]["SERIAL"]);
                // Each scan books the return at once: status S, warehouse RTN and history code
                // OEM_RTN.
                Assert.Equal("S RTN", App.Serial("SN7101", "CONCAT(STATUS, ' ', WHS_CD)"));
                Assert.Equal("OEM_RTN", App.Value("SELECT TXN_CD FROM LMS.SERIAL_HIST WHERE SERIAL = 'SN7101'"));
                Assert.Empty(App.Enter(Ui.Get<ucBcdList>(f, "ucBcdList"), "txtBcd", "SN7102"));
                Assert.Equal("S RTN", App.Serial("SN7102", "CONCAT(STATUS, ' ', WHS_CD)"));
                Assert.Contains("[SYS_SHIP_0053]", App.Scan("SN7002").Single());
                Assert.Contains("[SYS_COMM_0007]", App.Scan("SN0000").Single());
                Assert.Equal(2, App.List(f).Rows.Count);
                // Booked returns cannot be taken off the list here, since its delete button is
                // disabled.
                Assert.False(Ui.Get<ucBcdList>(f, "ucBcdList").btnDelete.Enabled);
            });
        }

        [Fact]
        public void A010_BooksSerialsToLtShippingOrder_RemovesOne_ThenLoadsAndStarts()
        {
            App.Screen("PDA_A010", f =>
            {
                ComboBox cboLT = Ui.Get<ComboBox>(f, "cboLT");
                // The LT combo offers exactly LT01 and LT02, in that order.
                Assert.Equal(new[] { "LT01", "LT02" }, ((DataTable)cboLT.DataSource).Rows.Cast<DataRow>().Select(r => (string)r["VAL"]));
                cboLT.SelectedValue = "LT01";
                Assert.Empty(App.Scan("SN7201"));
                Assert.Empty(App.Scan("SN7202"));
                // The LT combo is disabled once serials are scanned, which keeps the list on LT01.
                Assert.False(cboLT.Enabled);
                Assert.Contains("[SYS_INV_0002]", App.Scan("SN3001").Single());
                string dn = App.Value("SELECT DN_NO FROM LMS.DN_SERIAL WHERE SERIAL = 'SN7201'");
                // Scanned serials go onto a DN whose SHIP_ORD_NO is LT01, found through DN_SERIAL.
                Assert.Equal("LT01", App.Value("SELECT SHIP_ORD_NO FROM LMS.DN WHERE DN_NO = '" + dn + "'"));
                Assert.Contains("[SYS_SHIP_0051]", App.Click(f, "btnSearch", "No").Single());

                App.Select(Ui.Get<ucBcdList>(f, "ucBcdList").dataGrid, "SERIAL", "SN7202");
                // The form's own btnDelete, not the list control's, removes the selected serial's
                // DN_SERIAL row after Yes.
                Assert.Contains("[SYS_COMM_0006]", App.Click(f, "btnDelete", "Yes").Single());
                Assert.Null(App.Value("SELECT DN_NO FROM LMS.DN_SERIAL WHERE SERIAL = 'SN7202'"));
                Assert.Single(App.List(f).Rows);

                Assert.Contains("[SYS_SHIP_0009]", App.Click(f, "btnSave", "Yes").Single());
                // Save moves the DN to S and the remaining serial to O, while the removed SN7202
                // stays at S.
                Assert.Equal("S", App.Value("SELECT STATUS FROM LMS.DN WHERE DN_NO = '" + dn + "'"));
                Assert.Equal("O", App.Serial("SN7201", "STATUS"));
                Assert.Equal("S", App.Serial("SN7202", "STATUS"));
            });
        }

        [Fact]
        public void A011_ReceivesEachScannedSerialAtOnce()
        {
            App.Screen("PDA_A011", f =>
            {
                Assert.Empty(App.Scan("SN7301"));
                Assert.StartsWith("S/N : SN7301", Ui.Get<Label>(f, "lblInfo").Text);
                Assert.Equal("S W01", App.Serial("SN7301", "CONCAT(STATUS, ' ', WHS_CD)"));
                // Receipt writes an OSIN history row carrying PC_NO PC01.
                Assert.Equal("PC01", App.Value("SELECT PC_NO FROM LMS.SERIAL_HIST WHERE SERIAL = 'SN7301' AND TXN_CD = 'OSIN'"));
                Assert.Contains("[SYS_PRC_0010]", App.Scan("SN7001").Single());
                Assert.Contains("[SYS_COMM_0025]", App.Scan("SN7301").Single());
                // Neither refused scan adds a row, so the list holds only SN7301.
                Assert.Single(App.List(f).Rows);
            });
        }
    }
}
