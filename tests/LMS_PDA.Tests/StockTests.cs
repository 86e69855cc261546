/*
 * xUnit tests that drive the PDA stock screens through App and check the results. Each test opens
 * a screen by its code and acts on the form inside the lambda: it clicks, types, ticks and scans.
 * It then checks three things: the message texts these calls return, the labels and grid on the
 * form, and rows read back from the LMS tables with SQL.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CALLAVIO.UserControls;
using Xunit;

namespace LMS_PDA.Tests
{
    public class StockTests
    {
        [Fact]
        public void D004_AdjustsTheQuantityOfAScannedSerial()
        {
            App.Screen("PDA_D004", f =>
            {
                // Single fails the test unless exactly one text comes back, so each step here must
                // raise one message carrying the expected code.
                Assert.Contains("[SYS_INV_0002]", App.Click(f, "btnSave").Single());
                Assert.Contains("[SYS_COMM_0007]", App.Enter(f, "txtPlt", "SN0000").Single());
                Assert.Empty(App.Enter(f, "txtPlt", "SN9001"));
                Assert.Contains("QTY : 5EA", Ui.Get<Label>(f, "lblInfo").Text);
                // Setting numQty to 20 and answering "Yes" saves the new quantity, which is then
                // read back from the serial master and from an ADJ history row.
                Ui.Get<NumericUpDown>(f, "numQty").Value = 20;
                Assert.Contains("[SYS_COMM_0023]", App.Click(f, "btnSave", "Yes").Single());
                Assert.Equal("20", App.Serial("SN9001", "QTY"));
                Assert.Equal("PDA 재고 조정", App.Value("SELECT REMARKS FROM LMS.SERIAL_HIST WHERE SERIAL = 'SN9001' AND TXN_CD = 'ADJ'"));
                // An empty lblInfo after the save shows the screen has reset for the next scan.
                Assert.Equal("", Ui.Get<Label>(f, "lblInfo").Text);
            });
        }

        [Fact]
        public void D007_ScrapsTheScannedSerial_AndRefusesAnEmptyOne()
        {
            App.Screen("PDA_D007", f =>
            {
                // Last rather than Single lets more than one text come back before the
                // SYS_INV_0002 message for an empty serial.
                Assert.Contains("[SYS_INV_0002]", App.Click(f, "btnSave", "Yes").Last());
                Assert.Empty(App.Scan("SN9101"));
                Assert.StartsWith("S/N : SN9101", Ui.Get<Label>(f, "lblInfo").Text);
                Assert.Contains("[SYS_PRC_0018]", App.Click(f, "btnSave", "Yes").Single());
                // Once STATUS reads X, scanning the same serial again is rejected with
                // SYS_INV_0002.
                Assert.Equal("X", App.Serial("SN9101", "STATUS"));
                Assert.Contains("[SYS_INV_0002]", App.Enter(f, "txtPlt", "SN9101").Single());
            });
        }

        [Fact]
        public void D008_IssuesSerialsToDepartment_AtOnceAndInBatch()
        {
            App.Screen("PDA_D008", f =>
            {
                ComboBox cboOutDept = Ui.Get<ComboBox>(f, "cboOutDept");
                // The screen opens with department D10 already selected, so a scan issues at once
                // and records D10 in REMARKS.
                Assert.Equal("D10", cboOutDept.SelectedValue);
                Assert.Empty(App.Scan("SN9201"));
                Assert.Equal("O", App.Serial("SN9201", "STATUS"));
                Assert.Equal("D10", App.Value("SELECT REMARKS FROM LMS.SERIAL_HIST WHERE SERIAL = 'SN9201' AND TXN_CD = 'OTHER_OUT'"));
                Assert.Empty(App.Enter(Ui.Get<ucBcdList>(f, "ucBcdList"), "txtBcd", "SN9204"));
                Assert.Equal("O", App.Serial("SN9204", "STATUS"));
                // With no department selected, the same kind of scan yields SYS_INV_0010 instead
                // of issuing.
                cboOutDept.SelectedIndex = -1;
                Assert.Contains("[SYS_INV_0010]", App.Scan("SN9202").Single());

                // In batch mode the scans below return no message, and both serials are saved
                // together by btnSave.
                App.Tick(f, "chkRSave");
                Ui.Get<ComboBox>(f, "cboOutDept").SelectedValue = "D20";
                Assert.Empty(App.Scan("SN9202"));
                Assert.Empty(App.Scan("SN9203"));
                Assert.Contains("[SYS_INV_0008]", App.Click(f, "btnSave", "Yes").Single());
                // GROUP_CONCAT joins both statuses with a space, so "O O" means both serials were
                // issued.
                Assert.Equal("O O", App.Value("SELECT GROUP_CONCAT(STATUS SEPARATOR ' ') FROM LMS.SERIAL_MST WHERE SERIAL IN ('SN9202', 'SN9203')"));
                Assert.Equal("D20", App.Value("SELECT REMARKS FROM LMS.SERIAL_HIST WHERE SERIAL = 'SN9203'"));
            });
        }

        [Fact]
        public void D008_ReadRoleScansWithoutIssuing_AndKeepsSaveLocked()
        {
            // The "viewer" argument runs the screen under a read role: the scan leaves STATUS at
            // S, and btnSave stays disabled even in batch mode.
            App.Screen("PDA_D008", f =>
            {
                Assert.Empty(App.Scan("SN8401"));
                Assert.Equal("S", App.Serial("SN8401", "STATUS"));
                App.Tick(f, "chkRSave");
                Assert.False(Ui.Get<Button>(f, "btnSave").Enabled);
            }, "viewer");
        }

        [Fact]
        public void D009_RecordsInspectionOnceEnoughAlcLabelsMatch()
        {
            App.Screen("PDA_D009", f =>
            {
                Assert.Empty(App.Enter(f, "txtPlt", "SN9301"));
                // CHECKS : 2 is the number of matching ALC labels needed. One match followed by a
                // mismatch leaves INSP_USER empty, and the second match records "admin".
                Assert.Contains("CHECKS : 2", Ui.Get<Label>(f, "lblInfo").Text);
                Assert.Empty(App.Enter(f, "txtALC", "X-AL1-01"));
                Assert.Contains("[SYS_PDA_0023]", App.Scan("X-AL2-01").Single());
                // The grid lists the mismatch as NG and the earlier match as OK, in that row
                // order.
                Assert.Equal(new[] { "NG", "OK" }, App.Grid(f, "dgList").Rows.Cast<DataRow>().Select(r => (string)r["OK/NG"]));
                Assert.Null(App.Value("SELECT INSP_USER FROM LMS.ALC_INSP WHERE SERIAL = 'SN9301'"));
                Assert.Empty(App.Scan("X-AL1-02"));
                Assert.Equal("admin", App.Value("SELECT INSP_USER FROM LMS.ALC_INSP WHERE SERIAL = 'SN9301'"));
                Assert.Equal("", Ui.Get<Label>(f, "lblInfo").Text);
                Assert.Contains("[SYS_SHIP_0052]", App.Enter(f, "txtPlt", "SN9301").Single());
            });
        }

        [Fact]
        public void E002_MergesSerialsOfOnePartIntoANewLabel()
        {
            App.Screen("PDA_E002", f =>
            {
                Assert.Contains("[SYS_COMM_0007]", App.Click(f, "btnSave").Single());
                // The label type defaults to A, and saving with nothing scanned gives
                // SYS_COMM_0007.
                Assert.Equal("A", Ui.Get<ComboBox>(f, "cboLBLTYP").SelectedValue);
                Assert.Empty(App.Scan("SN9401"));
                Assert.Empty(App.Scan("SN9402"));
                Assert.Contains("[SYS_COMM_0021]", App.Click(f, "btnSave", "Yes").Single());
                Assert.Equal("X X", App.Value("SELECT GROUP_CONCAT(STATUS SEPARATOR ' ') FROM LMS.SERIAL_MST WHERE SERIAL IN ('SN9401', 'SN9402')"));
                // The new label is found by its MG prefix, part and quantity, because its serial
                // is not known beforehand.
                string merged = App.Value("SELECT SERIAL FROM LMS.SERIAL_MST WHERE SERIAL LIKE 'MG%' AND PART_NO = 'P-200' AND QTY = 5");
                Assert.NotNull(merged);

                Assert.Empty(App.Scan(merged));
                Assert.Empty(App.Scan("SN9403"));
                // Saving the merged label together with SN9403 ends in SYS_INV_0011 and leaves the
                // merged label at status S.
                Assert.Contains("[SYS_INV_0011]", App.Click(f, "btnSave", "Yes").Last());
                Assert.Equal("S", App.Serial(merged, "STATUS"));
            });
        }
    }
}
