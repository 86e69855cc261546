/*
 * Completes shipment of one delivery note loaded against a chosen truck. The truck list comes from
 * GET_END_TRANVEHI for the current plant. A DN number typed or scanned into txtOrder is looked up
 * with GET_END_DNLIST together with the truck code, and Save sends the last loaded DN to
 * END_DN_SERIALLIST. msDnNo is the state shared between lookup and save: it is set only after a
 * lookup returns tables and is cleared by every reset path. Scanner events reach the form through
 * clsVal.cScan and are marshalled onto the UI thread; the subscription is attached on load and
 * removed on closing.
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
    /// PDA_A005
    /// 설    명 : 출하 완료 ( 차번호 선택 후 스캔 ) ( DN별 출하 완료 )
    /// </summary>
    public class PDA_A005 : CALLAVIO.Forms.COM.BASE
    {
        #region [ INSTANCE ]
        private Button btnClose;
        private Button btnSave;
        private ComboBox cboTruck;
        private Label label3;
        private Button btnSearch;
        private TextBox txtOrder;
        private Label label2;
        private Label lblInfo;
        /// <summary>
        /// Shows Tables[1] of the DN lookup; its row count is what Save checks to know a DN is
        /// loaded.
        /// </summary>
        private DataGrid dgDN_list;
        #endregion

        #region [ VARIABLE ]
        /// <summary>
        /// Truck code copied from the combo on selection; reset together with the rest of the
        /// screen state.
        /// </summary>
        private String msCarNo = "";
        /// <summary>
        /// DN number sent by Save. It is set only when GetOrderInfo gets tables back, so editing
        /// txtOrder after a lookup does not change it until the next lookup.
        /// </summary>
        private String msDnNo = "";

        #endregion VARIABLE

        #region [  CONSTRUCTOR ]

        public PDA_A005()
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

        private void PDA_A005_Load(object sender, EventArgs e)
        {
            try
            {
                // Any role value other than "W" leaves Save disabled; the lookup later toggles
                // only Visible, so it cannot re-enable the button.
                if (msFormRole != "W") btnSave.Enabled = false;

                SetComboBox(this, cboTruck, "PKGPDA_SHIP.GET_END_TRANVEHI", new string[] { "A_PLANT" }, new string[] { clsVal.sPlant});

                // Subscribes before the first search so scans are handled as soon as the form
                // shows; the Closing handler removes the same subscription.
                SetScanEvent(true);

                SetLanguage(this);

                // Reuses the search handler to start from a cleared screen and a freshly loaded
                // truck list.
                btnSearch_Click(null, null);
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
        private void PDA_A005_Closing(object sender, System.ComponentModel.CancelEventArgs e)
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
        /// <summary>
        /// Changing truck discards any loaded DN, because that lookup was filtered by the previous
        /// truck code.
        /// </summary>
        private void cboTruck_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                msCarNo = "";
                msDnNo = "";
                txtOrder.Text = "";
                lblInfo.Text = "";
                SetDataGrid(this, ref dgDN_list, null, null);
                // Appending "" turns a null SelectedValue into "", so no selection and an empty
                // value are treated alike.
                if ((cboTruck.SelectedValue + "") != "")
                {
                    msCarNo = cboTruck.SelectedValue + "";
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }
        #endregion EVENT

        #region [ BUTTON Click EVENT ]


        /// <summary>
        /// Resets all screen state and reloads the truck list; also run after load and after a
        /// successful save.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                msCarNo = "";
                msDnNo = "";
                txtOrder.Text = "";
                lblInfo.Text = "";
                SetDataGrid(this, ref dgDN_list, null, null);
                // Drops the existing binding before SetComboBox binds the combo to a new query
                // result.
                cboTruck.DataSource = null;
                SetComboBox(this, cboTruck, "PKGPDA_SHIP.GET_END_TRANVEHI", new string[] { "A_PLANT" }, new string[] { clsVal.sPlant });
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks run in order: truck selection, then a loaded grid, then the confirmation
                // dialog, and only then the service call.
                if ((cboTruck.SelectedValue + "") == "")
                {
                    ShowMessage(-1, "SHP_COMM_0001");
                    cboTruck.Focus();
                    return;
                }
                // The grid is cleared at the start of every lookup and refilled only on success,
                // so a non-empty grid means msDnNo holds the DN whose lines are shown.
                if (GetDataGridRowCount(dgDN_list) == 0)
                {
                    ShowMessage(-1, "SYS_COMM_0024");
                    return;
                }

                if (ShowMessage(1, "SYS_PDA_0010") != DialogResult.Yes)
                {
                    return;
                }
                String sServiceName = "PKGPDA_SHIP.END_DN_SERIALLIST";

                // Sends msDnNo, not txtOrder.Text, so the DN completed is the one whose lines are
                // on screen.
                ReturnDataStructure rds = CallWCFService(this, sServiceName,
                    new string[] { "A_PLANT", "A_DN_NO", "A_USER" },
                    new object[] { clsVal.sPlant, msDnNo, clsVal.sUserId });

                if (rds != null)
                {
                    // ReturnInt 0 means success; otherwise ReturnString is shown. A null result
                    // shows nothing and leaves the screen as it was.
                    if (rds.ReturnInt == 0)
                    {
                        ShowMessage(0, "DBMSG_SUCCESS");
                        txtOrder.Text = "";
                        // Clears the screen and reloads the truck list once the DN is completed.
                        btnSearch_Click(null, null);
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

        /// <summary>
        /// Any edit to the order text blanks the info label, but the grid and msDnNo stay until the
        /// next lookup or reset.
        /// </summary>
        private void txtOrder_TextChanged(object sender, EventArgs e)
        {
            try
            {
                lblInfo.Text = "";
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        private void txtOrder_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter in the text box runs the same lookup a scan does.
                if (e.KeyCode == Keys.Enter) GetOrderInfo();
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// Invoke runs ScanDataProcessing on the thread that owns the form and waits for it, so
        /// controls are updated from that thread whichever thread raised the scan.
        /// </summary>
        private void ScanEvent(String sData)
        {
            try
            {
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
                // The scanner handler is detached while the lookup runs and attached again after
                // it, so no scan is handled in the middle of one.
                this.SetScanEvent(false);
                txtOrder.Text = sData;
                GetOrderInfo();
                this.SetScanEvent(true);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                // Removing before adding reattaches the handler without adding a second copy when
                // it was still attached at the time of the exception.
                this.SetScanEvent(false);
                this.SetScanEvent(true);
            }
        }

        /// <summary>
        /// Attaches or detaches the form key handler and the scanner event together. Calls must
        /// stay paired, since adding twice would make each scan run twice.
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
                // One of four specific key values re-submits whatever is in txtOrder through the
                // scan path, as if it had been scanned.
                if (e.KeyValue == 0x9A || e.KeyValue == 0x98
                    || e.KeyValue == 0x99 || e.KeyValue == 0x9B)
                {
                    ScanEvent(txtOrder.Text);
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }
        #endregion

        #region [ GET DN INFO ]

        /// <summary>
        /// Looks up the DN in txtOrder for the selected truck, fills the info label and line grid,
        /// and decides whether Save is offered.
        /// </summary>
        private void GetOrderInfo()
        {
            try
            {
                lblInfo.Text = "";
                // Clearing first means any failure below leaves an empty grid, which Save's
                // row-count check relies on.
                SetDataGrid(this, ref dgDN_list, null, null);
                if ((cboTruck.SelectedValue + "") == "")
                {
                    ShowMessage(-1, "SYS_SHIP_0001");
                    cboTruck.Focus();
                    btnSave.Visible = false;
                    return;
                }
                String sServiceName = "PKGPDA_SHIP.GET_END_DNLIST";

                ReturnDataStructure rds = CallWCFService(this, sServiceName, new string[] { "A_PLANT", "A_DN_NO", "A_CAR_CD" }, new object[] { clsVal.sPlant, txtOrder.Text, cboTruck.SelectedValue + "" });
                if (rds != null)
                {
                    if (rds.ReturnInt == 0)
                    {
                        if (rds.ReturnDataSet.Tables.Count > 0)
                        {
                            // IC_END_YN of the first row decides visibility: "N" hides Save; any
                            // other value, including a null that becomes "", shows it.
                            if (rds.ReturnDataSet.Tables[0].Rows[0]["IC_END_YN"] + "" == "N")
                            {
                                ShowMessage(0, "SYS_SHIP_0017");    // 이미 출하 완료 처리된 DN 입니다.
                                btnSave.Visible = false;
                            }
                            else
                                btnSave.Visible = true;

                            String slbl = "";
                            // Only the first two columns of the first row go into the label;
                            // values "D1" and "T1" give "D1\r\nT1\r\n".
                            for (int i = 0; i < 2; i++)
                            {
                                slbl = slbl + rds.ReturnDataSet.Tables[0].Rows[0][i] + "\r\n";
                            }
                            lblInfo.Text = slbl;
                            // Tables[1] holds the DN lines shown in the grid; the second argument
                            // is passed unchanged to SetDataGrid.
                            SetDataGrid(this, ref dgDN_list, rds.ReturnDataSet.Tables[1], "125,50,50");
                            dgDN_list.RowHeadersVisible = false;
                            // Selects the first line so the grid has a current row whenever data
                            // exists.
                            if (GetDataGridRowCount(dgDN_list) > 0) dgDN_list.CurrentRowIndex = 0;
                            // Recorded after the grid is filled, so msDnNo is set only when the
                            // lookup returned tables.
                            msDnNo = txtOrder.Text;
                        }
                        else
                        {
                            ShowMessage(-1, "SYS_SHIP_0012");
                        }
                    }
                    else
                    {
                        ShowMessage(-1, rds.ReturnString);
                    }
                }
                else
                {
                    ShowMessage(-1, "SYS_SHIP_0012");
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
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
            this.btnSave = new System.Windows.Forms.Button();
            this.cboTruck = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.txtOrder = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.dgDN_list = new System.Windows.Forms.DataGrid();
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
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.SystemColors.MenuText;
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(84, 243);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(73, 22);
            this.btnSave.TabIndex = 16;
            this.btnSave.Tag = "SAVE";
            this.btnSave.Text = "SAVE";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // cboTruck
            // 
            this.cboTruck.Location = new System.Drawing.Point(62, 3);
            this.cboTruck.Name = "cboTruck";
            this.cboTruck.Size = new System.Drawing.Size(96, 22);
            this.cboTruck.TabIndex = 22;
            this.cboTruck.SelectedIndexChanged += new System.EventHandler(this.cboTruck_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 20);
            this.label3.Tag = "TRUCK";
            this.label3.Text = "TRUCK";
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.SystemColors.MenuText;
            this.btnSearch.ForeColor = System.Drawing.Color.White;
            this.btnSearch.Location = new System.Drawing.Point(164, 3);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(73, 22);
            this.btnSearch.TabIndex = 33;
            this.btnSearch.Tag = "SEARCH";
            this.btnSearch.Text = "SEARCH";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // txtOrder
            // 
            this.txtOrder.Location = new System.Drawing.Point(62, 28);
            this.txtOrder.Name = "txtOrder";
            this.txtOrder.Size = new System.Drawing.Size(175, 21);
            this.txtOrder.TabIndex = 36;
            this.txtOrder.TextChanged += new System.EventHandler(this.txtOrder_TextChanged);
            this.txtOrder.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtOrder_KeyDown);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 20);
            this.label2.Tag = "ORDER";
            this.label2.Text = "ORDER";
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lblInfo.Location = new System.Drawing.Point(3, 53);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(234, 31);
            this.lblInfo.Tag = "";
            this.lblInfo.Text = "123\r\n123";
            // 
            // dgDN_list
            // 
            this.dgDN_list.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dgDN_list.Location = new System.Drawing.Point(3, 87);
            this.dgDN_list.Name = "dgDN_list";
            this.dgDN_list.Size = new System.Drawing.Size(234, 151);
            this.dgDN_list.TabIndex = 40;
            // 
            // PDA_A005
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.dgDN_list);
            this.Controls.Add(this.txtOrder);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.cboTruck);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Name = "PDA_A005";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.PDA_A005_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PDA_A005_Closing);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion Microsoft Codes


    }
}
