/*
 * Lets a handheld user collect serial barcodes into the ucBcdList grid and submit them in one
 * server call. Serials come from the scanner or are typed and sent with Enter. Each new serial is
 * first checked against the grid, then looked up through CallWCFService; a found serial fills
 * lblInfo with a summary and adds its rows to the grid. Save turns the grid's DataTable into XML
 * and sends it to PKGPDA_SHIP.PUT_CREATE_PLT, and on success the screen is reset through
 * btnInit_Click. The scanner handler and the form's KeyDown handler are attached on load, detached
 * and re-attached around each scan, and detached on closing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using CALLAVIO.Class;
using ELVIVEX.SmartDevice.WCFClient;

namespace CALLAVIO.Forms.PDA
{
    public partial class PDA_A002 : CALLAVIO.Forms.COM.BASE
    {
        /// <summary>
        /// Matches the signature of ScanDataProcessing so that ScanEvent can pass it to Invoke.
        /// </summary>
        private delegate void ScanEventCallBack(string sData);
    
        public PDA_A002()
        {
            InitializeComponent();
        }

        #region Event

        /// <summary>
        /// Form Load
        /// </summary>
        private void PDA_A002_Load(object sender, EventArgs e)
        {
            try
            {
                // Any role other than "W" gets a view-only screen, with saving and grid row
                // deletion disabled.
                if (msFormRole != "W")
                {
                    btnSave.Enabled = false;
                    ucBcdList.btnDelete.Enabled = false;
                }
                ucBcdList.HideBCDPanel();
                ucBcdList.BcdDeleteEvent += new CALLAVIO.UserControls.ucBcdList.ucBcdListDeleteEventHandler(ucBcdList_BcdDeleteEvent);
                SetScanEvent(true);
                SetLanguage(this);

                // Called directly with null arguments to reuse its reset of the text box, the
                // label, the Save button and the grid.
                btnInit_Click(null, null);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// BcdList Delete Event
        /// </summary>
        private void ucBcdList_BcdDeleteEvent(DataGrid dg)
        {
            int rowIndex = dg.CurrentRowIndex;
            int rowCount = GetDataGridRowCount(dg);

            // Nothing is removed when the grid is empty or has no current row (index -1). The cast
            // assumes the grid is bound to a DataTable, and removing the row from that table
            // updates the bound grid.
            if (rowCount == 0 || rowIndex < 0 || rowIndex > rowCount)
                return;

            ((DataTable)dg.DataSource).Rows.RemoveAt(rowIndex);
        }

        /// <summary>
        /// Form Closing
        /// </summary>
        private void PDA_A002_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Detaching the scanner handler here stops later scans from calling into this form
                // once it has closed.
                SetScanEvent(false);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        private void txtSerial_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter in the text box sends typed serials down the same path as scanner data.
                if (e.KeyCode == Keys.Enter)
                    ScanDataProcessing(txtSerial.Text);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        private void txtSerial_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Any edit clears the summary of the previous serial. ScanDataProcessing sets this
                // text before it calls AddBcdList, so the label is cleared first and then refilled
                // by a successful lookup.
                lblInfo.Text = "";
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// Save 
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dtBcd = ucBcdList.BcdList;

                // With no rows there is nothing to submit, so the user is told and no call is
                // made.
                if (dtBcd == null || dtBcd.Rows.Count == 0)
                {
                    ShowMessage(-1, "SYS_COMM_0024");
                    return;
                }

                 // ShowMessage with code 1 asks for confirmation, and any answer other than Yes
                 // cancels.
                 if (ShowMessage(1, "SYS_PDA_0004") != DialogResult.Yes)
                    return;
                
                String sXml = GetDataTableToXml(dtBcd);

                string sProcedure = "PKGPDA_SHIP.PUT_CREATE_PLT";
                string[] sParam = { "A_PLANT", "A_PCNO", "A_XML", "A_USER", "A_PRINT_YN", "A_REMARKS", "A_LANG"};
                // The values line up with sParam by position. The print flag is sent as "N" and
                // the remarks as an empty string.
                object[] objParam = { clsVal.sPlant, clsVal.sPCNO, sXml, clsVal.sUserId, "N", "", clsVal.sLanguage};

                ReturnDataStructure ret = CallWCFService(this, sProcedure, sParam, objParam);

                // A null result shows nothing here and leaves the screen unchanged.
                if (ret != null)
                {
                    // ReturnInt 0 means success. Any other value shows ReturnString and keeps the
                    // collected rows so the user can try again.
                    if (ret.ReturnInt == 0)
                    {
                        ShowMessage(0, "DBMSG_SUCCESS");
                        txtSerial.Text = "";
                        btnInit_Click(null, null);
                    }
                    else
                    {
                        ShowMessage(-1, ret.ReturnString);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }
        
        /// <summary>
        /// 닫기
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }
        #endregion Event

        #region 스캔

        /// <summary>
        /// Scan Event Handler
        /// </summary>
        private void ScanEvent(string sData)
        {
            try
            {
                // Invoke runs ScanDataProcessing synchronously on the thread that owns the form,
                // so the controls it changes are touched only from that thread.
                Invoke(new ScanEventCallBack(ScanDataProcessing), new object[] { sData });
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// Scan Data Processing
        /// </summary>
        private void ScanDataProcessing(string sData)
        {
            try
            {
                // The scanner is unhooked while one serial is processed, so a second scan cannot
                // start before the lookup returns. It is hooked again afterwards.
                SetScanEvent(false);

                txtSerial.Text = sData;
                AddBcdList(sData);

                SetScanEvent(true);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                // Detaching before attaching leaves a single scanner subscription, whether or not
                // the detach at the top had already run.
                SetScanEvent(false);
                SetScanEvent(true);
            }
        }
        #endregion 스캔

        /// <summary>
        /// 인터페이스 이벤트 연결 설정
        /// </summary>
        /// <param name="bConnection"></param>
        private void SetScanEvent(bool bConnection)
        {
            try
            {
                // Each += adds another delegate entry and each -= removes one matching entry, so
                // calls with true and false must stay paired or events get handled twice.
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
                ShowMessage(2, ex.Message);
            }
        }
        /// <summary>
        /// Scan Key
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyValue == 0x9A || e.KeyValue == 0x98 || e.KeyValue == 0x99 || e.KeyValue == 0x9B)
                {
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }
        private void GetPltInfo()
        {
        }
        /// <summary>
        /// BcdList 추가
        /// </summary>
        private bool AddBcdList(string sData)
        {
            try
            {
                ////BCD리스트에 이미 존재하는 바코드인지 확인
                if (ucBcdList.ExistItem(sData))
                {
                    // A serial already in the grid is not looked up again. Instead the grid cursor
                    // moves to its row so the user can see it.
                    ShowMessage(-1, "SYS_COMM_0025");

                    //BCD리스트에서 해당 바코드 위치 찾기
                    DataTable dtBcd = ucBcdList.BcdList;
                    // Searches the SERIAL column in order, and the first match wins.
                    for (int i = 0; i < dtBcd.Rows.Count; i++)
                    {
                        if (Convert.ToString(dtBcd.Rows[i]["SERIAL"]) == sData)
                        {
                            ucBcdList.dataGrid.CurrentRowIndex = i;
                            break;
                        }
                    }

                    // DoEvents lets pending messages, painting among them, run before the grid is
                    // refreshed to show the new current row.
                    Application.DoEvents();
                    ucBcdList.dataGrid.Refresh();

                    return false;
                }

                string sProcedure = "PKGPDA_PROC.GET_PROC_SERIAL";
                string[] sParam = { "A_PLANT", "A_SERIAL", "A_STK_YN", "A_USER" };
                object[] objParam = { clsVal.sPlant, sData,  "Y", clsVal.sUserId };

                ReturnDataStructure ret = CallWCFService(this, sProcedure, sParam, objParam);

                if (ret != null)
                {

                    lblInfo.Text = "";
                    String strInfo = "";

                    if (ret.ReturnInt == 0)

                    {
                        
                        // A successful call that returns no rows in the first table counts as not
                        // found and hides Save.
                        if (ret.ReturnDataSet.Tables[0].Rows.Count ==0)
                        {
                            ShowMessage(-1, "SYS_COMM_0007");                               // DB 데이타 없음
                            btnSave.Visible = false;
                            return false;
                        }

                        btnSave.Visible = true;

                        // Builds the label from the first three columns of the first row, one per
                        // line. For column values "A", "B" and "C" the text is "A\r\nB\r\nC\r\n".
                        for (int i = 0; i < 3; i++)
                        {
                            strInfo = strInfo + ret.ReturnDataSet.Tables[0].Rows[0][i] + "\r\n";
                        }

                        lblInfo.Text = strInfo;

                        // The grid rows come from the second table and are passed together with
                        // ReturnString.
                        ucBcdList.AddItem(ret.ReturnDataSet.Tables[1], ret.ReturnString);

                        return true;

                    }
                    else if (ret.ReturnInt == 1)
                    {
                        // ReturnInt 1 and any other non-zero value are handled the same way: the
                        // server text is shown and nothing is added.
                        ShowMessage(-1, ret.ReturnString);
                        return false;
                    }
                    else
                    {
                        ShowMessage(-1, ret.ReturnString);
                        return false;
                    }
                }
                else
                {
                    // A null result is treated like no data, so Save is hidden.
                    ShowMessage(-1, "SYS_COMM_0007");                               // DB 데이타 없음
                    btnSave.Visible = false;
                    return false;
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                return false;
            }
        }

        private void btnInit_Click(object sender, EventArgs e)
        {
            try
            {

                txtSerial.Text = "";
                lblInfo.Text = "";
                // Save may have been hidden by a failed lookup, so it is shown again here.
                btnSave.Visible = true;

                ucBcdList.InitGrid();

            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }
    }
}
