/*
 * Drives the MAIN form on the UI thread as a user would. The tests cover start-up with the version
 * check, language relabelling, failed and successful logins, the remembered login, opening menu
 * screens with their role and parameter, disposal of closed screens, and the logout and exit
 * questions. Each test starts MAIN through App. Ui.Boxes captures the text of every message box
 * raised during an action and can answer the boxes with given buttons. Some tests change shared
 * database rows and the remembered login choices, so they restore what later tests rely on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CALLAVIO.Forms.COM;
using Xunit;

namespace LMS_PDA.Tests
{
    public class MainTests
    {
        [Fact]
        public void Start_SameVersion_ShowsLoginScreenWithPlantsAndLanguages()
        {
            // Forms are built and driven inside Ui.Run, on the UI thread.
            Ui.Run(() =>
            {
                List<string> boxes;
                using (MAIN main = App.Start(out boxes))
                {
                    // No box at start-up shows that the version in PDA_VERSION matched, so no
                    // update message appeared.
                    Assert.Empty(boxes);
                    Assert.True(main.Visible);
                    Assert.False(Ui.Get<Panel>(main, "pnlMenu").Visible);
                    // Languages are compared by their DSP column and plants by their VAL column,
                    // in seed order.
                    Assert.Equal(new[] { "Local", "English", "Korean" },
                        ((DataTable)Ui.Get<ComboBox>(main, "cboLanguage").DataSource).Rows.Cast<DataRow>().Select(r => (string)r["DSP"]));
                    Assert.Equal(new[] { "P100", "P200" },
                        ((DataTable)Ui.Get<ComboBox>(main, "cboPlant").DataSource).Rows.Cast<DataRow>().Select(r => (string)r["VAL"]));
                }
            });
        }

        [Fact]
        public void Start_OtherVersionWithoutUpdater_SaysSoThenShowsLoginScreen()
        {
            Ui.Run(() =>
            {
                // A different APP_VERSION triggers the update path, and the finally block restores
                // 1.0 so that later starts see no message.
                App.Exec("UPDATE LMS.PDA_VERSION SET APP_VERSION = '9.9'");
                try
                {
                    List<string> boxes;
                    using (MAIN main = App.Start(out boxes))
                    {
                        // With no updater executable present, MAIN reports it in exactly one box
                        // and still shows the login panel.
                        Assert.Equal(new[] { "There is no update executable." }, boxes);
                        Assert.True(Ui.Get<Panel>(main, "pnlMain").Visible);
                    }
                }
                finally { App.Exec("UPDATE LMS.PDA_VERSION SET APP_VERSION = '1.0'"); }
            });
        }

        [Fact]
        public void Language_RelabelsTheScreen()
        {
            Ui.Run(() =>
            {
                List<string> boxes;
                using (MAIN main = App.Start(out boxes))
                {
                    ComboBox cboLanguage = Ui.Get<ComboBox>(main, "cboLanguage");
                    // Setting SelectedValue alone relabels the controls, first in Korean and then
                    // in English.
                    cboLanguage.SelectedValue = "KOREAN";
                    Assert.Equal("로그인", Ui.Get<Button>(main, "btnLogin").Text);
                    cboLanguage.SelectedValue = "ENGLISH";
                    Assert.Equal("Login", Ui.Get<Button>(main, "btnLogin").Text);
                    Assert.Equal("Password", Ui.Get<Label>(main, "label2").Text);
                }
            });
        }

        [Fact]
        public void Login_MissingOrRefused_WarnsAndStaysOnLoginScreen()
        {
            Ui.Run(() =>
            {
                List<string> boxes;
                using (MAIN main = App.Start(out boxes))
                {
                    // Each refused login raises exactly one box whose text contains its code:
                    // empty ID, empty password, wrong password, then olduser and nobody, which
                    // share the same code.
                    Assert.Contains("[SYS_USER_0007]", App.Login(main, "", "1234").Single());
                    Assert.Contains("[SYS_USER_0008]", App.Login(main, "admin", "").Single());
                    Assert.Contains("[SYS_USER_0005]", App.Login(main, "admin", "wrong").Single());
                    Assert.Contains("[SYS_USER_0009]", App.Login(main, "olduser", "1234").Single());
                    Assert.Contains("[SYS_USER_0009]", App.Login(main, "nobody", "1234").Single());
                    // Clearing the plant with index -1 and pressing the login button instead of
                    // Enter gives SYS_COMM_0022.
                    Ui.Get<ComboBox>(main, "cboPlant").SelectedIndex = -1;
                    Ui.Get<TextBox>(main, "txtID").Text = "admin";
                    Ui.Get<TextBox>(main, "txtPw").Text = "1234";
                    Assert.Contains("[SYS_COMM_0022]", Ui.Boxes(() => Ui.Get<Button>(main, "btnLogin").PerformClick()).Single());
                    Assert.False(Ui.Get<Panel>(main, "pnlMenu").Visible);
                }
            });
        }

        [Fact]
        public void Login_ShowsUserMenuAndIsRememberedForTheNextStart()
        {
            Ui.Run(() =>
            {
                List<string> boxes;
                using (MAIN main = App.Start(out boxes))
                {
                    Ui.Get<ComboBox>(main, "cboLanguage").SelectedValue = "ENGLISH";
                    // An empty list means the login raised no box.
                    Assert.Empty(App.Login(main, "admin", "1234", "P200"));
                    Assert.True(Ui.Get<Panel>(main, "pnlMenu").Visible);
                    // The user label joins the user's name with the plant name in parentheses.
                    Assert.Equal("Admin Kim(Plant 200)", Ui.Get<Label>(main, "lblUser").Text);
                    Assert.Equal(new[] { "SHIPPING", "PALLET", "PRODUCTION", "STOCK" },
                        Ui.Get<TabControl>(main, "tabMenu").TabPages.Cast<TabPage>().Select(t => t.Text));
                    // Menu button tags read screen code|role|parameter; admin gets W here, and
                    // viewer gets R below.
                    Assert.Equal("PDA_D004|W|STOCK", App.MenuButton(main, "PDA_D004").Tag);
                    Assert.Equal("Stock Adjust", App.MenuButton(main, "PDA_D004").Text);
                    // The newest LOGIN_LOG row records the plant chosen at login.
                    Assert.Equal("P200", App.Sql("SELECT PLANT_CD FROM LMS.LOGIN_LOG ORDER BY LOGIN_DT DESC LIMIT 1").Rows[0][0]);
                }
                // A second start reads back the last plant, user ID and language.
                using (MAIN main = App.Start(out boxes))
                {
                    Assert.Equal("P200", Ui.Get<ComboBox>(main, "cboPlant").SelectedValue);
                    Assert.Equal("admin", Ui.Get<TextBox>(main, "txtID").Text);
                    Assert.Equal("ENGLISH", Ui.Get<ComboBox>(main, "cboLanguage").SelectedValue);
                    // Switching back to LOCAL before this login means the next start remembers
                    // LOCAL instead of ENGLISH.
                    Ui.Get<ComboBox>(main, "cboLanguage").SelectedValue = "LOCAL";
                    App.Login(main, "viewer", "1234");
                    Assert.Equal("PDA_D004|R|STOCK", App.MenuButton(main, "PDA_D004").Tag);
                }
            });
        }

        [Fact]
        public void MenuButton_OpensItsScreenWithRoleAndParam()
        {
            Ui.Run(() =>
            {
                // The same screen is opened once per user so that admin write rights can be
                // compared with viewer read rights.
                foreach (string user in new[] { "admin", "viewer" })
                    using (MAIN main = App.LoggedIn(user))
                        App.InScreen(main, "PDA_D004", f =>
                        {
                            Assert.Equal("Stock Adjust", f.Text);
                            Assert.Equal("STOCK", f.msFormParam);
                            Assert.Equal(user == "admin" ? "W" : "R", f.msFormRole);
                            // The save button is enabled only when the role is W.
                            Assert.Equal(user == "admin", Ui.Get<Button>(f, "btnSave").Enabled);
                        });
            });
        }

        [Fact]
        public void MenuScreens_AreDisposedOnClose_AndCollectingThemLeavesTheProgramRunning()
        {
            Ui.Run(() =>
            {
                using (MAIN main = App.LoggedIn())
                {
                    List<BASE> screens = new List<BASE>();
                    foreach (string formCd in new[] { "PDA_A007", "PDA_D004", "PDA_C001", "PDA_A003" })
                        App.InScreen(main, formCd, f => screens.Add(f));
                    // Close does not dispose a form shown with ShowDialog, so IsDisposed here
                    // shows that each screen is disposed after closing.
                    Assert.All(screens, f => Assert.True(f.IsDisposed));
                    screens.Clear();
                    // Dropping the references and forcing collection and finalizers must leave
                    // MAIN running and visible.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    Assert.True(main.Visible);
                }
            });
        }

        [Fact]
        public void LogoutAndExit_AskFirst()
        {
            Ui.Run(() =>
            {
                // There is no using block here because answering Yes to Exit closes MAIN itself.
                MAIN main = App.LoggedIn();
                Button btnLogout = Ui.Get<Button>(main, "btnLogout");
                // Answering No to the logout question keeps the menu; answering Yes returns to the
                // login panel with the password cleared.
                Assert.Contains("[SYS_COMM_0004]", Ui.Boxes(() => btnLogout.PerformClick(), "No").Single());
                Assert.True(Ui.Get<Panel>(main, "pnlMenu").Visible);
                Ui.Boxes(() => btnLogout.PerformClick(), "Yes");
                Assert.False(Ui.Get<Panel>(main, "pnlMenu").Visible);
                Assert.Equal("", Ui.Get<TextBox>(main, "txtPw").Text);

                Button btnExit = Ui.Get<Button>(main, "btnExit");
                Assert.Contains("[SYS_COMM_0005]", Ui.Boxes(() => btnExit.PerformClick(), "No").Single());
                Assert.True(main.Visible);
                Ui.Boxes(() => btnExit.PerformClick(), "Yes");
                // After Yes, the form counts as exited whether it is disposed or only hidden.
                Assert.True(main.IsDisposed || !main.Visible);
            });
        }
    }
}
