/*
 * Runs a handheld form that loads a pallet and then removes serials from it one at a time or all
 * at once, with each change sent as a stored-procedure call through CallWCFService. A pallet code
 * typed into txtPlt or scanned is looked up by GetPltInfo, which fills lblInfo, loads the serial
 * grid and records msPltNo; later scans go through AddBcdList, which calls PUT_ADD_PLT for serials
 * not already listed. Save calls PUT_ALL_DEL_PLT for the pallet in txtPlt, and the grid's delete
 * button calls PUT_DEL_PLT for the focused row. A non-empty lblInfo acts as the "pallet loaded"
 * flag for these paths. Any form role other than "W" disables the checkbox, the grid delete button
 * and Save, and stops scanned serials from being added.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using CALLAVIO.Class;
using ZCommWCFMobil;
using ELVIVEX.SmartDevice.WCFClient;

namespace CALLAVIO.Forms.PDA
{
    public class PDA_A003 : CALLAVIO.Forms.COM.BASE
    {
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPlt;
        private System.Windows.Forms.Label lblInfo;
        private CALLAVIO.UserControls.ucBcdList ucBcdList;
        private System.Windows.Forms.CheckBox chkAll;
        private System.Windows.Forms.Button btnInit;

        /// <summary>
        /// Pallet code from the last successful GetPltInfo; AddBcdList refuses input while it is
        /// empty, and neither TextChanged nor INIT clears it.
        /// </summary>
        private string msPltNo = "";

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 팔레트 해체 Form
        /// </summary>
        public PDA_A003()
        {
            InitializeComponent();
        }

        #region EVENT

        private void PDA_A003_Load(object sender, EventArgs e)
        {
            try
            {
                btnSave.Enabled = false;

                // msFormRole comes from BASE; any role other than "W" makes the form read-only for
                // all-removal and single deletes.
                if (msFormRole != "W")
                {
                    chkAll.Enabled = false;
                    ucBcdList.btnDelete.Visible = false;
                }

                ucBcdList.BcdDeleteEvent += new UserControls.ucBcdList.ucBcdListDeleteEventHandler(ucBcdList_BcdDeleteEvent);
                ucBcdList.BcdInputEvent += new UserControls.ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);

                //스캔 이벤트 설정
                SetScanEvent(true);

                SetLanguage(this);
            }
            catch (Exception ex)
            {
                ShowMessage(CONST.METHOD_RESULT.EXCEPTION, ex.Message);
            }
        }


        /// <summary>
        /// Asks for confirmation, then sends the plant, the focused row's PLT_NO and SERIAL, and
        /// the user to PUT_DEL_PLT; on success the grid is replaced by the returned Tables[0], and
        /// a null result shows nothing.
        /// </summary>
        private void ucBcdList_BcdDeleteEvent(DataGrid dg)
        {
            if (ShowMessage(1, "SYS_PDA_0006") != DialogResult.Yes) return;

            // Both keys come from the grid's focused row, not from txtPlt, so the row's own pallet
            // number is what gets sent.
            string psSerial = this.GetDataGridFocusValue(dg, "SERIAL");
            string psPltNo = this.GetDataGridFocusValue(dg, "PLT_NO");

            string psProc = "PKGPDA_SHIP.PUT_DEL_PLT";
            string[] psParameter = { "A_PLANT", "A_PLT_NO", "A_SERIAL", "A_USER" };
            object[] poValue = { CALLAVIO.Class.clsVal.sPlant, psPltNo, psSerial, CALLAVIO.Class.clsVal.sUserId };

            ReturnDataStructure frt = CallWCFService(this, psProc, psParameter, poValue);

            if (frt != null)
            {
                if (frt.ReturnInt == CONST.RETURN_VALUE.SUCCESS)
                {
                    ucBcdList.RefreshItem(frt.ReturnDataSet.Tables[0], frt.ReturnString);
                }
                else
                {
                    ShowMessage(CONST.METHOD_RESULT.ERROR, frt.ReturnString);
                }
            }
        }

        private void ucBcdList_BcdInputEvent(string sData)
        {
            try
            {
                AddBcdList(sData);
            }
            catch (Exception ex)
            {
                ShowMessage(CONST.METHOD_RESULT.EXCEPTION, ex.Message);
            }
        }

        /// <summary>
        /// Only the input event and scan events are detached; the scanner object is shared through
        /// clsVal, so leaving it subscribed would keep calling into the closed form.
        /// </summary>
        private void PDA_A003_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                ucBcdList.BcdInputEvent -= new UserControls.ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);
                SetScanEvent(false); //스캔 이벤트 제거

            }
            catch (Exception ex)
            {
                ShowMessage(CONST.METHOD_RESULT.EXCEPTION, ex.Message);
            }
        }

        private void txtPlt_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                    GetPltInfo();
            }
            catch (Exception ex)
            {
                ShowMessage(CONST.METHOD_RESULT.EXCEPTION, ex.Message);
            }
        }

        /// <summary>
        /// Checking the box locks the per-serial grid and allows Save; the role test runs last so a
        /// non-"W" role can never enable Save.
        /// </summary>
        private void chkAll_CheckStateChanged(object sender, EventArgs e)
        {
            if (chkAll.Checked)
            {
                ucBcdList.Enabled = false;
                btnSave.Enabled = true;
            }
            else
            {
                ucBcdList.Enabled = true;
                btnSave.Enabled = false;
            }

            if (msFormRole != "W")
            {
                btnSave.Enabled = false;
            }
        }

        /// <summary>
        /// Fires on every character, so any edit wipes the label, unchecks the box (which through
        /// CheckStateChanged disables Save) and empties the grid until the pallet is looked up
        /// again.
        /// </summary>
        private void txtPlt_TextChanged(object sender, EventArgs e)
        {
            try
            {
                lblInfo.Text = "";
                chkAll.CheckState = CheckState.Unchecked;
                ucBcdList.Init();
            }
            catch (Exception ex)
            {
                ShowMessage(CONST.METHOD_RESULT.EXCEPTION, ex.Message);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (ShowMessage(1, "SYS_PDA_0006") != DialogResult.Yes)
                {
                    return;
                }

                string sAll = "N";
                if (chkAll.Checked) sAll = "Y";

                string sList = "";
                // Without the checkbox the grid must hold rows; with it, lblInfo must be
                // non-empty, which means GetPltInfo succeeded for the current text.
                if (sAll == "N") /*전체 체크되지 않을 경우*/
                {
                    DataTable dt = ucBcdList.BcdList;
                    if (dt == null || dt.Rows.Count == 0)
                    {
                        ShowMessage(CONST.METHOD_RESULT.ERROR, "SYS_COMM_0024");
                        return;
                    }
                    sList = GetDataTableToXml(dt);
                }
                else
                {
                    if (lblInfo.Text == "")
                    {
                        ShowMessage(CONST.METHOD_RESULT.ERROR, "SYS_COMM_0054");
                        txtPlt.Focus();
                        return;
                    }
                }

                //Work Transaction
                string psProc = "PKGPDA_SHIP.PUT_ALL_DEL_PLT";
                // The all-removal call carries only plant, the current txtPlt text and user,
                // whichever branch above was taken.
                string[] psParameter = { "A_PLANT", "A_PLT_NO", "A_USER" };
                object[] poValue = { CALLAVIO.Class.clsVal.sPlant, txtPlt.Text, CALLAVIO.Class.clsVal.sUserId };

                ReturnDataStructure frt = CallWCFService(this, psProc, psParameter, poValue);

                if (frt != null)
                {
                    if (frt.ReturnInt == CONST.RETURN_VALUE.SUCCESS)
                    {
                        ShowMessage(CONST.METHOD_RESULT.INFO, "DBMSG_SUCCESS");
                        // Clearing the text triggers TextChanged, which already resets the label,
                        // checkbox and grid; the INIT handler then clears again and calls
                        // InitGrid.
                        txtPlt.Text = "";
                        ucBcdList.Init();
                        btnInit_Click_1(null, null);
                    }
                    else
                    {
                        ShowMessage(CONST.METHOD_RESULT.ERROR, frt.ReturnString);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessage(CONST.METHOD_RESULT.EXCEPTION, ex.Message);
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
                ShowMessage(CONST.METHOD_RESULT.EXCEPTION, ex.Message);
            }
        }

        #endregion

        #region 스캔 연결 함수

        /// <summary>
        /// 스캔 이벤트 수신 콜백 함수 선언
        /// </summary>
        /// <param name="sData"></param>
        private delegate void ScanEventCallBack(string sData);


        /// <summary>
        /// 스캔 이벤트
        /// </summary>
        /// <param name="sData"></param>
        private void ScanEvent(string sData)
        {
            // Invoke runs ScanDataProcessing on the form's UI thread and waits for it, so scanner
            // callbacks from another thread can touch controls.
            try
            {
                this.Invoke(new ScanEventCallBack(ScanDataProcessing), new object[] { sData });
            }
            catch (Exception ex)
            {
                ShowMessage(CONST.METHOD_RESULT.EXCEPTION, ex.Message);
            }
        }


        /// <summary>
        /// 스캔한 데이터 처리 함수
        /// </summary>
        /// <param name="sData">스캔한 데이터</param>
        private void ScanDataProcessing(string sData)
        {
            try
            {
                // Detaching first means scans arriving during the lookup or service call are not
                // delivered to this form.
                SetScanEvent(false); //스캔 이벤트 제거

                // A blank label or an empty grid routes the scan to pallet lookup, otherwise it is
                // a serial; e.g. scan "P1" with a blank label loads the pallet, then scan "S1"
                // with rows shown adds it. A loaded pallet with zero serials treats the next scan
                // as a pallet code too.
                if (lblInfo.Text.Trim() == "" || this.GetDataGridRowCount(ucBcdList.dataGrid) == 0)
                {
                    txtPlt.Text = sData;
                    GetPltInfo();
                }
                else
                {
                    // The scanned value is shown in the list control for every role, but only "W"
                    // sends it to the service.
                    ucBcdList.Bcd = sData;
                    if (msFormRole == "W")
                    {
                        AddBcdList(sData);
                    }
                }

                SetScanEvent(true); //스캔 이벤트 재개
            }
            catch (Exception ex)
            {
                ShowMessage(CONST.METHOD_RESULT.EXCEPTION, ex.Message);
                // Removing before adding leaves exactly one subscription whether or not the
                // exception struck before the reattach, since removing an absent delegate does
                // nothing.
                SetScanEvent(false); //스캔 이벤트 제거
                SetScanEvent(true); //스캔 이벤트 재개
            }
        }


        /// <summary>
        /// 스캔 이벤트 설정
        /// </summary>
        /// <param name="bConnection">true = 스캔 연결 , false = 스캔 연결 해제</param>
        private void SetScanEvent(Boolean bConnection)
        {
            // Calls must alternate; two true calls in a row would subscribe twice and process each
            // scan twice.
            try
            {
                if (bConnection)  //스캔 이벤트 연결
                {
                    this.KeyDown += new KeyEventHandler(Form_KeyDown);
                    clsVal.cScan.ScanEvent += new clsScan.ScanEventHandler(ScanEvent);
                }
                else  //스캔 이벤트 연결 해제
                {
                    this.KeyDown -= new KeyEventHandler(Form_KeyDown);
                    clsVal.cScan.ScanEvent -= new clsScan.ScanEventHandler(ScanEvent);
                }
            }
            catch (Exception ex)
            {
                ShowMessage(CONST.METHOD_RESULT.EXCEPTION, ex.Message);
            }
        }

        /// <summary>
        /// 스캔 키 입력 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Any of these four key values counts as a scan trigger and resubmits the current
                // txtPlt text through the same path as scanner data.
                if (e.KeyValue == 0x9A || e.KeyValue == 0x98 || e.KeyValue == 0x99 || e.KeyValue == 0x9B)
                {
                    ScanEvent(txtPlt.Text);
                }
            }
            catch (Exception ex)
            {
                ShowMessage(CONST.METHOD_RESULT.EXCEPTION, ex.Message);
            }
        }

        #endregion

        #region 조회 / 저장

        /// <summary>
        /// 팔레드 정보 가져오기
        /// </summary>
        private void GetPltInfo()
        {
            try
            {
                // Cleared before the call so a failed or thrown lookup leaves the label empty,
                // keeping AddBcdList and all-removal blocked.
                lblInfo.Text = "";

                string psProc = "PKGPDA_SHIP.GET_PLT_INFO";
                string[] psParameter = { "A_SERIAL" };
                object[] poValue = { txtPlt.Text };

                ReturnDataStructure frt = CallWCFService(this, psProc, psParameter, poValue);

                if (frt != null)
                {
                    if (frt.ReturnInt == CONST.RETURN_VALUE.SUCCESS)
                    {
                        string sMsg = "";
                        // Joins every column of the first row with CRLF; columns holding "A1" and
                        // 5 give "A1\r\n5\r\n". Rows[0] assumes the first table returns at least
                        // one row.
                        for (int i = 0; i < frt.ReturnDataSet.Tables[0].Columns.Count; i++)
                        {
                            sMsg += frt.ReturnDataSet.Tables[0].Rows[0][i] + "\r\n";
                        }                        

                        lblInfo.Text = sMsg;
                        // The second table holds the pallet's serial list shown in the grid.
                        ucBcdList.RefreshItem(frt.ReturnDataSet.Tables[1], frt.ReturnString);
                        ucBcdList.CntPartNo = "";
                        msPltNo = txtPlt.Text;
                    }
                    else
                    {
                        // A service failure is shown under the EXCEPTION category, while a null
                        // result gets the communication error message below.
                        ShowMessage(CONST.METHOD_RESULT.EXCEPTION, frt.ReturnString);
                    }
                }
                else
                {
                    ShowMessage(CONST.METHOD_RESULT.ERROR, "SYS_COMM_0007");//COMMUNICATION ERROR
                }
            }
            catch (Exception ex)
            {
                ShowMessage(CONST.METHOD_RESULT.EXCEPTION, ex.Message);
            }
        }

        /// <summary>
        /// 바코드 문자열 리스트에 아이템 추가
        /// </summary>
        /// <param name="sData"></param>
        private void AddBcdList(string sData)
        {
            try
            {
                // Both the label and msPltNo must be set, so input is refused until a pallet
                // lookup has succeeded.
                if (lblInfo.Text == "" || msPltNo == "")
                {
                    ShowMessage(CONST.METHOD_RESULT.ERROR, "SYS_PDA_0007");//Pls input pallet inform
                    txtPlt.Focus();
                    return;
                }

                // A serial already listed makes no service call; the grid cursor just moves to its
                // first matching row, with SERIAL + "" turning DBNull into "".
                if (ucBcdList.ExistItem(sData)) // 현재 입력하는 시리알이 이미 리스트에 있으면
                {
                    DataTable dt = ucBcdList.BcdList;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (dt.Rows[i]["SERIAL"] + "" == sData)
                        {
                            ucBcdList.dataGrid.CurrentRowIndex = i;
                            break;
                        }
                    }
                    // Lets pending window messages run so the new current row is drawn before the
                    // grid refreshes.
                    System.Windows.Forms.Application.DoEvents();
                    ucBcdList.dataGrid.Refresh();
                }
                else
                {
                    string psProc = "PKGPDA_SHIP.PUT_ADD_PLT";
                    string[] psParameter = { "A_PLANT", "A_PLT_NO", "A_SERIAL", "A_USER" };
                    // The pallet code is read from txtPlt at call time, not from msPltNo.
                    object[] poValue = { CALLAVIO.Class.clsVal.sPlant, txtPlt.Text, sData, CALLAVIO.Class.clsVal.sUserId };

                    ReturnDataStructure frt = CallWCFService(this, psProc, psParameter, poValue);

                    if (frt != null)
                    {
                        if (frt.ReturnInt == CONST.RETURN_VALUE.SUCCESS)
                        {
                            ucBcdList.RefreshItem(frt.ReturnDataSet.Tables[0], frt.ReturnString);
                        }
                        else
                        {
                            ShowMessage(CONST.METHOD_RESULT.ERROR, frt.ReturnString);
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessage(CONST.METHOD_RESULT.EXCEPTION, ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// Setting txtPlt to "" fires TextChanged, which also unchecks the box and calls
        /// ucBcdList.Init before InitGrid runs.
        /// </summary>
        private void btnInit_Click_1(object sender, EventArgs e)
        {
            try
            {
                txtPlt.Text = "";
                lblInfo.Text = "";

                ucBcdList.InitGrid();
            }
            catch (Exception ex)
            {
                ShowMessage(CONST.METHOD_RESULT.EXCEPTION, ex.Message);
            }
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
        /// Lays out the 240x268 form and wires the control events plus the Load and Closing
        /// handlers that attach and detach scanning.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPlt = new System.Windows.Forms.TextBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.ucBcdList = new CALLAVIO.UserControls.ucBcdList();
            this.chkAll = new System.Windows.Forms.CheckBox();
            this.btnInit = new System.Windows.Forms.Button();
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
            this.label2.Location = new System.Drawing.Point(3, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 20);
            this.label2.Tag = "PALLET";
            this.label2.Text = "PALLET";
            // 
            // txtPlt
            // 
            this.txtPlt.Location = new System.Drawing.Point(62, 3);
            this.txtPlt.Name = "txtPlt";
            this.txtPlt.Size = new System.Drawing.Size(104, 21);
            this.txtPlt.TabIndex = 26;
            this.txtPlt.TextChanged += new System.EventHandler(this.txtPlt_TextChanged);
            this.txtPlt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPlt_KeyDown);
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.lblInfo.Location = new System.Drawing.Point(3, 28);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(234, 47);
            this.lblInfo.Tag = "";
            // 
            // ucBcdList
            // 
            this.ucBcdList.Location = new System.Drawing.Point(3, 100);
            this.ucBcdList.Name = "ucBcdList";
            this.ucBcdList.Size = new System.Drawing.Size(234, 165);
            this.ucBcdList.TabIndex = 28;
            // 
            // chkAll
            // 
            this.chkAll.Location = new System.Drawing.Point(3, 78);
            this.chkAll.Name = "chkAll";
            this.chkAll.Size = new System.Drawing.Size(234, 20);
            this.chkAll.TabIndex = 29;
            this.chkAll.Tag = "ALL DISMANTLES";
            this.chkAll.Text = "ALL DISMANTLES";
            this.chkAll.CheckStateChanged += new System.EventHandler(this.chkAll_CheckStateChanged);
            // 
            // btnInit
            // 
            this.btnInit.BackColor = System.Drawing.SystemColors.MenuText;
            this.btnInit.ForeColor = System.Drawing.Color.White;
            this.btnInit.Location = new System.Drawing.Point(167, 3);
            this.btnInit.Name = "btnInit";
            this.btnInit.Size = new System.Drawing.Size(70, 21);
            this.btnInit.TabIndex = 35;
            this.btnInit.Tag = "INIT";
            this.btnInit.Text = "INIT";
            this.btnInit.Click += new System.EventHandler(this.btnInit_Click_1);
            // 
            // PDA_A003
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.btnInit);
            this.Controls.Add(this.chkAll);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.txtPlt);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ucBcdList);
            this.Name = "PDA_A003";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.PDA_A003_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PDA_A003_Closing);
            this.ResumeLayout(false);
        }
    }
}
