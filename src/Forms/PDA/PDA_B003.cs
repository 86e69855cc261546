/*
 * Runs a handheld form that looks up a pallet and then adds serials to it, deletes single serials
 * from it, or clears the whole pallet, each through a named server procedure sent by
 * CallWCFService. A pallet number typed with Enter, or scanned while no pallet is loaded, is
 * looked up by GET_PLT_INFO, which fills lblInfo and the serial grid and records msPltNo. Later
 * scans go to the grid and, in role "W", are added through PUT_ADD_PLT. The list's delete event
 * calls PUT_DEL_PLT, and Save with the check box ticked calls PUT_ALL_DEL_PLT. Scanner and form
 * key handlers are attached on load and detached on closing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;

using CALLAVIO.Class;
using CALLAVIO.Forms.COM;

namespace CALLAVIO.Forms.PDA
{
	public class PDA_B003 : BASE
	{
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtPlt;
		private System.Windows.Forms.Label lblInfo;
		private CALLAVIO.UserControls.ucBcdList ucBcdList;
		private System.Windows.Forms.CheckBox chkAll;
		private System.Windows.Forms.Button btnInit;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Pallet number saved only after a lookup succeeds. AddBcdList refuses to add while it or
		/// lblInfo is empty.
		/// </summary>
		private string msPltNo = "";
	
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.btnClose = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.txtPlt = new System.Windows.Forms.TextBox();
			this.lblInfo = new System.Windows.Forms.Label();
			this.ucBcdList = new CALLAVIO.UserControls.ucBcdList();
			this.chkAll = new System.Windows.Forms.CheckBox();
			this.btnInit = new System.Windows.Forms.Button();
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
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(3, 3);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 20);
			this.label2.Tag = "PALLET";
			this.label2.Text = "PALLET";
			// 
			// txtPlt
			// 
			this.txtPlt.Location = new System.Drawing.Point(62, 3);
			this.txtPlt.Name = "txtPlt";
			this.txtPlt.Size = new System.Drawing.Size(104, 21);
			this.txtPlt.TabIndex = 26;
			this.txtPlt.TextChanged += new System.EventHandler(this.txtPlt_TextChanged);
			this.txtPlt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPlt_KeyDown);
			// 
			// lblInfo
			// 
			this.lblInfo.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.lblInfo.Location = new System.Drawing.Point(3, 28);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(234, 47);
			this.lblInfo.Tag = "";
			// 
			// ucBcdList
			// 
			this.ucBcdList.Location = new System.Drawing.Point(3, 100);
			this.ucBcdList.Name = "ucBcdList";
			this.ucBcdList.Size = new System.Drawing.Size(234, 165);
			this.ucBcdList.TabIndex = 28;
			// 
			// chkAll
			// 
			this.chkAll.Location = new System.Drawing.Point(3, 78);
			this.chkAll.Name = "chkAll";
			this.chkAll.Size = new System.Drawing.Size(234, 20);
			this.chkAll.TabIndex = 29;
			this.chkAll.Tag = "ALL DISMANTLES";
			this.chkAll.Text = "ALL DISMANTLES";
			this.chkAll.CheckStateChanged += new System.EventHandler(this.chkAll_CheckStateChanged);
			// 
			// btnInit
			// 
			this.btnInit.BackColor = System.Drawing.SystemColors.MenuText;
			this.btnInit.ForeColor = System.Drawing.Color.White;
			this.btnInit.Location = new System.Drawing.Point(167, 3);
			this.btnInit.Name = "btnInit";
			this.btnInit.Size = new System.Drawing.Size(70, 21);
			this.btnInit.TabIndex = 35;
			this.btnInit.Tag = "INIT";
			this.btnInit.Text = "INIT";
			this.btnInit.Click += new System.EventHandler(this.btnInit_Click_1);
			// 
			// PDA_A003
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.btnInit);
			this.Controls.Add(this.chkAll);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.txtPlt);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.ucBcdList);
			this.Name = "PDA_A003";
			this.Text = "Form1";
			this.Load += new System.EventHandler(this.PDA_B003_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PDA_B003_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		#region 초기화 Initialization
		/// <summary>
		/// 생성자(화면 Default size : 240x268)
		/// Constructor(Default screen size : 240×268)
		/// </summary>
		public PDA_B003()
		{
			InitializeComponent();
		}
		/// <summary>
		/// 초기 로딩
		/// First Load
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PDA_B003_Load(object sender, EventArgs e)
		{
			try
			{
				// Save begins disabled, and only chkAll_CheckStateChanged turns it on.
				this.btnSave.Enabled = false;
				// Any role other than "W" gets a read-only screen: no whole-pallet option and no
				// row deletion.
				if(this.msFormRole != "W") 
				{
					this.chkAll.Enabled = false;
					this.ucBcdList.btnDelete.Visible = false;
				}
				this.ucBcdList.BcdDeleteEvent += new CALLAVIO.UserControls.ucBcdList.ucBcdListDeleteEventHandler(ucBcdList_BcdDeleteEvent);
				this.ucBcdList.BcdInputEvent +=new UserControls.ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);
				// Scanning starts once the form loads. Without this, ScanEvent never fires for
				// this form.
				SetScanEvent(true);
				SetLanguage(this);
			}
			catch(Exception ex)
			{
				ShowMessage(2,ex.Message);
			}
		}
		/// <summary>
		/// Bcd 삭제시
		/// When delete of Bcd
		/// </summary>
		/// <param name="dg"></param>
		private void ucBcdList_BcdDeleteEvent(DataGrid dg)
		{
			// Pallet and serial come from the grid's focused row, not from txtPlt, so the deletion
			// targets whatever row the user selected.
			string strSerial = GetDataGridFocusValue(dg,"SERIAL");
			string strPltNo = GetDataGridFocusValue(dg, "PLT_NO");
			//Package ProcName
			string PKGNAME = "PKGPDA_PWH.PUT_DEL_PLT";
			//Parameter Name
			string[] sParamName =new string[4];
			sParamName[0] = "A_PLANT";	   
			sParamName[1] = "A_PLT_NO";
			sParamName[2] = "A_SERIAL";
			sParamName[3] = "A_USER";	  
			//Parameter Value
			string[] sParamValue =new string[4];
			sParamValue[0] = clsVal.sPlant;
			sParamValue[1] = strPltNo;
			sParamValue[2] = strSerial;	   
			sParamValue[3] = clsVal.sUserId;

			ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure rds = CallWCFService(this, PKGNAME, sParamName, sParamValue);
			if (rds == null) return;
			
			if (rds.ReturnInt == 0) 
			{
				// On success the grid is rebuilt from the first returned table, so the list shows
				// the server's state after the deletion.
				ucBcdList.RefreshItem(rds.ReturnDataSet.Tables[0], rds.ReturnString);
			}
			else 
			{
				ShowMessage(-1, rds.ReturnString);
				return;
			}
		}
		/// <summary>
		/// 바코드 변경시
		/// When change of Barcode
		/// </summary>
		/// <param name="sData"></param>
		private void ucBcdList_BcdInputEvent(string sData)
		{
			try
			{
				AddBcdList(sData);
			}
			catch(Exception ex)
			{
				ShowMessage(2,ex.Message);
			}
		}
		#endregion

		#region Form 이벤트
		/// <summary>
		/// 화면 닫힘
		/// Form closing
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PDA_B003_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				this.ucBcdList.BcdInputEvent -= new UserControls.ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);
				// Detaching here stops the shared scanner object from calling into a form that is
				// closing.
				SetScanEvent(false);
			}
			catch(Exception ex)
			{
				ShowMessage(2,ex.Message);
			}
		}
		#endregion

	#region 키다운
	/// <summary>
	/// 팔렛트 키다운
	/// Pallet Keydown 
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
		private void txtPlt_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				// Enter looks up whatever is in txtPlt. Until a lookup succeeds, lblInfo stays
				// empty and scans are treated as pallet numbers.
				if(e.KeyCode == Keys.Enter) GetPltInfo();
			}
			catch(Exception ex)
			{
				ShowMessage(2,ex.Message);
			}
		}
		#endregion
		#region 컨트롤 이벤트
		/// <summary>
		/// 활성화
		/// Activation
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkAll_CheckStateChanged(object sender, System.EventArgs e)
		{
			if(this.chkAll.Checked)
			{
				this.ucBcdList.Enabled = false;
				this.btnSave.Enabled = true;
			}
			else
			{
				this.ucBcdList.Enabled = true;
				this.btnSave.Enabled = false;
			}
			// Applied after the branch, so in a role other than "W" Save stays disabled even when
			// the box is checked.
			if(this.msFormRole != "W") this.btnSave.Enabled = false;
		}
		/// <summary>
		/// 팔렛트 변경시
		/// When changed Pallet
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtPlt_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Any edit to the pallet number drops the loaded pallet. Because lblInfo is
				// cleared, AddBcdList rejects serials and Save with the box checked shows
				// SYS_COMM_0054 until a new lookup succeeds.
				this.lblInfo.Text = "";
				// Unchecking raises CheckStateChanged, which re-enables the list and disables
				// Save.
				this.chkAll.CheckState = CheckState.Unchecked;
				this.ucBcdList.Init();
			}
			catch(Exception ex)
			{
				ShowMessage(2,ex.Message);
			}
		}
		/// <summary>
		/// 저장 버튼 클릭
		/// When click of Save button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				string strChkAll = "N";
				if(this.chkAll.Checked) strChkAll = "Y";
				string xml = "";

				if(strChkAll == "N")
				{
					DataTable dt = this.ucBcdList.BcdList;
					
					if(dt == null || dt.Rows.Count == 0)
					{
						ShowMessage(-1,"SYS_COMM_0024");
						return;
					}
					xml = GetDataTableToXml(dt);
				}
				else
				{
					// lblInfo is filled only by a successful GET_PLT_INFO, so its text is the test
					// for a loaded pallet.
					if(this.lblInfo.Text == "")
					{
						ShowMessage(-1,"SYS_COMM_0054");
						this.txtPlt.Focus();
						return;
					}
				}


				//Package ProcName
				string PKGNAME = "PKGPDA_PWH.PUT_ALL_DEL_PLT";
				//Parameter Name
				string[] sParamName =new string[3];
				sParamName[0] = "A_PLANT";	   
				sParamName[1] = "A_PLT_NO";
				sParamName[2] = "A_USER";	  
				//Parameter Value
				string[] sParamValue =new string[3];
				sParamValue[0] = clsVal.sPlant;
				// Takes the pallet from txtPlt. Since any edit clears lblInfo, the check above
				// ensures this is the pallet last looked up.
				sParamValue[1] = this.txtPlt.Text;
				sParamValue[2] = clsVal.sUserId;

				ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure rds = CallWCFService(this, PKGNAME, sParamName, sParamValue);
				if (rds == null) return;
				
				if (rds.ReturnInt == 0) 
				{
					ShowMessage(0,"DBMSG_SUCCESS");
					// Clearing the text fires txtPlt_TextChanged, and btnInit_Click_1 then resets
					// the grid, leaving the screen ready for the next pallet.
					this.txtPlt.Text = "";
					this.ucBcdList.Init();
					btnInit_Click_1(null, null);
				}
				else 
				{
					ShowMessage(-1, rds.ReturnString);
					return;
				}
			}
			catch(Exception ex)
			{
				ShowMessage(2,ex.Message);
			}
		}
		/// <summary>
		/// 화면 닫음
		/// Close form
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Close();
			}
			catch(Exception ex)
			{
				ShowMessage(2,ex.Message);
			}
		}
		#endregion

		#region 스캔신호처리
		/// <summary>
		/// 스캔 데이터 처리
		/// Process Scan Data
		/// </summary>
		/// <param name="sData"></param>
		private delegate void ScanEventCallBack(string sData);
		private void ScanEvent(string sData)
		{
			try
			{
				// The scanner raises its event off the UI thread, so processing is marshalled onto
				// the form's thread before it touches any control.
				this.Invoke(new ScanEventCallBack(ScanDataProcessing), new object[]{sData});
			}
			catch(Exception ex)
			{
				ShowMessage(2,ex.Message);
			}
		}
		/// <summary>
		/// 스캔 데이터 처리
		/// Process Scan Data
		/// </summary>
		/// <param name="sData"></param>
		private void ScanDataProcessing(string sData)
		{
			try
			{
				// Detached while a scan is handled so a second scan cannot start GetPltInfo or
				// AddBcdList again before the first finishes.
				SetScanEvent(false);

				// Routing rule. With no pallet info, or a pallet whose grid is empty, the scan is
				// taken as a pallet number. For example, after a pallet with zero serials loads,
				// the next scan is still looked up as a pallet.
				if(this.lblInfo.Text.Trim() == "" || GetDataGridRowCount(this.ucBcdList.dataGrid) == 0)
				{
					this.txtPlt.Text = sData;
					GetPltInfo();
				}
				else
				{
					// The scanned value is shown in the list's box for every role, but it is sent
					// to the server only in role "W".
					this.ucBcdList.Bcd = sData;
					if(this.msFormRole == "W") AddBcdList(sData);
				}
				SetScanEvent(true);
			}
			catch(Exception ex)
			{
				ShowMessage(2,ex.Message);
				// Detach before re-attach. Removing a handler that is not attached does nothing,
				// so this leaves exactly one subscription whether or not the failure came before
				// the detach.
				SetScanEvent(false);
				SetScanEvent(true);
			}
		}
		/// <summary>
		/// 스캔 이벤트 연결/해제
		/// Connect/Remove Scan Event
		/// </summary>
		/// <param name="bConnection"></param>
		private void SetScanEvent(bool bConnection)
		{
			try
			{
				if(bConnection)
				{
					//Keyboard event add
					this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);
					clsVal.cScan.ScanEvent += new clsScan.ScanEventHandler(ScanEvent);
				}
				else
				{
					this.KeyDown -= new System.Windows.Forms.KeyEventHandler(Form_KeyDown);
					clsVal.cScan.ScanEvent -= new clsScan.ScanEventHandler(ScanEvent);
				}
			}
			catch(Exception ex)
			{
				ShowMessage(2, ex.Message);
			}
		}
		/// <summary>
		/// 키입력 이벤트
		/// Key input Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Form_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if(e.KeyValue == 154 || e.KeyValue == 152 || e.KeyValue == 153 || e.KeyValue == 155)
				{
					// Reruns the lookup on the text already in txtPlt, not on any scanned data.
					GetPltInfo();
				}
			}
			catch(Exception ex)
			{
				ShowMessage(2,ex.Message);
			}
		}
		/// <summary>
		/// SCAN - 팔렛트 정보 찾기
		/// SCAN - Find Pallet Info
		/// </summary>
		private void GetPltInfo()
		{	
			try
			{
				// Cleared first so that any failure below leaves the form in the no-pallet state,
				// which sends the next scan down the pallet path.
				this.lblInfo.Text = "";
				string PKGNAME = "PKGPDA_PWH.GET_PLT_INFO";
				string[] sParamName =new string[1];
				sParamName[0] = "A_SERIAL";
				string[] sParamValue = new string[1];
				sParamValue[0] = this.txtPlt.Text;
				ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure rds = CallWCFService(this, PKGNAME, sParamName, sParamValue);
				if (rds == null) 
				{
					ShowMessage(-1, "파레트 식별표 정보가 없습니다.");
					return;
				}
				
				if (rds.ReturnInt == 0) 
				{
					string sInfo = "";
					// Writes one line per column of the first row of table 0. For example, three
					// columns give three lines. If table 0 has no rows, Rows[0] throws, the catch
					// shows the message, and lblInfo stays empty.
					for(int i = 0; i < rds.ReturnDataSet.Tables[0].Columns.Count; i++)
					{
						sInfo += rds.ReturnDataSet.Tables[0].Rows[0][i] + "\r\n";
					}
					this.lblInfo.Text = sInfo;
					// Table 1 holds the pallet's serials. Table 0 is used only for the info text.
					this.ucBcdList.RefreshItem(rds.ReturnDataSet.Tables[1], rds.ReturnString);
					this.ucBcdList.CntPartNo = "";
					this.msPltNo = this.txtPlt.Text;
				}
				else 
				{
					ShowMessage(2, rds.ReturnString);
				}
			}
			catch(Exception ex)
			{
				ShowMessage(2,ex.Message);
			}
		}
		/// <summary>
		/// 바코드 리스트에 추가
		/// Add Barcode List
		/// </summary>
		/// <param name="sData"></param>
		private void AddBcdList(string sData)
		{
			try
			{
				if(this.lblInfo.Text == "" || this.msPltNo == "")
				{
					ShowMessage(-1, "파레트 정보가 없습니다.");
					this.txtPlt.Focus();
					return;
				}
				
				// A repeated serial makes no server call. The grid cursor moves to the matching
				// row so the user can see it is already listed.
				if(this.ucBcdList.ExistItem(sData))
				{
					DataTable dt = this.ucBcdList.BcdList;
					for(int i = 0; i < dt.Rows.Count; i++)
					{
						if(dt.Rows[i]["SERIAL"].ToString() == sData)
						{
							this.ucBcdList.dataGrid.CurrentRowIndex = i;
							break;
						}
					}
					// Lets pending UI messages run before the repaint, so the new current row
					// shows at once.
					Application.DoEvents();
					this.ucBcdList.dataGrid.Refresh();
				}
				else
				{
					//Package ProcName
					string PKGNAME = "PKGPDA_PWH.PUT_ADD_PLT";
					//Parameter Name
					string[] sParamName =new string[4];
					sParamName[0] = "A_PLANT";	   
					sParamName[1] = "A_PLT_NO";
					sParamName[2] = "A_SERIAL";
					sParamName[3] = "A_USER";	  
					//Parameter Value
					string[] sParamValue =new string[4];
					sParamValue[0] = clsVal.sPlant;
					// Uses txtPlt rather than msPltNo. The lblInfo check above blocks edited text,
					// because every edit clears lblInfo.
					sParamValue[1] = this.txtPlt.Text;
					sParamValue[2] = sData;	   
					sParamValue[3] = clsVal.sUserId;

					ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure rds = CallWCFService(this, PKGNAME, sParamName, sParamValue);
					if (rds == null) return;
					
					if (rds.ReturnInt == 0) 
					{
						ucBcdList.RefreshItem(rds.ReturnDataSet.Tables[0], rds.ReturnString);
					}
					else 
					{
						ShowMessage(-1, rds.ReturnString);
						return;
					}
				}

			}
			catch(Exception ex)
			{
				ShowMessage(2,ex.Message);
			}
		}
		#endregion


		#region 초기화버튼 Events
/// <summary>
/// 초기화 버튼
/// Initialization button
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
		private void btnInit_Click_1(object sender, EventArgs e)
		{
			try
			{
				// Setting the text also fires txtPlt_TextChanged, which unchecks chkAll and calls
				// ucBcdList.Init before InitGrid runs.
				this.txtPlt.Text = "";
				this.lblInfo.Text = "";
				this.ucBcdList.InitGrid();
			}
			catch(Exception ex)
			{
				ShowMessage(2, ex.Message);
			}
		}

		#endregion

	}
}
