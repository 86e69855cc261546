/*
 * A handheld form that checks scanned codes against a serial looked up on the server, then records
 * the inspection once enough matching scans arrive. The first scan (or Enter in the serial box)
 * calls GetPltInfo, which fills lblInfo and stores the target code and required quantity. While
 * lblInfo is non-empty, each later scan is treated as a code to check, logged as OK or NG at the
 * top of the grid. When the OK count reaches the quantity, SetInsp posts the result and resets the
 * form through btnINIT_Click. Scanner input arrives through the shared clsVal.cScan event, which
 * the form subscribes to on load and unsubscribes from on close.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CALLAVIO.Class;
using ELVIVEX.SmartDevice.WCFClient;

namespace CALLAVIO.Forms.PDA
{
    public class PDA_D009 : CALLAVIO.Forms.COM.BASE
    {
        Button btnClose;
        Label label2;
        TextBox txtPlt;
        Label lblInfo;
        Button btnINIT;
        Label lbOKNG;
        Label label4;
        TextBox txtALC;
        DataGrid dgList;
        /// <summary>
        /// Drives the colour and text of lbOKNG through SetOKNG; NONE shows a blank white label.
        /// </summary>
        enum OKNG { OK, NG, NONE }

        Button button1;
        Button button2;

        /// <summary>
        /// Lets ScanEvent pass scanner data to ScanDataProcessing through Control.Invoke.
        /// </summary>
        delegate void ScanEventCallBack(string sData);

        /// <summary>
        /// Target code from column 5 of the serial lookup; a scan counts as OK when it contains
        /// this text.
        /// </summary>
        string mSAlcCd = "";
        /// <summary>
        /// Number of OK scans needed before SetInsp runs, read from column 6 of the lookup.
        /// </summary>
        int mProdInspQty = 0;
        /// <summary>
        /// OK scans counted for the current serial; NG scans leave it unchanged.
        /// </summary>
        int mALCScanCnt = 0;

        private System.ComponentModel.IContainer components = null;

        public PDA_D009()
        {
            InitializeComponent();
        }

        private void PDA_D009_Load(object sender, EventArgs e)
        {
            try
            {
                SetOKNG(OKNG.NONE);
                lblInfo.Text = ""; txtPlt.Text = ""; txtALC.Text = "";
                mSAlcCd = "";

                // Passing null data and widths sets up the grid empty before any scan.
                SetDataGrid(this, ref dgList, null, null);
                SetScanEvent(true);
                SetLanguage(this);
            }
            catch (Exception ex)
            {
                ShowMessage(MsgCode.ERROR_MESSAGE, ex.Message);
            }
        }

        /// <summary>
        /// Unsubscribing here stops the shared scanner object from calling back into this form
        /// after it closes.
        /// </summary>
        private void PDA_D009_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                SetScanEvent(false);
            }
            catch (Exception ex)
            {
                ShowMessage(MsgCode.ERROR_MESSAGE, ex.Message);
            }
        }
        private void txtPlt_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter) GetPltInfo(txtPlt.Text);
            }
            catch (Exception ex)
            {
                ShowMessage(MsgCode.ERROR_MESSAGE, ex.Message);
            }
        }

        /// <summary>
        /// Any edit to the serial drops the previous lookup, so the next scan is taken as a serial
        /// again, not as a code to check.
        /// </summary>
        private void txtPlt_TextChanged(object sender, EventArgs e)
        {
            try
            {
                lblInfo.Text = "";  txtALC.Text = ""; mSAlcCd = "";
                SetOKNG(OKNG.NONE);
            }
            catch (Exception ex)
            {
                ShowMessage(MsgCode.ERROR_MESSAGE, ex.Message);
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
                ShowMessage(MsgCode.ERROR_MESSAGE, ex.Message);
            }
        }

        #region ScanEvent
        /// <summary>
        /// Control.Invoke runs the handler on the form's own thread, so it may update controls.
        /// </summary>
        private void ScanEvent(string sData)
        {
            try
            {
                this.Invoke(new ScanEventCallBack(ScanDataProcessing), new object[] { sData });
            }
            catch (Exception ex)
            {
                ShowMessage(MsgCode.ERROR_MESSAGE, ex.Message);
            }
        }

        /// <summary>
        /// The handler is detached for the duration so a second scan cannot be processed while this
        /// one is still running.
        /// </summary>
        private void ScanDataProcessing(string sData)
        {
            try
            {
                SetScanEvent(false);
                // An empty lblInfo means no serial is loaded, so the scan is read as a serial;
                // otherwise it is a code to check.
                if (lblInfo.Text.Trim() == "")
                {
                    mALCScanCnt = 0;
                    dgList.DataSource = new DataTable();
                    // Setting the text first fires txtPlt_TextChanged, which clears the old state
                    // before GetPltInfo fills it; GetPltInfo also reads txtPlt.Text, not its
                    // argument.
                    txtPlt.Text = sData;
                    GetPltInfo(sData); SetOKNG(OKNG.NONE);
                }
                else
                {
                    string sOKNG = ""; //result
                    DataTable dt = new DataTable(); //dgList
                    dt.Columns.Add("ALC"); dt.Columns.Add("OK/NG"); 
                    dt.AcceptChanges();
                    txtALC.Text = sData;
                    if (sData.Contains(mSAlcCd))
                    {
                        mALCScanCnt++;
                        sOKNG = "OK";
                        SetOKNG(OKNG.OK);
                        dt.Rows.Add(sData, sOKNG); dt.AcceptChanges();
                        AddItem(dt, "200,100");
                        // For example, with a quantity of 3, the first two OK scans only add grid
                        // rows, and the third calls SetInsp.
                        if (mALCScanCnt >= mProdInspQty)
                        { SetInsp(sData); }
                    }
                    else
                    {
                        sOKNG = "NG";
                        SetOKNG(OKNG.NG);
                        dt.Rows.Add(sData, sOKNG); dt.AcceptChanges();
                        AddItem(dt, "200,100");
                        ShowMessage(MsgCode.WARNING_MESSAGE, "SYS_PDA_0023");
                    }
                }
                SetScanEvent(true);
            }
            catch (Exception ex)
            {
                ShowMessage(MsgCode.ERROR_MESSAGE, ex.Message);
                // Detaching before attaching again keeps the scanner handler attached only once
                // after an error.
                SetScanEvent(false);
                SetScanEvent(true);
            }
        }

        private void SetScanEvent(bool bConnection)
        {
            try
            {
                if (bConnection)
                {
                    this.KeyDown += new KeyEventHandler(Form_KeyDown);
                    clsVal.cScan.ScanEvent += new CALLAVIO.Class.clsScan.ScanEventHandler(this.ScanEvent);
                }
                else
                {
                    this.KeyDown -= new KeyEventHandler(Form_KeyDown);
                    clsVal.cScan.ScanEvent -= new CALLAVIO.Class.clsScan.ScanEventHandler(this.ScanEvent);
                }
            }
            catch (Exception ex)
            {
                ShowMessage(MsgCode.ERROR_MESSAGE, ex.Message);
            }
        }

        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if ((e.KeyValue == 154) || (e.KeyValue == 152) || (e.KeyValue == 153) || (e.KeyValue == 155))
                { 
                }
            }
            catch (Exception ex)
            {
                ShowMessage(MsgCode.ERROR_MESSAGE, ex.Message);
            }
        }
        #endregion

        #region Common
        /// <summary>
        /// The first call builds the grid from dTable with the given column widths. Later calls
        /// copy each row by column name into the bound table at index 0, so the newest scan is
        /// always at the top and selected.
        /// </summary>
        private void AddItem(DataTable dTable, string sColWidth)
        {
            try
            {
                if (GetDataGridRowCount(dgList) == 0)
                {
                    SetDataGrid(this, ref dgList, dTable, sColWidth);
                    if (GetDataGridRowCount(dgList) > 0) dgList.CurrentRowIndex = 0;
                }
                else
                {
                    DataTable dtData = dgList.DataSource as DataTable;
                    foreach (DataRow dRow in dTable.Rows)
                    {
                        DataRow dNewRow = dtData.NewRow();
                        foreach (DataColumn dColumn in dtData.Columns)
                            dNewRow[dColumn.ColumnName] = dRow[dColumn.ColumnName];

                        dtData.Rows.InsertAt(dNewRow, 0);
                    }
                    dgList.CurrentRowIndex = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Calls GET_INSP_SERIAL with the plant and serial. A ReturnInt of 0 means success: the
        /// first five columns of row 0 become lines in lblInfo, and columns 5 and 6 give the target
        /// code and required quantity. Any other value shows ReturnString as a warning and leaves
        /// lblInfo empty.
        /// </summary>
        private void GetPltInfo(string sData)
        {
            try
            {
                lblInfo.Text = "";
                mSAlcCd = "";
                string procedureName = "PKGPDA_PROC.GET_INSP_SERIAL";
                string[] parmeterName = { "A_PLANT", "A_SERIAL" };
                object[] parmeterValue = { clsVal.sPlant, txtPlt.Text };
                ReturnDataStructure cdb = CallWCFService(this, procedureName, parmeterName, parmeterValue);
                if (cdb != null)
                {
                    if (cdb.ReturnInt == 0)
                    {
                        string sInfo = "";
                        for (int i = 0; i < 5; i++)
                        { sInfo += cdb.ReturnDataSet.Tables[0].Rows[0][i] + "\r\n"; }
                        lblInfo.Text = sInfo;
                        mSAlcCd = cdb.ReturnDataSet.Tables[0].Rows[0][5] + "";
                        mProdInspQty = Convert.ToInt32( cdb.ReturnDataSet.Tables[0].Rows[0][6] ); //시리얼별 검사수량은 6번째에 있음
                        // Focus moves to the code box so the next Enter or scan is handled as a
                        // code.
                        txtALC.Focus();
                    }
                    else { ShowMessage(MsgCode.WARNING_MESSAGE, cdb.ReturnString); return; }
                }
            }
            catch (Exception ex) { ShowMessage(MsgCode.ERROR_MESSAGE, ex.Message); }
        }

        /// <summary>
        /// Calls PUT_INSP_SERIAL with the plant, serial and user once the quantity is reached. On
        /// success the whole form is reset for the next serial; on failure the warning is shown and
        /// the state is kept.
        /// </summary>
        private void SetInsp(string sData)
        {
            try
            {
                int nRowCode = sData.IndexOf(mSAlcCd);
                if (nRowCode > -1)
                {
                    string procedureName = "PKGPDA_PROC.PUT_INSP_SERIAL";
                    string[] parmeterName = { "A_PLANT", "A_SERIAL", "A_USER" };
                    object[] parmeterValue = { clsVal.sPlant, txtPlt.Text, clsVal.sUserId };
                    ReturnDataStructure cdb = CallWCFService(this, procedureName, parmeterName, parmeterValue);
                    if (cdb != null)
                    {
                        if (cdb.ReturnInt == 0)
                        {
                            ShowMessage(MsgCode.SUCCESS_MESSAGE, "DBMSG_SUCCESS");
                            btnINIT_Click(null, null);
                        }
                        else { ShowMessage(MsgCode.WARNING_MESSAGE, cdb.ReturnString); return; }
                    }
                }
                else
                {
                    SetOKNG(OKNG.NG);
                }
            }

            catch (Exception ex) { ShowMessage(MsgCode.ERROR_MESSAGE, ex.Message); }
        }

        private void SetOKNG(OKNG okng)
        {
            if (okng == OKNG.OK)
            { lbOKNG.BackColor = Color.Blue; lbOKNG.Text = "OK"; }
            else if (okng == OKNG.NG)
            { lbOKNG.BackColor = Color.Red; lbOKNG.Text = "NG"; }
            else
            { lbOKNG.BackColor = Color.White; lbOKNG.Text = ""; }
        }

        /// <summary>
        /// Also used by SetInsp with null arguments. Clears every field and counter, then returns
        /// focus to the serial box.
        /// </summary>
        private void btnINIT_Click(object sender, EventArgs e)
        {
            SetOKNG(OKNG.NONE);
            lblInfo.Text = ""; txtPlt.Text = ""; txtALC.Text = "";
            mSAlcCd = ""; mALCScanCnt = 0; mProdInspQty = 0;
            dgList.DataSource = new DataTable();
            txtPlt.Focus();
        }

        private void txtALC_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    // Codes typed by hand are checked only after a serial has been loaded.
                    if (lblInfo.Text.Trim() != "")
                    {
                        ScanDataProcessing(txtALC.Text);
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessage(MsgCode.ERROR_MESSAGE, ex.Message);
            }
        }

        private void dgList_DoubleClick(object sender, EventArgs e)
        {

        }

        private void dgList_Click(object sender, EventArgs e)
        {
        }

        private void button1_Click(object sender, EventArgs e)
        {
            ScanEvent("SC8997775D3530     00010    0DB9");
        }

        private void button2_Click(object sender, EventArgs e)
        {
            ScanEvent("53T");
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
        /// Lays out the controls for a 240 by 268 client area and wires the event handlers; button1
        /// and button2 start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPlt = new System.Windows.Forms.TextBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnINIT = new System.Windows.Forms.Button();
            this.lbOKNG = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtALC = new System.Windows.Forms.TextBox();
            this.dgList = new System.Windows.Forms.DataGrid();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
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
            this.label2.Location = new System.Drawing.Point(3, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 20);
            this.label2.Tag = "PALLET";
            this.label2.Text = "S/N";
            // 
            // txtPlt
            // 
            this.txtPlt.Location = new System.Drawing.Point(62, 3);
            this.txtPlt.Name = "txtPlt";
            this.txtPlt.Size = new System.Drawing.Size(175, 21);
            this.txtPlt.TabIndex = 26;
            this.txtPlt.TextChanged += new System.EventHandler(this.txtPlt_TextChanged);
            this.txtPlt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPlt_KeyDown);
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lblInfo.Location = new System.Drawing.Point(3, 27);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(234, 59);
            this.lblInfo.Tag = "";
            this.lblInfo.Text = "S/N : QR*20180111010000069NAK\r\nPART NO : F22S(97250-H8220)\r\nQTY : 6EA\r\nCAR TYPE" +
                " : YB\r\nCAR TYPE : YB\r\nCAR TYPE : YB\r\nCAR TYPE : YB";
            // 
            // btnINIT
            // 
            this.btnINIT.BackColor = System.Drawing.SystemColors.MenuText;
            this.btnINIT.ForeColor = System.Drawing.Color.White;
            this.btnINIT.Location = new System.Drawing.Point(85, 243);
            this.btnINIT.Name = "btnINIT";
            this.btnINIT.Size = new System.Drawing.Size(73, 22);
            this.btnINIT.TabIndex = 31;
            this.btnINIT.Tag = "INIT";
            this.btnINIT.Text = "INIT";
            this.btnINIT.Click += new System.EventHandler(this.btnINIT_Click);
            // 
            // lbOKNG
            // 
            this.lbOKNG.BackColor = System.Drawing.Color.Blue;
            this.lbOKNG.Font = new System.Drawing.Font("Tahoma", 25F, System.Drawing.FontStyle.Regular);
            this.lbOKNG.ForeColor = System.Drawing.Color.White;
            this.lbOKNG.Location = new System.Drawing.Point(3, 202);
            this.lbOKNG.Name = "lbOKNG";
            this.lbOKNG.Size = new System.Drawing.Size(234, 38);
            this.lbOKNG.Text = "OK";
            this.lbOKNG.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 86);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(234, 16);
            this.label4.Text = "TARGET";
            // 
            // txtALC
            // 
            this.txtALC.BackColor = System.Drawing.Color.CadetBlue;
            this.txtALC.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            this.txtALC.Location = new System.Drawing.Point(3, 101);
            this.txtALC.Name = "txtALC";
            this.txtALC.Size = new System.Drawing.Size(234, 39);
            this.txtALC.TabIndex = 35;
            this.txtALC.Text = "ABCDE";
            this.txtALC.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtALC_KeyDown);
            // 
            // dgList
            // 
            this.dgList.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dgList.Location = new System.Drawing.Point(3, 141);
            this.dgList.Name = "dgList";
            this.dgList.Size = new System.Drawing.Size(234, 99);
            this.dgList.TabIndex = 40;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.MenuText;
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(3, 243);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(31, 22);
            this.button1.TabIndex = 45;
            this.button1.Tag = "PLT";
            this.button1.Text = "PLT";
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.SystemColors.MenuText;
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(40, 243);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(31, 22);
            this.button2.TabIndex = 46;
            this.button2.Tag = "ALC";
            this.button2.Text = "ALC";
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // PDA_D009
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.dgList);
            this.Controls.Add(this.txtALC);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lbOKNG);
            this.Controls.Add(this.btnINIT);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.txtPlt);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.label2);
            this.Name = "PDA_D009";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.PDA_D009_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PDA_D009_Closing);
            this.ResumeLayout(false);

        }
    }

}
