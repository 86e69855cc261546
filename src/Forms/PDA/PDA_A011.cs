/*
 * Handles barcode scanning on a handheld form. A scanned or typed serial goes to AddBcdList, which
 * rejects a serial already in the ucBcdList grid. Otherwise it sends plant, PC number, serial and
 * user id to the PKGSYS_SFP.PUT_PDA_OSIN procedure through CallWCFService, shows the reply in
 * lblInfo and adds the returned rows to the grid. Scanner input arrives through clsVal.cScan and
 * is moved to the UI thread with Invoke. SetScanEvent attaches or detaches that handler and the
 * form KeyDown handler, so its true and false calls must stay paired for each handler to be
 * attached exactly once.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

using ELVIVEX.SmartDevice.WCFClient;

using CALLAVIO.Class;
using CALLAVIO.Forms.COM;
using CALLAVIO.Module;

namespace CALLAVIO.Forms.PDA
{
    /// <summary>
    /// 입고[회항입고]
    /// </summary>
    public class PDA_A011 : BASE
    {
        #region CONTROLS ---------------------------------------------------
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label lblInfo;
        private CALLAVIO.UserControls.ucBcdList ucBcdList;
        private System.Windows.Forms.ComboBox cboCUST;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.CheckBox chkRSave;
        private System.Windows.Forms.Button btnDelete;
        private ComboBox cboWHS;
        private Label label1;
        /// <summary>
        /// Has the same signature as ScanDataProcessing, so ScanEvent can pass that method to
        /// Invoke.
        /// </summary>
        private delegate void ScanEventCallBack(string sData);
        #endregion

        /// <summary>
        /// Nothing here assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public PDA_A011()
        {
            InitializeComponent();
        }

        #region InitializeComponent ----------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.lblInfo = new System.Windows.Forms.Label();
            this.ucBcdList = new CALLAVIO.UserControls.ucBcdList();
            this.cboCUST = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.chkRSave = new System.Windows.Forms.CheckBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.cboWHS = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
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
            this.btnSave.Tag = "입고완료";
            this.btnSave.Text = "입고완료";
            this.btnSave.Visible = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lblInfo.Location = new System.Drawing.Point(3, 26);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(234, 48);
            this.lblInfo.Tag = "";
            this.lblInfo.Text = "123\r\n123";
            // 
            // ucBcdList
            // 
            this.ucBcdList.Location = new System.Drawing.Point(3, 75);
            this.ucBcdList.Name = "ucBcdList";
            this.ucBcdList.Size = new System.Drawing.Size(234, 190);
            this.ucBcdList.TabIndex = 28;
            // 
            // cboCUST
            // 
            this.cboCUST.Location = new System.Drawing.Point(84, 52);
            this.cboCUST.Name = "cboCUST";
            this.cboCUST.Size = new System.Drawing.Size(102, 22);
            this.cboCUST.TabIndex = 30;
            this.cboCUST.Visible = false;
            this.cboCUST.SelectedIndexChanged += new System.EventHandler(this.cboCUST_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(25, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 20);
            this.label3.Tag = "CUST";
            this.label3.Text = "CUST";
            this.label3.Visible = false;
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
            this.btnSearch.Visible = false;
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
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.SystemColors.MenuText;
            this.btnDelete.ForeColor = System.Drawing.Color.White;
            this.btnDelete.Location = new System.Drawing.Point(3, 243);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(73, 22);
            this.btnDelete.TabIndex = 36;
            this.btnDelete.Tag = "삭제";
            this.btnDelete.Text = "삭제";
            this.btnDelete.Visible = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // cboWHS
            // 
            this.cboWHS.Location = new System.Drawing.Point(62, 2);
            this.cboWHS.Name = "cboWHS";
            this.cboWHS.Size = new System.Drawing.Size(102, 22);
            this.cboWHS.TabIndex = 40;
            this.cboWHS.Visible = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 20);
            this.label1.Tag = "WHS";
            this.label1.Text = "WHS";
            this.label1.Visible = false;
            // 
            // PDA_A011
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.cboWHS);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.cboCUST);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.ucBcdList);
            this.Controls.Add(this.chkRSave);
            this.Name = "PDA_A011";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.PDA_A011_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PDA_A011_Closing);
            this.ResumeLayout(false);
        }
        #endregion

        #region Main():Main
        /// <summary>
        /// Loaded Event
        /// </summary>
        private void PDA_A011_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Any role other than "W" leaves both buttons disabled, and AddBcdList then
                // returns before calling the service. Only "W" makes the save button visible,
                // since the designer hides it.
                if (msFormRole != "W")
                {
                    this.btnDelete.Enabled = false;
                    this.btnSave.Enabled = false;
                    this.ucBcdList.btnDelete.Visible = false;
                }
                else
                {
                    this.btnDelete.Enabled = true;
                    this.btnSave.Enabled = true;
                    this.btnSave.Visible = true;
                    this.ucBcdList.btnDelete.Visible = false;
                }

                // The grid's delete and input events are wired here rather than in
                // InitializeComponent; Closing detaches only the input handler.
                this.ucBcdList.BcdDeleteEvent += new CALLAVIO.UserControls.ucBcdList.ucBcdListDeleteEventHandler(this.ucBcdList_BcdDeleteEvent);
                this.ucBcdList.BcdInputEvent += new CALLAVIO.UserControls.ucBcdList.BcdInputEventHandler(this.ucBcdList_BcdInputEvent);
                // Attaches the scanner and key handlers once; Closing undoes it with
                // SetScanEvent(false).
                this.SetScanEvent(true);

                this.SetLanguage(this);

                // The designer already sets Checked, so a change event may not be raised here. The
                // explicit handler call below runs Init and the combo reload a second time.
                this.chkRSave.CheckState = CheckState.Checked;
                this.btnSearch_Click(null, null);
                chkRSave_CheckStateChanged(null, null);

            }
            catch (Exception ee) { ShowMessage(CodeClass.SHOW_MSG_EXCEPTION, ee.Message); }
        }

        private void ucBcdList_BcdDeleteEvent(System.Windows.Forms.DataGrid dg)
        {
            // CurrentRowIndex is -1 when no row is current, which the guard below treats as
            // nothing to delete.
            int iSelect = dg.CurrentRowIndex;
            int iCount = GetDataGridRowCount(dg);
            if (iCount == 0 || iSelect < 0 || iSelect > iCount) { return; }
            ((DataTable)dg.DataSource).Rows.RemoveAt(iSelect);
        }

        private void ucBcdList_BcdInputEvent(string sData)
        {
            // Typed input follows the same path as a scan, with the same duplicate check and
            // service call.
            try { this.AddBcdList(sData); }
            catch (Exception e) { ShowMessage(CodeClass.SHOW_MSG_EXCEPTION, e.Message); }
        }

        private void PDA_A011_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                this.ucBcdList.BcdInputEvent -= new UserControls.ucBcdList.BcdInputEventHandler(this.ucBcdList_BcdInputEvent);
                // Detaches from the scanner object held in clsVal, so its events stop reaching
                // this form after it closes.
                this.SetScanEvent(false);

            }
            catch (Exception ee) { ShowMessage(CodeClass.SHOW_MSG_EXCEPTION, ee.Message); }
        }
        #endregion
        #region Event Function
        private void cboCUST_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // A customer change clears the last service reply and every serial collected so
                // far.
                this.lblInfo.Text = "";
                ucBcdList.Init();

            }
            catch (Exception ee) { ShowMessage(CodeClass.SHOW_MSG_EXCEPTION, ee.Message); }
        }

        private void txtOrder_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {

            }
            catch (Exception ee) { ShowMessage(CodeClass.SHOW_MSG_EXCEPTION, ee.Message); }
        }

        private void txtOrder_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.lblInfo.Text = "";
            }
            catch (Exception ee) { ShowMessage(CodeClass.SHOW_MSG_EXCEPTION, ee.Message); }
        }

        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.lblInfo.Text = "";
                this.ucBcdList.Init();
                // Unbinding first drops the old customer list before SetComboBox fills it again.
                // If rebinding changes the selection, cboCUST_SelectedIndexChanged clears the
                // label and list again, with the same result.
                this.cboCUST.DataSource = null;
                // Loads customers with the filter values "Y" and "N", matched by position to the
                // parameter names.
                SetComboBox(this, this.cboCUST, "PKGSYS_SFP.GET_CUST"
                    , new string[2] { "A_PURYN", "A_SALEYN" }
                    , new string[2] { "Y", "N" });
                // Loads warehouses for the plant in clsVal.sPlant.
                SetComboBox(this, this.cboWHS, "PKGPDA_COMM.GET_WHS"
                   , new string[1] { "A_PLANT" }
                   , new string[1] { clsVal.sPlant });

            }
            catch (Exception ee) { ShowMessage(CodeClass.SHOW_MSG_EXCEPTION, ee.Message); }

        }

        /// <summary>
        /// 저장 Button Click Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// 실시간저장
        /// </summary>
        private void setRSave(string sData)
        {
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }
        #endregion

        #region ScanEvent
        private void ScanEvent(string sData)
        {
            try
            {
                // Invoke runs ScanDataProcessing on the form's UI thread and waits for it, because
                // the handler touches controls.
                this.Invoke(new ScanEventCallBack(this.ScanDataProcessing), new object[] { sData });
            }
            catch (Exception e) { ShowMessage(CodeClass.SHOW_MSG_EXCEPTION, e.Message); }
        }

        private void ScanDataProcessing(string sData)
        {
            try
            {
                // Detaching during processing means scans that arrive while the service call runs
                // are not handled by this form.
                this.SetScanEvent(false);

                // Shows the raw scan in the list control before AddBcdList checks it.
                this.ucBcdList.Bcd = sData;
                if (this.AddBcdList(sData))
                {
                }

                this.SetScanEvent(true);

            }
            catch (Exception e)
            {
                ShowMessage(CodeClass.SHOW_MSG_EXCEPTION, e.Message);
                // Detaching and then attaching leaves exactly one subscription. If the failure
                // came after the detach at the top, the detach finds nothing and the attach
                // restores it; otherwise the pair swaps the existing one.
                this.SetScanEvent(false);
                this.SetScanEvent(true);
            }
        }

        private void SetScanEvent(bool bConnection)
        {
            try
            {
                if (bConnection == true)
                {
                    // Each true call adds another subscription. Two true calls in a row would run
                    // each scan twice.
                    this.KeyDown += new KeyEventHandler(this.Form_KeyDown);
                    clsVal.cScan.ScanEvent += new clsScan.ScanEventHandler(this.ScanEvent);
                }
                else
                {
                    this.KeyDown -= new KeyEventHandler(this.Form_KeyDown);
                    clsVal.cScan.ScanEvent -= new clsScan.ScanEventHandler(this.ScanEvent);
                }
            }
            catch (Exception e) { ShowMessage(CodeClass.SHOW_MSG_EXCEPTION, e.Message); }
        }

        /// <summary>
        /// 키패드 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // Each listed key value reaches break with no action, and other values are ignored
                // as well.
                switch (e.KeyValue)
                {
                    case 154:
                        break;

                    case 152:
                        break;

                    case 153:
                        break;

                    case 155:
                        break;
                }
            }
            catch (Exception ee) { ShowMessage(CodeClass.SHOW_MSG_EXCEPTION, ee.Message); }
        }
        #endregion

        /// <summary>
        /// ucBcdListv에 바코드 추가
        /// </summary>
        /// <param name="sData"></param>
        /// <returns></returns>
        private bool AddBcdList(string sData)
        {
            bool ff = false;

            try
            {
                #region sData 스캔유무 체크

                // A serial already in the grid is not sent again. The message key is shown, the
                // matching row is selected, and false is returned.
                if (this.ucBcdList.ExistItem(sData) == true)
                {
                    ShowMessage(-1, "SYS_COMM_0025");

                    // 이미 스캔된 데이터로 이동
                    DataTable dtVAl = this.ucBcdList.BcdList;
                    for (int iLoop = 0; iLoop < dtVAl.Rows.Count; iLoop++)
                    {
                        // string.Concat turns a DBNull or null SERIAL into an empty string, so
                        // such rows never match a non-empty scan.
                        if (string.Concat(dtVAl.Rows[iLoop]["SERIAL"]) == sData)
                        {
                            this.ucBcdList.dataGrid.CurrentRowIndex = iLoop;
                            break;
                        }
                    }

                    // Lets pending UI messages run so the new current row is applied before the
                    // grid is redrawn.
                    Application.DoEvents();

                    this.ucBcdList.dataGrid.Refresh();

                    return false;
                }
                #endregion 스캔유무 체크

                // Without the "W" role, the serial is neither sent nor added.
                if (msFormRole != "W") return false;
                string SPNAME = "PKGSYS_SFP.PUT_PDA_OSIN";

                string[] arrPARAM = new string[4] {
                "A_PLANT",
                "A_PCNO",
                "A_SERIAL",
                "A_USER" };

                string[] arrVALUE = new string[4] { clsVal.sPlant, clsVal.sPCNO, sData, clsVal.sUserId };
                // If dsReturnValue is null, nothing is shown and false is returned.
                ReturnDataStructure dsReturnValue = CallWCFService(this, SPNAME, arrPARAM, arrVALUE, 2);

                #region wcf
                if (dsReturnValue != null)
                {
                    // ReturnInt 0 is success, 1 is an error that returns false, and any other
                    // value shows ReturnString but still returns true without adding rows.
                    if (dsReturnValue.ReturnInt == 0)
                    {
                        // SUCCESS
                        string sData_LABEL = "";
                        // Joins the first three columns of row 0 of table 0, each followed by
                        // CRLF; for values A, B and C the label reads "A\r\nB\r\nC\r\n". If that
                        // row or any of those columns is missing, the exception is caught and
                        // false is returned, because ff is set only afterwards.
                        for (int i = 0; i < 3; i++)
                        {
                            sData_LABEL = string.Concat(sData_LABEL, dsReturnValue.ReturnDataSet.Tables[0].Rows[0][i], "\r\n");
                        }
                        this.lblInfo.Text = sData_LABEL;

                        // Table 1 holds the rows added to the grid, passed along with
                        // ReturnString.
                        ucBcdList.AddItem(dsReturnValue.ReturnDataSet.Tables[1], dsReturnValue.ReturnString);

                        ff = true;

                    }
                    else if (dsReturnValue.ReturnInt == 1)
                    {
                        // ERR
                        ff = false;
                        ShowMessage(-1, dsReturnValue.ReturnString);
                    }
                    else
                    {
                        // Warning or Else....
                        ff = true;
                        ShowMessage(-1, dsReturnValue.ReturnString);
                    }
                }

                #endregion
            }
            catch (Exception ee) { ShowMessage(CodeClass.SHOW_MSG_EXCEPTION, ee.Message); }
            // False unless the service reply was read, including when an exception was caught
            // above.
            return ff;
        }

        private void chkRSave_CheckStateChanged(object sender, EventArgs e)
        {
            // Toggling real-time save discards collected serials and reloads both combo lists.
            this.ucBcdList.Init();
            this.btnSearch_Click(null, null);
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
        }
    }
}
