/*
 * Looks up an order entered by keyboard or scanner through a WCF call, shows two header values and
 * a detail grid, then sends a start request for that order on Save. Scans arrive through
 * ScanEvent, are moved to the UI thread and end in GetOrderInfo, the same path as pressing Enter
 * in the text box. GetOrderInfo writes msDnNo only after a lookup that returns rows, and
 * btnSave_Click sends msDnNo rather than the current text. Scan handlers are attached on Load,
 * detached on Closing, and detached for the duration of each scan.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CALLAVIO.Class;
using ELVIVEX.SmartDevice.WCFClient;

namespace CALLAVIO.Forms.PDA
{
    public class PDA_A004 : CALLAVIO.Forms.COM.BASE
    {
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.TextBox txtOrder;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGrid dgDN_list;
        private System.Windows.Forms.Label lblInfo;

        private System.ComponentModel.IContainer components = null;
        private String msCarNo = ""; //Truck NO
        /// <summary>
        /// Set only by a lookup that returns rows and cleared by every reset, so it holds the order
        /// the grid was last filled for.
        /// </summary>
        private String msDnNo = ""; //DN NO

        public PDA_A004()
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.txtOrder = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dgDN_list = new System.Windows.Forms.DataGrid();
            this.lblInfo = new System.Windows.Forms.Label();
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
            // dgDN_list
            // 
            this.dgDN_list.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.dgDN_list.Location = new System.Drawing.Point(3, 86);
            this.dgDN_list.Name = "dgDN_list";
            this.dgDN_list.Size = new System.Drawing.Size(234, 151);
            this.dgDN_list.TabIndex = 39;
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.lblInfo.Location = new System.Drawing.Point(3, 52);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(234, 31);
            this.lblInfo.Tag = "";
            this.lblInfo.Text = "123\r\n123";
            // 
            // PDA_A004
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
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Name = "PDA_A004";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.PDA_A004_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PDA_A004_Closing);
            this.ResumeLayout(false);
        }

        #endregion

        private void PDA_A004_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Save stays disabled unless the inherited form role is "W"; GetOrderInfo only
                // changes Visible, so a lookup never re-enables it.
                if (msFormRole != "W") btnSave.Enabled = false;                

                SetScanEvent(true);
                SetLanguage(this);
                // Called with null arguments to start from the same empty state a reset gives.
                this.btnSearch_Click(null, null);
            }
            catch (Exception f)
            {
                ShowMessage(2, f.Message);
            }
        }

        private void PDA_A004_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Detaches from the shared clsVal.cScan scanner so it no longer calls into this
                // form once it closes.
                SetScanEvent(false);
            }
            catch (Exception f)
            {
                ShowMessage(2, f.Message);
            }
        }

        private void cboTruck_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                msCarNo = "";
                msDnNo = "";
                txtOrder.Text = "";

                lblInfo.Text = "";
            }
            catch (Exception f)
            {
                ShowMessage(2, f.Message);
            }
        }

        /// <summary>
        /// Resets rather than fetches: clears both stored numbers, the text and the info label, and
        /// calls SetDataGrid with null table and null width arguments, the same call GetOrderInfo
        /// uses before a lookup.
        /// </summary>
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            try
            {
                msCarNo = "";
                msDnNo = "";
                txtOrder.Text = "";
                lblInfo.Text = "";                

                SetDataGrid(this, ref dgDN_list, null, null);
            }
            catch (Exception f)
            {
                ShowMessage(2, f.Message);
            }
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Save is gated on grid rows, not on msDnNo; a failed lookup leaves an older
                // msDnNo in place, but the grid was emptied, so this check stops the request.
                if (this.GetDataGridRowCount(dgDN_list) == 0)
                {
                    ShowMessage(-1, "SYS_COMM_0024");
                    return;
                }

                // Any answer other than Yes cancels without calling the service.
                if (ShowMessage(1, "SYS_PDA_0009") != System.Windows.Forms.DialogResult.Yes) return;

                String sFunctionName = "PKGPDA_TEST.START_DN_SERIALLIST";
                String[] sParameters = { "A_PLANT", "A_DN_NO", "A_CAR_NO", "A_USER" 
                };
                // Values are matched to sParameters by position; the car number is passed as an
                // empty string.
                ReturnDataStructure xr = CallWCFService(this, sFunctionName, sParameters, new Object[]{
                                                        clsVal.sPlant,
                                                        msDnNo,
                                                        "",
                                                        clsVal.sUserId
                });

                if (xr != null) //Check null
                {
                    // ReturnInt 0 means success; any other value shows the service's own
                    // ReturnString.
                    if (xr.ReturnInt == 0) //Check success
                    {                        
                        ShowMessage(0, "DBMSG_SUCCESS");
                        txtOrder.Text = "";
                        // The reset clears the grid and msDnNo, so a second Save straight after a
                        // success stops at the row-count check until the order is looked up again.
                        this.btnSearch_Click(null, null);
                    }
                    else
                    {
                        ShowMessage(-1, xr.ReturnString);
                        return;
                    }
                }
            }
            catch (Exception f)
            {
                ShowMessage(2, f.Message);
            }
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception f)
            {
                ShowMessage(2, f.Message);
            }
        }
        /// <summary>
        /// Only the label is cleared; the grid and msDnNo keep the previous order until the next
        /// lookup.
        /// </summary>
        private void txtOrder_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                lblInfo.Text = "";
            }
            catch (Exception f)
            {
                ShowMessage(2, f.Message);
            }
        }
        #region Event

        //Declare Scan delegate
        private delegate void ScanEventCallBack(string sData);

        /// <summary>
        /// Scanner events can arrive off the UI thread, so Invoke runs ScanDataProcessing
        /// synchronously on the form's thread; calls from Form_KeyDown are already on that thread
        /// and take the direct path.
        /// </summary>
        private void ScanEvent(string sData)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    object[] paramArray = { sData };
                    this.Invoke(new ScanEventCallBack(ScanDataProcessing), paramArray);
                }
                else ScanDataProcessing(sData);
            }
            catch (Exception f)
            {
                ShowMessage(2, f.Message);
            }
        }

        #endregion

        private void txtOrder_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // Enter looks up whatever is typed, including an empty string.
                if (e.KeyCode == Keys.Enter) this.GetOrderInfo();
            }
            catch (Exception f)
            {
                ShowMessage(2, f.Message);
            }
        }

        private void ScanDataProcessing(string sData) //Scan Data Processing
        {
            try
            {
                // Unsubscribing during the lookup means scans raised meanwhile do not reach this
                // form.
                SetScanEvent(false);

                txtOrder.Text = sData;
                this.GetOrderInfo();

                SetScanEvent(true);

            }
            catch (Exception f)
            {
                ShowMessage(2, f.Message);
                // Removing a handler that is not attached does nothing, so this pair leaves
                // exactly one subscription whether the error came before or after the reattach
                // above; a plain += could leave two.
                SetScanEvent(false);
                SetScanEvent(true);
            }
        }
        /// <summary>
        /// Each true call adds another handler, so calls must alternate; two true calls in a row
        /// would make every scan and key press run twice.
        /// </summary>
        private void SetScanEvent(bool bConnection)
        {
            try
            {
                if (bConnection)
                {                    
                    this.KeyDown += new System.Windows.Forms.KeyEventHandler(Form_KeyDown);
                    clsVal.cScan.ScanEvent += new clsScan.ScanEventHandler(ScanEvent);
                }
                else
                {                    
                    this.KeyDown -= new System.Windows.Forms.KeyEventHandler(Form_KeyDown);
                    clsVal.cScan.ScanEvent -= new clsScan.ScanEventHandler(ScanEvent);
                }
            }
            catch (Exception f)
            {
                ShowMessage(2, f.Message);
            }
        }

        private void Form_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // For any of these four key values, the text already in the box is sent through
                // ScanEvent as if it had been scanned.
                if (e.KeyValue == 154 || e.KeyValue == 152 || e.KeyValue == 153 || e.KeyValue == 155)
                {
                    this.ScanEvent(txtOrder.Text);
                }
            }
            catch (Exception f)
            {
                ShowMessage(2, f.Message);
            }
        }

        private void GetOrderInfo() //Call WCF
        {
            try
            {
                lblInfo.Text = "";
                // Clearing before the call means a failed lookup leaves no old header or rows on
                // screen.
                SetDataGrid(this, ref dgDN_list, null, null);
               
                String sFunctionName = "PKGPDA_TEST.GET_START_DNLIST";
                String[] sParameters = { "A_PLANT", "A_DN_NO", "A_CAR_CD"
                };
                ReturnDataStructure xr = CallWCFService(this, sFunctionName, sParameters, new Object[]{
                                                        clsVal.sPlant,
                                                        txtOrder.Text,
                                                        ""
                });

                if (xr != null) //Check null
                {
                    if (xr.ReturnInt == 0) //Check success
                    {
                        // Table 0 holds the header row and table 1 the detail rows; without a
                        // header row the order is reported as not found.
                        if (xr.ReturnDataSet.Tables.Count > 0 && xr.ReturnDataSet.Tables[0].Rows.Count > 0) //Check code
                        {                            
                            // Only the value "N" shows the message and hides Save; any other
                            // value, including empty, shows it.
                            if (xr.ReturnDataSet.Tables[0].Rows[0]["IC_END_YN"].ToString()=="N")
                            {
                                ShowMessage(0, "SYS_SHIP_0017");
                                btnSave.Visible = false;
                            }
                            else
                            {
                                btnSave.Visible = true;
                            }

                            String sInfo = "";
                            // Joins the first two columns of the header row, each followed by a
                            // line break; columns "A" and "B" give "A\r\nB\r\n".
                            for (int i = 0; i < 2; i++)
                            {
                                sInfo += xr.ReturnDataSet.Tables[0].Rows[0][i] + "\r\n";
                            }

                            lblInfo.Text = sInfo;

                            // The detail table goes into the grid along with a string of five
                            // comma-separated numbers.
                            SetDataGrid(this, ref dgDN_list, xr.ReturnDataSet.Tables[1], "50,100,125,50,50");
                            dgDN_list.RowHeadersVisible = false;
                            if (this.GetDataGridRowCount(dgDN_list) > 0) dgDN_list.CurrentRowIndex = 0;

                            // The only place msDnNo is set, after the grid is filled, so Save
                            // sends the order whose rows are shown.
                            msDnNo = txtOrder.Text; 
                        }
                        else
                        {
                            ShowMessage(-1, "SYS_SHIP_0012");
                        }
                    }
                    else
                    {
                        ShowMessage(-1, xr.ReturnString);
                    }
                }
                else
                {
                    // A null result is reported the same way as an order with no header row.
                    ShowMessage(-1, "SYS_SHIP_0012");
                }
            }
            catch (Exception f)
            {
                ShowMessage(2, f.Message);
            }
        }
    }
}
