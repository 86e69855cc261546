/*
 * Drives the pallet and invoice PDA screens end to end, with one xUnit fact per scenario.
 * App.Screen opens the named screen and passes the form to a lambda. Inside it, scans, typed
 * entries and clicks each return the strings raised during that action: an empty result means
 * nothing was reported, and Single() pins exactly one message code. The effects are then read back
 * from LMS tables by SQL through App.Value and App.Serial. Each step builds on the ones before it,
 * so reordering steps changes what later asserts see.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CALLAVIO.UserControls;
using Xunit;

namespace LMS_PDA.Tests
{
    public class PalletInvoiceTests
    {
        [Fact]
        public void A002_CreatesPalletOfScannedSerials()
        {
            App.Screen("PDA_A002", f =>
            {
                // Save is tried first, while the list is still empty, and is refused with one
                // message.
                Assert.Contains("[SYS_COMM_0024]", App.Click(f, "btnSave").Single());
                // SN3001 is refused on several screens in these tests, so it acts as a serial the
                // screen will not take.
                Assert.Contains("[SYS_COMM_0007]", App.Scan("SN3001").Single());
                Assert.Empty(App.Scan("SN5003"));
                Assert.Empty(App.Enter(f, "txtSerial", "SN5004"));
                Assert.StartsWith("S/N : SN5004", Ui.Get<Label>(f, "lblInfo").Text);
                // A repeated serial gets SYS_COMM_0025 here as on the other screens, and the list
                // stays at two rows.
                Assert.Contains("[SYS_COMM_0025]", App.Scan("SN5003").Single());
                Assert.Equal(2, App.List(f).Rows.Count);

                Assert.Contains("[SYS_PDA_0004]", App.Click(f, "btnSave", "Yes").Single());
                string pallet = App.Serial("SN5003", "PLT_NO");
                Assert.StartsWith("PL", pallet);
                Assert.Equal(pallet, App.Serial("SN5004", "PLT_NO"));
                // A pallet built on this screen has an empty DN_NO, whereas A006 finds its pallet
                // by DN_NO.
                Assert.Equal("", App.Value("SELECT DN_NO FROM LMS.PALLET WHERE PLT_NO = '" + pallet + "'"));

                // a dismantled pallet leaves a gap in the numbers; the next pallet still gets a new one
                App.Exec("DELETE FROM LMS.PALLET WHERE PLT_NO = 'PL9005'");
                Assert.Empty(App.Scan("SN5006"));
                Assert.Single(App.Click(f, "btnSave", "Yes"));
                // Only inequality is asserted, so the check does not depend on which number the
                // screen picks after the gap.
                Assert.NotEqual(pallet, App.Serial("SN5006", "PLT_NO"));
            });
        }

        [Fact]
        public void A003_AddsRemovesAndDismantlesPalletSerials()
        {
            App.Screen("PDA_A003", f =>
            {
                // An unknown pallet gives the code and the entered number joined by a pipe, and
                // the whole string is compared rather than checked with Contains.
                Assert.Equal("SYS_COMM_0007|PL0000", App.Enter(f, "txtPlt", "PL0000").Single());
                Assert.Empty(App.Enter(f, "txtPlt", "PL9002"));
                Assert.StartsWith("PLT NO : PL9002", Ui.Get<Label>(f, "lblInfo").Text);
                Assert.Empty(App.Scan("SN5005"));
                Assert.Equal(3, App.List(f).Rows.Count);
                Assert.Equal("PL9002", App.Serial("SN5005", "PLT_NO"));
                Assert.Contains("[SYS_PDA_0024]", App.Scan("SN5101").Single());

                ucBcdList list = Ui.Get<ucBcdList>(f, "ucBcdList");
                App.Select(list.dataGrid, "SERIAL", "SN5001");
                // Deleting the selected row, confirmed Yes, clears that serial's PLT_NO
                // immediately and drops it from the list.
                Assert.Contains("[SYS_PDA_0006]", Ui.Boxes(() => list.btnDelete.PerformClick(), "Yes").Single());
                Assert.Equal("", App.Serial("SN5001", "PLT_NO"));
                Assert.Equal(2, App.List(f).Rows.Count);

                App.Tick(f, "chkAll");
                // With chkAll ticked, save dismantles the whole pallet: its PALLET row goes and no
                // serial keeps the number.
                Assert.Contains("[SYS_PDA_0006]", App.Click(f, "btnSave", "Yes").Single());
                Assert.Null(App.Value("SELECT PLT_NO FROM LMS.PALLET WHERE PLT_NO = 'PL9002'"));
                Assert.Equal("0", App.Value("SELECT COUNT(*) FROM LMS.SERIAL_MST WHERE PLT_NO = 'PL9002'"));
                Assert.False(Ui.Get<CheckBox>(f, "chkAll").Checked);
                Assert.True(Ui.Get<ucBcdList>(f, "ucBcdList").Enabled);
                Assert.False(Ui.Get<Button>(f, "btnSave").Enabled);
            });
        }

        [Fact]
        public void B003_ComposesAndDismantlesPalletOfProductWarehouse()
        {
            App.Screen("PDA_B003", f =>
            {
                // PL9004 is refused on this screen, though B001 accepts it as a pallet scan onto
                // an invoice.
                Assert.Equal("SYS_COMM_0007|PL9004", App.Enter(f, "txtPlt", "PL9004").Single());
                Assert.Empty(App.Enter(f, "txtPlt", "PL9003"));
                ucBcdList list = Ui.Get<ucBcdList>(f, "ucBcdList");
                // The list control's own txtBcd box adds a serial like a scan, and the serial
                // joins PL9003 at once.
                Assert.Empty(App.Enter(list, "txtBcd", "SN5103"));
                Assert.Equal("PL9003", App.Serial("SN5103", "PLT_NO"));
                Assert.Contains("[SYS_PDA_0024]", App.Scan("SN6201").Single());
                Assert.Empty(App.Trigger(f));
                Assert.Equal(3, App.List(f).Rows.Count);

                App.Select(list.dataGrid, "SERIAL", "SN5101");
                // Unlike A003, this delete raises no prompt or message, and the two remaining
                // serials keep their order.
                Assert.Empty(Ui.Boxes(() => list.btnDelete.PerformClick()));
                Assert.Equal(new[] { "SN5102", "SN5103" }, App.List(f).Rows.Cast<DataRow>().Select(r => (string)r["SERIAL"]));

                App.Tick(f, "chkAll");
                Assert.Empty(App.Click(f, "btnSave"));
                Assert.Null(App.Value("SELECT PLT_NO FROM LMS.PALLET WHERE PLT_NO = 'PL9003'"));
                Assert.Equal("", App.Serial("SN5102", "PLT_NO"));
            });
        }

        [Fact]
        public void B001_ReceivesSerialsAndPalletOntoInvoiceThenCompletesIt()
        {
            App.Screen("PDA_B001", f =>
            {
                // An unknown invoice gives one message, and IV1001 then opens with none.
                Assert.Single(App.Enter(f, "txtInvc", "IV0000"));
                Assert.Empty(App.Enter(f, "txtInvc", "IV1001"));
                Assert.StartsWith("INVOICE : IV1001", Ui.Get<Label>(f, "lblInfo").Text);
                Assert.Empty(App.Scan("SN6001"));
                Assert.Empty(App.Scan("PL9004"));
                Assert.Empty(App.Scan("SN6002"));
                // Unlike the other screens, a repeat scan of SN6001 raises nothing here.
                Assert.Empty(App.Scan("SN6001"));
                Assert.Contains("[SYS_SHIP_0038]", App.Scan("SN6003").Single());
                // SN6101 is refused with a message that includes the open invoice number.
                Assert.Contains("IV1001", App.Scan("SN6101").Single());
                Assert.Equal(4, App.List(f).Rows.Count);
                Assert.Equal("G", App.Grid(f, "dgDN_list").Rows[0]["BCOLOR"]);

                ucBcdList list = Ui.Get<ucBcdList>(f, "ucBcdList");
                App.Select(list.dataGrid, "SERIAL", "SN6002");
                Assert.Empty(Ui.Boxes(() => list.btnDelete.PerformClick()));
                // The delete removes the serial's INVC_SERIAL row at once, without a message.
                Assert.Equal("0", App.Value("SELECT COUNT(*) FROM LMS.INVC_SERIAL WHERE SERIAL = 'SN6002'"));

                // Completing, confirmed Yes, sets the invoice to C and puts SN6005 in warehouse
                // PWH, although no step scanned SN6005 itself.
                Assert.Contains("[SYS_SHIP_0009]", App.Click(f, "btnSave", "Yes").Single());
                Assert.Equal("C", App.Value("SELECT STATUS FROM LMS.INVOICE WHERE INVC_NO = 'IV1001'"));
                Assert.Equal("PWH", App.Serial("SN6005", "WHS_CD"));
            });
        }

        [Fact]
        public void B001_ReadRoleLeavesDeleteHidden()
        {
            // The third argument runs the screen under the viewer role, and with an invoice loaded
            // the list's delete button stays hidden.
            App.Screen("PDA_B001", f =>
            {
                Assert.Empty(App.Enter(f, "txtInvc", "IV2002"));
                Assert.False(Ui.Get<ucBcdList>(f, "ucBcdList").btnDelete.Visible);
            }, "viewer");
        }

        [Fact]
        public void B004_DepartsReceivedInvoice_AndHoldsOneStillReceiving()
        {
            App.Screen("PDA_B004", f =>
            {
                Assert.Contains("[SYS_COMM_0007]", App.Enter(f, "txtInvc", "IV0000").First());
                Assert.Empty(App.Enter(f, "txtInvc", "IV2002"));
                // Save stays hidden while IV2002 is shown and appears once IV2001 is scanned.
                Assert.False(Ui.Get<Button>(f, "btnSave").Visible);
                Assert.Empty(App.Scan("IV2001"));
                Assert.True(Ui.Get<Button>(f, "btnSave").Visible);
                Assert.Equal("SN6101", App.Grid(f, "dgDN_list").Rows[0]["SERIAL"]);
                Assert.Single(App.Click(f, "btnSave", "Yes"));
                Assert.Equal("D", App.Value("SELECT STATUS FROM LMS.INVOICE WHERE INVC_NO = 'IV2001'"));
                Assert.Equal("O", App.Serial("SN6101", "STATUS"));
            });
        }
    }
}
