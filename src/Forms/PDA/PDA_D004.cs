/*
 * Stock-adjustment screen for a scanned serial. A serial arrives either from the shared scanner
 * through ScanEvent or from typing plus Enter. GetSerialInfo then asks the server for that
 * serial's details and shows them in lblInfo. SAVE sends the serial and the adjusted quantity to
 * the server and, on success, resets the screen. The text shown in lblInfo acts as the form's
 * state: it blocks new scans until it is cleared, and SAVE is refused while it is empty. The
 * scanner subscription is attached on load and detached on closing.
 */
using System;
using System.Windows.Forms;
using CALLAVIO.Class;

namespace CALLAVIO.Forms.PDA
{
    public partial class PDA_D004 : CALLAVIO.Forms.COM.BASE
    {
        string mSAlcCd = "";

        public PDA_D004()
        {
            InitializeComponent();
        }

        private void PDA_D004_Load(object sender, EventArgs e)
        {
            try
            {
                // Any form role other than "W" makes the screen read-only, because SAVE stays
                // disabled.
                if (msFormRole != "W") btnSave.Enabled = false;

                lblInfo.Text = "";
                txtPlt.Text = "";

                numQty.Value = 0;

                mSAlcCd = "";

                checkBox1_CheckStateChanged(null, null);

                // Attaches this form to the shared scanner; PDA_D004_Closing detaches it again.
                SetScanEvent(true);

                

                SetLanguage(this);

            }
            catch (Exception ex)
            {
                ShowMessage(Enum_Alert.Alert_Message, ex.Message);
            }

        }


        private void PDA_D004_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Without detaching, the shared scanner would keep calling into a closed form.
                SetScanEvent(false);
            }
            catch (Exception ex)
            {
                ShowMessage(Enum_Alert.Alert_Message, ex.Message);
            }
        }

        private void txtPlt_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter is the manual equivalent of a scan; the lookup reads txtPlt.Text directly.
                if (e.KeyCode == Keys.Enter)
                {
                    GetSerialInfo(txtPlt.Text);
                } 
            }
            catch (Exception ex)
            {
                ShowMessage(Enum_Alert.Alert_Message, ex.Message);
            }
        }

        private void txtPlt_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Any edit to the serial clears the shown details. That re-opens the form to scans
                // and makes SAVE refuse until a new lookup succeeds.
                lblInfo.Text = "";
                numQty.Value = 0;

                mSAlcCd = "";
            }
            catch (Exception ex)
            {
                ShowMessage(Enum_Alert.Alert_Message, ex.Message);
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
                ShowMessage(Enum_Alert.Alert_Message, ex.Message);
            }
        }

        #region [delegate v2.0]
        //------------------------------------------------------------------------------------------
        // Delegate instance for handling Scan Events
        //------------------------------------------------------------------------------------------
        private delegate void ScanEventCallBack(string sData);
        private void ScanEvent(string sData)
        {
            try
            {
                // BeginInvoke queues ScanDataProcessing onto the form's UI thread and returns
                // without waiting, so the controls are only touched from that thread.
                this.BeginInvoke(new ScanEventCallBack(ScanDataProcessing), sData);
            }
            catch (Exception ex)
            {
                ShowMessage(Enum_Alert.Alert_Message, ex.Message);
            }
        }

        #region [dll v2.0]
        //------------------------------------------------------------------------------------------
        // 스캔 이벤트 처리
        //------------------------------------------------------------------------------------------
        private void ScanDataProcessing(string sData)
        {
            try
            {
                // Detaching while processing, then re-attaching at the end, keeps the form from
                // taking another scan through this handler in the meantime.
                SetScanEvent(false);

                // A scan is ignored while details are shown; the user must press INIT or edit the
                // serial first.
                if (lblInfo.Text.Trim() == "")
                {
                    // Setting the text fires txtPlt_TextChanged, which clears the details and
                    // quantity before GetSerialInfo reads txtPlt.Text, which now equals sData.
                    txtPlt.Text = sData;
                    GetSerialInfo(sData);
                }
            

                SetScanEvent(true);
            }
            catch (Exception ex)
            {
                ShowMessage(Enum_Alert.Alert_Message, ex.Message);
                // Detaching before attaching leaves exactly one subscription whether or not the
                // form was attached when the failure happened.
                SetScanEvent(false);
                SetScanEvent(true);
            }
        }
        #endregion

        private void SetScanEvent(bool bConnection)
        {
            try
            {
                if (bConnection)
                {
                    this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);

                    clsVal.cScan.ScanEvent += ScanEvent;
                }
                else
                {
                    this.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);

                    clsVal.cScan.ScanEvent -= ScanEvent;
                }
            }
            catch (Exception ex)
            {
                ShowMessage(Enum_Alert.Alert_Message, ex.Message);
            }
        }
        #endregion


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
                ShowMessage(Enum_Alert.Alert_Message, ex.Message);
            }
        }

        private void GetSerialInfo(string sData)
        {
            try
            {
                lblInfo.Text = "";
                mSAlcCd = "";

                const string cProcName = "PKGPDA_PROC.GET_BCD_INFO1";

                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure tReturn;

                // The parameter names and values are matched by position: A_SERIAL gets the serial
                // text and A_STOCK gets "Y".
                tReturn = CallWCFService(this, cProcName, new string[] { "A_SERIAL", "A_STOCK" }, new object[] { txtPlt.Text, "Y" });


                if (tReturn != null)
                {
                    if (tReturn.ReturnInt == 0)
                    {

                        string sRtn = "";
                        // Joins every column of the first result row, one per line. For example,
                        // two columns "A" and "B" give "A\r\nB\r\n". If the table has no rows,
                        // Rows[0] throws and the catch shows the message.
                        for (int i = 0; i < tReturn.ReturnDataSet.Tables[0].Columns.Count; i++)
                        {
                            sRtn += tReturn.ReturnDataSet.Tables[0].Rows[0][i] + "\r\n";
                        }

                        lblInfo.Text = sRtn;
                    }
                    else
                    {
                        // The server's error text is shown and lblInfo stays empty, so SAVE will
                        // refuse.
                        ShowMessage(Enum_Alert.Alert_Error, tReturn.ReturnString);
                        return;
                    }
                }

            }
            catch (Exception ex)
            {
                ShowMessage(Enum_Alert.Alert_Message, ex.Message);
            }
        }

        private void btnINIT_Click(object sender, EventArgs e)
        {
            lblInfo.Text = "";
            txtPlt.Text = "";
            numQty.Text = "";
            mSAlcCd = "";
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // SAVE needs a successful lookup first, since an empty lblInfo means no serial has
                // been confirmed.
                if (lblInfo.Text.Trim().Length == 0)
                {
                    ShowMessage(Enum_Alert.Alert_Error, "SYS_INV_0002");
                    return;
                }

                if (numQty.Value < -1)
                {
                    ShowMessage(Enum_Alert.Alert_Error, "SYS_PRC_0010");
                    return;
                }


                // Nothing is sent unless the user answers Yes to the confirmation.
                if (DialogResult.Yes != ShowMessage(Enum_Alert.Alert_Question, "SYS_COMM_0023"))
                {
                    return;
                }

                const string cProcName = "PKGPDA_PROC.ADJ_MAT_IN";

                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure tReturn;

                // The quantity goes to the server as text; for example, 30 becomes "30". The
                // serial is trimmed, unlike in the lookup.
                tReturn = CallWCFService(this, cProcName,
                    new string[] { "A_PLANT", "A_PCNO", "A_SERIAL", "A_QTY", "A_REMARKS", "A_USER" },
                    new object[] { clsVal.sPlant, clsVal.sPCNO, txtPlt.Text.Trim(), string.Concat(numQty.Value), "PDA 재고 조정", clsVal.sUserId });
                    

                if (tReturn != null)
                {
                    if (tReturn.ReturnInt == 0)
                    {
                        ShowMessage(Enum_Alert.Alert_Success, "DBMSG_SUCCESS");
                        // Reuses the INIT handler to clear the screen for the next serial.
                        btnINIT_Click(null, null);
                    }
                    else
                    {
                        ShowMessage(Enum_Alert.Alert_Error, tReturn.ReturnString);
                        return;
                    }
                }

            }
            catch (Exception ex)
            {
                ShowMessage(Enum_Alert.Alert_Message, ex.Message);
            }
        }

        private void checkBox1_CheckStateChanged(object sender, EventArgs e)
        {
        }

        private void cboTruck_SelectedIndexChanged(object sender, EventArgs e)
        {
        }       
    }

}
