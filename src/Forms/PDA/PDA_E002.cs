/*
 * Collects scanned serial barcodes into a list control on a handheld form, checks each one through
 * a server procedure and submits the whole list with a chosen label type in one service call.
 * Scanner events and input raised by the list control both end in AddBcdList. AddBcdList rejects a
 * serial already in the list by highlighting its row. Otherwise it calls GET_PROC_SERIAL, shows
 * three reply fields in the info label and appends the returned rows to the list. Save serializes
 * the list to XML and calls PUT_MAT_MERGE, then clears everything through the INIT handler. The
 * scanner subscription is added on load, dropped while each scan is processed and dropped on
 * close.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Windows.Forms;
using ELVIVEX.SmartDevice.WCFClient;
using CALLAVIO.Class;

namespace CALLAVIO.Forms.PDA
{
    public class PDA_E002 : CALLAVIO.Forms.COM.BASE
    {
        private Button btnClose;
        private Button btnSave;
        private Label lblInfo;
        private UserControls.ucBcdList ucBcdList;
        private Button btnSearch;
        private ComboBox cboLBLTYP;

        /// <summary> 
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            this.lblInfo = new System.Windows.Forms.Label();
            this.ucBcdList = new CALLAVIO.UserControls.ucBcdList();
            this.btnSearch = new System.Windows.Forms.Button();
            this.cboLBLTYP = new System.Windows.Forms.ComboBox();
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
            this.lblInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lblInfo.Location = new System.Drawing.Point(3, 26);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(234, 47);
            this.lblInfo.Tag = "";
            this.lblInfo.Text = "123\r\n123";
            // 
            // ucBcdList
            // 
            this.ucBcdList.Location = new System.Drawing.Point(3, 110);
            this.ucBcdList.Name = "ucBcdList";
            this.ucBcdList.Size = new System.Drawing.Size(234, 155);
            this.ucBcdList.TabIndex = 28;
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
            // cboLBLTYP
            // 
            this.cboLBLTYP.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.cboLBLTYP.Location = new System.Drawing.Point(3, 76);
            this.cboLBLTYP.Name = "cboLBLTYP";
            this.cboLBLTYP.Size = new System.Drawing.Size(234, 32);
            this.cboLBLTYP.TabIndex = 54;
            // 
            // PDA_E002
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.cboLBLTYP);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.ucBcdList);
            this.Name = "PDA_E002";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.PDA_E002_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PDA_E002_Closing);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Both are cleared by the INIT handler together with the label and the list.
        /// </summary>
        private string msCarNo = "";
        private string msDnNo = "";

        public PDA_E002()
        {
            InitializeComponent();           
        }

        private void PDA_E002_Load(object sender, System.EventArgs e)
        {
            try
            {

                // Users whose role is not "W" can still scan and view serials but cannot save or
                // delete rows.
                if (this.msFormRole != "W")
                {
                    this.btnSave.Enabled = false;
                    this.ucBcdList.btnDelete.Visible = false;
                }

                this.ucBcdList.BcdDeleteEvent += new CALLAVIO.UserControls.ucBcdList.ucBcdListDeleteEventHandler(ucBcdList_BcdDeleteEvent);
                this.ucBcdList.BcdInputEvent += new CALLAVIO.UserControls.ucBcdList.BcdInputEventHandler(this.ucBcdList_BcdInputEvent);

                // The label type list comes from the server with no parameters. Save refuses to
                // run until a value is selected.
                SetComboBox(this, this.cboLBLTYP, "PKGPDA_COMM.GET_SPLITLBLTYPE", new string[] { }, new string[] { });

                // Scanning is enabled only after the list control handlers are attached, so the
                // first scan already has a full path to AddBcdList.
                this.SetScanEvent(true);
                this.SetLanguage(this);

                // Starts the form from a cleared state, the same state the INIT button and a
                // successful save produce.
                this.btnSearch_Click(null, null);
            }
            catch (Exception ex)
            {
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
            }
        }

        private void ucBcdList_BcdDeleteEvent(DataGrid dg)
        {
            // CurrentRowIndex is -1 when no row is selected, which the guard below rejects.
            int iRowIndex = dg.CurrentRowIndex;
            int RowCount = GetDataGridRowCount(dg);

            // Nothing is removed for an empty grid, no selection, or an index past the last row.
            // The cast assumes the grid is bound directly to a DataTable.
            if (RowCount == 0 || iRowIndex < 0 || iRowIndex >= RowCount) { return; }

            ((DataTable)dg.DataSource).Rows.RemoveAt(iRowIndex);
        }

        private void ucBcdList_BcdInputEvent(String sData)
        {
            try
            {
                // Input typed or entered in the list control follows the same validation path as a
                // hardware scan.
                this.AddBcdList(sData);
            }
            catch (Exception ex)
            {
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
            }
        }

        private void PDA_E002_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                this.ucBcdList.BcdInputEvent -= new CALLAVIO.UserControls.ucBcdList.BcdInputEventHandler(this.ucBcdList_BcdInputEvent);
                // Detaching from the shared clsVal.cScan object stops it calling into this form
                // after it closes.
                this.SetScanEvent(false);

            }
            catch (Exception ex)
            {
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
            }
        }

        private void txtOrder_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
            }
        }

        private void txtOrder_TextChanged(object sender, EventArgs e)
        {
            try
            {
                lblInfo.Text = "";
            }
            catch (Exception ex)
            {
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                this.msCarNo = "";
                this.msDnNo = "";

                this.lblInfo.Text = "";
                this.ucBcdList.Init();
            }
            catch (Exception ex)
            {
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = this.ucBcdList.BcdList;
                // Warns and returns before the confirmation prompt when there is nothing to save.
                if (dt == null || dt.Rows.Count == 0) { this.ShowMessage(MsgType.WARNING, "SYS_COMM_0007"); return; }

                // Appending "" turns a null SelectedValue into "", so both no selection and an
                // empty value are refused.
                if (this.cboLBLTYP.SelectedValue + "" == "") { this.ShowMessage(MsgType.WARNING, "SYS_PRC_0002"); this.cboLBLTYP.Focus(); return; }

                // Only an explicit Yes continues; any other answer leaves the list unchanged.
                if (this.ShowMessage(MsgType.QUESTION, "SYS_COMM_0021") != DialogResult.Yes) { return; }

                string sXmlCondition = GetDataTableToXml(dt);

                string sMethod = "PKGPDA_PROC.PUT_MAT_MERGE";
                // The two arrays are matched by position, so obPara[i] is the value for obArgu[i].
                // The print flag is fixed to "N" and the remarks are empty.
                object[] obPara = { Class.clsVal.sPlant, Class.clsVal.sPCNO, sXmlCondition, Class.clsVal.sUserId, "N", "", this.cboLBLTYP.SelectedValue + "" };
                string[] obArgu = { "A_PLANT", "A_PC_NO", "A_XML", "A_USER", "A_PRINT_YN", "A_REMARKS", "A_LABEL_TYP" };

                ReturnDataStructure returnValue = CallWCFService(this, sMethod, obArgu, obPara);

                // With a null result no message is shown and the list is kept for another attempt.
                if (returnValue != null)
                {
                    if (returnValue.ReturnInt == 0)
                    {
                        ShowMessage(MsgType.INFO, "DBMSG_SUCCESS");

                        ucBcdList.Init();
                        btnSearch_Click(null, null);
                    }
                    else
                    {
                        ShowMessage(MsgType.WARNING, returnValue.ReturnString);
                        return;
                    }
                }

            }
            catch (Exception ex)
            {
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
            }
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
            }
        }

        private void ScanEvent(String sData)
        {
            try
            {
                // Invoke runs ScanDataProcessing on the form's UI thread and waits for it to
                // finish, so the controls are only touched from that thread.
                this.Invoke(new ScanEventCallBack(this.ScanDataProcessing), new Object[] { sData });
            }
            catch (Exception ex)
            {
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
            }
        }

        private void ScanDataProcessing(String sData)
        {
            try
            {
                // Unsubscribing while the service call runs keeps further scans from reaching this
                // form until the current one is handled.
                this.SetScanEvent(false);
                this.ucBcdList.Bcd = sData;
                this.AddBcdList(sData);
                this.SetScanEvent(true);

            }
            catch (Exception ex)
            {
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
                // Detaching and then attaching leaves exactly one subscription whichever step
                // failed. For example, after a failure between the detach and the re-attach above,
                // the -= does nothing and the += restores the single handler.
                this.SetScanEvent(false);
                this.SetScanEvent(true);
            }
        }

        private delegate void ScanEventCallBack(String sData);

        /// <summary>
        /// KeyDown and the scanner handler are always added or removed together. Two true calls in
        /// a row would attach each handler twice, so callers alternate true and false.
        /// </summary>
        private void SetScanEvent(Boolean bConnection)
        {
            try
            {
                if (bConnection)
                {
                    this.KeyDown += new KeyEventHandler(Form_KeyDown);
                    clsVal.cScan.ScanEvent += new clsScan.ScanEventHandler(this.ScanEvent);
                }
                else
                {
                    this.KeyDown -= new KeyEventHandler(Form_KeyDown);
                    clsVal.cScan.ScanEvent -= new clsScan.ScanEventHandler(this.ScanEvent);
                }
            }
            catch (Exception ex)
            {
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
            }
        }

        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // The listed key values only reach a break, so no key changes state here.
                switch (e.KeyValue)
                {
                    case 0x9A:
                    case 0x98:
                    case 0x99:
                    case 0x9B:
                        break;
                }

            }
            catch (Exception ex)
            {
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
            }
        }

        private void AddBcdList(String sData)
        {
            try
            {
                // A serial that is already listed is not sent to the server. The user is warned
                // and the grid cursor moves to the existing row.
                if (this.ucBcdList.ExistItem(sData))
                {
                    this.ShowMessage(MsgType.WARNING, "SYS_COMM_0025");

                    // 변경되는 목록 시각화              
                    DataTable TempDt = this.ucBcdList.BcdList;

                    for (Int32 i = 0; i < TempDt.Rows.Count; i++)                    
                    {
                        // The SERIAL column is compared as a string; a null cell becomes "" and
                        // never matches.
                        if ((TempDt.Rows[i]["SERIAL"] + "") == sData)
                        {
                            this.ucBcdList.dataGrid.CurrentRowIndex = i;
                            break;
                        }
                    }

                    // Letting pending messages run before Refresh makes the moved selection
                    // visible while the warning flow returns.
                    Application.DoEvents();
                    this.ucBcdList.dataGrid.Refresh();

                    return;
                }

                string sMethod = "PKGPDA_PROC.GET_PROC_SERIAL";
                // "Y" is passed for A_STK_YN.
                object[] obPara = { Class.clsVal.sPlant, sData, "Y", Class.clsVal.sUserId };
                string[] obArgu = { "A_PLANT", "A_SERIAL", "A_STK_YN", "A_USER" };
                
                ReturnDataStructure returnValue = CallWCFService(this, sMethod, obArgu, obPara);

                if (returnValue != null)
                {
                    if (returnValue.ReturnInt == 0)
                    {
                        String sInfo = "";
                        // Joins the first three columns of the first row of table 0, each followed
                        // by "\r\n". For example, values A, B and C give "A\r\nB\r\nC\r\n". Fewer
                        // than three columns or no rows throws, and the catch below reports it.
                        for (Int32 i = 0; i < 3; i++)
                        {
                            sInfo = sInfo + returnValue.ReturnDataSet.Tables[0].Rows[0][i] + "\r\n";
                        }

                        this.lblInfo.Text = sInfo;

                        // Table 1 holds the rows added to the list, and ReturnString is passed to
                        // the list together with them.
                        this.ucBcdList.AddItem(returnValue.ReturnDataSet.Tables[1], returnValue.ReturnString);
                    }
                    else if (returnValue.ReturnInt == 1)
                    {
                        // A result of 1 shows its message, and the serial is not added.
                        this.ShowMessage(MsgType.WARNING, returnValue.ReturnString);
                    }
                    else
                    {
                        this.ShowMessage(MsgType.WARNING, returnValue.ReturnString);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
            }
        }


    }
}
