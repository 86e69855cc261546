/*
 * Runs the handheld's start-up and sign-in screen. On load it compares its version with a server
 * version file and may hand off to an updater. Otherwise it configures the shared service
 * settings, fetches plants, system code, server clock and language table, and restores the last
 * plant, user and language from a Config.cnf file beside the executable. A valid login fills the
 * static clsVal fields, saves the config, builds a tabbed menu from the returned rows and starts
 * the shared scanner; each menu button opens a form found by name through reflection. State passes
 * between steps through clsVal, so the call order in MAIN_Load and SetBasic matters.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using CALLAVIO.Class;
using ELVIVEX.SmartDevice.WCFClient;

namespace CALLAVIO.Forms.COM
{
    /// <summary>
    /// The form keeps two panels at the same spot: pnlMain for sign-in, and pnlMenu for the menu,
    /// shown only after a successful login.
    /// </summary>
    public class MAIN : BASE
    {
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cboPlant;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.TextBox txtID;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPw;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Hidden until SetMenu finishes; logout hides it again.
        /// </summary>
        private System.Windows.Forms.Panel pnlMenu;
        private System.Windows.Forms.Button btnLogout;
        private System.Windows.Forms.Label lblUser;
        /// <summary>
        /// Emptied and rebuilt by SetMenu on every login, with one tab per menu group.
        /// </summary>
        private System.Windows.Forms.TabControl tabMenu;
        private System.Windows.Forms.ComboBox cboLanguage;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label5;

        /// <summary>
        /// Imports from coredll.dll, the core system library on Windows CE devices; these calls
        /// change device-wide settings, not just this process.
        /// </summary>
        [DllImport("coredll.dll")]
        static extern uint SetTimeZoneInformation(ref TIME_ZONE_INFORMATION lpTZI);

        [DllImport("coredll.dll")]
        static extern uint SetSystemTime(ref SYSTEMTIME lpSystemTime);

        /// <summary>
        /// Managed mirror of the Win32 TIME_ZONE_INFORMATION layout; field order and the
        /// 32-character inline name buffers must stay as they are for marshalling to line up.
        /// </summary>
        struct TIME_ZONE_INFORMATION
        {
            /// <summary>
            /// Minutes added to local time to get UTC, so zones east of UTC have a negative value.
            /// </summary>
            public int Bias;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string StandardName;
            public SYSTEMTIME StandardDate;
            public int StandardBias;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string DaylightName;
            public SYSTEMTIME DaylightDate;
            public int DaylightBias;
        }

        /// <summary>
        /// Mirror of Win32 SYSTEMTIME: eight 16-bit fields in this exact order, with day of week
        /// placed before day of month.
        /// </summary>
        struct SYSTEMTIME
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMillisecond;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Full path of Config.cnf; it stays empty until SetBasic sets it, so SaveXml, GetXml and
        /// MakeXml only make sense after that.
        /// </summary>
        private string msConfigPath = "";
        public MAIN()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Designer layout puts pnlMenu at x 250 beside pnlMain; InitForm later moves it onto
        /// pnlMain and hides it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MAIN));
            this.pnlMain = new System.Windows.Forms.Panel();
            this.cboLanguage = new System.Windows.Forms.ComboBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.btnExit = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.btnLogin = new System.Windows.Forms.Button();
            this.txtID = new System.Windows.Forms.TextBox();
            this.cboPlant = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtPw = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.pnlMenu = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.btnLogout = new System.Windows.Forms.Button();
            this.lblUser = new System.Windows.Forms.Label();
            this.tabMenu = new System.Windows.Forms.TabControl();
            this.pnlMain.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel9.SuspendLayout();
            this.pnlMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.cboLanguage);
            this.pnlMain.Controls.Add(this.pictureBox1);
            this.pnlMain.Controls.Add(this.panel1);
            this.pnlMain.Controls.Add(this.label4);
            this.pnlMain.Controls.Add(this.lblVersion);
            this.pnlMain.Controls.Add(this.label6);
            this.pnlMain.Location = new System.Drawing.Point(3, 3);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(234, 262);
            // 
            // cboLanguage
            // 
            this.cboLanguage.Location = new System.Drawing.Point(7, 81);
            this.cboLanguage.Name = "cboLanguage";
            this.cboLanguage.Size = new System.Drawing.Size(100, 22);
            this.cboLanguage.TabIndex = 18;
            this.cboLanguage.SelectedIndexChanged += new System.EventHandler(this.cboLanguage_SelectedIndexChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(26, 7);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(188, 67);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel9);
            this.panel1.Controls.Add(this.label13);
            this.panel1.Location = new System.Drawing.Point(4, 103);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(226, 158);
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.btnExit);
            this.panel9.Controls.Add(this.label12);
            this.panel9.Controls.Add(this.btnLogin);
            this.panel9.Controls.Add(this.txtID);
            this.panel9.Controls.Add(this.cboPlant);
            this.panel9.Controls.Add(this.label1);
            this.panel9.Controls.Add(this.txtPw);
            this.panel9.Controls.Add(this.label2);
            this.panel9.Location = new System.Drawing.Point(4, 4);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(218, 150);
            // 
            // btnExit
            // 
            this.btnExit.BackColor = System.Drawing.SystemColors.MenuText;
            this.btnExit.ForeColor = System.Drawing.Color.White;
            this.btnExit.Location = new System.Drawing.Point(113, 118);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(86, 25);
            this.btnExit.TabIndex = 4;
            this.btnExit.Tag = "EXIT";
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label12.Location = new System.Drawing.Point(19, 13);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(83, 20);
            this.label12.Tag = "PLANT";
            this.label12.Text = "PLANT";
            // 
            // btnLogin
            // 
            this.btnLogin.BackColor = System.Drawing.SystemColors.MenuText;
            this.btnLogin.ForeColor = System.Drawing.Color.White;
            this.btnLogin.Location = new System.Drawing.Point(19, 118);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(86, 25);
            this.btnLogin.TabIndex = 3;
            this.btnLogin.Tag = "LOGIN";
            this.btnLogin.Text = "Login";
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // txtID
            // 
            this.txtID.Location = new System.Drawing.Point(83, 62);
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(115, 21);
            this.txtID.TabIndex = 1;
            this.txtID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtID_KeyDown);
            // 
            // cboPlant
            // 
            this.cboPlant.Location = new System.Drawing.Point(19, 35);
            this.cboPlant.Name = "cboPlant";
            this.cboPlant.Size = new System.Drawing.Size(179, 22);
            this.cboPlant.TabIndex = 14;
            this.cboPlant.SelectedIndexChanged += new System.EventHandler(this.cboPlant_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(9, 62);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 20);
            this.label1.Tag = "ID";
            this.label1.Text = "ID";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtPw
            // 
            this.txtPw.Location = new System.Drawing.Point(83, 88);
            this.txtPw.Name = "txtPw";
            this.txtPw.PasswordChar = '*';
            this.txtPw.Size = new System.Drawing.Size(115, 21);
            this.txtPw.TabIndex = 2;
            this.txtPw.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPw_KeyDown);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(9, 88);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 20);
            this.label2.Tag = "PW";
            this.label2.Text = "PW";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.FromArgb(((byte)(192)), ((byte)(0)), ((byte)(0)));
            this.label13.ForeColor = System.Drawing.Color.FromArgb(((byte)(0)), ((byte)(0)), ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(2, 2);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(222, 154);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(102, 84);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 18);
            this.label4.Text = "DLMS";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(189, 86);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(40, 17);
            this.lblVersion.Text = "99.99";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(162, 86);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(34, 17);
            this.label6.Text = "Ver.";
            // 
            // pnlMenu
            // 
            this.pnlMenu.Controls.Add(this.label5);
            this.pnlMenu.Controls.Add(this.btnLogout);
            this.pnlMenu.Controls.Add(this.lblUser);
            this.pnlMenu.Controls.Add(this.tabMenu);
            this.pnlMenu.Location = new System.Drawing.Point(250, 3);
            this.pnlMenu.Name = "pnlMenu";
            this.pnlMenu.Size = new System.Drawing.Size(234, 262);
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.FromArgb(((byte)(192)), ((byte)(0)), ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(5, 27);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(140, 1);
            // 
            // btnLogout
            // 
            this.btnLogout.BackColor = System.Drawing.SystemColors.MenuText;
            this.btnLogout.ForeColor = System.Drawing.Color.White;
            this.btnLogout.Location = new System.Drawing.Point(148, 3);
            this.btnLogout.Name = "btnLogout";
            this.btnLogout.Size = new System.Drawing.Size(86, 25);
            this.btnLogout.TabIndex = 5;
            this.btnLogout.Tag = "LOGOUT";
            this.btnLogout.Text = "Logout";
            this.btnLogout.Click += new System.EventHandler(this.btnLogout_Click);
            // 
            // lblUser
            // 
            this.lblUser.Location = new System.Drawing.Point(5, 8);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(140, 19);
            this.lblUser.Text = "xxx(admin)";
            // 
            // tabMenu
            // 
            this.tabMenu.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tabMenu.Location = new System.Drawing.Point(0, 31);
            this.tabMenu.Name = "tabMenu";
            this.tabMenu.SelectedIndex = 0;
            this.tabMenu.Size = new System.Drawing.Size(234, 231);
            this.tabMenu.TabIndex = 4;
            // 
            // MAIN
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(520, 268);
            this.Controls.Add(this.pnlMenu);
            this.Controls.Add(this.pnlMain);
            this.Name = "MAIN";
            this.Text = "LMS_PDA";
            this.Load += new System.EventHandler(this.MAIN_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MAIN_Closing);
            this.pnlMain.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.pnlMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// InitForm must run first because it fills lblVersion, which CheckUpdate compares with the
        /// server. If an updater was launched, the form closes before any device or service setup.
        /// </summary>
        private void MAIN_Load(object sender, EventArgs e)
        {
            try
            {
                InitForm();

                //  마스터 시작 부분에 Update함수 넣어주기.
                if (CheckUpdate())
                {
                    this.Close();
                    return;
                }

                SetBasic();

                // Convert.ToString of a null SelectedValue gives "", so with no plant selected
                // focus goes to the plant box; otherwise the first empty field gets focus.
                if (Convert.ToString(cboPlant.SelectedValue) == "") cboPlant.Focus();
                else if (txtID.Text == "") txtID.Focus();
                else txtPw.Focus();
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// Releases the shared scanner created at login; this runs for Exit, for the close after an
        /// update hand-off, and for any other close.
        /// </summary>
        private void MAIN_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                if (clsVal.cScan != null) clsVal.cScan.TermReader();
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        // 비밀번호 입력에서 키 다운이벤트
        private void txtPw_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter in the password box acts as the Login button; the null event args are
                // never read.
                if (e.KeyCode == Keys.Enter) btnLogin_Click(this, null);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        // 아이디 입력에서 키 다운이벤트
        private void txtID_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter in the ID box only moves on to the password box.
                if (e.KeyCode == Keys.Enter) txtPw.Focus();
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        // 1D.2D 체크 체인지(체크만 해준다)
        private void rdo1D_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        // 1D.2D 체크 체인지(체크만 해준다)
        private void rdo2D_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        // 언어 변경 시
        private void cboLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The chosen value is stored globally before SetLanguage re-labels this form.
                // Setting SelectedValue in SetBasic can also raise this handler.
                clsVal.sLanguage = Convert.ToString(cboLanguage.SelectedValue);
                SetLanguage(this);

                txtID.Focus();
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        // Plant cbo 변경
        private void cboPlant_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The plant choice is only read at login, so here it just moves focus.
                txtID.Focus();
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        // 로그인 버튼 클릭
        private void btnLogin_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks run in screen order (plant, ID, password) and stop at the first missing
                // one, showing its message code and focusing it. A whitespace-only ID or password
                // counts as empty.
                if (Convert.ToString(cboPlant.SelectedValue) == "")
                {
                    ShowMessage(-1, "SYS_COMM_0022");
                    cboPlant.Focus();
                    return;
                }
                if (txtID.Text.Trim() == "")
                {
                    ShowMessage(-1, "SYS_USER_0007");
                    txtID.Focus();
                    return;
                }
                if (txtPw.Text.Trim() == "")
                {
                    ShowMessage(-1, "SYS_USER_0008");
                    txtPw.Focus();
                    return;
                }
                Login();
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        // 로그아웃 버튼 클릭
        private void btnLogout_Click(object sender, EventArgs e)
        {
            try
            {
                // Logout only hides the menu and clears the password; the clsVal values and the
                // scanner stay as set at the last login.
                if (DialogResult.Yes == ShowMessage(1, "SYS_COMM_0004"))
                {
                    pnlMenu.Visible = false;
                    txtPw.Text = "";
                    txtPw.Focus();
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing raises MAIN_Closing, which shuts the scanner reader down.
                if (ShowMessage(1, "SYS_COMM_0005") == DialogResult.Yes) this.Close();
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        #region WCF 셋팅하기
        /// <summary>
        /// Fills clsVal.set and hands it to clsVal.dHelper. When GetIP returns "", it stops after a
        /// message and leaves the settings untouched.
        /// </summary>
        public void WCFSet()
        {
            try
            {
                string host = this.GetIP();
                if (host == "")
                {
                    ShowMessage(2, "IP is not set.");
                    return;
                }

                clsVal.set.IPAddress = "203.0.113.10";
                // A zero ping result switches to the second server address; any other result keeps
                // the first. A set LMS_PDA_SERVER environment variable overrides both.
                CALLAVIO.Class.PingHelper helper = new PingHelper();
                int a = helper.Ping(System.Net.IPAddress.Parse("203.0.113.10"));
                if (a != 0)
                {
                    clsVal.set.IPAddress = "203.0.113.10";
                }
                else
                {
                    clsVal.set.IPAddress = "203.0.113.20";
                }
                if (Environment.GetEnvironmentVariable("LMS_PDA_SERVER") != null) clsVal.set.IPAddress = Environment.GetEnvironmentVariable("LMS_PDA_SERVER");

                CALLAVIO.Class.Encryption helper1 = new Encryption();

                // The service account, HTTP on port 8101, the service name and a one-minute
                // timeout complete the settings before they are assigned.
                clsVal.set.UserID = "<USER_ID>";
                clsVal.set.Password = "<PASSWORD>";
                clsVal.set.Protocol = ELVIVEX.SmartDevice.WCFClient.ProtocolKind.Http;
                clsVal.set.Port = 8101;
                clsVal.set.ServiceName = "LMS_PDA";
                clsVal.set.TimeoutMinute = 1;
                clsVal.dHelper.DatabaseServiceSettings = clsVal.set;
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
            
        }
        #endregion

        // Form관련 담당함수
        #region 0. Form 설정부분 담당함수

        // 컨트롤 초기화
        private void InitForm()
        {
            try
            {
                // Moves the menu panel on top of the sign-in panel and hides it until login.
                pnlMenu.Location = new Point(3, 3);
                pnlMenu.Visible = false;

                string[] vers = Assembly.GetExecutingAssembly().FullName.Split(',');
                string[] vers2 = vers[1].Split('=');
                string[] vers3 = vers2[1].Split('.');
                lblVersion.Text = vers3[0] + "." + vers3[1];

                // Language choices: DSP is the text shown, and VAL is the value kept in
                // clsVal.sLanguage and the config file.
                DataTable dTable = new DataTable();

                dTable.Columns.Add("DSP");
                dTable.Columns.Add("VAL");

                DataRow dRow = dTable.NewRow();
                dRow["DSP"] = "Local";
                dRow["VAL"] = "LOCAL";
                dTable.Rows.Add(dRow);

                dRow = dTable.NewRow();
                dRow["DSP"] = "English";
                dRow["VAL"] = "ENGLISH";
                dTable.Rows.Add(dRow);

                dRow = dTable.NewRow();
                dRow["DSP"] = "Korean";
                dRow["VAL"] = "KOREAN";
                dTable.Rows.Add(dRow);

                SetComboBox(this, cboLanguage, dTable);
                
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        // 기본셋팅
        private void SetBasic()
        {
            try
            {
                // Folder of the running assembly; both the config file and the updater path are
                // resolved relative to it.
                string sPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
                clsVal.sPath = sPath;
                msConfigPath = Path.Combine(clsVal.sPath, "Config.cnf");

                // Device check and service settings come first. GetBasicInfo then fills the plant
                // list and language table used by SetLanguage. The saved plant is applied only
                // afterwards, since SelectedValue can only match rows already in the combo box.
                InitDevice(); // 디바이스 기기 체크
                WCFSet();
                GetBasicInfo(); // 콤보박스, 포탈엠, 시스템코드, 시간셋팅 등을 조회한다.
                SetLanguage(this);

                // A missing file is created as an empty skeleton and not read back, so in that
                // case clsVal keeps its current values.
                if (File.Exists(msConfigPath)) GetXml(); // xml설정파일이 있으면, 읽어들이고
                else MakeXml(); // 없으면, xml설정 파일을 만든다.
                // Empty saved values leave the current selections alone; the user ID is copied
                // even when empty.
                if (clsVal.sLanguage != "") cboLanguage.SelectedValue = clsVal.sLanguage;
                if (clsVal.sPlant != "") cboPlant.SelectedValue = clsVal.sPlant;
                txtID.Text = clsVal.sUserId;
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        // 현재 디바이스 정보 읽기	
        private void InitDevice()
        {
            try
            {
                // Matching is on substrings of the version text. Anything containing "5.2.2" or
                // "5.1.1" is marked WM; among those, "5.2.29" gives M3B with AddPos 2 and anything
                // else gives M3U with AddPos 1. Example: 5.2.21234 contains "5.2.2" but not
                // "5.2.29", so it becomes M3U. All other versions are CE.
                OperatingSystem OSInfo = Environment.OSVersion;
                Version VerInfo = OSInfo.Version;

                if (VerInfo.ToString().IndexOf("5.2.2") > -1 || VerInfo.ToString().IndexOf("5.1.1") > -1)
                {
                    if (VerInfo.ToString().IndexOf("5.2.29") > -1)
                    {
                        clsVal.M3Model = "M3B";
                        clsVal.AddPos = 2;
                    }
                    else
                    {
                        clsVal.M3Model = "M3U";
                        clsVal.AddPos = 1;
                    }

                    clsVal.sPlatform = "WM";
                }
                else
                {
                    clsVal.sPlatform = "CE";
                }

                // Called only after clsVal.sPlatform and the model fields have been set.
                BaseReLoad();

            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }
        #endregion
        #region 1. 데이터 가져와야 하는 부분들
        // 콤보박스, 포탈, 시스템코드등 데이터 가져오기
        private void GetBasicInfo()
        {
            try

            {
                // Expects three tables: the plants for the combo box, one row holding SYS_CD,
                // DATETIME and GMT, and the language table kept in clsVal.tLanguage.
                ReturnDataStructure RDS = CallWCFService(this, "PKGPDA_COMM.GET_INIT", new string[0], new string[0]);
                if (RDS != null)
                {
                    SetComboBox(this, cboPlant, RDS.ReturnDataSet.Tables[0]);
                    clsVal.sSystem = Convert.ToString(RDS.ReturnDataSet.Tables[1].Rows[0]["SYS_CD"]);

                    string sDate = Convert.ToString(RDS.ReturnDataSet.Tables[1].Rows[0]["DATETIME"]);
                    string sGMT = Convert.ToString(RDS.ReturnDataSet.Tables[1].Rows[0]["GMT"]);
                    // An empty DATETIME skips the clock change. A GMT that is not an integer
                    // throws, which lands in the catch and also skips storing the language table.
                    if (sDate != "") SetSystemTime(int.Parse(sGMT), Convert.ToDateTime(sDate));

                    clsVal.tLanguage = RDS.ReturnDataSet.Tables[2];
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        // 로그인 체크
        private void Login()
        {
            try
            {
                // The MAC address is sent to the server as A_PCID along with the user lookup.
                string lsMacAddress = PCIdentificationHelper.GetMacAddress();

                ReturnDataStructure RDS;
                // Parameter names and values are matched by position, so both arrays must keep the
                // same order.
                RDS = CallWCFService(this,
                                     "PKGPDA_COMM.CHK_USER",
                                     new string[] { "A_SYSCD", "A_PLANT", "A_USER", "A_PCID", "A_LANG" },
                                     new object[] { clsVal.sSystem, Convert.ToString(cboPlant.SelectedValue), txtID.Text.Replace("\r\n", ""), lsMacAddress, Convert.ToString(cboLanguage.SelectedValue) },
                                     2);

                if (RDS != null)
                {
                    // Success needs a zero ReturnInt, USE_YN of "Y" and the typed password equal
                    // to PWD in the first row. A nonzero return and a disabled account show the
                    // same message; a wrong password shows a different one. Line breaks are
                    // stripped from the typed ID and password before use.
                    if (RDS.ReturnInt == 0)
                    {
                        if (Convert.ToString(RDS.ReturnDataSet.Tables[0].Rows[0]["USE_YN"]) == "Y")
                        {
                            if (txtPw.Text.Replace("\r\n", "") == Convert.ToString(RDS.ReturnDataSet.Tables[0].Rows[0]["PWD"]))
                            {
                                PlaySound(0);

                                // Globals are set before SaveXml so the file records this plant
                                // and user; the stored user ID is the raw text box value.
                                clsVal.sPlant = Convert.ToString(cboPlant.SelectedValue);
                                clsVal.sPlantNm = cboPlant.Text;
                                clsVal.sUserId = txtID.Text;
                                clsVal.sPCNO = Convert.ToString(RDS.ReturnDataSet.Tables[0].Rows[0]["PC_NO"]);
                                clsVal.sCust = Convert.ToString(RDS.ReturnDataSet.Tables[0].Rows[0]["CUST_CD"]);
                                clsVal.sCustNm = Convert.ToString(RDS.ReturnDataSet.Tables[0].Rows[0]["CUST_FULL_NM"]);
                                SaveXml(); // 로그인에 성공했으니, 마지막으로 로그인한 날짜를 기입하는 의미에서 xml을 저장한다.
                                lblUser.Text = RDS.ReturnDataSet.Tables[0].Rows[0]["EHR_NM"] + "(" + clsVal.sPlantNm + ")";

                                // The menu panel becomes visible only if SetMenu runs to its end.
                                SetMenu(RDS.ReturnDataSet.Tables[1]); // 메뉴 테이블을 넘겨서 메뉴를 설정하고 성공시, 스캔클래스를 초기화 힌다.

                                //EXE파일을 실행하면 Static 변수의 영역위에 Scan에 대한 인스턴스를 생성한다.
                                if (clsVal.cScan == null)
                                {
                                    // The scanner instance lives in clsVal for the whole process:
                                    // it is created at the first login and only re-initialised on
                                    // later ones.
                                    clsVal.cScan = new clsScan();
                                    clsVal.cScan.ScanInit();
                                }
                                else
                                {
                                    clsVal.cScan.ScanInit();
                                }
                                
                            }
                            else ShowMessage(-1, "SYS_USER_0005");
                        }
                        else ShowMessage(-1, "SYS_USER_0009");
                    }
                    else ShowMessage(-1, "SYS_USER_0009");
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        // 메뉴 구성
        private void SetMenu(DataTable dTable)
        {
            try
            {
                // Unhooks btn_Click from the old buttons before clearing, so a rebuilt menu leaves
                // no handlers on discarded buttons.
                foreach (TabPage tp in tabMenu.TabPages)
                {
                    foreach (Control ctrl in tp.Controls)
                    {
                        ctrl.Click -= new EventHandler(btn_Click);
                    }
                    tp.Controls.Clear();
                }
                tabMenu.TabPages.Clear();

                // Menu rows form a tree by UPR_SEQ: the first row with UPR_SEQ 0 is the root, its
                // children become tabs, and their children become buttons. With no root row,
                // dRow[0] throws and the menu stays hidden.
                DataRow[] dRow = dTable.Select(string.Format("UPR_SEQ = {0}", 0));
                string lsSeq = Convert.ToString(dRow[0]["MENU_SEQ"]);
                DataRow[] dRows = dTable.Select(string.Format("UPR_SEQ = {0}", lsSeq));

                foreach (DataRow TMPRow in dRows)
                {
                    // TABPAGE Add
                    TabPage tBtn = new TabPage();
                    tBtn.Text = Convert.ToString(TMPRow["MENU_NM"]);
                    tBtn.AutoScroll = true;
                    DataRow[] dRows2 = dTable.Select(string.Format("UPR_SEQ = {0}", Convert.ToString(TMPRow["MENU_SEQ"])));
                    // Buttons are 60 pixels high and 70 apart, so their tops sit at 10, 80, 150
                    // and so on; the tab scrolls when they overflow.
                    int ypos = 10;

                    foreach (DataRow TMPRow2 in dRows2)
                    {
                        // BUTTON Add
                        Button Btn = new Button();
                        Btn.Click += new EventHandler(btn_Click);
                        tBtn.Controls.Add(Btn);
                        Btn.Location = new Point(20, ypos);
                        Btn.Size = new Size(430, 60);
                        Btn.BackColor = SystemColors.MenuText;
                        Btn.Font = new Font("Tahoma", 11F, FontStyle.Bold);
                        Btn.ForeColor = Color.White;
                        Btn.Text = Convert.ToString(TMPRow2["MENU_NM"]);
                        // Packs the target form code, role and parameter as "code|role|param" for
                        // btn_Click to split.
                        Btn.Tag = TMPRow2["FORM_CD"] + "|" + TMPRow2["FORM_ROLE"] + "|" + TMPRow2["FORM_PARAM"];
                        ypos = ypos + 70;
                    }

                    tabMenu.TabPages.Add(tBtn);
                }
                pnlMenu.Visible = true;
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        // 버튼 클릭
        private void btn_Click(object sender, EventArgs e)
        {
            try
            {
                // Tag fields are read by position; a Tag with fewer than three parts throws and
                // only shows a message.
                string FormCD = Convert.ToString((sender as Button).Tag).Split('|')[0];
                string FormRole = Convert.ToString((sender as Button).Tag).Split('|')[1];
                string FormParam = Convert.ToString((sender as Button).Tag).Split('|')[2];

                // Text before the first '_' in the form code names the sub-namespace: code ABC_01
                // resolves to type CALLAVIO.Forms.ABC.ABC_01 in this assembly.
                string FormPath = FormCD.Split('_')[0];

                Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();

                // If no such type exists or it does not derive from BASE, cMenu is null and the
                // next line throws into the catch.
                BASE cMenu = asm.CreateInstance("CALLAVIO.Forms." + FormPath + "." + FormCD) as BASE;

                cMenu.msFormRole = FormRole;
                cMenu.msFormParam = FormParam;
                cMenu.Text = (sender as Button).Text;
                // Modal: the menu stays blocked until the child form closes, and the form is
                // disposed afterwards.
                cMenu.ShowDialog();
                cMenu.Dispose();

            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }
        #endregion
        #region 2. Config Xml 관련 부분
        // xml 저장
        public void SaveXml()
        {
            try
            {
                // Rebuilds the whole file each time: a Config root holding one Data element, with
                // Plant, UserId, Language and Scanner under Data. The old file is overwritten.
                XmlDocument XDoc = new XmlDocument();
                XmlNode root = XDoc.CreateElement("Config");
                root.InnerText = "";
                XDoc.AppendChild(XDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
                XDoc.AppendChild(root);
                XmlElement element = XDoc.CreateElement("Data");
                root.AppendChild(element);

                XMLInnerText(root, XDoc, "Plant", clsVal.sPlant);
                XMLInnerText(root, XDoc, "UserId", clsVal.sUserId);
                XMLInnerText(root, XDoc, "Language", clsVal.sLanguage);
                XMLInnerText(root, XDoc, "Scanner", clsVal.sScanner);

                XDoc.Save(msConfigPath);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        // xml 읽기
        public void GetXml()
        {
            try
            {
                // Reads the children of the root's first child, the Data element. A root with no
                // children throws and leaves clsVal unchanged.
                XmlDocument XDoc = new XmlDocument();
                XDoc.Load(msConfigPath);
                XmlNodeList nodeList;
                XmlElement musicElement = XDoc.DocumentElement;

                nodeList = musicElement.ChildNodes;
                nodeList = nodeList.Item(0).ChildNodes;

                // Defaults apply only when a tag is missing: Language falls back to LOCAL and
                // Scanner to 1D. A tag that is present but empty gives "".
                clsVal.sPlant = FindNodeInnerText(nodeList, "Plant", "");
                clsVal.sUserId = FindNodeInnerText(nodeList, "UserId", "");
                clsVal.sLanguage = FindNodeInnerText(nodeList, "Language", "LOCAL");
                clsVal.sScanner = FindNodeInnerText(nodeList, "Scanner", "1D");
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        // xml 만들기
        public void MakeXml()
        {
            try
            {
                // Writes the same Config/Data skeleton as SaveXml, with no values.
                XmlDocument XDoc = new XmlDocument();
                XmlNode root = XDoc.CreateElement("Config");
                root.InnerText = "";
                XDoc.AppendChild(XDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
                XDoc.AppendChild(root);
                XmlElement element = XDoc.CreateElement("Data");
                root.AppendChild(element);
                XDoc.Save(msConfigPath);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        // xml에 저장하기(태그, 글자 명시)
        public void XMLInnerText(XmlNode root, XmlDocument XDoc, string sStr, string sValue)
        {
            try
            {
                // Appends to root.LastChild, which is the Data element in SaveXml; a null or empty
                // value leaves the element empty rather than skipping it.
                XmlElement element = null;
                element = XDoc.CreateElement(sStr);
                if (!string.IsNullOrEmpty(sValue)) element.InnerText = sValue;
                root.LastChild.AppendChild(element);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        // 노드안에 있는 글자 가져오기
        public string FindNodeInnerText(XmlNodeList sNode, string sStr, string tmpString)
        {
            try
            {
                // Names compare case-insensitively and the first match wins, returning its text
                // even if empty. With no match or an error, the fallback is returned, and a null
                // fallback becomes "". Example: "plant" finds Plant, and a missing Scanner tag
                // returns "1D".
                for (int i = 0; i <= sNode.Count - 1; i++)
                {
                    if (sNode.Item(i).Name.ToLower() == sStr.ToLower())
                    {

                        return sNode.Item(i).InnerText;

                    }
                }
            }
            catch
            {
                if (!string.IsNullOrEmpty(tmpString))
                {

                    return tmpString;

                }
                else
                {

                    return "";

                }
            }


            if (!string.IsNullOrEmpty(tmpString))
            {
                return tmpString;
            }
            else
            {
                return "";
            }

        }
        #endregion
        #region 3. Update 관련 부분
        /// <summary>
        /// Returns true only when the updater was launched, which tells MAIN_Load to close the
        /// form; every failure returns false so start-up continues.
        /// </summary>
        private Boolean CheckUpdate()
        {
            #region 변수설정
            string lsServer = null;
            string lsLocalVer = null;
            string lsSvrXml = null;
            string lsRunExePath = null;
            #endregion

            try
            {
                string host = this.GetIP();
                if (host == "")
                {
                    ShowMessage(2, "IP is not set.");
                    return false;
                }

                // Server choice follows WCFSet: the ping result picks the address and
                // LMS_PDA_SERVER overrides it, with the setup folder on port 7056.
                lsServer = "http://203.0.113.10:7056/PDA_SETUP/";
                CALLAVIO.Class.PingHelper helper = new PingHelper();
                int a = helper.Ping(System.Net.IPAddress.Parse("203.0.113.10"));
                if (a != 0)
                {
                    lsServer = "http://203.0.113.10:7056/PDA_SETUP/";
                }
                else
                {
                    lsServer = "http://203.0.113.20:7056/PDA_SETUP/";
                }
                if (Environment.GetEnvironmentVariable("LMS_PDA_SERVER") != null) lsServer = "http://" + Environment.GetEnvironmentVariable("LMS_PDA_SERVER") + ":7056/PDA_SETUP/";

                // The local version is the major.minor text that InitForm placed in lblVersion.
                lsLocalVer = lblVersion.Text;
                lsSvrXml = "\\PDA_Version.xml";
                // UPDATE.exe is expected beside the running assembly.
                lsRunExePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath), "UPDATE.exe");

                if (ChkUpdateVer(lsLocalVer, lsServer, lsSvrXml))
                {
                    if (System.IO.File.Exists(lsRunExePath))
                    {
                        if (RunExec(lsRunExePath))
                        {
                            return true;
                        }
                        else
                        {
                            ShowMessage(2, "Update failed.");
                            return false;
                        }
                    }
                    else
                    {
                        ShowMessage(2, "There is no update executable.");
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                return false;
            }
        }

        private Boolean ChkUpdateVer(string AsLocalVer, string AsSvrURL, string AsSvrXmlFile)
        {
            System.Xml.XmlNodeList nodeList = null;
            System.Xml.XmlDocument theXML = null;
            string AsSvrVersion = null;
            try
            {
                bool lUpdateYN = false;

                theXML = new System.Xml.XmlDocument();
                // With no resolver set, external references in the version file are not fetched.
                theXML.XmlResolver = null;
                theXML.Load((AsSvrURL + AsSvrXmlFile));

                nodeList = theXML.GetElementsByTagName("AppVersion");
                // Takes the text of the first AppVersion element; if none exists, indexing throws
                // and the method returns false.
                AsSvrVersion = nodeList[0].FirstChild.Value;

                // This is plain string inequality, not an ordering: a local "1.2" against a server
                // "1.10" or "1.1" triggers an update in both cases.
                if (AsLocalVer != AsSvrVersion) lUpdateYN = true;

                return lUpdateYN;
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                return false;
            }
        }


        private Boolean RunExec(string asRunExePath)
        {
            try
            {
                // Success only means the process started; the form does not wait for it.
                System.Diagnostics.Process.Start(asRunExePath, null);
                return true;
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                return false;
            }
        }
        #endregion
        #region 4. 시간 변경 관련 부분
        /// <summary>
        /// Win32 SetSystemTime expects UTC, so the server's local time is shifted back by the GMT
        /// offset first. With GMT 9, 18:30 becomes 09:30, and 05:00 becomes 20:00 on the previous
        /// day.
        /// </summary>
        private void SetDateTime(int GMT, DateTime SDate)
        {
            try
            {
                SYSTEMTIME SysTime;
                SysTime = new SYSTEMTIME();

                SDate = SDate.AddHours(-GMT);

                SysTime.wYear = Convert.ToUInt16(SDate.Year);
                SysTime.wMonth = Convert.ToUInt16(SDate.Month);
                SysTime.wDay = Convert.ToUInt16(SDate.Day);
                // Converting the DayOfWeek enum yields 0 for Sunday through 6 for Saturday,
                // matching the SYSTEMTIME numbering.
                SysTime.wDayOfWeek = Convert.ToUInt16(SDate.DayOfWeek);
                SysTime.wHour = Convert.ToUInt16(SDate.Hour);
                SysTime.wMinute = Convert.ToUInt16(SDate.Minute);
                SysTime.wSecond = Convert.ToUInt16(SDate.Second);
                SysTime.wMillisecond = Convert.ToUInt16(SDate.Millisecond);

                // Resolves to the coredll import because the argument is a ref SYSTEMTIME, not to
                // the (int, DateTime) overload below.
                SetSystemTime(ref SysTime);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// Sets the zone first, then the clock. Only Bias is filled; the names and daylight fields
        /// stay at their defaults.
        /// </summary>
        private void SetSystemTime(int GMT, DateTime SetTime)
        {
            try
            {
                TIME_ZONE_INFORMATION timeZoneInfo;
                timeZoneInfo = new TIME_ZONE_INFORMATION();

                // Bias is in minutes with the opposite sign of the offset: GMT 9 gives -540, and
                // GMT -5 gives 300.
                timeZoneInfo.Bias = -GMT * 60;
                SetTimeZoneInformation(ref timeZoneInfo);

                // The same offset drives the UTC conversion, so zone and clock agree.
                SetDateTime(GMT, SetTime);

            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }
        #endregion
    }
}
