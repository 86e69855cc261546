/*
 * Builds a handheld screen that gathers scanned serial numbers into a barcode list and saves them
 * in one batch. A serial arrives either from the clsVal.cScan scanner event, which ScanEvent moves
 * onto the UI thread, or from the list control's own input event, and both paths end in
 * AddBcdList. AddBcdList rejects a serial already in the list; otherwise it calls
 * PKGPDA_PROC.GET_SHIP_TEMP_SERIAL and appends the returned rows. button1_Click sends the whole
 * list as XML to PKGPDA_PROC.PUT_SHIP_TEMP and then clears the screen through btnSearch_Click. The
 * form's role string gates saving and deleting, and the scanner subscription is attached on load
 * and detached on closing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Sockets;

using CALLAVIO.Class;
using CALLAVIO.UserControls;

namespace CALLAVIO.Forms.PDA
{
    /// <summary>
    /// 출하검품
    /// </summary>
    public class PDA_A008 : COM.BASE
    {

        private Button btnClose;
        private Button btnSave;
        private Label lblInfo;
        private ucBcdList ucBcdList;
        private Button btnSearch;
        private CheckBox chkRSave;
        private CheckBox chkOEM;

        private string msCarNo = "";
        private string msDnNo = "";
        private Button button1;
        private IContainer components = null;

        /// <summary>
        /// 출하검품
        /// </summary>
        public PDA_A008()
        {
            InitializeComponent();
        }

        #region Event 처리

        /// <summary>
        /// Form Load 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PDA_A008_Load(object sender, EventArgs e)
        {
            try
            {
                //권한에 따른 처리
                if (msFormRole != "W")
                {
                    // Without the "W" role, both save buttons are disabled and the list's delete
                    // button is hidden; the checkbox handler called next also tests the role, so
                    // it cannot turn btnSave back on.
                    btnSave.Enabled = false;
                    button1.Enabled = false;
                    ucBcdList.btnDelete.Visible = false;
                }

                // Applies the designer's initial checked state: with chkRSave checked, btnSave and
                // the list's delete button come out disabled, and the list is cleared.
                chkRSave_CheckStateChanged(null, null);

                //바코드 삭제 이벤트 등록
                ucBcdList.BcdDeleteEvent += new UserControls.ucBcdList.ucBcdListDeleteEventHandler(ucBcdList_BcdDeleteEvent);
                //바코드 입력 이벤트 등록
                ucBcdList.BcdInputEvent += new UserControls.ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);

                // Each true call adds one more handler pair, so this subscription has to be
                // balanced by the SetScanEvent(false) in the Closing handler.
                SetScanEvent(true);

                //각 화면별 언어설정
                SetLanguage(this);


                btnSearch_Click(null, null);
            }
            catch (Exception ex)
            {
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
            }

        }

        /// <summary>
        /// 바코드 리스트 삭제버튼 클릭시 처리
        /// </summary>
        /// <param name="dg"></param>
        private void ucBcdList_BcdDeleteEvent(DataGrid dg)
        {
            int nRow = dg.CurrentRowIndex;
            int nCnt = GetDataGridRowCount(dg);
            // Returns when the grid is empty, no row is current (-1), or the current index is past
            // the last row, so RemoveAt is never given an out-of-range index.
            if (nCnt == 0 || nRow < 0 || nRow >= nCnt)
                return;

            (dg.DataSource as DataTable).Rows.RemoveAt(nRow);
        }

        /// <summary>
        /// 바코드 입력시 처리
        /// </summary>
        /// <param name="sData"></param>
        private void ucBcdList_BcdInputEvent(string sData)
        {
            try
            {
                // Typed barcodes take the same lookup path as scanned ones; the success flag is
                // not used here.
                AddBcdList(sData);
            }
            catch (Exception ex)
            {
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
            }
        }

        /// <summary>
        /// Form Closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PDA_A008_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                ucBcdList.BcdInputEvent -= new UserControls.ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);
                // Detaches the scanner and key handlers so a closed form no longer receives scans.
                SetScanEvent(false);
            }
            catch (Exception ex)
            {
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
            }
        }

        private void cboTruck_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Clears the same fields, info label and list as btnSearch_Click.
                msCarNo = "";
                msDnNo = "";
                lblInfo.Text = "";
                ucBcdList.Init();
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

        /// <summary>
        /// 초기화
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Resets the screen. It also runs after a successful save and on every chkRSave
                // change, so any serials collected but not saved are discarded.
                msCarNo = "";
                msDnNo = "";
                lblInfo.Text = "";
                ucBcdList.Init();
            }
            catch (Exception ex)
            {
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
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
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
            }
        }

        #endregion

        #region 사용자함수

        /// <summary>
        /// Scan Event 처리
        /// </summary>
        /// <param name="sData"></param>
        private void ScanEvent(string sData)
        {
            // Invoke is synchronous, so the scanner's calling thread waits until
            // ScanDataProcessing has finished on the UI thread.
            try
            {
                //Scan된 데이터를 메인 UI 쓰레드가 처리
                this.Invoke(new ScanEventCallBack(ScanDataProcessing), new object[] { sData });
            }
            catch (Exception ex)
            {
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
            }
        }

        /// <summary>
        /// 바코드 스캔 처리
        /// </summary>
        /// <param name="sData"></param>
        private void ScanDataProcessing(string sData)
        {
            try
            {
                // The handlers are detached while the serial is looked up and any message is
                // shown, and reattached afterwards.
                SetScanEvent(false);

                // Puts the scanned text into the list control's barcode field before the lookup
                // runs.
                ucBcdList.Bcd = sData;
                bool bRtn = AddBcdList(sData);

                SetScanEvent(true);
            }
            catch (Exception ex)
            {
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
                // Removing and then adding again leaves exactly one subscription whether or not
                // the detach above ran, because removing a delegate that is not subscribed does
                // nothing.
                SetScanEvent(false);
                SetScanEvent(true);
            }

        }

        /// <summary>
        /// Trigger 스캔을 위한 이벤트 설정
        /// </summary>
        /// <param name="bConnection"></param>
        private void SetScanEvent(bool bConnection)
        {
            try
            {
                // Calls must alternate true and false; two true calls in a row would make every
                // scan get processed twice.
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
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
            }
        }

        /// <summary>
        /// Form Keyevent Catch
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // The four key values 0x98 to 0x9B return early; any other key falls through, and
                // nothing else is done in either case.
                if (e.KeyValue == 0x9A || e.KeyValue == 0x98 || e.KeyValue == 0x99 || e.KeyValue == 0x9B)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
            }
        }

        
        /// <summary>
        /// 바코드 리스트에 값을 추가함
        /// </summary>
        /// <param name="sData"></param>
        private bool AddBcdList(string sData)
        {
            try
            {
                //중복여부 체크
                if (ucBcdList.ExistItem(sData))
                {
                    // For a duplicate, a warning is shown and the grid cursor moves to the row
                    // that already holds the serial, so the user can see it.
                    ShowMessage(MsgType.WARNING, "SYS_COMM_0025");

                    DataTable td = ucBcdList.BcdList;
                    for (int i = 0; i < td.Rows.Count; i++)
                    {
                        // Concatenating with "" turns the SERIAL cell into a string; a DBNull cell
                        // becomes "" and so never matches a non-empty scan.
                        if( td.Rows[i]["SERIAL"] + "" == sData)
                        {
                            ucBcdList.dataGrid.CurrentRowIndex = i;
                            break;
                        }
                    }
                    
                    // Lets pending UI messages run before the refresh, so the moved cursor is
                    // drawn.
                    Application.DoEvents();
                    ucBcdList.dataGrid.Refresh();

                    return false;
                }
                else
                {
                    string sql = "PKGPDA_PROC.GET_SHIP_TEMP_SERIAL";
                    string[] field = {"A_PLANT", "A_SERIAL", "A_USER"};
                    // Sends the plant, the scanned serial and the user ID as the three procedure
                    // arguments.
                    object[] paras = { clsVal.sPlant, sData, clsVal.sUserId};
                    ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure rds = CallWCFService(this, sql, field, paras);
                    if (rds != null)
                    {
                        // ReturnInt 0 means success. 1 and every other value both show
                        // ReturnString as a warning. A null result skips all three branches and
                        // falls through to return false.
                        if (rds.ReturnInt == 0)
                        {
                            string sInfo = "";
                            // Joins the first three columns of the first row of table 0, each
                            // followed by CRLF; for example, values A, B and C give
                            // "A\r\nB\r\nC\r\n". If that table has fewer rows or columns, an
                            // exception is thrown and caught below.
                            for (int i = 0; i < 3; i++)
                            {
                                sInfo += rds.ReturnDataSet.Tables[0].Rows[0][i] + "\r\n";
                            }

                            this.lblInfo.Text = sInfo; 

                            // 바코드 리스트에 추가
                            ucBcdList.AddItem(rds.ReturnDataSet.Tables[1], rds.ReturnString);
                            return true;
                        }
                        else if (rds.ReturnInt == 1)
                        {
                            ShowMessage(MsgType.WARNING, rds.ReturnString);
                            return false;
                        }
                        else
                        {
                            ShowMessage(MsgType.WARNING, rds.ReturnString);
                            return false;
                        }

                    }
                    
                }

                return false;
            }
            catch (Exception ex)
            {
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
                return false;
            }
        }

        #endregion

        private void chkRSave_CheckStateChanged(object sender, EventArgs e)
        {
            // Example: when checked, the delete button and btnSave are disabled; when unchecked
            // and the role is "W", both are enabled. Either change also clears the list and resets
            // the screen.
            ucBcdList.btnDelete.Enabled = btnSave.Enabled = !chkRSave.Checked && msFormRole == "W";
            ucBcdList.Init();
            btnSearch_Click(null, null);
        }

        private void chkOEM_CheckStateChanged(object sender, EventArgs e)
        {

        }

        //자율 출하검품 저장
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {

                DataTable td = ucBcdList.BcdList;
                // A null or empty list shows a warning and sends nothing.
                if (td == null || td.Rows.Count == 0)
                {
                    //"확정할 대상이 없습니다."
                    ShowMessage(MsgType.WARNING, "SYS_PDA_0001");
                    return;
                }

                // Nothing is saved unless the user answers Yes to the confirmation.
                if (ShowMessage(MsgType.QUESTION, "SYS_COMM_0001") != DialogResult.Yes)
                    return;

                // The entire list, every row, is serialized to XML by GetDataTableToXml and sent
                // in one call together with the plant and the user ID.
                string sXml     = GetDataTableToXml ( td );
                string sql      = "PKGPDA_PROC.PUT_SHIP_TEMP";
                string[] field  = { "A_PLANT", "A_XML", "A_USER" };
                object[] paras  = { clsVal.sPlant, sXml, clsVal.sUserId};

                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure rds;
                rds = CallWCFService(this , sql , field , paras) ;
                if (rds != null)
                {
                    // On success, the reset empties the list so the saved serials are not left on
                    // screen. On failure, or on a null result, the list is kept so the user can
                    // retry.
                    if (rds.ReturnInt == 0)
                    {
                        ShowMessage(MsgType.INFO, "DBMSG_SUCCESS");
                        //강제 초기화
                        btnSearch_Click(null, null);
                    }
                    else
                    {
                        ShowMessage(MsgType.WARNING, rds.ReturnString);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessage(MsgType.FATAL_ERROR, ex.Message);
            }
        }

        private void txtPlt_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtPlt_KeyDown(object sender, KeyEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it is non-null and disposal comes from Dispose()
            // rather than a finalizer; the base class then releases the form itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.lblInfo = new System.Windows.Forms.Label();
            this.ucBcdList = new CALLAVIO.UserControls.ucBcdList();
            this.btnSearch = new System.Windows.Forms.Button();
            this.chkRSave = new System.Windows.Forms.CheckBox();
            this.chkOEM = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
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
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lblInfo.Location = new System.Drawing.Point(3, 26);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(234, 45);
            this.lblInfo.Tag = "";
            this.lblInfo.Text = "123\r\n123";
            // 
            // ucBcdList
            // 
            this.ucBcdList.Location = new System.Drawing.Point(3, 72);
            this.ucBcdList.Name = "ucBcdList";
            this.ucBcdList.Size = new System.Drawing.Size(234, 194);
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
            // chkRSave
            // 
            this.chkRSave.Checked = true;
            this.chkRSave.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRSave.Location = new System.Drawing.Point(116, 71);
            this.chkRSave.Name = "chkRSave";
            this.chkRSave.Size = new System.Drawing.Size(121, 20);
            this.chkRSave.TabIndex = 37;
            this.chkRSave.Text = "REAL TIME SAVE";
            this.chkRSave.CheckStateChanged += new System.EventHandler(this.chkRSave_CheckStateChanged);
            // 
            // chkOEM
            // 
            this.chkOEM.Checked = true;
            this.chkOEM.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOEM.Location = new System.Drawing.Point(0, 71);
            this.chkOEM.Name = "chkOEM";
            this.chkOEM.Size = new System.Drawing.Size(73, 20);
            this.chkOEM.TabIndex = 41;
            this.chkOEM.Text = "NO STK";
            this.chkOEM.Visible = false;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.SystemColors.MenuText;
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(85, 243);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(73, 22);
            this.button1.TabIndex = 42;
            this.button1.Tag = "SAVE";
            this.button1.Text = "SAVE";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // PDA_A008
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.ucBcdList);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.chkRSave);
            this.Controls.Add(this.chkOEM);
            this.Name = "PDA_A008";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.PDA_A008_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PDA_A008_Closing);
            this.ResumeLayout(false);

        }


        #endregion

        /// <summary>
        /// Matches ScanDataProcessing's signature so Invoke can pass the scanned string to it as
        /// the single element of the argument array.
        /// </summary>
        private delegate void ScanEventCallBack(string sData);
    }
}
