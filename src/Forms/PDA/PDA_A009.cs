/*
 * Collects scanned serial numbers. Each serial is looked up through a stored-procedure service
 * call, its details go to the info label and its rows go to the barcode list. With real-time save
 * on, the serial is also written back at once. Serials arrive either from the shared scanner in
 * clsVal.cScan, marshalled onto the form's thread, or from the list control's own input event;
 * both paths run AddBcdList and then setRSave. Scanner handlers are attached in Load, detached on
 * Closing, and briefly detached while a scan is processed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using CALLAVIO.Class;
using CALLAVIO.UserControls;

namespace CALLAVIO.Forms.PDA
{
    public partial class PDA_A009 : CALLAVIO.Forms.COM.BASE
    {
        private string msCarNo = "";               //선별차
        private string msDnNo = "";                //DN
        #region >>>> Form 생성 및 Load 부분 <<<<
        /// <summary>
        /// Initializes a new instance of the <see cref="PDA_A009"/> class.
        /// </summary>
        public PDA_A009()
        {
            InitializeComponent();
        }

        private void PDA_A009_Load(object sender, EventArgs e)
        {
            try
            {
                // Users whose form role is not "W" lose the delete button here and are also
                // stopped at the top of setRSave, so they can scan and look up but not save.
                if (msFormRole != "W")
                {
                    ucBcdList.btnDelete.Visible = false;
                }

                ucBcdList.BcdDeleteEvent += new ucBcdList.ucBcdListDeleteEventHandler(ucBcdList_BcdDeleteEvent);
                // The designer leaves the box unchecked, so this raises CheckStateChanged, which
                // disables deleting and clears the list before any scan is handled.
                chkRSave.CheckState = CheckState.Checked;

                ucBcdList.BcdInputEvent += new ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);
                // Must stay balanced with the SetScanEvent(false) in Closing, because the scanner
                // object is static and outlives this form.
                SetScanEvent(true);

                SetLanguage(this);

                btnSearch_Click(null, null);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// Removes the selected row from the list's local table only; no service call is made. The
        /// delete button is enabled only while real-time save is off, see
        /// chkRSave_CheckStateChanged_1.
        /// </summary>
        private void ucBcdList_BcdDeleteEvent(DataGrid dg)
        {
            int i = dg.CurrentRowIndex;
            int iMax = GetDataGridRowCount(dg);
            if (iMax == 0 || i < 0 || i > iMax) return;
            (dg.DataSource as DataTable).Rows.RemoveAt(i);
        }

        private void ucBcdList_BcdInputEvent(string sData)
        {
            try
            {
                // The && short-circuits, so a duplicate or a failed lookup is never saved; a save
                // needs both a successful lookup and the box checked.
                if (AddBcdList(sData) && chkRSave.Checked) setRSave(sData);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        private void PDA_A009_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                ucBcdList.BcdInputEvent -= new ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);
                // Detaching the scanner handler stops the static clsVal.cScan from calling into
                // this form after it closes.
                SetScanEvent(false);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }
        #endregion

        #region <<<< Combo Box Event 처리부분 >>>>
        private void cboTruck_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                msCarNo = "";
                msDnNo = "";

                lblInfo.Text = "";

                ucBcdList.Init();
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }
        #endregion

        #region txtOrder Event 처리부분
        private void txtOrder_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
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
                ShowMessage(2, ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// INIT button: clears the selection fields, the info label and the barcode list; Load and
        /// the checkbox handler reuse it as a reset.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                msCarNo = "";
                msDnNo = "";

                lblInfo.Text = "";

                ucBcdList.Init();
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        private void setRSave(string sData)
        {
            if (msFormRole != "W") return;
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("SERIAL");

                dt.Rows.Add(new object[] { sData });

                string sXml = GetDataTableToXml(dt);

                // Sends plant, serial and user; ReturnInt 0 shows the success message, any other
                // value shows ReturnString, and a null result shows nothing.
                string sModule = "PKGPDA_SHIP.RETURN_OEM_SERIAL";
                string[] sVariable = new string[] { "A_PLANT", "A_SERIAL", "A_USER" };
                object[] oValue = new object[] { clsVal.sPlant, sData, clsVal.sUserId };

                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure rds = CallWCFService(this, sModule, sVariable, oValue);
                if (rds != null)
                {
                    if (rds.ReturnInt == 0)
                    {
                        ShowMessage(0, "DBMSG_SUCCESS");
                    }
                    else
                    {
                        ShowMessage(-1, rds.ReturnString);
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
        /// Handles the Click event of the btnClose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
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

        private delegate void ScanEventCallBack(string sData);

        /// <summary>
        /// 바코드 인식 후 처리 부분
        /// </summary>
        /// <param name="sData">스캔된 데이터</param>
        private void ScanEvent(string sData)
        {
            try
            {
                // Invoke runs ScanDataProcessing on the thread that owns the form and waits for
                // it, so the scanner callback can update controls whatever thread raises it.
                this.Invoke(new ScanEventCallBack(ScanDataProcessing), new object[] { sData });
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        private void ScanDataProcessing(string sData)
        {
            try
            {
                // Detached while the lookup and save service calls run, so a further scan or key
                // press is not handled in the middle of this one; reattached below.
                SetScanEvent(false);
                 ucBcdList.Bcd = sData;
                 bool isSuccess = AddBcdList(sData);
                if (chkRSave.Checked)
                {
                    if (isSuccess)
                        setRSave(sData);
                }
                
                SetScanEvent(true);
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                // Removing a handler that is not attached does nothing, so this false/true pair
                // leaves exactly one subscription wherever the failure happened.
                SetScanEvent(false);
                SetScanEvent(true);
            }
        }
        /// <summary>
        /// 바코드 인식 Event를 붙이거나 떼내거나 시키는 부분
        /// </summary>
        /// <param name="bConnection">if set to <c>true</c> [b connection].</param>
        private void SetScanEvent(bool bConnection)
        {
            try
            {
                // Each true call adds another subscription to the form's KeyDown and the scanner;
                // without a matching false call, every scan would be processed once per extra
                // subscription.
                if (bConnection)
                {
                    KeyDown += new KeyEventHandler(Form_KeyDown);
                    clsVal.cScan.ScanEvent += new clsScan.ScanEventHandler(ScanEvent);
                }
                else
                {
                    KeyDown -= new KeyEventHandler(Form_KeyDown);
                    clsVal.cScan.ScanEvent -= new clsScan.ScanEventHandler(ScanEvent);
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// 폼 단축키 , 이벤트 핸들링
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyValue == 154 || e.KeyValue == 152 || e.KeyValue == 153 || e.KeyValue == 155)
                {
                    //스캔 버튼
                }
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
            }
        }
        #region BcdList 관련 사용자 정의 함수
        /// <summary>
        /// Returns true only when the serial is not yet in the list, the lookup returns ReturnInt 0
        /// and its rows are added. Every other path returns false, with a message except for a null
        /// service result.
        /// </summary>
        private bool AddBcdList(string sData)
        {
            try
            {
                if (ucBcdList.ExistItem(sData))
                {
                    ShowMessage(-1, "SYS_COMM_0025");

                    // For a duplicate, the grid cursor moves to the first row whose SERIAL
                    // matches, and DoEvents plus Refresh repaint it so the user sees the existing
                    // entry.
                    System.Data.DataTable dt = ucBcdList.BcdList;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (dt.Rows[i]["SERIAL"].ToString() == sData)
                        {
                            ucBcdList.dataGrid.CurrentRowIndex = i;
                            break;
                        }
                    }
                    Application.DoEvents();
                    ucBcdList.dataGrid.Refresh();
                    return false;
                }

                string sModule = "PKGPDA_SHIP.GET_RETURN_OEM_SERIAL";
                string[] sVariable = new string[] { "A_SERIAL" };
                object[] oValue = new object[] { sData };

                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure rds = CallWCFService(this, sModule, sVariable, oValue);
                if (rds != null)
                {
                    if (rds.ReturnInt == 0)
                    {
                        string sTxt = "";
                        // Joins the first three columns of the first row of table 0, each followed
                        // by CRLF; values A, B, C give "A\r\nB\r\nC\r\n". Fewer rows or columns
                        // throw and end in the catch below.
                        for (int i = 0; i < 3; i++)
                        {
                            sTxt = sTxt + rds.ReturnDataSet.Tables[0].Rows[0][i] + "\r\n";
                        }
                        lblInfo.Text = sTxt;

                        ucBcdList.AddItem(rds.ReturnDataSet.Tables[1], rds.ReturnString);
                        return true;
                    }
                    else if (rds.ReturnInt == 1)
                    {
                        // ReturnInt 1 and any other non-zero value are handled alike: the service
                        // text is shown and nothing is added.
                        ShowMessage(-1, rds.ReturnString);
                        return false;
                    }
                    else
                    {
                        ShowMessage(-1, rds.ReturnString);
                        return false;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                ShowMessage(2, ex.Message);
                return false;
                
            }
        }

        #endregion



        /// <summary>
        /// With real-time save on, deleting is disabled; with it off, deleting is enabled. Either
        /// toggle discards the current list and info label through Init and btnSearch_Click, so
        /// entries gathered in one mode are not carried into the other.
        /// </summary>
        private void chkRSave_CheckStateChanged_1(object sender, EventArgs e)
        {
            ucBcdList.btnDelete.Enabled = !chkRSave.Checked;
            ucBcdList.Init();
            btnSearch_Click(null, null);
        }
    }
}
