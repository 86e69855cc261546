/*
 * Collects serial barcodes into the ucBcdList grid and saves them through the PUT_CKD_PROC_SERIAL
 * service procedure, one at a time or as a batch. Serials arrive from the scanner via
 * ScanDataProcessing or from the control's own input event, and both paths go through AddBcdList,
 * which rejects serials already listed, checks the serial with GET_PROC_SERIAL, shows three header
 * values and appends the returned row. With chkRSave checked each accepted serial is sent at once
 * by setRSave; unchecked, serials build up and btnSave_Click sends the whole list as XML. Changing
 * the checkbox clears the list and recomputes whether Save and Delete are enabled. Scanner
 * handlers are attached on load, detached on closing and also detached while one scan is handled.
 */
using System;
using System.Web;
using System.Windows.Forms;
using System.Data;
using CALLAVIO.Forms.COM;
using CALLAVIO.Class;

namespace CALLAVIO.Forms.PDA
{
	/// <summary>
    /// PDA_C003에 대한 요약 설명입니다.
	/// </summary>
    public partial class PDA_C003 : BASE
	{
        #region .........
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Label lblInfo;
		private CALLAVIO.UserControls.ucBcdList ucBcdList;
		private System.Windows.Forms.Button btnSearch;
        private CheckBox chkRSave;
		private System.ComponentModel.IContainer components = null;

		private string msCarNo = "";
		private string msDnNo = "";
		#endregion .........
        #region 초기화

		public PDA_C003()
		{
			InitializeComponent();
		}

		#endregion 초기화
        #region 이벤트 처리
		private void PDA_C003_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Roles other than "W" cannot save or delete; the call to
				// chkRSave_CheckStateChanged_1 below keeps Save and Delete disabled for them as
				// well.
				if(msFormRole != "W") 
				{
					btnSave.Enabled = false;
					ucBcdList.btnDelete.Visible = false;
				}
				
				// 바코드 삭제 이벤트 핸들러 등록
				ucBcdList.BcdDeleteEvent += new CALLAVIO.UserControls.ucBcdList.ucBcdListDeleteEventHandler(ucBcdList_BcdDeleteEvent);
				// 바코드 입력 이벤트 핸들러 등록
				ucBcdList.BcdInputEvent  += new CALLAVIO.UserControls.ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);
				
				// 스캔 이벤트 핸들러 등록
				SetScanEvent(true);
				// 화면별 언어 변경
				SetLanguage(this);

                btnSearch_Click(null, null);

                // Applies the checkbox's starting state, checked in the designer, so Save and
                // Delete begin disabled in real-time mode and the list starts empty.
                chkRSave_CheckStateChanged_1(null, null);
			}
			catch(Exception err)
			{
				ShowMessage(2, err.Message);
			}
		}

		/// <summary>
		/// 바코드 삭제
		/// </summary>
		/// <param name="dg"></param>
		private void ucBcdList_BcdDeleteEvent(System.Windows.Forms.DataGrid dg)
		{
			int iRow = dg.CurrentRowIndex;
			int iCnt = GetDataGridRowCount(dg);

			// Ignores the request when the grid is empty or has no valid current row; the row is
			// removed only from the local DataTable bound to the grid, not on the server.
			if(iCnt == 0 || iRow < 0 || iRow >= iCnt) return;
			(dg.DataSource as DataTable).Rows.RemoveAt(iRow);
		}

		/// <summary>
		/// 바코드 입력이벤트
		/// </summary>
		/// <param name="sData"></param>
		private void ucBcdList_BcdInputEvent(string sData)
		{
			try
			{

				// Short-circuit: a serial is sent at once only when AddBcdList accepted it and
				// real-time mode is on.
				if (AddBcdList(sData) && chkRSave.Checked) setRSave(sData);
			}
			catch(Exception err)
			{
				ShowMessage(2, err.Message);
			}
		}

		private void PDA_C003_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				ucBcdList.BcdInputEvent -= new CALLAVIO.UserControls.ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);        //바코드 입력 이벤트핸들러 해제

				SetScanEvent(false);
			}
			catch(Exception err)
			{
				ShowMessage(2, err.Message);
			}
		}

		private void cboTruck_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
                msCarNo = "";
                msDnNo = "";

				lblInfo.Text = "";

                ucBcdList.Init();
			}
			catch(Exception err)
			{
				ShowMessage(2, err.Message);
			}
		}

		private void txtOrder_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
			}
			catch(Exception err)
			{
				ShowMessage(2, err.Message);
			}
		}

		private void txtOrder_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				lblInfo.Text = "";
			}
			catch(Exception err)
			{
				ShowMessage(2, err.Message);
			}
		}

		/// <summary>
		/// 화면초기화
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			try
			{
                msCarNo = "";
                msDnNo = "";

				lblInfo.Text = "";

                ucBcdList.Init();
			}
			catch(Exception err)
			{
				ShowMessage(2, err.Message);
			}
		}

		/// <summary>
		/// 저장
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				// In batch mode this table holds every accepted serial and is sent in one call.
				DataTable dt = ucBcdList.BcdList;

				if(dt == null || dt.Rows.Count == 0)
				{
					ShowMessage(-1,"SYS_COMM_0024");
					return;
				}

				// Nothing is sent unless the user answers Yes.
				if(ShowMessage(1, "SYS_PDA_0002") != DialogResult.Yes) return;

				string sXml = GetDataTableToXml(dt);

				string sSP = "PKGPDA_PROC.PUT_CKD_PROC_SERIAL";
				string[] sParam = new string[] { "A_PLANT", "A_XML", "A_USER"};
				object[] oParam = new object[] { clsVal.sPlant, sXml, clsVal.sUserId};

                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure rd = this.CallWCFService(this, sSP, sParam, oParam);

				if(rd != null)
				{
					if(rd.ReturnInt == 0)
					{
						ShowMessage(0, "DBMSG_SUCCESS");
                        ucBcdList.Init();

                        // Clears the label and list again, so a saved batch cannot be sent twice.
                        btnSearch_Click(null, null);
					}
					else
					{
						ShowMessage(-1, rd.ReturnString);
						return;
					}
				}
			}
			catch(Exception err)
			{
				ShowMessage(2, err.Message);
			}
		}

        /// <summary>
        /// close
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception err)
            {
                ShowMessage(2, err.Message);
            }
        }
		#endregion 이벤트 처리
		#region 스캔데이터 업무처리 메소드
		/// <summary>
		/// 스캔 이벤트 호출 메소드
		/// </summary>
		private delegate void ScanEventCallBack(string sData);

		/// <summary>
		/// 스캔이벤트
		/// </summary>
		/// <param name="sData"></param>
		private void ScanEvent(string sData)
		{
			try
			{
				this.Invoke(new ScanEventCallBack(ScanDataProcessing), new object[] {sData}); 
			}
			catch (Exception err) 
			{
				ShowMessage(2, err.Message);
			}
		}

		/// <summary>
		/// 스캔 데이터 처리
		/// </summary>
		/// <param name="sData">스캔 데이터</param>
		private void ScanDataProcessing(string sData)
		{
			try
			{
				SetScanEvent(false);

                // Shows the scanned value in the control before it is checked.
                ucBcdList.Bcd = sData;
                bool bAdd = AddBcdList(sData);

                if (chkRSave.Checked && bAdd)
                {
                    setRSave(sData);
                }

				// Reattached only after the lookup and any real-time save have finished.
				SetScanEvent(true);
			}
			catch (Exception err) 
			{
                ShowMessage(2, err.Message);
				// Remove then add leaves exactly one subscription whatever point the failure
				// reached.
				SetScanEvent(false);
				SetScanEvent(true);
			}
		}

        /// <summary>
        /// Sends one serial at once; roles other than "W" return before any call. A one-row table
        /// with a SERIAL column, the column AddBcdList matches on in the list, is turned into XML
        /// so the same procedure and parameters as the batch save are used. Failures only show a
        /// message; the serial stays in the list.
        /// </summary>
        private void setRSave(string sData)
        {
            if (msFormRole != "W") return;
            try
            {
                DataTable dt = new DataTable();

                dt.Columns.Add("SERIAL");

                dt.Rows.Add(new object[1] { sData });

                string sXml = GetDataTableToXml(dt);

                string sSP = "PKGPDA_PROC.PUT_CKD_PROC_SERIAL";
                string[] sParam = new string[] { "A_PLANT", "A_XML", "A_USER" };
                object[] oParam = new object[] { clsVal.sPlant, sXml, clsVal.sUserId };

                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure rd = this.CallWCFService(this, sSP, sParam, oParam);

                if (rd != null)
                {
                    if (rd.ReturnInt == 0)
                    {
                        ShowMessage(0, "DBMSG_SUCCESS");
                    }
                    else
                    {
                        ShowMessage(-1, rd.ReturnString);
                        return;
                    }
                }
            }
            catch (Exception err)
            {
                ShowMessage(2, err.Message);
            }
        }
        #endregion 스캔데이터 업무처리 메소드
		#region 공통 메소드(스캔 이벤트 및 키보드 이벤트 설정, 비우지 마시오 ~!!)
		/// <summary>
		/// 스캔 이벤트 설정
		/// </summary>
		/// <param name="bConnection">true=등록, false=제거</param>
		private void SetScanEvent(bool bConnection)
		{
			try
			{
				// 스캔 이벤트 핸들러 등록
				if(bConnection == true)
				{
					// Each call with true adds one more subscription, so true and false calls must
					// stay paired.
					this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);
					clsVal.cScan.ScanEvent += new clsScan.ScanEventHandler(ScanEvent);
				}
					// 스캔 이벤트 핸들러 제거
				else
				{
					this.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);
					clsVal.cScan.ScanEvent -= new clsScan.ScanEventHandler(ScanEvent);
				}
			}
			catch (Exception err) 
			{
				ShowMessage(2, err.Message);
			}
		}

		/// <summary>
		/// 키보드 펑션키 이벤트 생성
		/// </summary>
		private void Form_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				// These four key values are caught but trigger nothing on this screen.
				if(e.KeyValue == 154 || e.KeyValue == 152 || e.KeyValue == 153 || e.KeyValue == 155)
				{
				}
			}
			catch (Exception err) 
			{
				ShowMessage(2, err.Message);
			}
		}
        #endregion 공통 메소드(스캔 이벤트 및 키보드 이벤트 설정, 비우지 마시오 ~!!)

		#region 
		/// <summary>
		/// Returns true only when the serial was not yet listed and the service returned ReturnInt
		/// 0. A duplicate shows a message, moves the grid cursor to the first row whose SERIAL
		/// matches, and repaints. On success the first three columns of table 0 row 0 each get a
		/// line break in the label, so "A","B","C" becomes "A\r\nB\r\nC\r\n", and table 1 is added
		/// with ReturnString. ReturnInt 1, any other value, a null result or an exception all end
		/// in false.
		/// </summary>
		private bool AddBcdList(string sData)
		{
			try
			{
				
				if(ucBcdList.ExistItem(sData))
				{
					ShowMessage(-1, "SYS_COMM_0025");

					DataTable dt = ucBcdList.BcdList;
					for (int i = 0; i < dt.Rows.Count; i++)
					{
						if (dt.Rows[i]["SERIAL"].ToString() == sData)
						{
							ucBcdList.dataGrid.CurrentRowIndex = i;
							break;
						}
					}

					// Lets pending messages run so the cursor move is painted before Refresh.
					Application.DoEvents();
					ucBcdList.dataGrid.Refresh();
					return false;
				}

				string sSP  = "PKGPDA_PROC.GET_PROC_SERIAL";
				string[] sParam = new string[] { "A_PLANT", "A_SERIAL", "A_STK_YN", "A_USER"};
				object[] oParam = new object[] { clsVal.sPlant, sData, "Y", clsVal.sUserId};

                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure rd = this.CallWCFService(this, sSP, sParam, oParam);

				if(rd != null)
				{
					if(rd.ReturnInt == 0)
					{
						string sPing = "";
						for(int i = 0; i < 3; i++)
							sPing += rd.ReturnDataSet.Tables[0].Rows[0][i].ToString() + "\r\n";

						lblInfo.Text = sPing;

						ucBcdList.AddItem(rd.ReturnDataSet.Tables[1], rd.ReturnString);
						return true;
					}
					else if(rd.ReturnInt == 1)
					{
						ShowMessage(-1, rd.ReturnString);
					}
					else
					{
						ShowMessage(-1, rd.ReturnString);
						return false;
					}
				}
			}
			catch (Exception err) 
			{
				ShowMessage(2, err.Message);
			}
			return false;
		}

        #endregion

        private void chkRSave_CheckStateChanged_1(object sender, EventArgs e)
        {
            // Chained assignment gives both buttons one value: checked gives false; unchecked with
            // role "W" gives true; any other role gives false.
            ucBcdList.btnDelete.Enabled = btnSave.Enabled = !chkRSave.Checked && msFormRole == "W";

            // Every toggle clears the list, so serials collected in batch mode are dropped when
            // real-time mode is turned on.
            ucBcdList.Init();

            btnSearch_Click(null, null);
        }
	}
}
