using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CALLAVIO.Class;
using CALLAVIO.Forms.COM;
using ELVIVEX.SmartDevice.WCFClient;
using Xunit;

namespace LMS_PDA.Tests
{
    /// <summary>
    /// The program as a user meets it: MAIN started as Program starts it, login, the menu; and SQL on the stand-in's database.
    /// </summary>
    static class App
    {
        /// <summary>The stand-in's database is loaded afresh once per test run, so the seed rows are as lms.sql has them.</summary>
        static App()
        {
            // Going five levels up from the test binary folder reaches the repository root, so
            // changing the build output depth breaks this path.
            string sql = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/DatabaseService/lms.sql");
            // This runs as root through bash and reloads the whole database. A nonzero exit fails
            // the type initializer, and every later use of App then throws.
            Process mysql = Process.Start(new ProcessStartInfo("bash", "-c \"mysql -u root < '" + sql + "'\"") { UseShellExecute = false });
            mysql.WaitForExit();
            Assert.Equal(0, mysql.ExitCode);
        }

        public static MAIN Start(out List<string> boxes)
        {
            MAIN main = new MAIN();
            boxes = Ui.Boxes(() => main.Show());
            return main;
        }

        /// <summary>Types the user and password and presses Enter in the password box; returns the boxes shown.</summary>
        public static List<string> Login(MAIN main, string user, string password, string plant = "P100")
        {
            Ui.Get<ComboBox>(main, "cboPlant").SelectedValue = plant;
            Ui.Get<TextBox>(main, "txtID").Text = user;
            Ui.Get<TextBox>(main, "txtPw").Text = password;
            return Ui.Boxes(() => Ui.Call(main, "txtPw_KeyDown", main, new KeyEventArgs(Keys.Enter)));
        }

        public static MAIN LoggedIn(string user = "admin")
        {
            List<string> boxes;
            MAIN main = Start(out boxes);
            // The boxes shown by the login are dropped, so a failed login shows up only when the
            // menu is used.
            Login(main, user, "1234");
            return main;
        }

        /// <summary>The menu button of a screen, as SetMenu built it.</summary>
        public static Button MenuButton(MAIN main, string formCd)
        {
            foreach (TabPage tab in Ui.Get<TabControl>(main, "tabMenu").TabPages)
                foreach (Control c in tab.Controls)
                    if (((string)c.Tag).Split('|')[0] == formCd) return (Button)c;
            // Null when no screen matches, and InScreen then throws at button.Parent.
            return null;
        }

        /// <summary>On the UI thread: logs in, opens the screen from the menu and runs the body in it.</summary>
        public static void Screen(string formCd, Action<BASE> body, string user = "admin")
        {
            Ui.Run(() =>
            {
                using (MAIN main = LoggedIn(user))
                    InScreen(main, formCd, body);
            });
        }

        /// <summary>
        /// Presses the screen's menu button (MAIN.btn_Click opens it with ShowDialog), runs the body in the open
        /// screen, then closes it.
        /// </summary>
        public static void InScreen(MAIN main, string formCd, Action<BASE> body)
        {
            Exception error = null;
            bool ran = false;
            // ShowDialog blocks until the screen closes, but the timer still ticks inside its
            // modal loop. That is why the timer must start before the click.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    // A screen is found by its type name, which must equal formCd.
                    if (f.GetType().Name != formCd || !f.Visible) continue;
                    timer.Stop();
                    ran = true;
                    // Closing the form in finally, even after a failure, ends ShowDialog so that
                    // PerformClick returns.
                    try { body((BASE)f); }
                    catch (Exception ex) { error = ex; }
                    finally { f.Close(); }
                    break;
                }
            };
            timer.Start();
            Button button = MenuButton(main, formCd);
            Ui.Get<TabControl>(main, "tabMenu").SelectedTab = (TabPage)button.Parent;
            button.PerformClick();
            timer.Stop();
            timer.Dispose();
            // The error is rethrown on the test's own call path, with the original kept as the
            // inner exception.
            if (error != null) throw new Exception(error.Message, error);
            Assert.True(ran, formCd + " did not open");
        }

        /// <summary>Types the text into the box and presses Enter.</summary>
        public static List<string> Enter(Control form, string textBox, string text, params string[] answers)
        {
            TextBox box = Ui.Get<TextBox>(form, textBox);
            box.Text = text;
            // OnKeyDown is protected, so reflection is used to raise the KeyDown handlers as a
            // real key press would.
            return Ui.Boxes(() => typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) }), answers);
        }

        /// <summary>A scan, raised off the UI thread as the scanner raises it; returns the boxes shown.</summary>
        public static List<string> Scan(string data, params string[] answers)
        {
            return Ui.Boxes(() =>
            {
                // Another thread calls the scan handler, as the scanner does. Pumping messages
                // meanwhile lets any work it sends to the UI thread run instead of waiting.
                Thread reader = new Thread(() => clsVal.cScan.OnScanRead(null, new ImagerNet.ImagerDataArgs(data)));
                reader.Start();
                while (reader.IsAlive) { Application.DoEvents(); Thread.Sleep(10); }
            }, answers);
        }

        /// <summary>Presses the scanner's trigger key on the screen.</summary>
        public static List<string> Trigger(Form form)
        {
            return Ui.Boxes(() => typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(form, new object[] { new KeyEventArgs((Keys)154) }));
        }

        public static List<string> Click(Form form, string button, params string[] answers)
        {
            return Ui.Boxes(() => Ui.Get<Button>(form, button).PerformClick(), answers);
        }

        /// <summary>Ticks or unticks the check box as a tap on it does.</summary>
        public static void Tick(Form form, string checkBox)
        {
            // OnClick toggles the state when AutoCheck is set and also raises Click, as a tap
            // does. Setting Checked directly would skip Click.
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(Ui.Get<CheckBox>(form, checkBox), new object[] { EventArgs.Empty });
        }

        public static DataTable Grid(Form form, string grid)
        {
            return (DataTable)Ui.Get<DataGrid>(form, grid).DataSource;
        }

        public static DataTable List(Form form, string ucBcdList = "ucBcdList")
        {
            return Ui.Get<CALLAVIO.UserControls.ucBcdList>(form, ucBcdList).BcdList;
        }

        /// <summary>Selects the row of the grid whose column holds the value, as a tap on it does.</summary>
        public static void Select(DataGrid grid, string column, string value)
        {
            DataTable table = (DataTable)grid.DataSource;
            for (int i = 0; i < table.Rows.Count; i++)
                if (Convert.ToString(table.Rows[i][column]) == value) grid.CurrentRowIndex = i;
        }

        public static DatabaseServiceClientHelper Helper(ProtocolKind protocol = ProtocolKind.Http, string password = "<PASSWORD>")
        {
            DatabaseServiceClientHelper helper = new DatabaseServiceClientHelper();
            helper.DatabaseServiceSettings = new ServiceSettings
            {
                IPAddress = "127.0.0.1", Port = protocol == ProtocolKind.Socket ? 8102 : 8101, ServiceName = "LMS_PDA",
                UserID = "<USER_ID>", Password = password, Protocol = protocol, TimeoutMinute = 1,
            };
            return helper;
        }

        public static System.Data.DataTable Sql(string sql)
        {
            DatabaseServiceClientHelper helper = Helper();
            helper.Sql.Append(sql);
            // This throws if the query yields no result set.
            return helper.ExecuteQueryReturnDataSet().ReturnDataSet.Tables[0];
        }

        public static string Value(string sql)
        {
            DataTable table = Sql(sql);
            // Returns null for no rows. A database NULL in the first cell gives an empty string.
            return table.Rows.Count == 0 ? null : Convert.ToString(table.Rows[0][0]);
        }

        /// <summary>A column of the serial's row in LMS.SERIAL_MST.</summary>
        public static string Serial(string serial, string column)
        {
            return Value("SELECT " + column + " FROM LMS.SERIAL_MST WHERE SERIAL = '" + serial + "'");
        }

        public static int Exec(string sql)
        {
            DatabaseServiceClientHelper helper = Helper();
            helper.Sql.Append(sql);
            // ReturnInt here is the number of rows affected.
            return helper.ExecuteQuery().ReturnInt;
        }
    }
}
