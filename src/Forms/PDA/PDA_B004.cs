/*
 * Shows an invoice looked up by a typed or scanned number, with header values and a detail grid,
 * and lets a writer role mark it as started through a service call. The number goes from txtInvc,
 * filled by Enter or by the scanner callback, into GetOrderInfo, which queries the service and, on
 * a hit, fills the label and grid and copies the number into msInvcNo. btnSave_Click then sends
 * msInvcNo, not the text box, to the start procedure. Scanner and key handlers are attached on
 * load and detached on closing through SetScanEvent, and are also detached while one scan is
 * handled. btnSearch_Click is the reset routine, run on load and after a successful save.
 */
using System;
using System.Web;
using System.Windows.Forms;
using CALLAVIO.Forms.COM;
using CALLAVIO.Class;


namespace CALLAVIO.Forms.PDA
{
	/// <summary>
    /// PDA_B004에 대한 요약 설명입니다.
	/// </summary>
    public partial class PDA_B004 : BASE
	{
        private Button btnClose;
        private Button btnSave;
        private DataGrid dgDN_list;
        private Label lblInfo;
        private Button btnSearch;
        private TextBox txtInvc;
        private Label label2;

        /// <summary>
        /// Invoice number last accepted by GetOrderInfo and the value sent on save; it is cleared
        /// on reset and left untouched when a later lookup fails.
        /// </summary>
        private String msInvcNo = "";

		private System.ComponentModel.IContainer components = null;
				
		public PDA_B004()
		{
			// Windows Form 디자이너 지원에 필요합니다.
			InitializeComponent();
		}

		private void PDA_B004_Load(object sender, System.EventArgs e)
		{
			try
			{
                // GetOrderInfo only toggles Visible, so for roles other than "W" the button stays
                // disabled even when it is shown.
                if (msFormRole != "W") btnSave.Enabled = false;

				// 스캔 이벤트 핸들러 등록
				SetScanEvent(true);

				SetLanguage(this);

                // Starts the screen in the same empty state the INIT button produces.
                btnSearch_Click(null, null);
			}
			catch(Exception err)
			{
				ShowMessage(2, err.Message);
			}
		}

		private void PDA_B004_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// Removes this form's handler from the shared clsVal.cScan object so scans stop
				// reaching the form once it closes.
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
                // Clears the same fields as btnSearch_Click but leaves the grid as it is.
                msInvcNo = "";
                this.txtInvc.Text = "";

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
                msInvcNo = "";
                this.txtInvc.Text = "";

                lblInfo.Text = "";

                // Called with no table to reset the grid, which makes GetDataGridRowCount return
                // zero until the next successful lookup.
                SetDataGrid(this, ref this.dgDN_list, null, null);
 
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
				// GetOrderInfo empties the grid before each query, so a failed lookup leaves zero
				// rows here and blocks a save of a stale msInvcNo.
				if(GetDataGridRowCount(dgDN_list) == 0)
				{
					ShowMessage(-1,"SYS_COMM_0024");
					return;
				}

				if(ShowMessage(1, "출발 처리하시겠습니까?") != DialogResult.Yes) return;

				string sSP = "PKGPDA_PWH.START_INVC_SERIALLIST";
				string[] sParam = new string[] { "A_INVC_NO", "A_USER"};
				// msInvcNo is sent so the procedure gets the invoice that filled the grid, even if
				// txtInvc was edited after the lookup.
				object[] oParam = new object[] { msInvcNo, clsVal.sUserId};

                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure rd = this.CallWCFService(this, sSP, sParam, oParam);

				if(rd != null)
				{
					// ReturnInt 0 means success; any other value shows ReturnString and leaves the
					// screen as it is. A null result does nothing.
					if(rd.ReturnInt == 0)
					{
						ShowMessage(0, "DBMSG_SUCCESS");
                        this.txtInvc.Text = "";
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

        private void txtInvc_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Clears only the label; the grid and msInvcNo keep the previous lookup until
                // Enter or a scan runs a new one.
                lblInfo.Text = "";
            }
            catch (Exception err)
            {
                ShowMessage(2, err.Message);
            }
        }

        private void txtInvc_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // Enter looks up whatever text is currently in the box.
                if (e.KeyCode == Keys.Enter)
                    GetOrderInfo();
            }
            catch (Exception err)
            {
                ShowMessage(2, err.Message);
            }
        }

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
				// Invoke runs ScanDataProcessing on the form's UI thread and waits for it, so the
				// controls are changed on the thread that owns them.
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
				// Detaching first keeps a second scan or key press from re-entering while the
				// service call runs.
				SetScanEvent(false);

				txtInvc.Text = sData;

				GetOrderInfo();
				
				SetScanEvent(true);
			}
			catch (Exception err) 
			{
                ShowMessage(2, err.Message);
				// Remove then add leaves exactly one subscription whatever point the failure
				// reached, since removing an absent handler has no effect.
				SetScanEvent(false);
				SetScanEvent(true);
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
				//스캔 이벤트 핸들러 등록
				if(bConnection == true)
				{
					// Each call with true adds one more subscription, so every true call must be
					// balanced by a false call or the handler would run more than once per scan.
					this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);
					clsVal.cScan.ScanEvent += new clsScan.ScanEventHandler(ScanEvent);
				}
					//스캔 이벤트 핸들러 제거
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
				// Any of these four key values replays the current text box contents through the
				// scan path, as if that text had been scanned.
				if(e.KeyValue == 154 || e.KeyValue == 152 || e.KeyValue == 153 || e.KeyValue == 155)
				{
					ScanEvent(this.txtInvc.Text);
				}
			}
			catch (Exception err) 
			{
				ShowMessage(2, err.Message);
			}
		}
		#endregion
        #region
        /// <summary>
        /// Empties label and grid, then queries by the text box value; a hit needs a row in table
        /// 0. Row 0 column END_YN equal to "N" shows a warning and hides Save, but the label, grid
        /// and msInvcNo are still filled. The first two columns of row 0 each get a line break, so
        /// values "A" and "B" become "A\r\nB\r\n". Table 1 fills the grid with widths "125,50,50".
        /// When no row comes back, ReturnString is shown and msInvcNo keeps its old value.
        /// </summary>
        private void GetOrderInfo()
        {
            try
            {
                lblInfo.Text = "";
                SetDataGrid(this, ref dgDN_list, null, null);

                string sSP = "PKGPDA_PWH.GET_START_INVCLIST";
                string[] sParam = new string[] { "A_INVC_NO" };
                object[] oParam = new object[] { txtInvc.Text };

                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure rd = this.CallWCFService(this, sSP, sParam, oParam);

                if (rd.ReturnDataSet.Tables.Count > 0 && rd.ReturnDataSet.Tables[0].Rows.Count > 0)
                {
                    if (rd.ReturnDataSet.Tables[0].Rows[0]["END_YN"].ToString() == "N")
                    {
                        ShowMessage(0, "상차 완료된 인보이스 정보가 아닙니다.");
                        btnSave.Visible = false;
                    }
                    else
                    {
                        btnSave.Visible = true;
                    }

                    string sPing = "";
                    for (int i = 0; i < 2; i++)
                        sPing += rd.ReturnDataSet.Tables[0].Rows[0][i].ToString() + "\r\n";

                    lblInfo.Text = sPing;

                    SetDataGrid(this, ref dgDN_list, rd.ReturnDataSet.Tables[1], "125,50,50");

                    dgDN_list.RowHeadersVisible = false;

                    // Selects the first detail row so the grid opens with a current row when it
                    // has data.
                    if (GetDataGridRowCount(dgDN_list) > 0) dgDN_list.CurrentRowIndex = 0;

                    // Set only here, after a successful lookup.
                    msInvcNo = txtInvc.Text;
                }
                else
                {
                    ShowMessage(-1, rd.ReturnString);
                    return;
                }
            }
            catch (Exception err)
            {
                ShowMessage(2, err.Message);
            }
        }
        #endregion

	}
}
