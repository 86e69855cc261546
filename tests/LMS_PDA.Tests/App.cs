using System.Collections.Generic;
using System.Windows.Forms;
using CALLAVIO.Forms.COM;
using ELVIVEX.SmartDevice.WCFClient;

namespace LMS_PDA.Tests
{
    /// <summary>
    /// The program as a user meets it: MAIN started as Program starts it, login, the menu; and SQL on the stand-in's database.
    /// </summary>
    static class App
    {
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
            Login(main, user, "1234");
            return main;
        }

        /// <summary>The menu button of a screen, as SetMenu built it.</summary>
        public static Button MenuButton(MAIN main, string formCd)
        {
            foreach (TabPage tab in Ui.Get<TabControl>(main, "tabMenu").TabPages)
                foreach (Control c in tab.Controls)
                    if (((string)c.Tag).Split('|')[0] == formCd) return (Button)c;
            return null;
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
            return helper.ExecuteQueryReturnDataSet().ReturnDataSet.Tables[0];
        }

        public static int Exec(string sql)
        {
            DatabaseServiceClientHelper helper = Helper();
            helper.Sql.Append(sql);
            return helper.ExecuteQuery().ReturnInt;
        }
    }
}
