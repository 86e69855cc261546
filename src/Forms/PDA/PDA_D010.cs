/*
 * Collects scanned serials on a handheld form and posts them as transaction T1010 for the current
 * plant, the chosen customer and the chosen warehouse. Choosing a customer reloads that customer's
 * warehouses. Each serial, from the scanner or typed into ucBcdList, is checked with
 * PKGPDA_PROC.GET_PROC_SERIAL; if accepted, it is added to the list and its details are shown in
 * lblInfo. With REAL TIME SAVE checked, each accepted serial is posted at once through
 * PKGPDA_PROC.PUT_PROD_IN; unchecked, SAVE posts the whole list in one call. Saving and row
 * deletion need msFormRole "W", and the scanner handler is detached while a scan is processed and
 * when the form closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ELVIVEX.SmartDevice.WCFClient;
using CALLAVIO.Class;
using CALLAVIO.Forms.COM;
using CALLAVIO.UserControls;

namespace CALLAVIO.Forms.PDA
{
    public class PDA_D010 : BASE
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label lblInfo;
        private CALLAVIO.UserControls.ucBcdList ucBcdList;
        private System.Windows.Forms.ComboBox cboCust;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.CheckBox chkRSave;
        private System.Windows.Forms.ComboBox cboWhs;

        /// <summary>
        /// Its signature matches ScanDataProcessing, so ScanEvent can pass that method to Invoke.
        /// </summary>
        private delegate void ScanEventCallBack(string sData);
        /// <summary>
        /// Cleared with the list on every search or customer change, then set to the selected
        /// customer value when one is chosen.
        /// </summary>
        private string msCarNo = "";
        private string msDnNo = "";

        public PDA_D010()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls and wires the Load, Closing, button, combo and checkbox
        /// handlers that drive the rest of the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.lblInfo = new System.Windows.Forms.Label();
            this.ucBcdList = new CALLAVIO.UserControls.ucBcdList();
            this.cboCust = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.chkRSave = new System.Windows.Forms.CheckBox();
            this.cboWhs = new System.Windows.Forms.ComboBox();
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
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.lblInfo.Location = new System.Drawing.Point(3, 73);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(234, 43);
            this.lblInfo.Tag = "";
            this.lblInfo.Text = "123\r\n123";
            // 
            // ucBcdList
            // 
            this.ucBcdList.Location = new System.Drawing.Point(3, 116);
            this.ucBcdList.Name = "ucBcdList";
            this.ucBcdList.Size = new System.Drawing.Size(234, 149);
            this.ucBcdList.TabIndex = 28;
            // 
            // cboCust
            // 
            this.cboCust.Location = new System.Drawing.Point(3, 24);
            this.cboCust.Name = "cboCust";
            this.cboCust.Size = new System.Drawing.Size(234, 22);
            this.cboCust.TabIndex = 30;
            this.cboCust.SelectedIndexChanged += new System.EventHandler(this.cboCust_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 20);
            this.label3.Tag = "WHS_CD";
            this.label3.Text = "CUST_CD";
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.SystemColors.MenuText;
            this.btnSearch.ForeColor = System.Drawing.Color.White;
            this.btnSearch.Location = new System.Drawing.Point(164, 1);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(73, 22);
            this.btnSearch.TabIndex = 32;
            this.btnSearch.Tag = "INIT";
            this.btnSearch.Text = "INIT";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // chkRSave
            // 
            this.chkRSave.Checked = true;
            this.chkRSave.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRSave.Location = new System.Drawing.Point(116, 121);
            this.chkRSave.Name = "chkRSave";
            this.chkRSave.Size = new System.Drawing.Size(121, 20);
            this.chkRSave.TabIndex = 36;
            this.chkRSave.Text = "REAL TIME SAVE";
            this.chkRSave.CheckStateChanged += new System.EventHandler(this.chkRSave_CheckStateChanged_1);
            // 
            // cboWhs
            // 
            this.cboWhs.Location = new System.Drawing.Point(3, 48);
            this.cboWhs.Name = "cboWhs";
            this.cboWhs.Size = new System.Drawing.Size(234, 22);
            this.cboWhs.TabIndex = 39;
            // 
            // PDA_D010
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.cboWhs);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.cboCust);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.ucBcdList);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.chkRSave);
            this.Name = "PDA_D002";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.PDA_D010_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PDA_D010_Closing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// FORM LOAD
        /// </summary>
        private void PDA_D010_Load(object sender, EventArgs e)
        {
            try
            {
                // Any role other than "W" can neither save nor delete list rows.
                if(msFormRole != "W")
                {
                    btnSave.Enabled = false;
                    ucBcdList.btnDelete.Visible = false;
                }

                // Applies the checkbox's initial checked state to the Save and Delete buttons
                // before any scan can arrive.
                chkRSave_CheckStateChanged_1(null, null);

                ucBcdList.BcdDeleteEvent += new UserControls.ucBcdList.ucBcdListDeleteEventHandler(ucBcdList_BcdDeleteEvent);

                ucBcdList.BcdInputEvent += new ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);

                // Hooks the form KeyDown and scanner handlers; ScanDataProcessing and Closing
                // later detach them with the same method.
                SetScanEvent(true);

                SetLanguage(this);
                 // Loads the customer combo, which in turn drives the warehouse combo.
                 btnSearch_Click(null, null);
            }
            catch (Exception ex)
            {
                ShowMessage(EnumMsgType.Error, ex.Message);
            }
        }

        /// <summary>
        /// SERIAL 삭제 EVENT
        /// </summary>
        private void ucBcdList_BcdDeleteEvent(DataGrid dg)
        {
            // Removes the grid's current row from its bound DataTable and returns without change
            // when the grid is empty or has no current row.
            int iRow = dg.CurrentRowIndex;

            int iCnt = GetDataGridRowCount(dg);

            if (iCnt == 0 || iRow < 0 || iRow > iCnt) return;

            (dg.DataSource as DataTable).Rows.RemoveAt(iRow);
        }


        /// <summary>
        /// 리스트 컨트롤 입력
        /// </summary>
        /// <param name="sData">입력데이터</param>
        private void ucBcdList_BcdInputEvent(string sData)
        {
            try
            {
                // The serial is posted on its own only when the server accepted it and real-time
                // mode is on, so duplicates and rejected serials are never saved.
                if (AddBcdList(sData) && chkRSave.Checked) setRSave(sData);
            }
            catch (Exception ex)
            {
                ShowMessage(EnumMsgType.Error, ex.Message);
            }
        }

        private void PDA_D010_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Detaches both input paths so the scanner reached through clsVal no longer calls
                // into this form after it closes.
                ucBcdList.BcdInputEvent -= new ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);

                SetScanEvent(false);

            }
            catch (Exception ex)
            {
                ShowMessage(EnumMsgType.Error, ex.Message);
            }
        }

        private void cboCust_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Any list built for the previous customer is discarded, because its serials would
                // be posted under the new customer.
                msCarNo = "";
                msDnNo = "";
                lblInfo.Text = "";
                ucBcdList.Init();

                // Warehouses depend on plant and customer; appending "" turns a null SelectedValue
                // into an empty string, so the call still runs before a customer is chosen.
                SetComboBox(this, this.cboWhs, "PKGPDA_COMM.GET_WHS",
                            new string[] { "A_PLANT", "A_CUST" },
                            new string[] {  clsVal.sPlant, cboCust.SelectedValue + ""}
                           );

                if (cboCust.SelectedValue + "" != "") msCarNo = cboCust.SelectedValue + "";
            }
            catch (Exception ex)
            {
                ShowMessage(EnumMsgType.Error, ex.Message);
            }

        }

        private void txtOrder_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                ShowMessage(EnumMsgType.Error, ex.Message);
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Full reset: clears the scan state, then unbinds the customer combo before
                // rebinding it with fresh data.
                msCarNo = "";
                msDnNo = "";
                lblInfo.Text = "";
                ucBcdList.Init();
                cboCust.DataSource = null;

                SetComboBox(this, this.cboCust, "PKGPDA_COMM.GET_CUSTPLANT_NEW",
                            new string[] { "A_PLANT" },
                            new string[] { clsVal.sPlant}
                           );

                // When the logged-in user is tied to a customer, that customer is preselected and
                // the combo is locked; if this changes the index, the warehouse list reloads
                // through cboCust_SelectedIndexChanged.
                if (clsVal.sCust != "")
                {
                    cboCust.SelectedValue = clsVal.sCust;
                    cboCust.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                ShowMessage(EnumMsgType.Error, ex.Message);
            }
        }



        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The list table must have a SERIAL column; AddBcdList and setRSave rely on that
                // same column name.
                DataTable dtResult = ucBcdList.BcdList;

                if (dtResult == null || dtResult.Rows.Count == 0)
                {
                    ShowMessage(EnumMsgType.Warning, "SYS_COMM_0024"); //처리한 자료가 없습니다.
                    return;
                }

                if (ShowMessage(EnumMsgType.Question, "SYS_INV_0008") != DialogResult.Yes) return; //저장하시겠습니까?

                string sDataXml = GetDataTableToXml(dtResult);

               


                // Uses the same procedure and arguments as setRSave, except that the XML carries
                // every listed serial instead of one.
                ReturnDataStructure stcReturn = CallWCFService(this, "PKGPDA_PROC.PUT_PROD_IN",
                        new string[] { "A_PLANT", "A_TXN_CD", "A_CUST", "A_WHSCD", "A_XML", "A_REMARKS", "A_USER" },
                        new object[] {  clsVal.sPlant, "T1010",cboCust.SelectedValue+""
                                      ,cboWhs.SelectedValue+"",sDataXml,"",clsVal.sUserId}
                        );

                if (stcReturn != null)
                {
                    // On ReturnInt 0 the list is cleared and the combos reset; any other value
                    // shows the server's message and keeps the list for another try. A null result
                    // shows nothing.
                    if (stcReturn.ReturnInt == 0)
                    {
                        ShowMessage(EnumMsgType.Information, "DBMSG_SUCCESS");   //처리되었습니다.

                        ucBcdList.Init();
                       
                            btnSearch_Click(null, null);
                        
                    }
                    else
                    {
                        ShowMessage(EnumMsgType.Warning, stcReturn.ReturnString);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessage(EnumMsgType.Error, ex.Message);
            }
        }


        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                ShowMessage(EnumMsgType.Error, ex.Message);
            }
        }


        /// <summary>
        /// Barcode 스캔 이벤트
        /// </summary>
        private void ScanEvent(String sData)
        {
            try
            {
                // Invoke runs ScanDataProcessing on the thread that owns the form, so controls are
                // only touched from there, whichever thread raised the scanner event.
                this.Invoke(new PDA_D010.ScanEventCallBack(ScanDataProcessing), new object[] { sData });
            }
            catch (Exception ex)
            {
                ShowMessage(EnumMsgType.Error, ex.Message);
            }
        }

        private void ScanDataProcessing(string sData)
        {
            try
            {
                // Detaching first means scans that arrive during the service call or a message box
                // are not handled on top of this one.
                SetScanEvent(false);

                ucBcdList.Bcd = sData;
                bool bResult = false;

               
                    bResult = AddBcdList(sData);
               

                if (chkRSave.Checked)
                {
                    if (bResult) setRSave(sData);
                }


                SetScanEvent(true);
            }
            catch (Exception ex)
            {
                ShowMessage(EnumMsgType.Error, ex.Message);
                // Detaching and then re-attaching leaves exactly one subscription, whether or not
                // the exception came before the detach at the top.
                SetScanEvent(false); 
                SetScanEvent(true);
            }
        }


        /// <summary>
        /// Posts a single serial: it builds a one-row table with a SERIAL column, for example
        /// SERIAL = "X" for scan "X", and sends it as XML exactly as btnSave_Click sends the whole
        /// list. Roles other than "W" post nothing.
        /// </summary>
        private void setRSave(string sData)
        {
            if (msFormRole != "W") return;
            try
            {
                DataTable dtSerial = new DataTable();

                dtSerial.Columns.Add("SERIAL");
                dtSerial.Rows.Add(new object[] { sData});

                string sDataXml = GetDataTableToXml(dtSerial);

                

                ReturnDataStructure stcReturn = CallWCFService(this, "PKGPDA_PROC.PUT_PROD_IN",
                        new string[] { "A_PLANT", "A_TXN_CD", "A_CUST", "A_WHSCD", "A_XML", "A_REMARKS", "A_USER" },
                        new object[] {  clsVal.sPlant, "T1010",cboCust.SelectedValue+""
                                      ,cboWhs.SelectedValue+"",sDataXml,"",clsVal.sUserId} 
                        );

                if (stcReturn != null)
                {
                    if (stcReturn.ReturnInt == 0)
                    {
                        // On success the list row stays in place; only the message shows that the
                        // serial has been posted.
                        ShowMessage(EnumMsgType.Information, "DBMSG_SUCCESS");   //처리되었습니다.
                        
                    }
                    else
                    {
                        ShowMessage(EnumMsgType.Warning, stcReturn.ReturnString);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessage(EnumMsgType.Error, ex.Message);
            }
        }
         
        /// <summary>
        /// 스캔 이벤트 연결/끊기
        /// </summary>
        private void SetScanEvent(Boolean bConnection)
        {
            try
            {
                // KeyDown and the scanner event are always attached and detached together.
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
                ShowMessage(EnumMsgType.Error, ex.Message);
            }
        }

        /// <summary>
        /// 키버튼 다운이벤트
        /// </summary>
        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyValue == 154 || e.KeyValue == 152 || e.KeyValue == 153 || e.KeyValue == 155)
                {
                }
            }
            catch (Exception ex)
            {
                ShowMessage(EnumMsgType.Error, ex.Message);
            }
        }

        /// <summary>
        /// SERIAL 리스트에 로드 한다.
        /// </summary>
        private Boolean AddBcdList(string sData)
        {
            try
            {
                // A serial that is already listed is not sent to the server: the grid cursor moves
                // to the existing row, and DoEvents plus Refresh repaint the grid so the row is
                // visible while the warning is up.
                if (ucBcdList.ExistItem(sData))
                {
                    ShowMessage(EnumMsgType.Warning, "SYS_COMM_0025"); //중복된 시리얼입니다.

                    DataTable dtResult = ucBcdList.BcdList;
                    for (int i = 0; i < dtResult.Rows.Count; i++)
                    {
                        if ((dtResult.Rows[i]["SERIAL"] + "") == sData)
                        {
                            ucBcdList.dataGrid.CurrentRowIndex = i;
                            break;
                        }
                    }
                    Application.DoEvents();
                    ucBcdList.dataGrid.Refresh();

                    return false;
                }

                // "N" is passed as A_STK_YN. Only ReturnInt 0 counts as acceptance; 1 and every
                // other value show the server's text and return false.
                ReturnDataStructure stcReturn =  CallWCFService(this, "PKGPDA_PROC.GET_PROC_SERIAL",
                                                new string[] { "A_PLANT", "A_SERIAL", "A_STK_YN", "A_USER" },
                                                new object[] { clsVal.sPlant, sData, "N", clsVal.sUserId }
                                                );

                if (stcReturn != null)
                {
                    if (stcReturn.ReturnInt == 0)
                    {
                        string sData1 = "";
                        // Joins the first three columns of the first row of table 0, each followed
                        // by a line break. For example, values A, B and C give "A\r\nB\r\nC\r\n",
                        // which shows as three lines in lblInfo.
                        for (int j = 0; j < 3; j++)
                        {
                            sData1 = sData1 + stcReturn.ReturnDataSet.Tables[0].Rows[0][j]  + "\r\n";
                        }

                        lblInfo.Text = sData1;
                        // Rows for the list come from the second result table; ReturnString is
                        // passed on with them.
                        ucBcdList.AddItem(stcReturn.ReturnDataSet.Tables[1], stcReturn.ReturnString);
                        return true;
                    }
                    else if (stcReturn.ReturnInt == 1)
                    {
                        ShowMessage(EnumMsgType.Warning, stcReturn.ReturnString);
                        return false;
                    }
                    else
                    {
                        ShowMessage(EnumMsgType.Warning, stcReturn.ReturnString);
                        return false;
                    }
                }
               
                return false;
            }
            catch (Exception ex)
            {
                ShowMessage(EnumMsgType.Error, ex.Message);
                return false;
            }
        }

        private void chkRSave_CheckStateChanged_1(object sender, EventArgs e)
        {
            // Delete and Save are enabled only in batch mode and only for role "W". For example,
            // role "W" with the box checked disables both, because each serial has already been
            // saved.
            ucBcdList.btnDelete.Enabled = btnSave.Enabled = !chkRSave.Checked && msFormRole == "W";

            // Toggling the mode clears the list and resets the combos, so serials that were
            // scanned but not yet saved are dropped.
            ucBcdList.Init();
                           btnSearch_Click(null, null);
           
        }
    }
}
