/*
 * Exercises the production and warehouse-receipt screens. Most facts run first in at-once mode,
 * where a scan writes to the database immediately. They then tick chkRSave, so that scans only
 * fill the list until a confirmed save writes them all. On the warehouse screens, a batch is
 * written with the warehouse selected when save is clicked, not the one selected at scan time. The
 * last fact logs in once as viewer and runs all five screens in that session to check that nothing
 * is written.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CALLAVIO.Forms.COM;
using CALLAVIO.UserControls;
using Xunit;

namespace LMS_PDA.Tests
{
    public class ProductionTests
    {
        [Fact]
        public void C001_RegistersSerialsToLine_AtOnceAndInBatch()
        {
            App.Screen("PDA_C001", f =>
            {
                // The line combo opens with L1 selected, and an at-once scan writes that line
                // straight into LINE_CD.
                Assert.Equal("L1", Ui.Get<ComboBox>(f, "cboLine").SelectedValue);
                Assert.Empty(App.Scan("SN8101"));
                Assert.Equal("L1", App.Serial("SN8101", "LINE_CD"));
                Assert.Contains("[SYS_COMM_0025]", App.Scan("SN8101").Single());

                // INIT empties the list; entering and leaving the empty list keeps the screen open
                App.Click(f, "btnSearch");
                Assert.Empty(App.List(f).Rows);
                Ui.Get<ucBcdList>(f, "ucBcdList").dataGrid.Focus();
                Ui.Get<ComboBox>(f, "cboLine").Focus();
                Assert.True(f.Visible);

                App.Tick(f, "chkRSave");
                Ui.Get<ComboBox>(f, "cboLine").SelectedValue = "L2";
                Assert.Empty(App.Scan("SN8102"));
                Assert.Empty(App.Scan("SN8103"));
                // In batch mode the scan writes nothing yet, and the save below applies L2, the
                // line chosen after ticking chkRSave.
                Assert.Equal("", App.Serial("SN8102", "LINE_CD"));
                Assert.Contains("[SYS_PDA_0002]", App.Click(f, "btnSave", "Yes").Single());
                // GROUP_CONCAT joins both rows, so "L2 L2" shows that each serial was updated; had
                // one row been missed, the result would be "L2".
                Assert.Equal("L2 L2", App.Value("SELECT GROUP_CONCAT(LINE_CD SEPARATOR ' ') FROM LMS.SERIAL_MST WHERE SERIAL IN ('SN8102', 'SN8103')"));

                Assert.Empty(App.Scan("SN8101"));
                // SN8101 already has a line, yet the batch scan accepts it; the refusal,
                // SYS_SHIP_0021, comes in the last string returned by save.
                Assert.Contains("[SYS_SHIP_0021]", App.Click(f, "btnSave", "Yes").Last());
            });
        }

        [Fact]
        public void C003_RegistersCkdSerials_AtOnceAndInBatch()
        {
            App.Screen("PDA_C003", f =>
            {
                Assert.Empty(App.Scan("SN8201"));
                Assert.Equal("CKD", App.Serial("SN8201", "LINE_CD"));
                // At-once CKD registration also writes a history row with TXN_CD CKD.
                Assert.Equal("CKD", App.Value("SELECT TXN_CD FROM LMS.SERIAL_HIST WHERE SERIAL = 'SN8201'"));
                Assert.Contains("[SYS_COMM_0007]", App.Scan("SN3001").Single());
                Assert.Contains("[SYS_COMM_0025]", App.Scan("SN8201").Single());
                // The refused rescan adds no second history row, so the count stays at one.
                Assert.Equal("1", App.Value("SELECT COUNT(*) FROM LMS.SERIAL_HIST WHERE SERIAL = 'SN8201'"));

                App.Tick(f, "chkRSave");
                Assert.Empty(App.Scan("SN8202"));
                Assert.Empty(App.Scan("SN8203"));
                Assert.Contains("[SYS_PDA_0002]", App.Click(f, "btnSave", "Yes").Single());
                Assert.Equal("CKD CKD", App.Value("SELECT GROUP_CONCAT(LINE_CD SEPARATOR ' ') FROM LMS.SERIAL_MST WHERE SERIAL IN ('SN8202', 'SN8203')"));
            });
        }

        [Fact]
        public void D002_ReceivesProducedSerialsIntoWarehouse_AtOnceAndInBatch()
        {
            App.Screen("PDA_D002", f =>
            {
                // The customer combo opens on C001, and W02 must be among the warehouse options
                // before it is selected.
                Assert.Equal("C001", Ui.Get<ComboBox>(f, "cboCust").SelectedValue);
                ComboBox cboWhs = Ui.Get<ComboBox>(f, "cboWhs");
                Assert.Contains("W02", ((DataTable)cboWhs.DataSource).Rows.Cast<DataRow>().Select(r => (string)r["VAL"]));
                cboWhs.SelectedValue = "W02";
                Assert.Empty(App.Scan("SN8001"));
                // CONCAT reads status and warehouse as one value, so "S W02" checks both columns
                // in a single query.
                Assert.Equal("S W02", App.Serial("SN8001", "CONCAT(STATUS, ' ', WHS_CD)"));
                Assert.Empty(App.Enter(Ui.Get<ucBcdList>(f, "ucBcdList"), "txtBcd", "SN8008"));
                Assert.Equal("S W02", App.Serial("SN8008", "CONCAT(STATUS, ' ', WHS_CD)"));
                Assert.Contains("[SYS_PRC_0010]", App.Scan("SN8101").Single());

                App.Tick(f, "chkRSave");
                Assert.Empty(App.Scan("SN8002"));
                Assert.Empty(App.Scan("SN8003"));
                // The warehouse is changed after both batch scans, and the saved rows take W01,
                // the choice at save time.
                Ui.Get<ComboBox>(f, "cboWhs").SelectedValue = "W01";
                Assert.Contains("[SYS_INV_0008]", App.Click(f, "btnSave", "Yes").Single());
                Assert.Equal("S W01", App.Serial("SN8003", "CONCAT(STATUS, ' ', WHS_CD)"));
                // Batch receipt records history code T1010.
                Assert.Equal("T1010", App.Value("SELECT TXN_CD FROM LMS.SERIAL_HIST WHERE SERIAL = 'SN8002'"));
            });
        }

        [Fact]
        public void D010_ReceivesProducedSerialsByCustomerAndWarehouse_AndRefusesNoWarehouse()
        {
            App.Screen("PDA_D010", f =>
            {
                ComboBox cboWhs = Ui.Get<ComboBox>(f, "cboWhs");
                cboWhs.SelectedValue = "PWH";
                Assert.Empty(App.Scan("SN8004"));
                Assert.Equal("S PWH", App.Serial("SN8004", "CONCAT(STATUS, ' ', WHS_CD)"));

                App.Tick(f, "chkRSave");
                Assert.Empty(App.Scan("SN8005"));
                Assert.Empty(App.Scan("SN8006"));
                // SelectedIndex -1 leaves no warehouse chosen, so save is refused with
                // SYS_INV_0009; the queued serials survive, and the next save with W01 stores
                // them.
                Ui.Get<ComboBox>(f, "cboWhs").SelectedIndex = -1;
                Assert.Contains("[SYS_INV_0009]", App.Click(f, "btnSave", "Yes").Last());
                Ui.Get<ComboBox>(f, "cboWhs").SelectedValue = "W01";
                Assert.Contains("[SYS_INV_0008]", App.Click(f, "btnSave", "Yes").Single());
                Assert.Equal("S W01", App.Serial("SN8006", "CONCAT(STATUS, ' ', WHS_CD)"));
            });
        }

        [Fact]
        public void D003_RegistersSurveyedSerialsInWarehouse_AtOnceAndInBatch()
        {
            App.Screen("PDA_D003", f =>
            {
                Ui.Get<ComboBox>(f, "cboWhs").SelectedValue = "W02";
                Assert.Empty(App.Scan("SN8301"));
                Assert.Equal("W02", App.Serial("SN8301", "WHS_CD"));
                // Registering here writes history code T9090 for the serial.
                Assert.Equal("T9090", App.Value("SELECT TXN_CD FROM LMS.SERIAL_HIST WHERE SERIAL = 'SN8301'"));
                Assert.Empty(App.Enter(Ui.Get<ucBcdList>(f, "ucBcdList"), "txtBcd", "SN8304"));
                Assert.Equal("W02", App.Serial("SN8304", "WHS_CD"));
                Assert.Contains("[SYS_INV_0002]", App.Scan("SN8007").Single());

                App.Tick(f, "chkRSave");
                Assert.Empty(App.Scan("SN8302"));
                Assert.Empty(App.Scan("SN8303"));
                // As in D002, the warehouse picked just before save, PWH, is the one written for
                // both batch serials.
                Ui.Get<ComboBox>(f, "cboWhs").SelectedValue = "PWH";
                Assert.Contains("[SYS_INV_0008]", App.Click(f, "btnSave", "Yes").Single());
                Assert.Equal("PWH PWH", App.Value("SELECT GROUP_CONCAT(WHS_CD SEPARATOR ' ') FROM LMS.SERIAL_MST WHERE SERIAL IN ('SN8302', 'SN8303')"));
            });
        }

        [Fact]
        public void ReadRole_ScansWithoutSaving_AndKeepsSaveLocked()
        {
            Ui.Run(() =>
            {
                // The using block keeps one viewer session open across the five screens and
                // disposes MAIN after the last one.
                using (MAIN main = App.LoggedIn("viewer"))
                    foreach (string screen in new[] { "PDA_C001", "PDA_C003", "PDA_D002", "PDA_D003", "PDA_D010" })
                        App.InScreen(main, screen, f =>
                        {
                            // Only the D screens have a warehouse combo set here, and W01 is
                            // chosen before scanning.
                            if (screen.StartsWith("PDA_D")) Ui.Get<ComboBox>(f, "cboWhs").SelectedValue = "W01";
                            // D002 and D010 scan SN8402 and the others scan SN8401; neither scan
                            // returns a string.
                            Assert.Empty(App.Scan(screen == "PDA_D002" || screen == "PDA_D010" ? "SN8402" : "SN8401"));
                            // No SERIAL_HIST row has the viewer as TXN_USER, so the scan wrote no
                            // history.
                            Assert.Equal("0", App.Value("SELECT COUNT(*) FROM LMS.SERIAL_HIST WHERE TXN_USER = 'viewer'"));
                            App.Tick(f, "chkRSave");
                            // After chkRSave is ticked, save stays disabled; the screen name is
                            // passed as the assertion message so a failure names its screen.
                            Assert.False(Ui.Get<Button>(f, "btnSave").Enabled, screen);
                        });
            });
        }
    }
}
