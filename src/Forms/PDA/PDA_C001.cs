/*
 * Scanning form that checks serial numbers against the server for a line picked in a combo box. It
 * either saves each serial as soon as it is accepted or saves the collected list in one batch.
 * Scans come from the shared scanner object in clsVal, are handed to the UI thread, and pass
 * through AddBcdList, which rejects duplicates and asks the server about the serial; setRSave then
 * runs when real time save is checked. Serials typed into the list control take the same path. Any
 * role other than "W" blocks saving.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using ELVIVEX.SmartDevice.WCFClient;
using CALLAVIO.Class;


namespace CALLAVIO.Forms.PDA {
    public class PDA_C001 : CALLAVIO.Forms.COM.BASE {
        # region "SCAN 이벤트"
        /// <summary>
        /// Signature used with Control.Invoke so scanner data, raised off the UI thread, is handled
        /// on the thread that owns the controls.
        /// </summary>
        delegate void ScanEventCallBack(string sData);
        # endregion

        # region "Private 변수
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label lblInfo;
        private CALLAVIO.UserControls.ucBcdList ucBcdList;
        private System.Windows.Forms.ComboBox cboLine;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.CheckBox chkRSave;


        /// <summary>
        /// Set to the selected line value by cboLine_SelectedIndexChanged and reset to "" by
        /// btnSearch_Click.
        /// </summary>
        private string msCarNo = "";
        private string msDnNo = "";
        private System.ComponentModel.IContainer components = null;
        # endregion

        public PDA_C001() { InitializeComponent(); }
        /// <summary>
        /// The order matters: the role check runs before chkRSave_CheckStateChanged, which
        /// re-derives button state from msFormRole. The scan hook is added once here and removed
        /// once in Closing.
        /// </summary>
        private void PDA_C001_Load(object sender, System.EventArgs e) {
            try {
                if (msFormRole != "W") {
                    btnSave.Enabled = false;
                    ucBcdList.btnDelete.Visible = false;
                }
                // Lets the list control's delete button remove the current grid row through
                // ucBcdList_BcdDeleteEvent.
                ucBcdList.BcdDeleteEvent += new UserControls.ucBcdList.ucBcdListDeleteEventHandler(ucBcdList_BcdDeleteEvent);
                SetComboBox(this, cboLine, "PKGPDA_PROC.GET_LINE", new string[] { "A_PLANT" }, new string[] { clsVal.sPlant });
                ucBcdList.BcdInputEvent += new UserControls.ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);
                SetScanEvent(true);
                SetLanguage(this);
                // The designer already sets Checked, so this raises no CheckStateChanged. That is
                // why the handler is called directly two lines below to apply the button state.
                chkRSave.CheckState = CheckState.Checked;
                // Clears the info label and the list, then reloads the line combo.
                // chkRSave_CheckStateChanged does the same again.
                btnSearch_Click(null, null);
                chkRSave_CheckStateChanged(null, null);
            }
            catch (System.Exception ex) { ShowMessage(2, ex.Message); }
        }

        /// <summary>
        /// Removes the grid's current row from its bound DataTable. It returns without change when
        /// the grid is empty or no row is current (CurrentRowIndex -1).
        /// </summary>
        private void ucBcdList_BcdDeleteEvent(DataGrid dg) {
            int i = dg.CurrentRowIndex, count = GetDataGridRowCount(dg);
            if (count == 0 || i < 0 || i > count) return;
            (dg.DataSource as DataTable).Rows.RemoveAt(i);
        }
        /// <summary>
        /// Typed input path: setRSave runs only when AddBcdList returned true and real time save is
        /// on.
        /// </summary>
        private void ucBcdList_BcdInputEvent(string sData) {
            try { if (AddBcdList(sData) && chkRSave.Checked) setRSave(sData); }
            catch (System.Exception ex) { ShowMessage(2, ex.Message); }
        }

        /// <summary>
        /// Removing a freshly built delegate works because delegates compare equal on target and
        /// method, so this detaches the handlers added in Load.
        /// </summary>
        private void PDA_C001_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            try {
                ucBcdList.BcdInputEvent -= new UserControls.ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);
                SetScanEvent(false);
            } catch (System.Exception ex) { ShowMessage(2, ex.Message); }
        }

        /// <summary>
        /// Changing the line clears the info text and the scanned list, so the list never mixes
        /// serials read under different lines.
        /// </summary>
        private void cboLine_SelectedIndexChanged(object sender, System.EventArgs e) {
            try {
                msCarNo = "";
                msDnNo = "";
                lblInfo.Text = "";
                ucBcdList.Init();

                // Appending "" turns a null SelectedValue into "", so no line selected leaves
                // msCarNo empty.
                if (cboLine.SelectedValue + "" != "") {
                    msCarNo = cboLine.SelectedValue + "";
                }
            }
            catch (System.Exception ex) { ShowMessage(2, ex.Message); }
        }

        private void txtOrder_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            try {

            } catch (System.Exception ex) { ShowMessage(2, ex.Message); }
        }

        private void txtOrder_TextChanged(object sender, System.EventArgs e) {
            try {
                lblInfo.Text = "";
            }
            catch (System.Exception ex) { ShowMessage(2, ex.Message); }
        }

        # region "헬퍼 함수"
        /// <summary>
        /// Resets state, then unbinds and rebinds the combo so the line list is queried again for
        /// clsVal.sPlant.
        /// </summary>
        private void btnSearch_Click(object sender, System.EventArgs e) {
            try {
                msCarNo = "";
                msDnNo = "";
                lblInfo.Text = "";
                ucBcdList.Init();
               
                cboLine.DataSource = null;
                SetComboBox(this, cboLine, "PKGPDA_PROC.GET_LINE", new string[] { "A_PLANT" }, new string[] { clsVal.sPlant});
            }
            catch (System.Exception ex) { ShowMessage(2, ex.Message); }
        }

        /// <summary>
        /// Batch save, the path used when real time save is off. It needs a non-empty list and a
        /// Yes answer. The whole list goes to the server as one XML string together with the
        /// selected line.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e) {
            try
            {
                DataTable dt = ucBcdList.BcdList;
                if (dt == null || dt.Rows.Count == 0) { ShowMessage((int)ELVIVEX.Common.Interface.IBase.MessageBoxType.Warning, "SYS_COMM_0024"); return; }      // 데이터가 존재하지 않습니다.

                if (ShowMessage((int)ELVIVEX.Common.Interface.IBase.MessageBoxType.Question, "SYS_PDA_0002") != System.Windows.Forms.DialogResult.Yes) { return; } // 저장하시겠습니까?

                string sXml = GetDataTableToXml(dt);

                ReturnDataStructure rds = CallWCFService(this, "PKGPDA_PROC.PUT_PROC_SERIAL",
                 new string[] { "A_PLANT",  "A_LINE", "A_XML", "A_USER" },
                 new object[] { clsVal.sPlant,  cboLine.SelectedValue + "", sXml, clsVal.sUserId });
                
                if (rds != null) {
                    // On success the list is cleared and the combo reloaded. On the other return
                    // codes the list is kept so the user can correct and retry.
                    if (rds.ReturnInt == 0) { ShowMessage(0, "DBMSG_SUCCESS");
                        ucBcdList.Init();
                        btnSearch_Click(null, null);
                    }
                    else if (rds.ReturnInt == 1) { ShowMessage((int)ELVIVEX.Common.Interface.IBase.MessageBoxType.Warning, "SYS_SHIP_0021" + "|" + rds.ReturnString); }
                    else { ShowMessage((int)ELVIVEX.Common.Interface.IBase.MessageBoxType.Warning, rds.ReturnString); return; }

                    
                }
            }
            catch (System.Exception ex) { ShowMessage(2, ex.Message); }
        }
        /// <summary>
        /// Single-serial save through the same procedure, passing A_SERIAL instead of A_XML. The
        /// role guard repeats the one in Load because this also runs from scanner input.
        /// </summary>
        private void setRSave(string sData)
        {
            if (msFormRole != "W") return;
            try
            {
                // 정상
                ReturnDataStructure rds = CallWCFService(this, "PKGPDA_PROC.PUT_PROC_SERIAL",
                     new string[] { "A_PLANT","A_LINE", "A_SERIAL", "A_USER" },
                     new object[] { clsVal.sPlant, cboLine.SelectedValue + "", sData, clsVal.sUserId }, 2);
                if (rds != null)
                {
                    if (rds.ReturnInt == 0)
                    {
                        ShowMessage(0, "DBMSG_SUCCESS");
                    }
                    else { ShowMessage((int)ELVIVEX.Common.Interface.IBase.MessageBoxType.Warning, rds.ReturnString); return; }


                }
            }
            catch (System.Exception ex) { ShowMessage(2, ex.Message); }
        }
        private void btnClose_Click(object sender, System.EventArgs e) {
            try { this.Close(); }
            catch (System.Exception ex) { ShowMessage(2, ex.Message); }
        }
        # endregion

        # region "Scan 함수/이벤트 핸들러
        /// <summary>
        /// Called from the scanner's thread. Invoke blocks that thread until ScanDataProcessing
        /// finishes on the UI thread.
        /// </summary>
        private void ScanEvent(string sData) {
            try { Invoke(new ScanEventCallBack(ScanDataProcessing), new object[] { sData }); }       // Invoke를 통해 Main Thread에게 Data Scan 처리를 요청
            catch (System.Exception ex) { ShowMessage(2, ex.Message); }
        }

        private void ScanDataProcessing(string sData) {
            try
            {
                // Detaching during processing keeps a scan that arrives while a message box or
                // service call is pending from starting a second nested run.
                SetScanEvent(false);            // Scan Event Handler 제거
                // Shows the scanned value in the list control's input before it is validated.
                ucBcdList.Bcd = sData;          // Scan Data Return
                if (AddBcdList(sData))
                {
                    if (chkRSave.Checked)
                    {
                        setRSave(sData);
                    }
                }



                // Re-attached only after the save, so every scan is fully handled before the next
                // is accepted.
                SetScanEvent(true);             // Scan Event Handler 등록
            }
            catch (System.Exception ex) { ShowMessage(2, ex.Message); SetScanEvent(false); SetScanEvent(true); }
        }      // Scan Data 처리  

        /// <summary>
        /// Each true call adds another subscription, and += does not de-duplicate. Calls must
        /// alternate true/false, or one scan would be processed more than once.
        /// </summary>
        private void SetScanEvent(bool bConnection) {
            try
            {
                if (bConnection)
                {
                    KeyDown += new KeyEventHandler(Form_KeyDown);
                    clsVal.cScan.ScanEvent += new clsScan.ScanEventHandler(ScanEvent);
                }
                else
                {
                    KeyDown -= new KeyEventHandler(Form_KeyDown);
                    clsVal.cScan.ScanEvent -= new clsScan.ScanEventHandler(ScanEvent);
                }
            }
            catch (System.Exception ex) { ShowMessage(2, ex.Message); }
        }     // Scan Event Handler 설정/제거

        private void Form_KeyDown(object sender, KeyEventArgs e) {
            try
            {
                // keyValue 154, 152, 153, 155
                if (e.KeyValue == 154 || e.KeyValue == 152 || e.KeyValue == 153 || e.KeyValue == 155)
                {
                }
            }
            catch (System.Exception ex) { ShowMessage(2, ex.Message); }
        }


        /// <summary>
        /// Returns true when the caller may go on to the real time save: a known serial (code 0) or
        /// a code other than 0 or 1. It returns false for duplicates, code 1, a null result or an
        /// exception.
        /// </summary>
        private bool AddBcdList(string sData)
        {
            bool bReturn = false;
            try
            {
                // Duplicate handling: warn, move the grid cursor to the existing row, then pump
                // messages and refresh so the selection shows before returning false.
                if (ucBcdList.ExistItem(sData))
                {
                    ShowMessage((int)ELVIVEX.Common.Interface.IBase.MessageBoxType.Warning, "SYS_COMM_0025");      // 동일한 LOT 존재하거나 이미 입력된 Lot 입니다.
                    DataTable dt = ucBcdList.BcdList;

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Rows are matched on the SERIAL column as text, so a null cell compares
                        // as "".
                        if (dt.Rows[i]["SERIAL"] + "" == sData)
                        {
                            ucBcdList.dataGrid.CurrentRowIndex = i;
                            break;
                        }
                    }

                    Application.DoEvents();
                    ucBcdList.dataGrid.Refresh();

                    return false;
                }


                // A_STK_YN is always "Y" here. The reply carries info columns in table 0 and the
                // rows to list in table 1.
                ReturnDataStructure rds = CallWCFService(this, "PKGPDA_PROC.GET_PROC_SERIAL",
                        new string[] { "A_PLANT", "A_SERIAL", "A_STK_YN","A_USER" },
                        new string[] { clsVal.sPlant,  sData,"Y", clsVal.sUserId });
                
                if (rds != null)
                {
                    if (rds.ReturnInt == 0)
                    {

                        string sMsg = "";
                        // Joins the first three columns of the first info row. For values "L1",
                        // "M2", "Q3" the label reads "L1\r\nM2\r\nQ3\r\n".
                        for (int i = 0; i < 3; i++) sMsg += rds.ReturnDataSet.Tables[0].Rows[0][i] + "\r\n";
                        lblInfo.Text = sMsg;
                       
                        ucBcdList.AddItem(rds.ReturnDataSet.Tables[1], rds.ReturnString);

                        bReturn = true;
                        
                    }
                    else if (rds.ReturnInt == 1)                 
                    {                        
                        bReturn = false;
                        ShowMessage((int)ELVIVEX.Common.Interface.IBase.MessageBoxType.Warning, rds.ReturnString); 
                    }
                    else                                         
                    { 
                        // Unlike code 1, these codes still return true, so a real time save is
                        // attempted after the warning.
                        bReturn = true;
                        ShowMessage((int)ELVIVEX.Common.Interface.IBase.MessageBoxType.Warning, rds.ReturnString); 
                    }
                }
               
            }
            catch (System.Exception ex) { ShowMessage(2, ex.Message); }
            return bReturn;
        }
        # endregion

        private void chkRSave_CheckStateChanged(object sender, System.EventArgs e) {
           // Buttons are enabled only for batch mode and role "W". Checked or any other role
           // disables both save and delete.
           ucBcdList.btnDelete.Enabled=btnSave.Enabled = !chkRSave.Checked && msFormRole == "W";
           // Toggling the mode empties the list and reloads the line combo, so serials gathered in
           // one mode are not saved by the other.
           ucBcdList.Init();
           btnSearch_Click(null, null);
        }
         #region "Windows Form Designer"
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Only designer components are released here. The scanner subscription is removed in
            // Closing, not in Dispose.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent() {
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.lblInfo = new System.Windows.Forms.Label();
            this.ucBcdList = new CALLAVIO.UserControls.ucBcdList();
            this.cboLine = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.chkRSave = new System.Windows.Forms.CheckBox();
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
            this.lblInfo.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.lblInfo.Location = new System.Drawing.Point(3, 26);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(234, 47);
            this.lblInfo.Tag = "";
            this.lblInfo.Text = "123\r\n123";
            // 
            // ucBcdList
            // 
            this.ucBcdList.Location = new System.Drawing.Point(3, 76);
            this.ucBcdList.Name = "ucBcdList";
            this.ucBcdList.Size = new System.Drawing.Size(234, 189);
            this.ucBcdList.TabIndex = 28;
            // 
            // cboLine
            // 
            this.cboLine.Location = new System.Drawing.Point(39, 1);
            this.cboLine.Name = "cboLine";
            this.cboLine.Size = new System.Drawing.Size(125, 22);
            this.cboLine.TabIndex = 30;
            this.cboLine.SelectedIndexChanged += new System.EventHandler(this.cboLine_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 1);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(39, 20);
            this.label3.Tag = "LINE";
            this.label3.Text = "LINE";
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
            this.chkRSave.Location = new System.Drawing.Point(116, 76);
            this.chkRSave.Name = "chkRSave";
            this.chkRSave.Size = new System.Drawing.Size(121, 20);
            this.chkRSave.TabIndex = 35;
            this.chkRSave.Text = "REAL TIME SAVE";
            this.chkRSave.CheckStateChanged += new System.EventHandler(this.chkRSave_CheckStateChanged);
            // 
            // PDA_C001
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.cboLine);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.ucBcdList);
            this.Controls.Add(this.chkRSave);
            this.Name = "PDA_C001";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.PDA_C001_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PDA_C001_Closing);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
