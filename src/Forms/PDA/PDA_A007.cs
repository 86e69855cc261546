/*
 * A handheld form for adjusting part quantities on delivery lists that belong to a shipping order.
 * Typing an order and pressing Enter, or scanning one, fills cboDnList from a service query.
 * Picking a list calls GetSerialInfo, which writes that list's header into lblInfo and binds its
 * parts to cboPart. Picking a part fills the read-only part, ALC and plan-quantity boxes. Save and
 * Delete send the chosen list and part to the service and then reload the same list. A non-empty
 * lblInfo means a list is loaded: it gates Save and Delete and makes later scans be ignored.
 */
using System;
using System.Windows.Forms;
using CALLAVIO.Class;
using ELVIVEX.SmartDevice.WCFClient;
using System.Data;


namespace CALLAVIO.Forms.PDA
{
    public class PDA_A007 : CALLAVIO.Forms.COM.BASE
    {
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtSN;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Button btnINIT;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numQty;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.ComboBox cboPart;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtPartNo;
        private System.Windows.Forms.TextBox txtAlc;
        private System.Windows.Forms.TextBox txtPlanQty;
        private System.Windows.Forms.ComboBox cboDnList;
        private System.Windows.Forms.Button btnDelete;
        private string mDnNo = "";
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Signature matching ScanDataProcessing, so ScanEvent can pass it to Control.Invoke.
        /// </summary>
        private delegate void ScanEventCallBack(string sData);

        public PDA_A007()
        {
            InitializeComponent();
        }

        private void PDA_A007_Load(object sender, EventArgs e)
        {
            try
            {
                // msFormRole comes from the base form; any value other than "W" leaves the form
                // read-only by disabling Save and Delete.
                if (msFormRole != "W")
                {
                    btnDelete.Enabled = false;
                    btnSave.Enabled = false;
                }
                this.cboDnList.DataSource = null;
                this.cboPart.DataSource = null;
                this.lblInfo.Text = "";
                this.txtSN.Text = "";
                this.txtAlc.Text = "";
                this.txtPartNo.Text = "";
                this.txtPlanQty.Text = "";
                this.numQty.Value = 0;
                mDnNo = "";

                // Subscribes the scanner and key handlers; PDA_A007_Closing removes them, and each
                // true call must be paired with a false call.
                SetScanEvent(true);
                SetLanguage(this);

            }
            catch (System.Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        private void PDA_A007_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                SetScanEvent(false);
            }
            catch (System.Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// Enter runs the order lookup with whatever text has been typed, the same path a scan
        /// takes.
        /// </summary>
        private void txtSN_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                    GetShipOrdInfo();
            }
            catch (System.Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// Any edit of the order text clears lblInfo, so Save and Delete refuse until a list is
        /// reloaded, and scans are accepted again.
        /// </summary>
        private void txtSN_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.lblInfo.Text = "";
                this.numQty.Value = 0;
                mDnNo = "";
            }
            catch (System.Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }


        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (System.Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// The scanner event may be raised off the UI thread; Control.Invoke runs the processing on
        /// the UI thread and waits for it to finish.
        /// </summary>
        private void ScanEvent(string sData)
        {
            try
            {
                this.Invoke(new ScanEventCallBack(ScanDataProcessing), sData);
            }
            catch (System.Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        private void ScanDataProcessing(string sData)
        {
            try
            {
                // Unsubscribing while the lookup runs stops a second scan from starting another
                // lookup before this one is done.
                SetScanEvent(false);

                // A scan is only taken as a new order while no list is loaded; otherwise the
                // scanned data is discarded.
                if (lblInfo.Text.Trim() == "")
                {
                    this.txtSN.Text = sData;
                    GetShipOrdInfo();
                }

                SetScanEvent(true);
            }
            catch (System.Exception ex)
            {
                ShowMessage(2, ex.Message);
                // Removing before adding leaves exactly one subscription: removing a delegate that
                // is not attached does nothing, so this works whether or not the try block got as
                // far as re-subscribing.
                SetScanEvent(false);
                SetScanEvent(true);
            }
        }

        /// <summary>
        /// += adds a new delegate each time and -= removes one equal delegate, so unpaired true
        /// calls would make the scan handler run more than once per scan.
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
            catch (System.Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        #region SFC FUNCTION
        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.KeyValue)
                {
                    case 152:
                    case 153:
                    case 154:
                    case 155:
                        break;
                }
            }
            catch (System.Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Binds the delivery lists for the current plant and order text to cboDnList. When that
        /// binding changes the selection, cboDnList_SelectedValueChanged_1 loads the selected list.
        /// </summary>
        private void GetShipOrdInfo()
        {
            try
            {
                SetComboBox(this, cboDnList, "PKGPDA_SHIP.GET_SHIP_ORD_DNLIST", new string[] { "A_PLANT", "A_SHIPORD" }
                                                                              , new string[] { clsVal.sPlant, this.txtSN.Text});
            }
            catch (System.Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// Loads one delivery list: table 0 gives the header text and table 1 gives the part rows.
        /// lblInfo is cleared first, so a null result or a service error leaves Save and Delete
        /// blocked.
        /// </summary>
        private void GetSerialInfo(string sData)
        {
            try
            {
                this.lblInfo.Text = "";
                mDnNo = "";

                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure dsReturn = CallWCFService(this, "PKGPDA_SHIP.GET_DN_ADJLIST", new string[] { "A_PLANT", "A_DN_NO" }
                                                                             , new object[] { clsVal.sPlant, sData });
                if (dsReturn != null)
                {
                    if (dsReturn.ReturnInt == 0)
                    {
                        string info = "";

                        // Joins every column of the first header row, one per line; three columns
                        // a, b, c give "a\r\nb\r\nc\r\n". With no rows, Rows[0] throws and the
                        // catch shows the message.
                        for (int i = 0; i < dsReturn.ReturnDataSet.Tables[0].Columns.Count; i++)
                        {
                            info += dsReturn.ReturnDataSet.Tables[0].Rows[0][i] + "\r\n";
                        }

                        this.lblInfo.Text = info;

                        // Rebinding cboPart raises its value-change handling, which refills or
                        // clears the part fields.
                        SetComboBox(this, cboPart, dsReturn.ReturnDataSet.Tables[1]);
                    }
                    else
                    {
                        ShowMessage(-1, dsReturn.ReturnString);
                        return;
                    }
                }
            }
            catch (System.Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// Resets the same fields as Load, but does not re-subscribe the scanner or recheck the
        /// role.
        /// </summary>
        private void btnINIT_Click(object sender, EventArgs e)
        {
            this.cboDnList.DataSource = null;
            this.cboPart.DataSource = null;
            this.lblInfo.Text = "";
            this.txtSN.Text = "";
            txtAlc.Text = "";
            txtPartNo.Text = "";
            txtPlanQty.Text = "";
            numQty.Value = 0;
            mDnNo = "";
        }

        /// <summary>
        /// Sends the adjusted quantity for the selected list and part. It needs a loaded list and a
        /// Yes confirmation, and reloads the list on success.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {

            try
            {
                if (lblInfo.Text.Trim().Length  == 0)
                {
                    ShowMessage(-1, "SYS_SHIP_0012");
                    return;
                }

                if (numQty.Value < -1)
                {
                    ShowMessage(-1, "SYS_SHIP_0005");
                    return;
                }


                // Only an explicit Yes continues; any other answer aborts without calling the
                // service.
                if (ShowMessage(1, "SYS_COMM_0001") != DialogResult.Yes)
                    return;

                // Appending "" turns a null SelectedValue into an empty string. The quantity is
                // sent as its decimal text, for example "20".
                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure dsReturn = CallWCFService(this, "PKGPDA_SHIP.ADJ_DN_ADJLIST", new string[] { "A_PLANT", "A_DN_NO", "A_PART_NO", "A_SHIP_QTY", "A_USER" }
                                                                             , new object[] { clsVal.sPlant, cboDnList.SelectedValue + "", txtPartNo.Text, numQty.Value + "", clsVal.sUserId });
                if (dsReturn != null)
                {
                    if (dsReturn.ReturnInt == 0)
                    {
                        ShowMessage(0, "DBMSG_SUCCESS");

                        // Reloading refreshes the header and part list so they show the adjusted
                        // values.
                        GetSerialInfo(cboDnList.SelectedValue + "");

                    }
                    else
                    {
                        ShowMessage(-1, dsReturn.ReturnString);
                        return;
                    }
                }

            }
            catch (System.Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        private void cboTruck_SelectedIndexChanged(object sender, EventArgs e)
        {
      

        }

        private void txtALC_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void cboPart_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Fills the part fields from the cboPart row whose VAL matches the selection. An empty
        /// selection clears them instead.
        /// </summary>
        private void cboPart_SelectedValueChanged(object sender, EventArgs e)
        {
            if ((cboPart.SelectedValue + "") == "")
            {
                txtAlc.Text = "";
                txtPartNo.Text = "";
                txtPlanQty.Text = "";
                numQty.Value = 0;
            }
            else
            {
                DataTable dt = cboPart.DataSource as DataTable;
                // Single quotes are doubled for the filter expression, so a value A'B becomes
                // VAL='A''B'.
                DataRow[] dr = dt.Select("VAL='" + (cboPart.SelectedValue + "").Replace("'", "''") + "'");
                if (dr != null && dr.Length > 0)
                {
                    txtAlc.Text = dr[0]["ALC_CD"] + "";
                    txtPartNo.Text = dr[0]["VAL"] + "";
                    txtPlanQty.Text = dr[0]["PLAN_QTY"] + "";
                    // The adjustment quantity restarts at zero for every newly selected part.
                    numQty.Value = 0;
                }
            }

        }

        /// <summary>
        /// A null selection, for example while the data source is being cleared, loads nothing.
        /// </summary>
        private void cboDnList_SelectedValueChanged_1(object sender, EventArgs e)
        {
            if (cboDnList.SelectedValue == null)
                return;
            GetSerialInfo(cboDnList.SelectedValue.ToString());
        }

        /// <summary>
        /// Removes the adjustment for the selected list and part. It needs a loaded list, a chosen
        /// part and a Yes confirmation. No quantity is sent, and on success the list is reloaded.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (lblInfo.Text.Trim().Length == 0)
                {
                    ShowMessage(-1, "SYS_SHIP_0012");
                    return;
                }

                if ((cboPart.SelectedValue + "") == "")
                {
                    ShowMessage(-1, "SYS_PRC_0001");
                    return;
                }

                if (ShowMessage(1, "SYS_COMM_0006") != DialogResult.Yes)
                    return;

                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure dsReturn = CallWCFService(this, "PKGPDA_SHIP.DEL_DN_ADJLIST", new string[] { "A_PLANT", "A_DN_NO", "A_PART_NO", "A_USER" }
                                                                             , new object[] { clsVal.sPlant, cboDnList.SelectedValue + "", txtPartNo.Text, clsVal.sUserId });
                if (dsReturn != null)
                {
                    if (dsReturn.ReturnInt == 0)
                    {
                        ShowMessage(0, "DBMSG_SUCCESS");
                        GetSerialInfo(cboDnList.SelectedValue + "");

                    }
                    else
                    {
                        ShowMessage(-1, dsReturn.ReturnString);
                        return;
                    }
                }
            }
            catch (System.Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// Disposes designer components only when called from Dispose(), not from the finalizer,
        /// then defers to the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the layout and wires the handlers. numQty steps by 10 up to 9999, and the part,
        /// ALC and plan-quantity boxes are read-only, so only the service data fills them.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSN = new System.Windows.Forms.TextBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnINIT = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.numQty = new System.Windows.Forms.NumericUpDown();
            this.btnSave = new System.Windows.Forms.Button();
            this.cboPart = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtPartNo = new System.Windows.Forms.TextBox();
            this.txtAlc = new System.Windows.Forms.TextBox();
            this.txtPlanQty = new System.Windows.Forms.TextBox();
            this.cboDnList = new System.Windows.Forms.ComboBox();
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
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 20);
            this.label2.Tag = "ORDER";
            this.label2.Text = "ORDER";
            // 
            // txtSN
            // 
            this.txtSN.Location = new System.Drawing.Point(59, 3);
            this.txtSN.Name = "txtSN";
            this.txtSN.Size = new System.Drawing.Size(104, 21);
            this.txtSN.TabIndex = 26;
            this.txtSN.TextChanged += new System.EventHandler(this.txtSN_TextChanged);
            this.txtSN.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSN_KeyDown);
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.lblInfo.Location = new System.Drawing.Point(3, 53);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(234, 29);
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
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 210);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(76, 17);
            this.label4.Text = "ADJ_QTY";
            // 
            // numQty
            // 
            this.numQty.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this.numQty.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            this.numQty.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.numQty.Location = new System.Drawing.Point(85, 197);
            this.numQty.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numQty.Name = "numQty";
            this.numQty.Size = new System.Drawing.Size(152, 40);
            this.numQty.TabIndex = 40;
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.SystemColors.MenuText;
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(85, 243);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(73, 22);
            this.btnSave.TabIndex = 41;
            this.btnSave.Tag = "SAVE";
            this.btnSave.Text = "SAVE";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // cboPart
            // 
            this.cboPart.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.cboPart.Location = new System.Drawing.Point(3, 85);
            this.cboPart.Name = "cboPart";
            this.cboPart.Size = new System.Drawing.Size(234, 27);
            this.cboPart.TabIndex = 45;
            this.cboPart.SelectedIndexChanged += new System.EventHandler(this.cboPart_SelectedIndexChanged);
            this.cboPart.SelectedValueChanged += new System.EventHandler(this.cboPart_SelectedValueChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(5, 126);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 17);
            this.label1.Text = "ADJ QTY";
            // 
            // txtPartNo
            // 
            this.txtPartNo.BackColor = System.Drawing.Color.CadetBlue;
            this.txtPartNo.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            this.txtPartNo.Location = new System.Drawing.Point(3, 114);
            this.txtPartNo.Name = "txtPartNo";
            this.txtPartNo.ReadOnly = true;
            this.txtPartNo.Size = new System.Drawing.Size(234, 39);
            this.txtPartNo.TabIndex = 48;
            this.txtPartNo.Text = "ABCDE";
            // 
            // txtAlc
            // 
            this.txtAlc.BackColor = System.Drawing.Color.CadetBlue;
            this.txtAlc.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            this.txtAlc.Location = new System.Drawing.Point(3, 155);
            this.txtAlc.Name = "txtAlc";
            this.txtAlc.ReadOnly = true;
            this.txtAlc.Size = new System.Drawing.Size(115, 39);
            this.txtAlc.TabIndex = 49;
            this.txtAlc.Text = "ABCDE";
            // 
            // txtPlanQty
            // 
            this.txtPlanQty.BackColor = System.Drawing.Color.CadetBlue;
            this.txtPlanQty.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            this.txtPlanQty.Location = new System.Drawing.Point(120, 155);
            this.txtPlanQty.Name = "txtPlanQty";
            this.txtPlanQty.ReadOnly = true;
            this.txtPlanQty.Size = new System.Drawing.Size(117, 39);
            this.txtPlanQty.TabIndex = 50;
            this.txtPlanQty.Text = "ABCDE";
            // 
            // cboDnList
            // 
            this.cboDnList.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.cboDnList.Location = new System.Drawing.Point(3, 26);
            this.cboDnList.Name = "cboDnList";
            this.cboDnList.Size = new System.Drawing.Size(234, 24);
            this.cboDnList.TabIndex = 55;
            this.cboDnList.SelectedValueChanged += new System.EventHandler(this.cboDnList_SelectedValueChanged_1);
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.SystemColors.MenuText;
            this.btnDelete.ForeColor = System.Drawing.Color.White;
            this.btnDelete.Location = new System.Drawing.Point(3, 243);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(73, 22);
            this.btnDelete.TabIndex = 60;
            this.btnDelete.Tag = "DELETE";
            this.btnDelete.Text = "DELETE";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // PDA_A007
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.cboDnList);
            this.Controls.Add(this.txtPlanQty);
            this.Controls.Add(this.txtAlc);
            this.Controls.Add(this.txtPartNo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboPart);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.numQty);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnINIT);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.txtSN);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.label2);
            this.Name = "PDA_A007";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.PDA_A007_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PDA_A007_Closing);
            this.ResumeLayout(false);

        }
        #endregion
    }

}
