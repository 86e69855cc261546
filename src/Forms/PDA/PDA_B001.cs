/*
 * Runs a handheld screen that ties scanned serials to an invoice through a remote service. An
 * invoice number, typed or scanned, is looked up with GET_INVCLIST, which fills the info label,
 * the summary grid and the ucBcdList serial list. Once an invoice is loaded, each scan is sent as
 * a serial with PUT_INVC_SERIAL. Deletes raised by ucBcdList go through DEL_INVC_SERIALLIST, and
 * Save completes the invoice with COMP_INVC_SERIALLIST. msInvcNo holds the loaded invoice and is
 * what the add and complete calls send. Handlers for the shared scanner and for form keys are
 * attached and detached through SetScanEvent, so those calls must stay paired.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Web.Services.Protocols;

namespace CALLAVIO.Forms.PDA
{
    /// <summary> 
    /// PDA_B001에 대한 요약 설명입니다.
    /// </summary>
    public class PDA_B001 : CALLAVIO.Forms.COM.BASE
    {
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtInvc;
        private System.Windows.Forms.Label lblInfo;
        private CALLAVIO.UserControls.ucBcdList ucBcdList;
        private System.Windows.Forms.DataGrid dgDN_list;
        private System.Windows.Forms.Button btnSearch;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds the invoice number from the last successful lookup, and empty means none is
        /// loaded. It is copied from txtInvc.Text only after a lookup succeeds, so later edits to
        /// the textbox do not change which invoice serials and Save are sent to.
        /// </summary>
        private string msInvcNo = "";

        #region Contructor and Destructor
        public PDA_B001()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose(); 
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Event Handler
        private void PDA_B001_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Any role other than "W" loses Save and serial delete. GetInvcInfo hides the
                // delete button again for such roles.
                if (msFormRole != "W")
                {
                    btnSave.Enabled = false;
                    ucBcdList.btnDelete.Visible = false;
                }

                dgDN_list.ColumnHeadersVisible = false;

                ucBcdList.HideBCDPanel();
                ucBcdList.BcdDeleteEvent += new CALLAVIO.UserControls.ucBcdList.ucBcdListDeleteEventHandler(ucBcdList_BcdDeleteEvent);
                ucBcdList.BcdInputEvent += new CALLAVIO.UserControls.ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);

                SetScanEvent(true);
                SetLanguage(this);
                // Running the INIT handler clears the designer placeholder text in lblInfo and
                // empties the summary grid. As a result, ScanDataProcessing reads the first scan
                // as an invoice number.
                btnSearch_Click(null, null);

            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// Deletes the focused serial row. The key sent is PLT_NO when that column is non-blank and
        /// SERIAL otherwise, so pallet rows are removed by pallet number. A zero ReturnInt
        /// refreshes the serial list from table 0 and the summary from table 1. Any other code
        /// shows ReturnString. This handler has no try/catch, so exceptions propagate to the
        /// ucBcdList code that raised the event.
        /// </summary>
        private void ucBcdList_BcdDeleteEvent(System.Windows.Forms.DataGrid dg)
        {
            string sInvcNo = GetDataGridFocusValue(dg, "INVC_NO");
            string sSerial = GetDataGridFocusValue(dg, "SERIAL");

            if (GetDataGridFocusValue(dg, "PLT_NO").Trim() != "")
            {
                sSerial = GetDataGridFocusValue(dg, "PLT_NO");
            }

            string sFunc = "PKGPDA_PWH.DEL_INVC_SERIALLIST";
            string[] vInput = { "A_INVC_NO", "A_SERIAL", "A_USER" };
            object[] vData = { sInvcNo, sSerial, CALLAVIO.Class.clsVal.sUserId };

            ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure dsReturn = CallWCFService(this, sFunc, vInput, vData);

            if (dsReturn != null)
            {
                if (dsReturn.ReturnInt == 0)
                {
                    // The same column-width strings are used at every refresh of these two grids.
                    // Keep all copies in step if the columns change.
                    ucBcdList.RefreshItem(dsReturn.ReturnDataSet.Tables[0], "20,30,30,150,80,80,150,100");
                    SetDataGrid(this, ref dgDN_list, dsReturn.ReturnDataSet.Tables[1], "125,40,40");
                    dgDN_list.RowHeadersVisible = false;
                    // The first row is selected only when rows exist, so CurrentRowIndex is never
                    // set on an empty grid.
                    if (GetDataGridRowCount(dgDN_list) > 0) dgDN_list.CurrentRowIndex = 0;
                }
                else
                {
                    ShowMessage(-1, dsReturn.ReturnString);
                }
            }
        }      
        /// <summary>
        /// Entry typed into the control takes the same path as a scanned serial.
        /// </summary>
        private void ucBcdList_BcdInputEvent(string sData)
        {
            try
            {
                AddBcdList(sData);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// Detaches the scanner handler so the shared clsVal.cScan object stops calling into this
        /// form once it is closing.
        /// </summary>
        private void PDA_B001_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                ucBcdList.BcdInputEvent -= new CALLAVIO.UserControls.ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);
                SetScanEvent(false);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// Clears the invoice state and serial list the same way INIT does, but leaves the summary
        /// grid as it is.
        /// </summary>
        private void cboTruck_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                msInvcNo = "";
                txtInvc.Text = "";
                lblInfo.Text = "";
                ucBcdList.Init();

            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        private void txtInvc_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter) GetInvcInfo();
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// Any edit blanks lblInfo. The next scan is then read as an invoice number, and AddBcdList
        /// refuses serials until a new lookup succeeds.
        /// </summary>
        private void txtInvc_TextChanged(object sender, System.EventArgs e)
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

        /// <summary>
        /// Resets the screen to the state where the next scan is read as an invoice number.
        /// Clearing txtInvc also fires txtInvc_TextChanged, which blanks lblInfo a second time.
        /// </summary>
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            try
            {
                msInvcNo = "";
                txtInvc.Text = "";
                lblInfo.Text = "";
                ucBcdList.Init();
                SetDataGrid(this, ref dgDN_list, null, null);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }

          
        }

        /// <summary>
        /// Completes the invoice held in msInvcNo, not the one in the textbox. At least one serial
        /// row and a Yes confirmation are required first. On success the whole screen is reset
        /// through btnSearch_Click. A null reply shows nothing.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                DataTable dt = ucBcdList.BcdList;
                if (dt == null || dt.Rows.Count == 0)
                {
                    ShowMessage(-1, "SYS_COMM_0024");
                    return;
                }

                // ShowMessage type 1 returns a DialogResult, and any answer other than Yes cancels
                // the save.
                if (ShowMessage(1, "SYS_SHIP_0009") != DialogResult.Yes) return;

                string sFunc = "PKGPDA_PWH.COMP_INVC_SERIALLIST";
                string[] vInput = { "A_INVC_NO", "A_USER" };
                object[] vData = { msInvcNo, CALLAVIO.Class.clsVal.sUserId };

                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure dsRc = CallWCFService(this, sFunc, vInput, vData);

                if (dsRc != null)
                {
                    if (dsRc.ReturnInt == 0)
                    {
                        ShowMessage(0, "DBMSG_SUCCESS");
                        txtInvc.Text = "";
                        ucBcdList.Init();

                        btnSearch_Click(null, null);

                    }
                    else
                    {
                        ShowMessage(-1, dsRc.ReturnString);
                        return;
                    }
                }
                
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        private void btnClose_Click(object sender, System.EventArgs e)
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



        #endregion

        #region Scan_Event_Handler

        private delegate void ScanEventCallBack(string sData);

        /// <summary>
        /// The scanner event may be raised off the UI thread. Invoke runs ScanDataProcessing on the
        /// form's thread and waits for it to finish, so it can touch the controls.
        /// </summary>
        private void ScanEvent(string sData)
        {
            try
            {
                Invoke(new ScanEventCallBack(ScanDataProcessing), new object[] { sData });
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// Routes each scan. When lblInfo is blank or the summary grid is empty, the data becomes
        /// the invoice number and is looked up. Otherwise it is added as a serial. The scanner is
        /// detached during processing so this form gets no further scan events while a service call
        /// is running.
        /// </summary>
        private void ScanDataProcessing(string sData)
        {
            try
            {
                SetScanEvent(false);

                if (lblInfo.Text.Trim() == "" || GetDataGridRowCount(dgDN_list) == 0)
                {
                    txtInvc.Text = sData;
                    GetInvcInfo();
                }
                else
                {
                    // Also puts the scanned value into the control's input field, so the user sees
                    // what was scanned.
                    ucBcdList.Bcd = sData;
                    AddBcdList(sData);
                }

                SetScanEvent(true);

            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                // Detaching and then attaching leaves exactly one subscription whichever step
                // threw, because removing a handler that is not attached does nothing.
                SetScanEvent(false);
                SetScanEvent(true);
            }
        }

        #endregion

        #region User Method

        /// <summary>
        /// Attaches or detaches the form KeyDown handler and the shared scanner event together.
        /// Each true call adds a further copy of the handlers, so every true must be matched by a
        /// false, or one scan would be processed several times.
        /// </summary>
        private void SetScanEvent(bool bConnection)
        {
            try
            {
                if (bConnection)
                {
                    KeyDown += new System.Windows.Forms.KeyEventHandler(Form_KeyDown);
                    CALLAVIO.Class.clsVal.cScan.ScanEvent += new CALLAVIO.Class.clsScan.ScanEventHandler(ScanEvent);
                }
                else
                {
                    KeyDown -= new System.Windows.Forms.KeyEventHandler(Form_KeyDown);
                    CALLAVIO.Class.clsVal.cScan.ScanEvent -= new CALLAVIO.Class.clsScan.ScanEventHandler(ScanEvent);
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }
        private void Form_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // Only these four key values trigger a lookup of the current textbox value. Enter
                // is handled separately in txtInvc_KeyDown.
                if (e.KeyValue == 154
                 || e.KeyValue == 152
                 || e.KeyValue == 153
                 || e.KeyValue == 155)
                {
                    GetInvcInfo();
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }



        /// <summary>
        /// Looks up the invoice in txtInvc. The reply must have a table 0 with at least one row,
        /// otherwise a not-found message is shown. Table 1 holds the summary grid and table 2 holds
        /// the existing serials. When END_YN is "Y", Save and delete are hidden but the data is
        /// still loaded for viewing. Otherwise Save is shown and delete is shown only for role "W".
        /// </summary>
        private void GetInvcInfo()
        {
            try
            {
                // lblInfo is cleared first, so a failed lookup leaves no invoice loaded for
                // ScanDataProcessing and AddBcdList, even though msInvcNo keeps its old value.
                lblInfo.Text = "";
                string sFunc = "PKGPDA_PWH.GET_INVCLIST";
                string[] vInput = { "A_INVCNO" };
                object[] vData = { txtInvc.Text };

                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure dsReturn = CallWCFService(this, sFunc, vInput, vData);

                if (dsReturn != null && dsReturn.ReturnDataSet.Tables.Count > 0 && dsReturn.ReturnDataSet.Tables[0].Rows.Count > 0)
                {
                    if (dsReturn.ReturnDataSet.Tables[0].Rows[0]["END_YN"].ToString() == "Y")
                    {
                        ShowMessage(0, "완료처리 된 인보이스 정보입니다.");
                        btnSave.Visible = false;
                        ucBcdList.btnDelete.Visible = false;
                    }
                    else
                    {
                        btnSave.Visible = true;
                        ucBcdList.btnDelete.Visible = msFormRole == "W";

                        ucBcdList.ShowBtnPanel();
                    }

                    string sInfo = "";
                    // Joins the first two columns of row 0, each followed by CRLF. For example,
                    // values "A" and "B" give "A\r\nB\r\n".
                    for (int i = 0; i < 2; i++)
                    {
                        sInfo += dsReturn.ReturnDataSet.Tables[0].Rows[0][i].ToString() + "\r\n";
                    }

                    lblInfo.Text = sInfo;
                    SetDataGrid(this, ref dgDN_list, dsReturn.ReturnDataSet.Tables[1], "125,40,40");
                    dgDN_list.RowHeadersVisible = false;
                    if (GetDataGridRowCount(dgDN_list) > 0) dgDN_list.CurrentRowIndex = 0;

                    // msInvcNo is set only after the reply has been accepted, which fixes the
                    // invoice that later serials and Save refer to.
                    msInvcNo = txtInvc.Text;
                    ucBcdList.RefreshItem(dsReturn.ReturnDataSet.Tables[2], "20,30,30,150,80,80,150,100");
                    ucBcdList.CntPartNo = "";
                }
                else
                {
                    ShowMessage(-1, "인보이스 정보가 없습니다.");
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// Sends one serial for the loaded invoice with A_STOCK "Y". A reply of 0 refreshes both
        /// grids. A reply of 5 reloads the whole invoice and moves the cursor to the scanned
        /// serial. A reply of 1 formats a message with the invoice number. Any other code shows
        /// ReturnString.
        /// </summary>
        private void AddBcdList(string sData)
        {
            try
            {
                // Both checks are needed: lblInfo is blanked by any text edit, and msInvcNo is
                // empty after a reset.
                if (lblInfo.Text == "" || msInvcNo == "")
                {
                    ShowMessage(-1, "인보이스 정보가 없습니다.");
                    txtInvc.Focus();
                    return;
                }
                string sFunc = "PKGPDA_PWH.PUT_INVC_SERIAL";
                string[] vInput ={ "A_SERIAL", "A_STOCK", "A_INVC_NO", "A_USER" };
                object[] vData = { sData, "Y", msInvcNo , CALLAVIO.Class.clsVal.sUserId };

                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure dsReturn = CallWCFService(this, sFunc, vInput, vData);
                
                if (dsReturn != null)
                {
                    if (dsReturn.ReturnInt == 0)
                    {
                        ucBcdList.RefreshItem(dsReturn.ReturnDataSet.Tables[0], "20,30,30,150,80,80,150,100");


                        SetDataGrid(this, ref dgDN_list, dsReturn.ReturnDataSet.Tables[1], "125,40,40");
                        dgDN_list.RowHeadersVisible = false;

                        if (GetDataGridRowCount(dgDN_list) > 0) dgDN_list.CurrentRowIndex = 0;
                    }
                    else if (dsReturn.ReturnInt == 5)
                    {
                        // The reload uses txtInvc.Text rather than msInvcNo and then copies it
                        // into msInvcNo. The table layout matches GetInvcInfo, but END_YN is not
                        // checked and the button states are left as they were.
                        sFunc = "PKGPDA_PWH.GET_INVCLIST";
                        vInput = new string[1] { "A_INVCNO" };
                        vData = new object[1] { txtInvc.Text };

                        dsReturn = CallWCFService(this, sFunc, vInput, vData);
                        if (dsReturn != null)
                        {
                            string sInfo = "";
                            for (int i = 0; i < 2; i++)
                            {
                                sInfo += dsReturn.ReturnDataSet.Tables[0].Rows[0][i].ToString() + "\r\n";
                            }

                            lblInfo.Text = sInfo;
                            SetDataGrid(this, ref dgDN_list, dsReturn.ReturnDataSet.Tables[1], "125,40,40");
                            dgDN_list.RowHeadersVisible = false;

                            msInvcNo = txtInvc.Text;
                            ucBcdList.RefreshItem(dsReturn.ReturnDataSet.Tables[2], "20,30,30,150,80,80,150,100");

                            DataTable dt = ucBcdList.BcdList;
                            // Linear search for the first row whose SERIAL equals the scanned
                            // value. If nothing matches, the cursor stays where RefreshItem left
                            // it.
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                if (dt.Rows[i]["SERIAL"].ToString() == sData)
                                {
                                    ucBcdList.dataGrid.CurrentRowIndex = i;
                                    break;
                                }
                            }

                            // DoEvents lets pending messages run before the grid is redrawn, so
                            // the moved cursor shows up.
                            System.Windows.Forms.Application.DoEvents();
                            ucBcdList.dataGrid.Refresh();
                        }
                    }
                    else if (dsReturn.ReturnInt == 1)
                    {
                        // The text returned by GetMessageStr is used as a format string with the
                        // textbox invoice number as {0}. If the text has no placeholder, the
                        // number is simply not shown.
                        ShowMessage(2, string.Format(GetMessageStr(dsReturn.ReturnString), txtInvc.Text));
                    }
                    else
                    {
                        ShowMessage(-1, dsReturn.ReturnString);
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

        #region Designer generated code
        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtInvc = new System.Windows.Forms.TextBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.ucBcdList = new CALLAVIO.UserControls.ucBcdList();
            this.dgDN_list = new System.Windows.Forms.DataGrid();
            this.btnSearch = new System.Windows.Forms.Button();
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
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(3, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 19);
            this.label2.Tag = "INVC_NO";
            this.label2.Text = "INVC_NO";
            // 
            // txtInvc
            // 
            this.txtInvc.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.txtInvc.Location = new System.Drawing.Point(69, 3);
            this.txtInvc.Name = "txtInvc";
            this.txtInvc.Size = new System.Drawing.Size(105, 18);
            this.txtInvc.TabIndex = 26;
            this.txtInvc.TextChanged += new System.EventHandler(this.txtInvc_TextChanged);
            this.txtInvc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtInvc_KeyDown);
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lblInfo.Location = new System.Drawing.Point(3, 24);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(234, 33);
            this.lblInfo.Tag = "";
            this.lblInfo.Text = "123\r\n123";
            // 
            // ucBcdList
            // 
            this.ucBcdList.Location = new System.Drawing.Point(3, 125);
            this.ucBcdList.Name = "ucBcdList";
            this.ucBcdList.Size = new System.Drawing.Size(234, 140);
            this.ucBcdList.TabIndex = 28;
            // 
            // dgDN_list
            // 
            this.dgDN_list.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dgDN_list.Location = new System.Drawing.Point(3, 58);
            this.dgDN_list.Name = "dgDN_list";
            this.dgDN_list.Size = new System.Drawing.Size(234, 66);
            this.dgDN_list.TabIndex = 36;
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.SystemColors.MenuText;
            this.btnSearch.ForeColor = System.Drawing.Color.White;
            this.btnSearch.Location = new System.Drawing.Point(176, 3);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(61, 18);
            this.btnSearch.TabIndex = 39;
            this.btnSearch.Tag = "INIT";
            this.btnSearch.Text = "INIT";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // PDA_B001
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.dgDN_list);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.txtInvc);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ucBcdList);
            this.Name = "PDA_B001";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.PDA_B001_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PDA_B001_Closing);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
