/*
 * Looks up a serial and scraps it. A serial typed with Enter or scanned is sent to GET_BCD_INFO1,
 * and every column of the first returned row is listed in lblInfo. Save, after a confirmation,
 * sends the serial in txtPlt to SCRAP_MAT together with the plant, clsVal.sPCNO and the user.
 * lblInfo's text doubles as state: while it is not blank, further scans are ignored, and it is
 * blanked by editing the serial, by INIT and after a successful scrap. Scanner events from
 * clsVal.cScan are marshalled to the UI thread, and the subscription lasts from load to closing.
 */
#region USING

using System;
using System.Drawing;
using System.Windows.Forms;
using CALLAVIO.Class;
using ELVIVEX.SmartDevice.WCFClient;

#endregion USING

namespace CALLAVIO.Forms.PDA
{
    /// <summary>
    /// PDA_D007
    /// 설    명 : 시리얼 조회 및 폐기
    /// </summary>
    public class PDA_D007 : CALLAVIO.Forms.COM.BASE
    {
        #region [ INSTANCE ]
        private Button btnClose;
        private Label label2;
        private TextBox txtPlt;
        /// <summary>
        /// Holds the looked-up serial details; non-blank text blocks new scans.
        /// </summary>
        private Label lblInfo;
        private Button btnINIT;
        private Button btnSave;
        #endregion

        #region [ VARIABLE ]

        /// <summary>
        /// Cleared together with lblInfo at every reset.
        /// </summary>
        private String mSAlcCd = "";
        #endregion VARIABLE

        #region [ CONSTRUCTOR ]

        public PDA_D007()
        {
            InitializeComponent();
        }

        #endregion CONSTRUCTOR

        #region [ EVENT ]

        /// <summary>
        /// FORM LOAD EVENT
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PDA_D007_Load(object sender, EventArgs e)
        {
            try
            {
                // Any role other than "W" disables scrapping; lookups still work.
                if (msFormRole != "W") btnSave.Enabled = false;
                lblInfo.Text = "";
                txtPlt.Text = "";
                mSAlcCd = "";
                checkBox1_CheckStateChanged(null, null);

                // Subscribes to the scanner once here; the Closing handler removes the same
                // subscription.
                SetScanEvent(true);
                SetLanguage(this);

            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// FORM CLOSING EVENT
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PDA_D007_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Detaches this form's handlers from the shared scanner object so later scans no
                // longer reach it.
                SetScanEvent(false);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }
        private void txtPlt_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter runs the lookup on the typed text even when details are already shown,
                // unlike a scan.
                if (e.KeyCode == Keys.Enter) GetSerialInfo(txtPlt.Text);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }

        }
        /// <summary>
        /// Editing the serial blanks the details, which also lets the next scan through.
        /// </summary>
        private void txtPlt_TextChanged(object sender, EventArgs e)
        {
            try
            {
                lblInfo.Text = "";
                mSAlcCd = "";
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        #endregion EVENT

        #region [ BUTTON Click EVENT ]

        /// <summary>
        /// 화면닫기 버튼 Click EVENT
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }


        #endregion BUTTON Click EVENT

        #region [ SCAN DATA PROCESSING ]
        private void ScanEvent(String sData)
        {
            try
            {
                // Invoke runs ScanDataProcessing on the thread that owns the form and waits for
                // it, so controls are updated from that thread.
                this.Invoke(new ScanEventCallBack(this.ScanDataProcessing), new object[] { sData });
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }
        private delegate void ScanEventCallBack(String sData);

        private void ScanDataProcessing(String sData)
        {
            try
            {
                // Detached while processing so a scan is not handled in the middle of another.
                this.SetScanEvent(false);
                // A scan is taken only when no details are shown. To scan the next serial, the
                // screen is cleared by INIT, a successful scrap or an edit of the box.
                if (lblInfo.Text.Trim() == "")
                {
                    txtPlt.Text = sData;
                    GetSerialInfo(sData);
                }
                this.SetScanEvent(true);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                this.SetScanEvent(false);
                // Removing before adding reattaches the handler without adding a second copy when
                // it was still attached.
                this.SetScanEvent(true);
            }
        }

        /// <summary>
        /// Attaches or detaches the key handler and the scanner event together; calls must stay
        /// paired, since adding twice would make each scan run twice.
        /// </summary>
        private void SetScanEvent(bool bConnection)
        {
            try
            {
                if (bConnection)
                {
                    this.KeyDown += new KeyEventHandler(Form_KeyDown);
                    clsVal.cScan.ScanEvent += new clsScan.ScanEventHandler(ScanEvent);
                }
                else
                {
                    this.KeyDown -= new KeyEventHandler(Form_KeyDown);
                    clsVal.cScan.ScanEvent -= new clsScan.ScanEventHandler(ScanEvent);
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyValue == 0x9A || e.KeyValue == 0x98
                    || e.KeyValue == 0x99 || e.KeyValue == 0x9B)
                { }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }
        #endregion

        #region [ GET CAR ORDER INFO ]

        /// <summary>
        /// The query reads txtPlt.Text rather than sData. Both callers leave the serial in that box
        /// first, so the two values match.
        /// </summary>
        private void GetSerialInfo(string sData)
        {
            try
            {
                lblInfo.Text = "";
                mSAlcCd = "";
                String sServiceName = "PKGPDA_PROC.GET_BCD_INFO1";

                ReturnDataStructure rds = CallWCFService(this, sServiceName, new string[] { "A_SERIAL", "A_STOCK" }, new object[] { txtPlt .Text, "Y" });
                if (rds != null)
                {
                    if (rds.ReturnInt == 0)
                    {
                        String slbl = "";
                        // Lists every column of the first row, one per line; a row with values X
                        // and Y gives "X\r\nY\r\n".
                        for (int i = 0; i < rds.ReturnDataSet.Tables[0].Columns.Count; i++)
                        {
                            slbl = slbl + rds.ReturnDataSet.Tables[0].Rows[0][i] + "\r\n";
                        }
                        lblInfo.Text = slbl;
                    }
                    else
                    {
                        // A nonzero ReturnInt shows ReturnString and leaves lblInfo blank, so
                        // scanning stays open.
                        ShowMessage(-1, rds.ReturnString);
                        return;
                    }
                }

            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        #endregion
        #region [ TEST ]
        /// <summary>
        /// Resets the serial, details and code; clearing txtPlt also raises TextChanged, which
        /// blanks the same fields.
        /// </summary>
        private void btnINIT_Click(object sender, EventArgs e)
        {
            lblInfo.Text = "";
            txtPlt.Text = "";
            mSAlcCd = "";
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Asks for confirmation, then sends the trimmed text of txtPlt as the serial,
                // together with plant, clsVal.sPCNO and user.
                if (ShowMessage(1, "SYS_PRC_0018") != DialogResult.Yes)
                {
                    return;
                }
                String sServiceName = "PKGPDA_PROC.SCRAP_MAT";

                ReturnDataStructure rds = CallWCFService(this, sServiceName,
                    new string[] { "A_PLANT", "A_PCNO","A_SERIAL", "A_USER" },
                    new object[] { clsVal.sPlant, clsVal.sPCNO, txtPlt.Text.Trim(), clsVal.sUserId });

                if (rds != null)
                {
                    if (rds.ReturnInt == 0)
                    {
                        ShowMessage(0, "DBMSG_SUCCESS");
                        // After a successful scrap, the screen is reset so the next serial can be
                        // scanned.
                        btnINIT_Click(null, null);
                    }
                    else
                    {
                        ShowMessage(-1, rds.ReturnString);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        private void checkBox1_CheckStateChanged(object sender, EventArgs e)
        {
            
        }

        private void cboTruck_SelectedIndexChanged(object sender, EventArgs e)
        {
           
        }
        #endregion
        #region Microsoft Codes

        /// <summary> 
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPlt = new System.Windows.Forms.TextBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnINIT = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.SystemColors.MenuText;
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.Location = new System.Drawing.Point(164, 243);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(73, 22);
            this.btnClose.TabIndex = 17;
            this.btnClose.Tag = "CLOSE";
            this.btnClose.Text = "CLOSE";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 20);
            this.label2.Tag = "PALLET";
            this.label2.Text = "S/N";
            // 
            // txtPlt
            // 
            this.txtPlt.Location = new System.Drawing.Point(59, 3);
            this.txtPlt.Name = "txtPlt";
            this.txtPlt.Size = new System.Drawing.Size(104, 21);
            this.txtPlt.TabIndex = 26;
            this.txtPlt.TextChanged += new System.EventHandler(this.txtPlt_TextChanged);
            this.txtPlt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPlt_KeyDown);
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lblInfo.Location = new System.Drawing.Point(3, 25);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(234, 215);
            this.lblInfo.Tag = "";
            this.lblInfo.Text = "S/N : QR*20180111010000069NAK\r\nPART NO : F22S(97250-H8220)\r\nQTY : 6EA\r\nCAR TYPE : YB";
            // 
            // btnINIT
            // 
            this.btnINIT.BackColor = System.Drawing.SystemColors.MenuText;
            this.btnINIT.ForeColor = System.Drawing.Color.White;
            this.btnINIT.Location = new System.Drawing.Point(164, 3);
            this.btnINIT.Name = "btnINIT";
            this.btnINIT.Size = new System.Drawing.Size(73, 22);
            this.btnINIT.TabIndex = 31;
            this.btnINIT.Tag = "INIT";
            this.btnINIT.Text = "INIT";
            this.btnINIT.Click += new System.EventHandler(this.btnINIT_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.SystemColors.MenuText;
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(85, 243);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(73, 22);
            this.btnSave.TabIndex = 41;
            this.btnSave.Tag = "폐기";
            this.btnSave.Text = "폐기";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // PDA_D007
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnINIT);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.txtPlt);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.label2);
            this.Name = "PDA_D007";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.PDA_D007_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PDA_D007_Closing);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion Microsoft Codes


    }
}
