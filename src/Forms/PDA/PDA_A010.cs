/*
 * Collects shipment serial numbers on a handheld form, one per scan, under a chosen LT value. Each
 * serial is sent to the server as soon as it is read and is shown in a barcode list control. Scans
 * come from the scanner object shared through clsVal and are passed onto the UI thread. They then
 * go through AddBcdList, which checks the LT selection, duplicates and the form role before
 * calling PUT_SHIPPING. The ship order number the server returns is kept in mShipOrdNo and reused
 * by the completion and delete calls. While the list holds rows, INIT and CLOSE refuse to act. The
 * LT combo is locked after an accepted scan and unlocked again after a completion or a delete.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using CALLAVIO.Class;
using ELVIVEX.SmartDevice.WCFClient;

namespace CALLAVIO.Forms.PDA
{
    public class PDA_A010 : CALLAVIO.Forms.COM.BASE
    {
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label lblInfo;
        private CALLAVIO.UserControls.ucBcdList ucBcdList;
        private System.Windows.Forms.ComboBox cboLT;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.CheckBox chkRSave;
        private System.Windows.Forms.Button btnDelete;

        /// <summary>
        /// Takes the LT combo's selected value whenever the selection changes, and is reset to
        /// empty by INIT and by an LT change.
        /// </summary>
        private string msCarNo = "";

        private string msDnNo = "";
        
		/// <summary>
		/// Ship order number taken from the latest PUT_SHIPPING reply. It is sent as A_DN_NO to the
		/// completion calls and as A_SHIPORDNO to PUT_SHIPPING_DEL, so those calls act on the order
		/// built by the last accepted scan. No reset path in this form clears it.
		/// </summary>
		private string mShipOrdNo = "";

        private System.ComponentModel.IContainer components = null;
                
        /// <summary>
        /// Signature used with Control.Invoke to run scanner callbacks on the UI thread.
        /// </summary>
        private delegate void ScanEventCallBack(string sData);

        public PDA_A010()
        {
            InitializeComponent();
        }

        #region PDA_A010_Load

        //===============================================================================
        private void PDA_A010_Load(object sender, EventArgs e)
        //===============================================================================
        {
            try
            {
                // Only role "W" enables saving and deleting. In both branches the list control's
                // own delete button is hidden, so rows can only be removed through
                // btnDelete_Click, which deletes on the server first.
                if (this.msFormRole != "W")
                {
                    this.btnDelete.Enabled = false;
                    this.btnSave.Enabled = false;
                    ucBcdList.btnDelete.Visible = false;
                }
                else
                {
                    this.btnDelete.Enabled = true;
                    this.btnSave.Enabled = true;
                    this.btnSave.Visible = true;
                    ucBcdList.btnDelete.Visible = false;
                }

                // The handler removes the focused row from the grid's DataTable only; it does not
                // call the server.
                ucBcdList.BcdDeleteEvent += new CALLAVIO.UserControls.ucBcdList.ucBcdListDeleteEventHandler(ucBcdList_BcdDeleteEvent);
                //--콤보세팅
                this.SetComboBox(this, this.cboLT, "PKGSYS_SFP.GET_LT", new string[] { "A_PLANT" }, new string[] { CALLAVIO.Class.clsVal.sPlant });
                // Barcodes typed into the list control go through the same AddBcdList checks as
                // scanned ones.
                ucBcdList.BcdInputEvent += new UserControls.ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);
                // Attaches the scanner here; PDA_A010_Closing detaches it, and the two calls must
                // stay paired.
                SetScanEvent(true);
                this.SetLanguage(this);

                chkRSave.CheckState = CheckState.Checked;
                btnSearch_Click(null, null);
                // The designer already creates chkRSave as Checked, so the assignment above does
                // not change its state and raises no change event. The handler is therefore called
                // by hand. Together with the search call, the LT combo is filled three times
                // during load.
                chkRSave_CheckStateChanged(null, null);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                return;
            }
        }
        //===============================================================================
        private void ucBcdList_BcdDeleteEvent(DataGrid dg)
        //===============================================================================
        {
            // The row index is taken from the grid but used on the DataTable, so this relies on
            // the grid showing the table's rows in table order. For example, with 3 rows and focus
            // on row 1, table row 1 is removed.
            int iFocusRow = dg.CurrentRowIndex;
            int iRowCount = this.GetDataGridRowCount(dg);
            // Does nothing when the grid is empty or no row has focus (index -1).
            if (iRowCount == 0 || iFocusRow < 0 || iFocusRow > iRowCount)
            {
                return;
            }

            (dg.DataSource as DataTable).Rows.RemoveAt(iFocusRow);
        }

        //===============================================================================
        private void ucBcdList_BcdInputEvent(string sData)
        //===============================================================================
        {
            try
            {
                // Unlike the scan path, the result is ignored here, so a manual entry does not
                // lock the LT combo.
                AddBcdList(sData);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                return;
            }
        }

        //===============================================================================
        private void PDA_A010_Closing(object sender, CancelEventArgs e)
        //===============================================================================
        {
            try
            {
                // Removing a newly built delegate works because delegate removal matches by target
                // and method, not by instance.
                ucBcdList.BcdInputEvent -= new UserControls.ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);
                // The scanner object is shared through clsVal; without detaching, it would keep
                // calling into this form after it closes.
                SetScanEvent(false);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                return;
            }
        }
        #endregion
        

        #region 이벤트 메소드

        //===============================================================================
        private void cboLT_SelectedIndexChanged(object sender, EventArgs e)//TO선택시
        //===============================================================================
        {
            try
            {
                // Changing the LT starts a new list: the info text and the scanned rows are
                // cleared.
                msCarNo = "";
                msDnNo = "";
                lblInfo.Text = "";
                ucBcdList.Init();
                // Appending "" turns a null SelectedValue into an empty string, so a missing
                // selection leaves msCarNo empty.
                if (this.cboLT.SelectedValue + "" != "")
                {
                    msCarNo = this.cboLT.SelectedValue + "";
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                return;
            }
        }

        //===============================================================================
        private void txtOrder_KeyDown(object sender, KeyEventArgs e)
        //===============================================================================
        {
            try
            {
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                return;
            }
        }
        //===============================================================================
        private void txtOrder_TextChanged(object sender, EventArgs e)
        //===============================================================================
        {
            try
            {
                // Clears the info panel when the order text changes.
                lblInfo.Text = "";
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                return;
            }
        }

        //===============================================================================
        private void btnSearch_Click(object sender, EventArgs e)
        //===============================================================================
        {
            System.Data.DataTable dt;
            try
            {
                dt = ucBcdList.BcdList;
                // Refuses to reset while the list has rows. Callers that need a reset empty the
                // list with Init first, so this check passes for them.
                if (dt != null && dt.Rows.Count > 0)
                {
                    ShowMessage(1, "SYS_SHIP_0051");
                    return;
                }

                msCarNo = "";
                msDnNo = "";
                lblInfo.Text = "";
                ucBcdList.Init();

                // The data source is cleared before refilling, so the combo is rebound to the
                // fresh LT list from GET_LT.
                this.cboLT.DataSource = null;
                this.SetComboBox(this, this.cboLT, "PKGSYS_SFP.GET_LT", new string[] { "A_PLANT" }, new string[] { CALLAVIO.Class.clsVal.sPlant });



            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                return;
            }
        }
                    
   
        #endregion
       
        #region 버튼코드
        //===============================================================================
        private void btnSave_Click(object sender, EventArgs e)
        //===============================================================================
        {
            try
            {
                System.Data.DataTable dt;
                dt = ucBcdList.BcdList;
                // Completion needs at least one scanned row and a Yes to the confirmation message.
                if (dt == null || dt.Rows.Count == 0)
                {
                    ShowMessage(-1, "SYS_COMM_0024");
                    return;
                }
                if (ShowMessage(1, "SYS_SHIP_0009") != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }
               
                ReturnDataStructure RDS;
                ReturnDataStructure RDS2;


                // First server step: COMP_DN_SERIALLIST for the current ship order. The second
                // step runs only if this returns 0.
                RDS = CallWCFService(this, "PKGPDA_TEST.COMP_DN_SERIALLIST", new string[] { "A_PLANT", "A_DN_NO", "A_USER" }, new object[] { CALLAVIO.Class.clsVal.sPlant, this.mShipOrdNo, CALLAVIO.Class.clsVal.sUserId });

                if (RDS != null)
                {
                    if (RDS.ReturnInt == 0)
                    {
                        // Second step: START_DN_SERIALLIST with an empty car number.
                        RDS2 = CallWCFService(this, "PKGPDA_TEST.START_DN_SERIALLIST", new string[] { "A_PLANT", "A_DN_NO", "A_CAR_NO", "A_USER" }, new object[] { CALLAVIO.Class.clsVal.sPlant, this.mShipOrdNo, "", CALLAVIO.Class.clsVal.sUserId });
                        if (RDS2 != null)
                        {
                            if (RDS2.ReturnInt == 0)
                            {
                                ShowMessage(0, "DBMSG_SUCCESS");
                            }
                            else
                            {
                                ShowMessage(-1, RDS2.ReturnString);
                            }
                        }
                        // Once the first step succeeds, the form is reset whatever the second step
                        // returned. Init empties the list first, so btnSearch_Click's non-empty
                        // check does not block the reload.
                        this.cboLT.Enabled = true;
                        ucBcdList.Init();
                        this.btnSearch_Click(null, null);
                    }
                    else
                    {
                        // A non-zero first-step code shows the server text and leaves the list and
                        // LT lock as they are. A null RDS shows nothing here.
                        ShowMessage(-1, RDS.ReturnString);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                return;
            }
        }
        //===============================================================================
        private void setRSave(string sData)
        //===============================================================================
        {
            ReturnDataStructure RDS;
            try
            {
                // Same PUT_SHIPPING call as in AddBcdList, but with a trailing argument 1 to
                // CallWCFService.
                RDS = CallWCFService(this, "PKGSYS_SFP.PUT_SHIPPING", new string[] { "A_PLANT", "A_PCNO", "A_LT", "A_SERIAL", "A_USER" }, new object[] { CALLAVIO.Class.clsVal.sPlant, CALLAVIO.Class.clsVal.sPCNO, this.cboLT.SelectedValue + "", sData, CALLAVIO.Class.clsVal.sUserId }, 1);
                if (RDS != null)
                {
                    if (RDS.ReturnInt == 0)
                    {
						// Reads the ship order number from the first cell of Tables[0], whereas
						// AddBcdList reads the SHIP_ORD_NO column of Tables[1].
						this.mShipOrdNo = RDS.ReturnDataSet.Tables[0].Rows[0][0] + "";
                        ShowMessage(0, "DBMSG_SUCCESS");
                    }
                    else
                    {
                        ShowMessage(-1, RDS.ReturnString);
                        return;
                    }

                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                return;
            }
        }

        //===============================================================================
        private void btnClose_Click(object sender, EventArgs e)
        //===============================================================================
        {
            try
            {
                System.Data.DataTable dt;
                dt = ucBcdList.BcdList;
                // Closing is allowed only with an empty list. Otherwise the same SYS_SHIP_0051 key
                // that INIT uses is shown, here with message type -1.
                if (dt == null || dt.Rows.Count == 0)
                {
                    Close();
                    return;
                }
                ShowMessage(-1, "SYS_SHIP_0051");
                return;
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                return;
            }
        }
        #endregion


        #region 스켄

        //===============================================================================
        private void ScanEvent(string sData)
        //===============================================================================
        {
            try
            {
                // Invoke is synchronous, so the scanner's calling thread waits until
                // ScanDataProcessing finishes on the UI thread.
                this.Invoke(new ScanEventCallBack(ScanDataProcessing), new object[] { sData });
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        //===============================================================================
        private void ScanDataProcessing(string sData)
        //===============================================================================
        {
            try
            {
                // Detaches the scan handlers while the server call runs, so scans raised meanwhile
                // reach no handler in this form.
                SetScanEvent(false);
                // Shows the scanned value in the list control's barcode field before it is
                // processed.
                ucBcdList.Bcd = sData;
                if (AddBcdList(sData))
                {
                    // AddBcdList returns true for an accepted serial and also for server codes
                    // other than 0 and 1, so the LT combo is locked in both cases.
                    this.cboLT.Enabled = false;
                }
                SetScanEvent(true);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                // Detaching and then attaching leaves exactly one subscription whether or not the
                // failure came before reattachment, because removing a handler that is not
                // attached has no effect.
                SetScanEvent(false);
                SetScanEvent(true);
            }
        }

        //===============================================================================
        private void SetScanEvent(bool bConnection)
        //===============================================================================
        {
            try
            {
                // Calls with true must not repeat without a false in between: two attachments
                // would run each scan twice.
                if (bConnection)
                {
                    this.KeyDown += new KeyEventHandler(Form_KeyDown);
                    CALLAVIO.Class.clsVal.cScan.ScanEvent += new CALLAVIO.Class.clsScan.ScanEventHandler(ScanEvent);
                }
                else
                {
                    this.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);
                    CALLAVIO.Class.clsVal.cScan.ScanEvent -= new CALLAVIO.Class.clsScan.ScanEventHandler(ScanEvent);
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                return;
            }
        }
        //===============================================================================
        private void Form_KeyDown(object sender, KeyEventArgs e)             // 오른쪽 스켄 조건
        //===============================================================================
        {
            try
            {
                if (e.KeyValue == 154 || e.KeyValue == 152 || e.KeyValue == 153 || e.KeyValue == 155)
                {
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                return;
            }
        }

        #endregion

        //===============================================================================
        private bool AddBcdList(string sData)
        //===============================================================================
        {
            // Returns true when the server accepts the serial (code 0) or returns a code other
            // than 0 or 1. It returns false for a missing LT, a duplicate, a non-"W" role, code 1,
            // a null reply or an exception. For example, code 2 shows the server text and returns
            // true.
            bool bReturn = false;
            
            ReturnDataStructure RDS;
            string sMsg;
            try
            {
                // The check uses the combo's displayed text, while the server call below sends
                // SelectedValue.
                if (this.cboLT.Text == "")
                {
                    ShowMessage(-1, "SYS_COMM_0032");
                    return false;
                }

                // A serial already in the list is not resent. Instead the grid focus moves to the
                // matching SERIAL row, comparing values as strings.
                if (ucBcdList.ExistItem(sData))//동일SERIAL 처리
                {
                    System.Data.DataTable dtTemp = ucBcdList.BcdList;
                    for (int i = 0; i < dtTemp.Rows.Count; i++)
                    {
                        if ((dtTemp.Rows[i]["SERIAL"] + "" == sData))
                        {
                            ucBcdList.dataGrid.CurrentRowIndex = i;
                            break;
                        }
                    }
                    // Lets pending UI messages run so the new current row is applied before the
                    // grid is repainted.
                    Application.DoEvents();
                    ucBcdList.dataGrid.Refresh();
                    return false;
                }

                // Users without the "W" role can still find existing serials above, but cannot add
                // new ones.
                if (this.msFormRole != "W") return false;
                RDS = CallWCFService(this, "PKGSYS_SFP.PUT_SHIPPING", new string[] { "A_PLANT", "A_PCNO", "A_LT", "A_SERIAL", "A_USER" }, new object[] { CALLAVIO.Class.clsVal.sPlant, CALLAVIO.Class.clsVal.sPCNO, this.cboLT.SelectedValue + "", sData, CALLAVIO.Class.clsVal.sUserId });

                if (RDS != null)
                {
                    if (RDS.ReturnInt == 0)
                    {
						// Reads the ship order number from the SHIP_ORD_NO column of the first row
						// of Tables[1]; later completion and delete calls use it.
						this.mShipOrdNo = RDS.ReturnDataSet.Tables[1].Rows[0]["SHIP_ORD_NO"] + "";

                        sMsg = "";

                        // Builds the info text from the first three columns of Tables[0] row 0,
                        // each followed by a line break. For example, values A, B and C give
                        // "A\r\nB\r\nC\r\n".
                        for (int i = 0; i < 3; i++)
                        {
                            sMsg = sMsg + RDS.ReturnDataSet.Tables[0].Rows[0][i] + "\r\n";
                        }
                        this.lblInfo.Text = sMsg;
                        
                        // Adds the rows of Tables[1] to the list together with the server's
                        // ReturnString.
                        ucBcdList.AddItem(RDS.ReturnDataSet.Tables[1], RDS.ReturnString);
                        bReturn = true;
                    }
                    else if (RDS.ReturnInt == 1)
                    {
                        bReturn = false;
                        ShowMessage(-1, RDS.ReturnString);
                    }
                    else
                    {
                        bReturn = true;
                        ShowMessage(-1, RDS.ReturnString);
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
            return bReturn;
        }

        //===============================================================================
        private void chkRSave_CheckStateChanged(object sender, EventArgs e)
        //===============================================================================
        {
            // Any change of the check box empties the list and then reloads the LT combo. Because
            // Init runs first, the search's non-empty check always passes here.
            ucBcdList.Init();
            btnSearch_Click(null, null);
        }

        //===============================================================================
        private void btnApply_Click(object sender, EventArgs e)
        //===============================================================================
        {
            ReturnDataStructure RDS;
            try
            {
                // Sends only START_DN_SERIALLIST, the same call btnSave_Click makes as its second
                // step, with a trailing argument 1.
                RDS = CallWCFService(this, "PKGPDA_TEST.START_DN_SERIALLIST", new string[] { "A_PLANT", "A_DN_NO", "A_CAR_NO", "A_USER" }, new object[] { CALLAVIO.Class.clsVal.sPlant, this.mShipOrdNo, "", CALLAVIO.Class.clsVal.sUserId }, 1);
                if (RDS != null)
                {
                    if (RDS.ReturnInt == 0)
                    {
                        ShowMessage(0, "DBMSG_SUCCESS");
                    }
                    else
                    {
                        ShowMessage(-1, RDS.ReturnString);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                return;
            }
        }

        //===============================================================================
        private void btnDelete_Click(object sender, EventArgs e)
        //===============================================================================
        {
            ReturnDataStructure RDS;
            try
            {
                // An empty SERIAL value from the focused row is treated as no row selected.
                string serialNo = GetDataGridFocusValue(ucBcdList.dataGrid, "SERIAL");
                if (serialNo == "")
                {
                    ShowMessage(-1, "SYS_COMM_0018");
                    return;
                }
                if (ShowMessage(1, "SYS_COMM_0006") != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }

                // Deletes the serial on the server first, using the current ship order number and
                // LT.
                RDS = CallWCFService(this, "PKGSYS_SFP.PUT_SHIPPING_DEL", new string[] { "A_PLANT", "A_SHIPORDNO", "A_LT", "A_SERIAL", "A_USER" }, new object[] { CALLAVIO.Class.clsVal.sPlant, this.mShipOrdNo, this.cboLT.SelectedValue + "", serialNo, CALLAVIO.Class.clsVal.sUserId });
                if (RDS != null)
                {
                    if (RDS.ReturnInt == 0)
                    {
                        // On success, removes the row locally by calling the list control's delete
                        // handler directly, even though its button is hidden.
                        ucBcdList.btnDelete_Click(ucBcdList.btnDelete, EventArgs.Empty);
                        // Any successful delete unlocks the LT combo. When the list then becomes
                        // empty, the form is also reset and the LT list is reloaded.
                        this.cboLT.Enabled = true;

                        if (ucBcdList.GetDataGridRowCount(ucBcdList.dataGrid) == 0)
                        {
                            this.cboLT.Enabled = true;
                            ucBcdList.Init();
                            btnSearch_Click(null, null);
                        }
                    }
                    else
                    {
                        // On a non-zero server code the local row is kept, so the list still
                        // matches the server.
                        ShowMessage(-1, RDS.ReturnString);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                return;
            }
        }

        #region Designer에서 생성한 항목
        protected override void Dispose(bool disposing)
        {
            // Releases the designer component container before the base form's cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the 240x268 form and wires the click, combo, check box, Load and Closing
        /// handlers used above.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.lblInfo = new System.Windows.Forms.Label();
            this.ucBcdList = new CALLAVIO.UserControls.ucBcdList();
            this.cboLT = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.chkRSave = new System.Windows.Forms.CheckBox();
            this.btnDelete = new System.Windows.Forms.Button();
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
            this.btnSave.Tag = "상차완료";
            this.btnSave.Text = "상차완료";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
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
            // cboLT
            // 
            this.cboLT.Location = new System.Drawing.Point(62, 1);
            this.cboLT.Name = "cboLT";
            this.cboLT.Size = new System.Drawing.Size(102, 22);
            this.cboLT.TabIndex = 30;
            this.cboLT.SelectedIndexChanged += new System.EventHandler(this.cboLT_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 1);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 20);
            this.label3.Tag = "LT_END";
            this.label3.Text = "LT_END";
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
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // PDA_A010
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.cboLT);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.ucBcdList);
            this.Controls.Add(this.chkRSave);
            this.Name = "PDA_A010";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.PDA_A010_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PDA_A010_Closing);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
