/*
 * A handheld form that collects serial numbers for a chosen customer and warehouse and posts them
 * through the PUT_PROD_IN service with code T1010. Serials arrive either from the device scanner
 * event or from the list control's input event. Both paths go through AddBcdList, which rejects
 * duplicates, looks the serial up on the server and appends the returned rows to the list. With
 * the real-time checkbox on, setRSave posts each accepted serial at once and batch Save stays
 * disabled. With it off, Save posts the whole list in one call. Posting requires form role "W",
 * and Load attaches the event handlers that Closing removes.
 */
namespace CALLAVIO.Forms.PDA
{
    using CALLAVIO.Class;
    using CALLAVIO.Forms.COM;
    using CALLAVIO.UserControls;
    using ELVIVEX.SmartDevice.WCFClient;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// ShowMessage, CallWCFService, SetComboBox, GetDataTableToXml, GetDataGridRowCount and
    /// msFormRole are not declared here and come from BASE.
    /// </summary>
    public class PDA_D002 : BASE
    {
        private IContainer components = null;
        private Button btnClose;
        private Button btnSave;
        private Label lblInfo;
        private ucBcdList ucBcdList;
        private string msCarNo = "";
        private string msDnNo = "";
        private ComboBox cboCust;
        private Label label3;
        private Button btnSearch;
        private CheckBox chkRSave;
        private ComboBox cboWhs;

        public PDA_D002()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                base.Close();
            }
            catch (Exception exception)
            {
                this.ShowMessage(2, exception.Message);
            }
        }

        /// <summary>
        /// Batch posting serializes the grid's whole table to XML and sends it with plant, code
        /// T1010, the selected customer and warehouse, and the user. An empty list is rejected with
        /// SYS_COMM_0024 before any confirmation is asked. A null service result ends the method
        /// with no message.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable bcdList = this.ucBcdList.BcdList;
                if ((bcdList == null) || (bcdList.Rows.Count == 0))
                {
                    this.ShowMessage(-1, "SYS_COMM_0024");
                }
                else if (this.ShowMessage(1, "SYS_INV_0008") == DialogResult.Yes)
                {
                    string dataTableToXml = base.GetDataTableToXml(bcdList);
                    string serviceMethod = "PKGPDA_PROC.PUT_PROD_IN";
                    ReturnDataStructure structure = base.CallWCFService(this, serviceMethod, new string[] { "A_PLANT", "A_TXN_CD", "A_CUST", "A_WHSCD", "A_XML", "A_REMARKS", "A_USER" }, new object[] { clsVal.sPlant, "T1010", string.Concat(this.cboCust.SelectedValue), string.Concat(this.cboWhs.SelectedValue), dataTableToXml, "", clsVal.sUserId });
                    if (structure != null)
                    {
                        if (structure.ReturnInt == 0)
                        {
                            this.ShowMessage(0, "DBMSG_SUCCESS");
                            // After success the list is cleared and btnSearch_Click rebinds the
                            // customer list, so the next batch starts from a reset screen.
                            this.ucBcdList.Init();
                            this.btnSearch_Click(null, null);
                        }
                        else
                        {
                            this.ShowMessage(-1, structure.ReturnString);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                this.ShowMessage(2, exception.Message);
            }
        }

        /// <summary>
        /// Resets to a blank scan session: it clears the info label and the list, then rebinds
        /// customers from GET_CUSTPLANT for the current plant. DataSource is set to null first so
        /// the old binding is detached before SetComboBox binds the new one.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                this.msCarNo = "";
                this.msDnNo = "";
                this.lblInfo.Text = "";
                this.ucBcdList.Init();
                this.cboCust.DataSource = null;
                this.SetComboBox(this, this.cboCust, "PKGPDA_COMM.GET_CUSTPLANT", new string[] { "A_PLANT" }, new string[] { clsVal.sPlant });
            }
            catch (Exception exception)
            {
                this.ShowMessage(2, exception.Message);
            }
        }

        /// <summary>
        /// Scanned rows belong to one customer, so changing the customer discards the list and
        /// reloads the warehouse combo from GET_WHS for that plant and customer.
        /// </summary>
        private void cboCust_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.msCarNo = "";
                this.msDnNo = "";
                this.lblInfo.Text = "";
                this.ucBcdList.Init();
                this.SetComboBox(this, this.cboWhs, "PKGPDA_COMM.GET_WHS", new string[] { "A_PLANT", "A_CUST" }, new string[] { clsVal.sPlant, string.Concat(this.cboCust.SelectedValue) });
                // string.Concat turns a null SelectedValue into "", so having no selection counts
                // as empty here.
                if (string.Concat(this.cboCust.SelectedValue) != "")
                {
                    this.msCarNo = string.Concat(this.cboCust.SelectedValue);
                }
            }
            catch (Exception exception)
            {
                this.ShowMessage(2, exception.Message);
            }
        }

        /// <summary>
        /// Returns true only when the serial is not already listed and the lookup returns ReturnInt
        /// 0. A null result returns false without a message, and any exception is shown and also
        /// gives false.
        /// </summary>
        private bool AddBcdList(string sData)
        {
            try
            {
                string str = "";
                // For a duplicate, the grid cursor moves to the existing row, and DoEvents plus
                // Refresh make that row visible before false is returned.
                if (this.ucBcdList.ExistItem(sData))
                {
                    this.ShowMessage(-1, "SYS_COMM_0025");
                    DataTable bcdList = this.ucBcdList.BcdList;
                    for (int i = 0; i < bcdList.Rows.Count; i++)
                    {
                        if (bcdList.Rows[i]["SERIAL"].ToString() == sData)
                        {
                            this.ucBcdList.dataGrid.CurrentRowIndex = i;
                            break;
                        }
                    }
                    Application.DoEvents();
                    this.ucBcdList.dataGrid.Refresh();
                    return false;
                }
                string serviceMethod = "PKGPDA_PROC.GET_PROC_SERIAL";
                // The lookup passes A_STK_YN as "N", and its result feeds both the info label and
                // the list.
                ReturnDataStructure message = base.CallWCFService(this, serviceMethod, new string[] { "A_PLANT", "A_SERIAL", "A_STK_YN", "A_USER" }, new object[] { clsVal.sPlant, sData, "N", clsVal.sUserId });
                if (message == null)
                {
                    return false;
                }
                if (message.ReturnInt == 0)
                {
                    // The first three columns of the first row of table 0 are joined with line
                    // breaks. For example, values A, B and C give "A\r\nB\r\nC\r\n". If that row
                    // or those columns are absent, the exception is caught below and false is
                    // returned.
                    for (int j = 0; j < 3; j++)
                    {
                        str = str + message.ReturnDataSet.Tables[0].Rows[0][j].ToString() + "\r\n";
                    }
                    this.lblInfo.Text = str;
                    // Table 1 supplies the rows added to the list, and ReturnString is passed
                    // along with them.
                    this.ucBcdList.AddItem(message.ReturnDataSet.Tables[1], message.ReturnString);
                    return true;
                }
                if (message.ReturnInt == 1)
                {
                    this.ShowMessage(-1, message.ReturnString);
                    return false;
                }
                this.ShowMessage(-1, message.ReturnString);
            }
            catch (Exception exception)
            {
                this.ShowMessage(2, exception.Message);
            }
            return false;
        }

        /// <summary>
        /// Detaches the list input handler and the scanner and key handlers, so scans no longer
        /// reach this form after it closes.
        /// </summary>
        private void PDA_D002_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                this.ucBcdList.BcdInputEvent -= new ucBcdList.BcdInputEventHandler(this.ucBcdList_BcdInputEvent);
                this.SetScanEvent(false);
            }
            catch (Exception exception)
            {
                this.ShowMessage(2, exception.Message);
            }
        }

        /// <summary>
        /// When the role is not "W", Save is disabled and the list's delete button is hidden.
        /// chkRSave_CheckStateChanged_1 then recomputes Save's enabled state, which reads
        /// msFormRole as well, so the role check stays consistent.
        /// </summary>
        private void PDA_D002_Load(object sender, EventArgs e)
        {
            try
            {
                if (this.msFormRole != "W")
                {
                    this.btnSave.Enabled = false;
                    this.ucBcdList.btnDelete.Visible = false;
                }
                this.chkRSave_CheckStateChanged_1(null, null);
                this.ucBcdList.BcdDeleteEvent += new ucBcdList.ucBcdListDeleteEventHandler(this.ucBcdList_BcdDeleteEvent);
                this.SetComboBox(this, this.cboCust, "PKGPDA_COMM.GET_CUSTPLANT", new string[] { "A_PLANT" }, new string[] { clsVal.sPlant });
                this.ucBcdList.BcdInputEvent += new ucBcdList.BcdInputEventHandler(this.ucBcdList_BcdInputEvent);
                this.SetScanEvent(true);
                base.SetLanguage(this);
                this.btnSearch_Click(null, null);
            }
            catch (Exception exception)
            {
                this.ShowMessage(2, exception.Message);
            }
        }

        /// <summary>
        /// This runs on the UI thread through Invoke. The scanner handler is detached while the
        /// lookup and any save run, so a scan arriving during those blocking calls is not handled
        /// here. Real-time save happens only when AddBcdList accepted the serial.
        /// </summary>
        private void ScanDataProcessing(string sData)
        {
            try
            {
                this.SetScanEvent(false);
                this.ucBcdList.Bcd = sData;
                bool bStat = false;
                bStat = this.AddBcdList(sData);
                if (this.chkRSave.Checked)
                {
                    if (bStat)
                        setRSave(sData);
                }
                this.SetScanEvent(true);
            }
            catch (Exception exception)
            {
                this.ShowMessage(2, exception.Message);
                // The handler may have been detached before the failure. Removing it and then
                // adding it once leaves exactly one subscription, so each scan is not delivered
                // twice.
                this.SetScanEvent(false);
                this.SetScanEvent(true);
            }
        }

        /// <summary>
        /// Invoke runs ScanDataProcessing on the form's thread and waits for it, so controls are
        /// touched only from that thread.
        /// </summary>
        private void ScanEvent(string sData)
        {
            try
            {
                base.Invoke(new ScanEventCallBack(this.ScanDataProcessing), new object[] { sData });
            }
            catch (Exception exception)
            {
                this.ShowMessage(2, exception.Message);
            }
        }

        /// <summary>
        /// Removes the grid's current row from its bound DataTable. Nothing is removed when the
        /// grid is empty or no row is current (index -1).
        /// </summary>
        private void ucBcdList_BcdDeleteEvent(DataGrid dg)
        {
            int currentRowIndex = dg.CurrentRowIndex;
            int dataGridRowCount = base.GetDataGridRowCount(dg);
            if ((dataGridRowCount != 0) && ((currentRowIndex >= 0) && (currentRowIndex <= dataGridRowCount)))
            {
                (dg.DataSource as DataTable).Rows.RemoveAt(currentRowIndex);
            }
        }

        /// <summary>
        /// Handles serials entered through the list control. It follows the same accept-then-save
        /// rule as a scan but leaves the scanner subscription alone.
        /// </summary>
        private void ucBcdList_BcdInputEvent(string sData)
        {
            try
            {
                if (this.AddBcdList(sData) && this.chkRSave.Checked) setRSave(sData);
            }
            catch (Exception exception)
            {
                this.ShowMessage(2, exception.Message);
            }
        }

        /// <summary>
        /// Each call with true adds another subscription, so callers must pair true and false calls
        /// to keep a single handler attached.
        /// </summary>
        private void SetScanEvent(bool bConnection)
        {
            try
            {
                if (bConnection)
                {
                    base.KeyDown += new KeyEventHandler(this.Form_KeyDown);
                    clsVal.cScan.ScanEvent += new clsScan.ScanEventHandler(this.ScanEvent);
                }
                else
                {
                    base.KeyDown -= new KeyEventHandler(this.Form_KeyDown);
                    clsVal.cScan.ScanEvent -= new clsScan.ScanEventHandler(this.ScanEvent);
                }
            }
            catch (Exception exception)
            {
                this.ShowMessage(2, exception.Message);
            }
        }

        /// <summary>
        /// Posts one serial as a single-column SERIAL table, with the same parameters as batch
        /// Save. With a role other than "W" it returns before posting. The serial stays in the list
        /// afterwards, so it still counts in the duplicate check.
        /// </summary>
        private void setRSave(string sData)
        {
            if (this.msFormRole != "W") return;
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("SERIAL");
                dt.Rows.Add(new object[] { sData });
                string dataTableToXml = base.GetDataTableToXml(dt);
                string serviceMethod = "PKGPDA_PROC.PUT_PROD_IN";
                ReturnDataStructure structure = base.CallWCFService(this, serviceMethod, new string[] { "A_PLANT", "A_TXN_CD", "A_CUST", "A_WHSCD", "A_XML", "A_REMARKS", "A_USER" }, new object[] { clsVal.sPlant, "T1010", string.Concat(this.cboCust.SelectedValue), string.Concat(this.cboWhs.SelectedValue), dataTableToXml, "", clsVal.sUserId });
                if (structure != null)
                {
                    if (structure.ReturnInt == 0)
                    {
                        this.ShowMessage(0, "DBMSG_SUCCESS");
                    }
                    else
                    {
                        this.ShowMessage(-1, structure.ReturnString);
                    }
                }
            }
            catch (Exception exception)
            {
                this.ShowMessage(2, exception.Message);
            }
        }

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
            // PDA_D002
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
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
            this.Load += new System.EventHandler(this.PDA_D002_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PDA_D002_Closing);
            this.ResumeLayout(false);
        }

        private void txtOrder_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
            }
            catch (Exception exception)
            {
                this.ShowMessage(2, exception.Message);
            }
        }

        #region Nested type: ScanEventCallBack

        /// <summary>
        /// The signature matches ScanDataProcessing so the delegate can be passed to Invoke.
        /// </summary>
        private delegate void ScanEventCallBack(string sData);

        #endregion
        
        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyValue == 0x9a || e.KeyValue == 0x98 || e.KeyValue == 0x99 || e.KeyValue == 0x9b)
                {
                }
            }
            catch (Exception exception)
            {
                base.ShowMessage(2, exception.Message);
            }
        }

        private void chkRSave_CheckStateChanged_1(object sender, EventArgs e)
        {
            // Save and list delete are enabled only in batch mode with role "W". For example, role
            // "W" with the box checked gives false, and unchecked gives true.
            this.ucBcdList.btnDelete.Enabled = this.btnSave.Enabled = !this.chkRSave.Checked && this.msFormRole == "W";
            // Toggling the mode discards the list and resets, so rows scanned in one mode are
            // never posted under the other.
            this.ucBcdList.Init();
            this.btnSearch_Click(null, null);
        }
    }
}
