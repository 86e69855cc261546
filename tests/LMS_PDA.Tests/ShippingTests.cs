/*
 * Exercises the shipping screens: loading serials and pallets onto a DN, starting and ending
 * shipment by DN and truck, building a pallet per DN from a sales order, and adjusting DN part
 * lines. Each fact drives one screen through the App and Ui helpers and checks the message codes
 * in the strings each action returns. It then reads LMS.DN, DN_SERIAL, DN_ITEM, PALLET and
 * SERIAL_MST by SQL to confirm the writes. The read-role fact logs in as viewer and checks
 * afterwards that its scans left the rows it reads unchanged.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CALLAVIO.Forms.COM;
using CALLAVIO.UserControls;
using Xunit;

namespace LMS_PDA.Tests
{
    public class ShippingTests
    {
        [Fact]
        public void A001_LoadsSerialsAndPalletOntoDn_ThenCompletesAndStarts()
        {
            App.Screen("PDA_A001", f =>
            {
                Assert.Empty(App.Enter(f, "txtOrder", "DN1001"));
                Assert.StartsWith("DN : DN1001", Ui.Get<Label>(f, "lblInfo").Text);
                // The DN's part lines come back in P-100, P-200 order and are compared as a
                // sequence.
                Assert.Equal(new[] { "P-100", "P-200" }, App.Grid(f, "dgDN_list").Rows.Cast<DataRow>().Select(r => (string)r["PART_NO"]));

                Assert.Empty(App.Scan("SN1001"));
                Assert.Empty(App.Scan("PL9001"));
                Assert.Empty(App.Scan("SN1004"));
                Assert.Contains("[SYS_COMM_0025]", App.Scan("SN1001").Single());
                Assert.Contains("[SYS_SHIP_0038]", App.Scan("SN1002").Single());
                Assert.Equal(4, App.List(f).Rows.Count);
                Assert.Equal("3", App.Grid(f, "dgDN_list").Rows[0]["SCAN_QTY"].ToString());

                ucBcdList list = Ui.Get<ucBcdList>(f, "ucBcdList");
                App.Select(list.dataGrid, "SERIAL", "SN1004");
                // The confirmed delete removes the serial's DN_SERIAL row at once, before any
                // save.
                Assert.Contains("[SYS_COMM_0006]", Ui.Boxes(() => list.btnDelete.PerformClick(), "Yes").Single());
                Assert.Equal("0", App.Value("SELECT COUNT(*) FROM LMS.DN_SERIAL WHERE SERIAL = 'SN1004'"));

                // Save asks twice and both answers are Yes, so two strings come back and the DN is
                // completed and started.
                Assert.Equal(2, App.Click(f, "btnSave", "Yes", "Yes").Count);
                Assert.Equal("S", App.Value("SELECT STATUS FROM LMS.DN WHERE DN_NO = 'DN1001'"));
                // SN1005, which no step scanned directly, is set to O along with the DN, and the
                // info label is cleared.
                Assert.Equal("O", App.Serial("SN1005", "STATUS"));
                Assert.Equal("", Ui.Get<Label>(f, "lblInfo").Text.Trim());
            });
        }

        [Fact]
        public void A001_RefusesUnknownDnAndSerialOfAnotherDn_AndKeepsDnLoadedWhenStartIsDeclined()
        {
            App.Screen("PDA_A001", f =>
            {
                Assert.Contains("[SYS_SHIP_0012]", App.Scan("DN0000").Single());
                App.Enter(f, "txtOrder", "DN1002");
                // SN2001 is refused with a message naming the open DN1002.
                Assert.Contains("DN1002", App.Scan("SN2001").Single());
                Assert.Contains("[SYS_COMM_0024]", App.Click(f, "btnSave").Single());
                App.Scan("SN1003");
                // The start prompt is answered No, so the last string carries SYS_SHIP_0044 and
                // DN1002 stays at L instead of S.
                Assert.Contains("[SYS_SHIP_0044]", App.Click(f, "btnSave", "Yes", "No").Last());
                Assert.Equal("L", App.Value("SELECT STATUS FROM LMS.DN WHERE DN_NO = 'DN1002'"));
            });
        }

        [Fact]
        public void A004_StartsShipmentOfLoadedDn_AndRefusesDnNotLoaded()
        {
            App.Screen("PDA_A004", f =>
            {
                // Scanning a DN number opens it on this screen and shows its scanned quantities.
                Assert.Empty(App.Scan("DN2001"));
                Assert.StartsWith("DN : DN2001", Ui.Get<Label>(f, "lblInfo").Text);
                Assert.Equal("2", App.Grid(f, "dgDN_list").Rows[0]["SCAN_QTY"].ToString());
                Assert.Contains("[SYS_PDA_0009]", App.Click(f, "btnSave", "Yes").Single());
                Assert.Equal("S", App.Value("SELECT STATUS FROM LMS.DN WHERE DN_NO = 'DN2001'"));
                Assert.Equal("O", App.Serial("SN2002", "STATUS"));

                Assert.Empty(App.Scan("DN5001"));
                // DN5001 opens without a message, but save is hidden for it.
                Assert.False(Ui.Get<Button>(f, "btnSave").Visible);
                Assert.Contains("[SYS_SHIP_0012]", App.Scan("DN0000").Single());

                // the trigger key looks up the DN typed in the box
                Ui.Get<TextBox>(f, "txtOrder").Text = "DN5001";
                Assert.Empty(App.Trigger(f));
                Assert.StartsWith("DN : DN5001", Ui.Get<Label>(f, "lblInfo").Text);
            });
        }

        [Fact]
        public void A005_EndsShipmentOfDnOnChosenTruck_AndRefusesDnOfAnotherTruck()
        {
            App.Screen("PDA_A005", f =>
            {
                ComboBox cboTruck = Ui.Get<ComboBox>(f, "cboTruck");
                Assert.Contains("CAR02", ((DataTable)cboTruck.DataSource).Rows.Cast<DataRow>().Select(r => (string)r["VAL"]));
                cboTruck.SelectedValue = "CAR02";
                // With CAR02 chosen, DN1001 is refused with SYS_SHIP_0012, while DN3001 opens with
                // two part lines.
                Assert.Contains("[SYS_SHIP_0012]", App.Enter(f, "txtOrder", "DN1001").Single());
                Assert.Empty(App.Enter(f, "txtOrder", "DN3001"));
                Assert.Equal(2, App.Grid(f, "dgDN_list").Rows.Count);

                // another truck drops the DN loaded for the first
                cboTruck.SelectedValue = "CAR01";
                Assert.Contains("[SYS_COMM_0024]", App.Click(f, "btnSave").Single());
                // Switching back to CAR02 does not bring DN3001 back, so it is entered again
                // before the shipment is ended.
                cboTruck.SelectedValue = "CAR02";
                Assert.Empty(App.Enter(f, "txtOrder", "DN3001"));
                Assert.Contains("[SYS_PDA_0010]", App.Click(f, "btnSave", "Yes").Single());
                Assert.Equal("E", App.Value("SELECT STATUS FROM LMS.DN WHERE DN_NO = 'DN3001'"));
                // Once its DN has ended, CAR02 no longer appears among the truck options.
                Assert.DoesNotContain("CAR02", ((DataTable)cboTruck.DataSource).Rows.Cast<DataRow>().Select(r => (string)r["VAL"]));
            });
        }

        [Fact]
        public void A006_CreatesPalletForDnOnceEveryPartIsScanned()
        {
            App.Screen("PDA_A006", f =>
            {
                // A sales order number, not a DN, is typed here, and it yields two DNs to pick
                // from.
                App.Enter(f, "txtSerial", "SO4001");
                Assert.Equal(new[] { "DN4001", "DN4002" },
                    ((DataTable)Ui.Get<ComboBox>(f, "cboDnList").DataSource).Rows.Cast<DataRow>().Select(r => (string)r["VAL"]));
                Assert.Equal(new[] { "P-100", "P-300" }, App.Grid(f, "dgDN_list").Rows.Cast<DataRow>().Select(r => (string)r["PART_NO"]));

                // a serial taken off the list is taken off its part's count; another DN starts an empty list
                Assert.Empty(App.Scan("SN4001"));
                // The delete gives no prompt, and the part line's QTY drops back to 0.
                Ui.Boxes(() => Ui.Get<ucBcdList>(f, "ucBcdList").btnDelete.PerformClick());
                Assert.Equal("0", App.Grid(f, "dgDN_list").Rows[0]["QTY"].ToString());
                Assert.Empty(App.Scan("SN4001"));
                ComboBox cboDnList = Ui.Get<ComboBox>(f, "cboDnList");
                cboDnList.SelectedValue = "DN4002";
                // Choosing DN4002 shows an empty list, and returning to DN4001 does not restore
                // SN4001, so it is scanned again without refusal.
                Assert.Empty(App.List(f).Rows);
                cboDnList.SelectedValue = "DN4001";
                Assert.Empty(App.Scan("SN4001"));
                Assert.Empty(App.Scan("SN4002"));
                // Saving with only SN4001 and SN4002 is refused, with the code in the last string,
                // as the test name expects while a part is still unscanned.
                Assert.Contains("[SYS_PDA_0020]", App.Click(f, "btnSave", "Yes").Last());
                Assert.Contains("[SYS_SHIP_0038]", App.Scan("SN1003").Single());
                Assert.Contains("[SYS_SHIP_0039]", App.Scan("SN4004").Single());
                Assert.Contains("[SYS_COMM_0007]", App.Scan("SN3001").Single());
                // Three refusals with different codes come before SN4003, which the screen
                // accepts.
                Assert.Empty(App.Scan("SN4003"));
                Assert.Single(App.Click(f, "btnSave", "Yes"));

                string pallet = App.Value("SELECT PLT_NO FROM LMS.PALLET WHERE DN_NO = 'DN4001'");
                Assert.StartsWith("PL", pallet);
                // The new pallet for DN4001 holds three serials, SN4001, SN4002 and SN4003, and
                // the list is emptied after save.
                Assert.Equal("3", App.Value("SELECT COUNT(*) FROM LMS.SERIAL_MST WHERE PLT_NO = '" + pallet + "'"));
                Assert.Empty(App.List(f).Rows);
            });
        }

        [Fact]
        public void ReadRole_LeavesDeleteAndSaveLocked()
        {
            // Ui.Run wraps the viewer session, and the two asserts after it read the database once
            // the viewer screens are closed.
            Ui.Run(() =>
            {
                using (MAIN main = App.LoggedIn("viewer"))
                {
                    App.InScreen(main, "PDA_A001", f =>
                    {
                        Assert.Empty(App.Enter(f, "txtOrder", "DN5001"));
                        Assert.False(Ui.Get<ucBcdList>(f, "ucBcdList").btnDelete.Visible);
                    });
                    App.InScreen(main, "PDA_A008", f => Assert.False(Ui.Get<Button>(f, "button1").Enabled));
                    // A009 and A011 both scan SN7302 as viewer, and afterwards it still has status
                    // O, so neither booked it.
                    App.InScreen(main, "PDA_A009", f => App.Scan("SN7302"));
                    App.InScreen(main, "PDA_A011", f => App.Scan("SN7302"));
                    App.InScreen(main, "PDA_A010", f =>
                    {
                        Ui.Get<ComboBox>(f, "cboLT").SelectedValue = "LT01";
                        // This LT01 scan of SN7203 must not create a DN_SERIAL row, which is
                        // checked after the block.
                        App.Scan("SN7203");
                    });
                }
            });
            Assert.Equal("O", App.Serial("SN7302", "STATUS"));
            Assert.Null(App.Value("SELECT DN_NO FROM LMS.DN_SERIAL WHERE SERIAL = 'SN7203'"));
        }

        [Fact]
        public void A007_AdjustsAndDeletesPartLinesOfOpenDn_AndRefusesLoadedDn()
        {
            App.Screen("PDA_A007", f =>
            {
                App.Enter(f, "txtSN", "SO5001");
                // Sales order SO5001 resolves to DN5001, which is shown in the info label.
                Assert.Contains("DN5001", Ui.Get<Label>(f, "lblInfo").Text);
                ComboBox cboPart = Ui.Get<ComboBox>(f, "cboPart");
                cboPart.SelectedValue = "P-200";
                // Selecting a part fills txtAlc with that part's value, AL2 for P-200.
                Assert.Equal("AL2", Ui.Get<TextBox>(f, "txtAlc").Text);
                Ui.Get<NumericUpDown>(f, "numQty").Value = 3;
                Assert.Contains("[SYS_COMM_0001]", App.Click(f, "btnSave", "Yes").Single());
                // The confirmed save writes numQty into PLAN_QTY of that part line.
                Assert.Equal("3", App.Value("SELECT PLAN_QTY FROM LMS.DN_ITEM WHERE DN_NO = 'DN5001' AND PART_NO = 'P-200'"));

                cboPart.SelectedValue = "P-100";
                Assert.Contains("[SYS_COMM_0006]", App.Click(f, "btnDelete", "Yes").Single());
                Assert.Null(App.Value("SELECT PLAN_QTY FROM LMS.DN_ITEM WHERE DN_NO = 'DN5001' AND PART_NO = 'P-100'"));
                // Deleting P-100 removes its DN_ITEM row and leaves one entry in the part combo.
                Assert.Single(((DataTable)cboPart.DataSource).Rows);

                App.Click(f, "btnINIT");
                App.Enter(f, "txtSN", "SO3001");
                // After btnINIT, SO3001 is entered, and save is refused with SYS_SHIP_0011 in the
                // last string, as the test name expects for a loaded DN.
                Assert.Contains("[SYS_SHIP_0011]", App.Click(f, "btnSave", "Yes").Last());
            });
        }
    }
}
