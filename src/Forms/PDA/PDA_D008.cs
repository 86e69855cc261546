/*
 * Scans or typed serials are checked against the server and then shipped out for the chosen out
 * department, either one at a time or as a batch. Scanner events are marshalled onto the UI thread
 * by ScanEvent and go to ScanDataProcessing, while typed input arrives through
 * ucBcdList_BcdInputEvent. Both paths call AddBcdList, which rejects duplicates, validates the
 * serial through GET_PROC_SERIAL and adds it to the list. When real-time save is checked, each
 * accepted serial goes straight to setRSave; otherwise btnSave_Click later sends the whole list
 * through the same PUT_OTHER_OUT procedure. The form role msFormRole must be "W" for anything to
 * be written.
 */
using System;
using System.Windows.Forms;
using System.Data;
using CALLAVIO.Class;
using ELVIVEX.SmartDevice.WCFClient;

namespace CALLAVIO.Forms.PDA
{
    /// <summary> LOT INFO </summary>
    public partial class PDA_D008 : CALLAVIO.Forms.COM.BASE
    {
        /// <summary>
        /// Holds the selected out-department value and is cleared on every reset, but both save
        /// paths read cboOutDept.SelectedValue directly instead of this field.
        /// </summary>
        string msCarNo = "";
        string msDnNo = "";

        public PDA_D008()
        {
            InitializeComponent();
        }

        private void PDA_D008_Load(object sender, EventArgs e)
        {
            try
            {
                // Any role other than "W" makes the form read-only: batch save is disabled and the
                // list's delete button is hidden.
                if (msFormRole != "W")
                {
                    btnSave.Enabled = false;
                    ucBcdList.btnDelete.Visible = false;
                }

                ucBcdList.BcdDeleteEvent += new CALLAVIO.UserControls.ucBcdList.ucBcdListDeleteEventHandler(ucBcdList_BcdDeleteEvent);

                SetComboBox(this, cboOutDept, "PKGSYS_COMM.GET_COMM", new string[] { "A_COMMGRPCD" }, new string[] { "OUT_DEPT" });

                ucBcdList.BcdInputEvent += new CALLAVIO.UserControls.ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);

                SetScanEvent(true);
                SetLanguage(this);
                // Resets the list and info label and reloads the department combo, just as
                // pressing INIT does.
                btnSearch_Click(null, null);
                // The designer sets chkRSave.Checked before wiring CheckStateChanged, so the
                // handler never ran for the initial state. Calling it here applies the button
                // enabling rule once.
                chkRSave_CheckStateChanged(null, null);
            }
            catch (Exception ex)
            {
                ShowMessage(clsVal.Result.MSG_EXCEPTION, ex.Message);
            }
        }

        void ucBcdList_BcdDeleteEvent(DataGrid dg)
        {
            // Removes the grid's current row from its bound DataTable.
            int iRow = dg.CurrentRowIndex;
            int ilen = GetDataGridRowCount(dg);

            // If the grid is empty or no row is current (index -1), nothing is removed.
            if (ilen == 0 || iRow < 0 || iRow >= ilen)
                return;

            (dg.DataSource as DataTable).Rows.RemoveAt(iRow);
        }

        /// <summary>
        /// Handles serials typed into the list control. It uses the same add-then-maybe-save
        /// sequence as the scanner path, but leaves the scan subscription alone.
        /// </summary>
        void ucBcdList_BcdInputEvent(string sData)
        {
            try
            {
                // check 중복 
                if (AddBcdList(sData) && chkRSave.Checked) setRSave(sData);
            
            }
            catch (Exception ex)
            {
                ShowMessage(clsVal.Result.MSG_EXCEPTION, ex.Message);
             
            }
        }

        private void PDA_D008_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Detaches the input handler and the key and scanner subscriptions so no further
                // scans reach this form once it closes.
                ucBcdList.BcdInputEvent -= new CALLAVIO.UserControls.ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);
                SetScanEvent(false);
            }
            catch (Exception ex)
            {
                ShowMessage(clsVal.Result.MSG_EXCEPTION, ex.Message);
            }
        }

        private void cboOutDept_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Changing the department discards the collected serials, so no list can be saved
                // under a department other than the one it was built for.
                msCarNo = "";
                msDnNo = "";
                lblInfo.Text = "";

                ucBcdList.Init();

                // SelectedValue + "" turns a null selection into "", so msCarNo stays empty when
                // nothing is selected.
                if (cboOutDept.SelectedValue + "" != "")
                {
                    msCarNo = cboOutDept.SelectedValue + "";
                }

            }
            catch (Exception ex)
            {
                ShowMessage(clsVal.Result.MSG_EXCEPTION, ex.Message);
            }
        }

        private void txtOrder_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                ShowMessage(clsVal.Result.MSG_EXCEPTION, ex.Message);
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
                ShowMessage(clsVal.Result.MSG_EXCEPTION, ex.Message);
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                msCarNo = "";
                msDnNo = "";
                lblInfo.Text = "";
                ucBcdList.Init();

                // Clearing DataSource first lets SetComboBox rebind the combo from scratch.
                // Rebinding can raise SelectedIndexChanged, which clears the list again.
                cboOutDept.DataSource = null;
                SetComboBox(this, cboOutDept, "PKGSYS_COMM.GET_COMM", new string[] { "A_COMMGRPCD" }, new string[] { "OUT_DEPT" });

            }
            catch (Exception ex)
            {
                ShowMessage(clsVal.Result.MSG_EXCEPTION, ex.Message);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable odtList = ucBcdList.BcdList;
                // An empty list shows an error and never reaches the confirmation prompt.
                if (odtList == null || odtList.Rows.Count == 0)
                    { ShowMessage(clsVal.Result.MSG_ERR, "SYS_COMM_0024"); return; }

                if ((ShowMessage(clsVal.Result.MSG_QUESTION, "SYS_INV_0008") != System.Windows.Forms.DialogResult.Yes))
                    return;

                // Sends the entire list as XML in one call, under the currently selected
                // department.
                string sXmlData = GetDataTableToXml(odtList);

                ReturnDataStructure oReturn = CallWCFService(this, "PKGPDA_PROC.PUT_OTHER_OUT", new string[] { "A_PLANT", "A_OUTDEPT", "A_XML", "A_USER" }, 
                                                                     new object[] { clsVal.sPlant, cboOutDept.SelectedValue + "", sXmlData, clsVal.sUserId });

                if (oReturn == null)
                    return;

                // ReturnInt 0 is success: the list is cleared and the screen is reset. Any other
                // value shows the server's message and keeps the list so the user can retry. A
                // null result returns without a message.
                if (oReturn.ReturnInt == 0)
                {
                    ShowMessage(clsVal.Result.MSG_INFORMATION, "DBMSG_SUCCESS");
                    ucBcdList.Init();
                    btnSearch_Click(null, null);
                }
                else
                {
                    ShowMessage(clsVal.Result.MSG_ERR, oReturn.ReturnString); 
                    return;
                }
            }
            catch (Exception ex)
            {
                ShowMessage(clsVal.Result.MSG_EXCEPTION, ex.Message);
            }
        }


        private void setRSave(string sData)
        {
            // A second role check, because this method is reached from both the scan and input
            // paths regardless of button state.
            if (msFormRole != "W") return;

            try
            {

                DataTable dtTemp = new DataTable();
                // The column is named SERIAL, the same name AddBcdList reads from BcdList, so this
                // one-row table matches the shape the batch save sends.
                dtTemp.Columns.Add("SERIAL");

                dtTemp.Rows.Add(new string[] { sData });

                string sXmlData = GetDataTableToXml(dtTemp);

                ReturnDataStructure oReturn = CallWCFService(this, "PKGPDA_PROC.PUT_OTHER_OUT", new string[] { "A_PLANT", "A_OUTDEPT", "A_XML", "A_USER" },
                                                                     new object[] { clsVal.sPlant, cboOutDept.SelectedValue + "", sXmlData, clsVal.sUserId });

                if (oReturn == null)
                    return;

                if (oReturn.ReturnInt == 0)
                {
                    ShowMessage(clsVal.Result.MSG_INFORMATION, "DBMSG_SUCCESS");
                }
                else
                {
                    ShowMessage(clsVal.Result.MSG_ERR, oReturn.ReturnString);
                    return;
                }
            }
            catch (Exception ex)
            {
                ShowMessage(clsVal.Result.MSG_EXCEPTION, ex.Message);
            }
        }



        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                ShowMessage(clsVal.Result.MSG_EXCEPTION, ex.Message);
            }
        }

        private delegate void ScanEventCallBack(string sData);

        private void ScanEvent(string sData)
        {
            try
            {
                // Invoke runs ScanDataProcessing on the thread that owns the form and blocks until
                // it finishes.
                this.Invoke(new ScanEventCallBack(ScanDataProcessing), new object[] { sData });
            }
            catch (Exception ex) { ShowMessage(clsVal.Result.MSG_EXCEPTION, ex.Message); }
        }

        private void ScanDataProcessing(string sData)
        {
            try
            {
                // Detaches the scanner while the service calls run, so scans arriving meanwhile
                // are not delivered to this form.
                SetScanEvent(false);

                ucBcdList.Bcd = sData;
                bool bRtn = AddBcdList(sData);

                if (chkRSave.Checked && bRtn == true)
                {
                    setRSave(sData);
                }


                SetScanEvent(true);
            }
            catch (Exception ex) { ShowMessage(clsVal.Result.MSG_EXCEPTION, ex.Message); SetScanEvent(false); SetScanEvent(true); }
        }

        /// <summary>
        /// Every true call must be paired with a false call. The += and -= pairs are matched by
        /// delegate equality, so a fresh delegate for the same method removes the earlier one.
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
            catch (Exception ex)
            {
                ShowMessage(clsVal.Result.MSG_EXCEPTION, ex.Message);
            }
        }

        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyValue == 154 || e.KeyValue == 152 || e.KeyValue == 153 || e.KeyValue == 155)
                {
                }
            }
            catch (Exception ex)
            {
                ShowMessage(clsVal.Result.MSG_EXCEPTION, ex.Message);
            }
        }

        /// <summary>
        /// Returns true only when the serial was new and the server accepted it. That result is
        /// what lets the callers perform a real-time save.
        /// </summary>
        private bool AddBcdList(string sData)
        {
            try
            {

                // For a duplicate, the existing row whose SERIAL equals sData becomes the grid's
                // current row, and the grid is refreshed so the user sees which entry already
                // exists.
                if (ucBcdList.ExistItem(sData) == true)    // 중복 체크
                {
                    ShowMessage(clsVal.Result.MSG_ERR, "SYS_COMM_0025");

                    DataTable dt = ucBcdList.BcdList;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (dt.Rows[i]["SERIAL"] + "" == sData)
                        {
                            ucBcdList.dataGrid.CurrentRowIndex = i;
                            break;
                        }
                    }
                    Application.DoEvents();
                    ucBcdList.dataGrid.Refresh();
                    return false;
                }

                // A_STK_YN is always passed as "Y" here.
                ReturnDataStructure oReturn = CallWCFService(this, "PKGPDA_PROC.GET_PROC_SERIAL", new string[] { "A_PLANT", "A_SERIAL", "A_STK_YN", "A_USER" }, new object[] { clsVal.sPlant, sData, "Y", clsVal.sUserId });

                if (oReturn != null)  // execute proc exception
                {
                    if (oReturn.ReturnInt == 0)
                    {
                        string sTemp = "";

                        // Joins the first three columns of the first result row, each followed by
                        // CRLF. For example, values A, B and C become "A\r\nB\r\nC\r\n" in the
                        // two-line info label.
                        for (int i = 0; i < 3; i++)
                            sTemp +=  oReturn.ReturnDataSet.Tables[0].Rows[0][i] + "\r\n";

                        lblInfo.Text = sTemp;
                        // Table 1 of the result and ReturnString are handed to the list control,
                        // which builds the grid row.
                        ucBcdList.AddItem(oReturn.ReturnDataSet.Tables[1], oReturn.ReturnString); // dt -> data grid linkage 
                        return true;
                    }
                    else if (oReturn.ReturnInt == 1)
                    {
                        ShowMessage(clsVal.Result.MSG_ERR, oReturn.ReturnString); //("DB msg") 
                        return false;
                    }
                    else
                    {
                        ShowMessage(clsVal.Result.MSG_ERR, oReturn.ReturnString); //("DB err msg")
                        return false;
                    }
                }

                // Reached only when the service returned null, which is treated as a rejection.
                return false;
            }
            catch (Exception ex)
            {
                ShowMessage(clsVal.Result.MSG_EXCEPTION, ex.Message);
                return false;
            }
        }

        private void chkRSave_CheckStateChanged(object sender, EventArgs e)
        {
            // Delete and batch save are enabled only when real-time save is off and the role is
            // "W". For example, with Checked true the result is false for any role. With Checked
            // false and role "W" it is true, and with any other role it is false.
            ucBcdList.btnDelete.Enabled = btnSave.Enabled = (chkRSave.Checked == true ? false : true) && msFormRole == "W";
            // Toggling the mode discards the current list and re-runs the INIT reset.
            ucBcdList.Init();
            btnSearch_Click(null, null);
        }

        private void chkOEM_CheckStateChanged(object sender, EventArgs e)
        {

        }

      
    }
}
