/*
 * Looks up the delivery numbers of a ship order, shows the lines of the chosen delivery, checks
 * scanned serials against those lines, and on save sends the scanned list to a service. Control
 * runs like this: load resets the form, then the first scan, or Enter in txtSerial, fills
 * cboDnList through GetShipOrdInfo. Choosing an entry runs GetOrderInfo, which fills dgDN_list and
 * sets _dnNO. Later scans go through AddBcdList, which raises an order line's QTY, while deletes
 * in ucBcdList lower it again. The QTY column of dgDN_list's table and _dnNO are the shared state
 * that btnSave_Click checks before it calls the service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using CALLAVIO.Class;
using CALLAVIO.Forms.COM;
using CALLAVIO.UserControls;

using ELVIVEX.SmartDevice.WCFClient;
using ELVIVEX.SmartDevice.Service.Common.MSGCONST;

namespace CALLAVIO.Forms.PDA
{
    public partial class PDA_A006 : BASE
    {
        #region [변수]
        /// <summary>
        /// Number of the delivery whose lines are loaded, empty when none is. ScanDataProcessing
        /// uses it to choose how a scan is handled, and the save call sends it as A_DNNO.
        /// </summary>
        String _dnNO = "";
        #endregion

        public PDA_A006()
        {
            
            InitializeComponent();
        }

        private void PDA_A006_Load(object sender, EventArgs e)
        {
            #region [Load Tracking]
            try
            {
                // Any role other than "W" turns off saving and deleting scanned rows.
                if (msFormRole != "W")
                {
                    btnSave.Enabled = false;
                    ucBcdList.btnDelete.Enabled = false;
                }
                // BCD UserCtrol 초기화 
                ucBcdList.HideBCDPanel();
                // Deleting a row in the user control has to undo the quantity it added to its
                // order line, so the form handles that here.
                ucBcdList.BcdDeleteEvent += new CALLAVIO.UserControls.ucBcdList.ucBcdListDeleteEventHandler(ucBcdList_BcdDeleteEvent);

                SetScanEvent(true);
                SetLanguage(this);
                // Called with nulls only to clear all state before the first scan.
                btnInit_Click(null, null);
            }
            catch (Exception ex)
            {
                ShowMessage(MsgID.ERROR, ex.Message);
            }
            #endregion
        }

        private void ucBcdList_BcdDeleteEvent(DataGrid dg)
        {
            int iCurrentRow = dg.CurrentRowIndex;
            int iRowCount = GetDataGridRowCount(dg);
            // Stops when the grid is empty or no row is current (CurrentRowIndex -1), so nothing
            // is changed.
            if (iRowCount == 0 || iCurrentRow < 0 || iCurrentRow >= iRowCount) return;

            DataRow bcdRow = (dg.DataSource as DataTable).Rows[iCurrentRow];
            // Finds the order line with the same PART_NO and lowers its count, e.g. QTY 10 minus a
            // deleted row of 4 gives 6. If no line matches, only the scanned row is removed.
            DataRow[] rows = (dgDN_list.DataSource as DataTable).Select(string.Format("PART_NO = '{0}'", bcdRow["PART_NO"] + ""));
            if (rows.Length > 0) rows[0]["QTY"] = int.Parse(rows[0]["QTY"] + "") - int.Parse(bcdRow["QTY"] + "");
            (dg.DataSource as DataTable).Rows.RemoveAt(iCurrentRow);
        }
        
        private void PDA_A006_Closing(object sender, CancelEventArgs e)
        {
            #region [Close Tracking]
            try
            {
                // Detaches the scanner handler so scans stop reaching a form that is closing.
                SetScanEvent(false);
            }
            catch (Exception ex)
            {
                ShowMessage(MsgID.ERROR, ex.Message);
            }
            #endregion
        }

        private void txtSerial_KeyDown(object sender, KeyEventArgs e)
        {
            #region [TextBox KeyDown]
            try
            {
                // Enter treats the typed text as a ship order number and loads its delivery list.
                if (e.KeyCode == Keys.Enter) GetShipOrdInfo();
            }
            catch (Exception ex)
            {
                ShowMessage(MsgID.ERROR, ex.Message);
            }
            #endregion
        }

        private void txtSerial_TextChanged(object sender, EventArgs e)
        {
            #region [Text Change Tracking]
            try
            {
            }
            catch (Exception ex)
            {
                ShowMessage(MsgID.ERROR, ex.Message);
            }
            #endregion
        }
  
        private void btnSave_Click(object sender, EventArgs e)
        {
            #region [Button Save Click]
            try
            {
                DataTable dt = ucBcdList.BcdList;
                if (dt == null || dt.Rows.Count == 0)
                {
                    // Nothing is sent while no serial has been scanned.
                    ShowMessage(MsgID.WARNING, "SYS_COMM_0024"); //리스트에 항목이 없습니다
                    return;
                }

                if (ShowMessage(MsgID.QUESTION, "SYS_PDA_0004") != DialogResult.Yes) { return; } //생성 하시겠습니까?


                // Every kit line (KIT_YN 'Y') must have at least one scan; QTY is compared as the
                // text "0".
                DataRow[] rows = (dgDN_list.DataSource as DataTable).Select(string.Format("KIT_YN = 'Y'"));
                if (rows != null && rows.Length > 0)
                {
                    foreach (DataRow row in rows)
                    {
                        if (row["QTY"] + "" == "0")
                        {
                            ShowMessage(MsgID.WARNING, "SYS_PDA_0020"); //스캔 하지 않은 KIT 부품이 존재합니다.
                            return;
                        }
                    }
                }



                // Every line that has scans must match its plan exactly, compared as text:
                // PLAN_QTY 10 with QTY 10 passes, 10 with 8 stops. Lines with QTY 0 that are not
                // kits are not checked, but at least one line must have scans.
                rows = (dgDN_list.DataSource as DataTable).Select(string.Format("QTY > 0"));
                if (rows != null && rows.Length > 0)
                {
                    foreach (DataRow row in rows)
                    {
                        if (row["PLAN_QTY"] + "" != row["QTY"] + "")
                        {
                            ShowMessage(MsgID.WARNING, "SYS_SHIP_0037"); //출하 개수 수량이 오더 수량과 다릅니다.
                            return;
                        }
                    }
                }
                else
                {
                    ShowMessage(MsgID.WARNING, "SYS_SHIP_0037"); //출하 개수 수량이 오더 수량과 다릅니다.
                    return;
                }

                string sXml = GetDataTableToXml(dt);

                // Sends the scanned table as XML with the print flag "N", empty remarks and the
                // current delivery number. ReturnInt 0 clears and resets the form; any other value
                // shows the service's text. A null result shows nothing.
                ReturnDataStructure ret = CallWCFService(this, "PKGPDA_SHIP.PUT_CREATE_DNNO_PLT",
                    new string[] { "A_PLANT", "A_PCNO", "A_XML", "A_USER", "A_PRINT_YN", "A_REMARKS", "A_LANG", "A_DNNO" },
                    new object[] { clsVal.sPlant, clsVal.sPCNO, sXml, clsVal.sUserId, "N", "", clsVal.sLanguage, _dnNO });
                if (ret != null)
                {
                    if (ret.ReturnInt == 0) 
                    { 
                        ShowMessage(MsgID.INFORMATION, "DBMSG_SUCCESS");
                        txtSerial.Text = "";
                        btnInit_Click(null, null);
                    }
                    else 
                    {
                        ShowMessage(MsgID.WARNING, ret.ReturnString);
                        return; 
                    }
                }
                
            }
            catch (Exception ex)
            {
                ShowMessage(MsgID.ERROR, ex.Message);
            }
            #endregion
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            #region [Button Close Click]
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                ShowMessage(MsgID.ERROR, ex.Message);
            }
            #endregion
        }

        #region [S캔 이벤트]

        private void ScanEvent(string sData)
        {
            #region [Scan Event]
            try
            {
                // Invoke runs ScanDataProcessing on the thread that owns the form's controls and
                // waits for it to finish.
                Invoke(new ScanEventCallBack(this.ScanDataProcessing), new object[] { sData });
            }
            catch (Exception ex)
            {
                ShowMessage(MsgID.ERROR, ex.Message);
            }
            #endregion
        }

        private delegate void ScanEventCallBack(string sData);

        private void ScanDataProcessing(string sData)
        {
            #region [Scan Data Processing]
            try
            {
                // The handler is detached while one scan is processed, so a second scan is not
                // handled in the middle of the service calls. It is attached again at the end.
                SetScanEvent(false);
                txtSerial.Text = sData;
                // With no order lines and no delivery chosen, the scan is read as a ship order
                // number; otherwise it is read as a serial for the loaded delivery.
                if (GetDataGridRowCount(dgDN_list) == 0 && _dnNO == "")
                {
                    txtSerial.Text = sData;
                    GetShipOrdInfo();
                }
                else
                {
                    AddBcdList( sData);
                }
                SetScanEvent(true);
            }
            catch (Exception ex)
            {
                ShowMessage(MsgID.ERROR, ex.Message);
                // Detaching first and then attaching leaves the handler attached again even when
                // the failure came after the detach above.
                SetScanEvent(false);
                SetScanEvent(true);
            }
            #endregion
        }


        /// <summary>
        /// Removing with a new delegate works because delegates are equal when their target and
        /// method match. Each attach here is paired with a detach, since two attaches in a row
        /// would deliver every scan twice.
        /// </summary>
        private void SetScanEvent(Boolean bConnection)
        {
            #region [Scan Event Setting]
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
                ShowMessage(MsgID.ERROR, ex.Message);
            }
            #endregion
        }

        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            #region [Key Down Event]
            try
            {
                if (e.KeyValue == 154
                    || e.KeyValue == 152
                    || e.KeyValue == 153
                    || e.KeyValue == 155)
                {

                }
            }
            catch (Exception ex)
            {
                ShowMessage(MsgID.ERROR, ex.Message);
            }
            #endregion
        }

        #endregion
       
        private void GetShipOrdInfo()
        {
            #region [Unit No Infomation Get]
            try
            {
                // Fills cboDnList from the plant and the ship order text; a change in its
                // selection then loads the lines through cboDnList_SelectedValueChanged.
                SetComboBox(this, cboDnList, "PKGPDA_SHIP.GET_SHIP_ORD_DNLIST",
                    new string[] { "A_PLANT", "A_SHIPORD" },
                    new string[] { clsVal.sPlant, txtSerial.Text });
            }
            catch (Exception ex)
            {
                ShowMessage(MsgID.ERROR, ex.Message);
            }
            #endregion
        }

        private void GetOrderInfo()
        {
            #region [Order Infomation Get]

            try
            {
                // A null selection, as after btnInit_Click clears the data source, makes no
                // service call.
                if (cboDnList.SelectedValue == null) return;

                ReturnDataStructure ret = CallWCFService(this, "PKGPDA_SHIP.GET_DNLIST_PLT",
                    new string[] { "A_PLANT", "A_DN_NO" },
                    new string[] { clsVal.sPlant, cboDnList.SelectedValue + "" });


                // Only a result with at least one table replaces the order. The first table goes
                // into dgDN_list with the given column widths, and any earlier scans are cleared
                // so counts start at zero.
                if (ret != null && ret.ReturnDataSet.Tables.Count > 0)
                {
                    _dnNO = cboDnList.SelectedValue + "";
                    ucBcdList.InitGrid();
                    SetDataGrid(this, ref dgDN_list, ret.ReturnDataSet.Tables[0],
                        "80,50,40,40,40");
                    this.dgDN_list.RowHeadersVisible = false;
                    // Makes the first line current when there is at least one.
                    if (GetDataGridRowCount(dgDN_list) > 0) this.dgDN_list.CurrentRowIndex = 0;

                    ucBcdList.CntPartNo = "";
                }
                else
                {
                    ShowMessage(MsgID.WARNING, "SYS_SHIP_0012");
                }

            }
            catch (Exception ex)
            {
                ShowMessage(MsgID.ERROR, ex.Message);
            }
            #endregion
        }

        private void GetPltInfo()
        {
        }
       
        private Boolean AddBcdList( string sData)
        {
            #region [Add BCD List]
            try
            {
                // A serial already in the list is not counted twice. The grid moves to the
                // existing row so the user can see it, and the method returns false.
                if (ucBcdList.ExistItem(sData))
                {
                    ShowMessage(MsgID.WARNING, "SYS_COMM_0025");  //이미 스캔한 항목입니다.
                    DataTable dt = ucBcdList.BcdList;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (dt.Rows[i]["SERIAL"] + "" == sData)
                        {
                            ucBcdList.dataGrid.CurrentRowIndex = i;
                            break;
                        }
                    }
                    // Handles pending window messages so the grid redraws after the warning box
                    // closes.
                    Application.DoEvents();
                    ucBcdList.dataGrid.Refresh();
                    return false;
                }

                ReturnDataStructure Rds = CallWCFService(this, "PKGPDA_PROC.GET_PROC_SERIAL",
                    new string[] { "A_PLANT", "A_SERIAL", "A_STK_YN", "A_USER" },
                    new object[] { clsVal.sPlant, sData, "Y", clsVal.sUserId });

                if (Rds != null)
                {
                    if (Rds.ReturnInt == 0)
                    {
                        // An empty first table means the serial is unknown. Save is hidden until a
                        // later good scan, or INIT, shows it again.
                        if (Rds.ReturnDataSet.Tables[0].Rows.Count == 0) 
                        { 
                            ShowMessage(MsgID.WARNING, "SYS_COMM_0007");        //해당 데이터가 존재하지 않습니다.
                            btnSave.Visible = false;
                            return false;
                        }
                        btnSave.Visible = true;


                        // The second table's first row gives the quantity the serial carries and
                        // its part number.
                        int qty = int.Parse(Rds.ReturnDataSet.Tables[1].Rows[0]["qty"] + "");
                        DataRow[] rows = (dgDN_list.DataSource as DataTable).Select(string.Format("PART_NO = '{0}'", Rds.ReturnDataSet.Tables[1].Rows[0]["PART_NO"] + ""));
                        if (rows != null && rows.Length > 0)
                        {
                            int totQty = int.Parse(rows[0]["PLAN_QTY"] + "");
                            int cntQty = int.Parse(rows[0]["QTY"] + "");
                            // Rejects a scan that would pass the plan: PLAN_QTY 10, QTY 8 and a
                            // scan of 3 make 11, which is rejected; a scan of 2 makes QTY 10.
                            if (totQty < cntQty + qty)
                            {
                                ShowMessage(MsgID.WARNING, "SYS_SHIP_0038"); //오더 수량이 초과 되었습니다.
                                btnSave.Visible = false;
                                return false;
                            }

                            rows[0]["QTY"] = (cntQty + qty);
                        }
                        else
                        {
                            // The serial's part is not on any line of this delivery.
                            ShowMessage(MsgID.WARNING, "SYS_SHIP_0039"); //BCD가 오더의 부품과 일치 하지 않습니다.
                            btnSave.Visible = false;
                            return false; 
                        }

                        // The scanned row is added only after the order line's count has been
                        // raised.
                        ucBcdList.AddItem(Rds.ReturnDataSet.Tables[1], Rds.ReturnString);

                        return true;
                    }
                    else if (Rds.ReturnInt == 1)
                    {
                        ShowMessage(MsgID.WARNING, Rds.ReturnString);
                        return false;
                    }
                    else
                    {
                        ShowMessage(MsgID.WARNING, Rds.ReturnString);
                        return false;
                    }

                }
                else
                {
                    ShowMessage(MsgID.WARNING, "SYS_COMM_0007");        //해당 데이터가 존재하지 않습니다.
                    btnSave.Visible = false;
                    return false;
                }
            }
            catch (Exception ex)
            {
                ShowMessage(MsgID.ERROR, ex.Message);
                return false;
            }
            #endregion
        }

        private void btnInit_Click(object sender, EventArgs e)
        {
            try
            {
                // Empties _dnNO and the order grid, so the next scan is read as a ship order
                // number again.
                _dnNO = "";
                txtSerial.Text = "";
                // Shows save again if a failed scan had hidden it.
                btnSave.Visible = true;
                // Clearing the data source leaves no selection, so GetOrderInfo returns at once if
                // it runs.
                cboDnList.DataSource = null;
                ucBcdList.InitGrid();
                dgDN_list.DataSource = new DataTable();
            }
            catch (Exception ex)
            {
                ShowMessage(MsgID.ERROR, ex.Message);
            }
        }

        private void dgDN_list_CurrentCellChanged(object sender, EventArgs e)
        {

        }

        private void cboTruck_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void cboDnList_SelectedValueChanged(object sender, EventArgs e)
        {
            // Each new selection reloads the lines and clears the scans made so far.
            GetOrderInfo();
        }

    }
}
