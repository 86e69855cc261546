/*
 * A handheld form where scanned serials are checked with the server one by one and collected in a
 * barcode list for the warehouse picked in the combo box, then saved either one at a time as they
 * arrive (real-time mode) or all at once with the save button. A scan from the shared scanner
 * object goes through ScanEvent, which hands it to ScanDataProcessing on the UI thread; there
 * AddBcdList validates it and setRSave may store it. Serials typed into the list control take the
 * same path through ucBcdList_BcdInputEvent. Changing the warehouse, pressing INIT or switching
 * mode clears the list and the info label. Forms whose role is not "W" cannot save or delete.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.ServiceModel;

using ELVIVEX.SmartDevice;
using ELVIVEX.SmartDevice.WCFClient;


using CALLAVIO.Class;

namespace CALLAVIO.Forms.PDA
{
	public class PDA_D003 : CALLAVIO.Forms.COM.BASE
	{
		private Button btnClose;
		private Button btnSave;
		private Label lblInfo;
		private CALLAVIO.UserControls.ucBcdList ucBcdList;

		/// <summary>
		/// Set to the selected warehouse value when the combo selection changes and cleared by
		/// INIT; the server calls read cboWhs directly.
		/// </summary>
		private string msCarNo = "";
		private string msDnNo = "";
		private System.Windows.Forms.ComboBox cboWhs;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.CheckBox chkRSave;
		private System.Windows.Forms.CheckBox chkOEM;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		public PDA_D003()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Page Event

		private void PDA_D003_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Any role other than "W" gets a read-only screen: no batch save and no row
				// deletion.
				if (this.msFormRole != "W")
				{
					this.btnSave.Enabled = false;
					this.ucBcdList.btnDelete.Visible = false;
				}

				// Called directly so the Save and Delete state matches the designer's default of
				// real-time mode being checked; it also clears the list and reloads the combo.
				chkRSave_CheckStateChanged(null, null);
				this.ucBcdList.BcdDeleteEvent += new CALLAVIO.UserControls.ucBcdList.ucBcdListDeleteEventHandler(ucBcdList_BcdDeleteEvent);

				SetComboBox(this,this.cboWhs,"PKGPDA_PROC.GET_WHS",new string[]{"A_PLANTCD", "A_WHS_TYP"},new string[]{clsVal.sPlant, ""});
				ucBcdList.BcdInputEvent +=new CALLAVIO.UserControls.ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);
				// Starts listening to the scanner; PDA_D003_Closing detaches it again.
				SetScanEvent(true);
				SetLanguage(this);
				btnSearch_Click(null, null);
			}
			catch (Exception ex)
			{
				ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.ERROR, ex.Message);
			}

		}

		/// <summary>
		/// BCD 리스트 행 삭제했을 때 Event
		/// </summary>
		private void ucBcdList_BcdDeleteEvent(DataGrid dg)
		{
			int liRowNum=dg.CurrentRowIndex;
			int liRowCount=GetDataGridRowCount(dg);			
			// Skips removal when the list is empty or no row is current (CurrentRowIndex is -1).
			if (liRowCount == 0 || liRowNum < 0 || liRowNum > liRowCount)
				return;
			((DataTable)dg.DataSource).Rows.RemoveAt(liRowNum);
		}

		/// <summary>
		/// BCD list data 전체가 넘어오도록 한것
		/// </summary>
		/// <param name="sData"></param>
		private void ucBcdList_BcdInputEvent(string sData)
		{
			try
			{
				// Typed serials get the same check as scans; the real-time save runs only for a
				// serial that was new to the list and accepted by the server.
				if (AddBcdList(sData) && chkRSave.Checked) setRSave(sData);
			}
			catch (Exception ex)
			{
				ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.ERROR, ex.Message);
			}
		}


		private void PDA_D003_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// Detaching both handlers stops the shared scanner object from calling into this
				// form after it closes.
				this.ucBcdList.BcdInputEvent -=new CALLAVIO.UserControls.ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);
				SetScanEvent(false);
			}
			catch (Exception ex)
			{
				ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.ERROR, ex.Message);
			}
		}
		#endregion

		#region Combobox User Event

		private void cboWhs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The save sends the combo's current value, so serials from the old selection are
				// discarded rather than filed under the new warehouse.
				this.msCarNo = "";
				this.msDnNo = "";
				this.lblInfo.Text = "";
				this.ucBcdList.Init();
				// string.Concat turns a null SelectedValue into "", so having no selection leaves
				// msCarNo empty.
				if (string.Concat(cboWhs.SelectedValue) != "")
				{
					msCarNo = string.Concat(cboWhs.SelectedValue);
				}
			}
			catch (Exception ex)
			{
				ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.ERROR, ex.Message);
			}
		}
		#endregion

		#region Textbox User Event

		private void txtOrder_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
			}
			catch (Exception ex)
			{
				ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.ERROR, ex.Message);
			}
		}

		private void txtOrder_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				this.lblInfo.Text = "";
			}
			catch (Exception ex)
			{
				ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.ERROR, ex.Message);
			}
		}

		#endregion

		#region Button User Event

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.msCarNo = "";
				this.msDnNo = "";
				this.lblInfo.Text = "";
				this.ucBcdList.Init();				
				// Clearing DataSource first makes the combo rebind from scratch to a fresh
				// warehouse list.
				this.cboWhs.DataSource = null;
				SetComboBox(this,this.cboWhs,"PKGPDA_PROC.GET_WHS",new string[]{"A_PLANTCD", "A_WHS_TYP"},new string[]{clsVal.sPlant, ""});
			}
			catch (Exception ex)
			{
				ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.ERROR, ex.Message);
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				DataTable dtBcdList = this.ucBcdList.BcdList;

				// With nothing scanned the user is warned before any confirmation or server call.
				if (dtBcdList == null || dtBcdList.Rows.Count == 0)
				{
					ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.WARNING, "SYS_COMM_0024");
					return;
				}

				if (DialogResult.Yes != ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.QUESTION, "SYS_INV_0008"))
						return;

					// The whole list goes to the server as one XML document, with the same
					// procedure, transaction code and empty remarks as the real-time path.
					string sXml = GetDataTableToXml(dtBcdList);

					

						ReturnDataStructure result = CallWCFService(
						this,
						"PKGPDA_PROC.PUT_INVSURVEY_IN",
						new string[]{"A_PLANT", "A_TXN_CD", "A_WHSCD", "A_XML", "A_REMARKS", "A_USER"}, 
						new object[]{clsVal.sPlant, "T9090", string.Concat(cboWhs.SelectedValue), sXml
                        , "", clsVal.sUserId});
					
				
					if (result != null)
					{
						// ReturnInt 0 means success, which clears the list and reloads the combo;
						// any other value shows the server's text and keeps the list so the user
						// can retry.
						if (result.ReturnInt == 0)
						{
							this.ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.INFORMATION, "DBMSG_SUCCESS");
							this.ucBcdList.Init();
							this.btnSearch_Click(null,null);
						}
						else
						{
							ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.WARNING, result.ReturnString);
							return;
						}
					}				
				
			}
			catch (Exception ex)
			{
				ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.ERROR, ex.Message);
			}
		}
		#region setRSave

		//실시간저장
		private void setRSave(string sData)
		{
			// A read-only role never writes, even when the real-time box is checked.
			if (this.msFormRole != "W") return;
			try
			{
				// A one-row table using the SERIAL column name the scanned list also uses, so a
				// single serial is sent through the same procedure as a batch.
				DataTable dtBcdList = new DataTable();
				dtBcdList.Columns.Add("SERIAL");
				dtBcdList.Rows.Add(new object[] { sData });				
				string sXml = GetDataTableToXml(dtBcdList);

				ReturnDataStructure result = CallWCFService(
					this,
					"PKGPDA_PROC.PUT_INVSURVEY_IN",
					new string[] { "A_PLANT", "A_TXN_CD", "A_WHSCD", "A_XML", "A_REMARKS", "A_USER" },
					new object[] { clsVal.sPlant, "T9090", string.Concat(cboWhs.SelectedValue), sXml
                        , "", clsVal.sUserId });


				if (result != null)
				{
					if (result.ReturnInt == 0)
					{
						
						// After a real-time save the serial stays in the list; only INIT, a
						// warehouse change or a mode toggle clears it.
						this.ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.INFORMATION, "DBMSG_SUCCESS");
						
					}
					else
					{
						ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.WARNING, result.ReturnString);
						return;
					}
				}
			}
			catch (Exception ex)
			{
				ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.ERROR, ex.Message);
			}
		}
		#endregion
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Close();
			}
			catch (Exception ex)
			{
				ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.ERROR, ex.Message);
			}
		}
		#endregion
		#region Barcode Event
		/// <summary>
		/// RFID 및 BARCODE 스캔 이벤트 처리
		/// </summary>
		/// <param name="sData">스캔된 Barcode Data</param>
		delegate void ScanEventCallBack(string sData);

		private void ScanEvent(string sData)
		{
			try
			{
				// Invoke runs the processing on the form's UI thread and waits for it, because
				// that processing updates controls.
				this.Invoke(new ScanEventCallBack(ScanDataProcessing), new object[] { sData });
			}
			catch (Exception ex)
			{
				ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.ERROR, ex.Message);
			}
		}

		private void ScanDataProcessing(string sData)
		{
			try
			{
				// The scanner is unhooked while the serial is checked, saved and any message box
				// is shown, and rehooked afterwards.
				SetScanEvent(false);
				this.ucBcdList.Bcd = sData;

				bool result=AddBcdList(sData);
				if(chkRSave.Checked && result)
				{
					setRSave(sData);
				}
				SetScanEvent(true);
			}
			catch (Exception ex)
			{
				ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.ERROR, ex.Message);
				SetScanEvent(false);
				// Removing before adding leaves a single subscription whichever step failed.
				SetScanEvent(true);
			}
		}

		/// <summary>
		/// Each true call adds another handler, so callers must pair true and false to avoid
		/// handling one scan twice.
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
				ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.ERROR, ex.Message);
			}
		}

		private void Form_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if ((e.KeyValue == 154) ||
					(e.KeyValue == 152) ||
					(e.KeyValue == 153) ||
					(e.KeyValue == 155))
				{
				}
			}
			catch (Exception ex)
			{
				ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.ERROR, ex.Message);
			}
		}
		#endregion
		#region Custom Function
		/// <summary>
		/// Returns true only when the serial is new to the list and the server accepted it; callers
		/// use this to decide whether to save in real time.
		/// </summary>
		private bool AddBcdList(string sData)
		{
			try
			{
				// A duplicate triggers no server call: the user is warned and the grid cursor
				// moves to the existing row.
				if (this.ucBcdList.ExistItem(sData))
				{
					ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.WARNING, "SYS_COMM_0025");
					DataTable tTable = this.ucBcdList.BcdList;
					for (int i = 0; i < tTable.Rows.Count; i++)
					{
						if (tTable.Rows[i]["SERIAL"].ToString() == sData)
						{
							this.ucBcdList.dataGrid.CurrentRowIndex = i;
							break;
						}
					}
					// DoEvents lets the grid process the cursor change before it is redrawn.
					Application.DoEvents();
					this.ucBcdList.dataGrid.Refresh();
					return false;
				}

				ReturnDataStructure result = CallWCFService(
						this,
						"PKGPDA_PROC.GET_PROC_SERIAL",
						new string[]{"A_PLANT", "A_SERIAL", "A_STK_YN", "A_USER"}, 
					new object[]{clsVal.sPlant, sData,  "Y" , clsVal.sUserId});
					
					if (result != null)
					{
						if (result.ReturnInt == 0)
						{
							string sSerialNmae = "";
							// The first three columns of the first row of table 0 are joined with
							// line breaks; values a, b and c give "a\r\nb\r\nc\r\n" in lblInfo.
							for (int i = 0; i < 3; i++)
							{
								sSerialNmae += result.ReturnDataSet.Tables[0].Rows[0][i] + "\r\n";
							}
							this.lblInfo.Text = sSerialNmae;

							// Table 1 and ReturnString are handed to the list control to add the
							// row.
							this.ucBcdList.AddItem(result.ReturnDataSet.Tables[1],  result.ReturnString);
							return true;
						}
						else if (result.ReturnInt == 1)
						{
							ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.WARNING, result.ReturnString);
							return false;
						}
						else
						{
							ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.WARNING, result.ReturnString);
							return false;
						}
					}					
					// A null result counts as a rejection.
					return false;
			}
			catch (Exception ex)
			{
				ShowMessage(ELVIVEX.SmartDevice.ENUM.MESSAGE_TYPE.ERROR, ex.Message);
				return false;
			}
		}
		#endregion


		private void chkRSave_CheckStateChanged(object sender, EventArgs e)
		{
			
			// Save and Delete are enabled only in batch mode for role "W": role "W" with the box
			// unchecked gives true, and checked gives false.
			this.ucBcdList.btnDelete.Enabled = this.btnSave.Enabled = !chkRSave.Checked && this.msFormRole == "W";
			// Switching mode discards the list and reloads the warehouses.
			this.ucBcdList.Init();
			this.btnSearch_Click(null, null);

		}

		private void chkOEM_CheckStateChanged(object sender, EventArgs e)
		{
			
			
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal releases the designer's component container; the base class
			// then releases the form itself.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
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
			this.cboWhs = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btnSearch = new System.Windows.Forms.Button();
			this.chkRSave = new System.Windows.Forms.CheckBox();
			this.chkOEM = new System.Windows.Forms.CheckBox();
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
			// lblInfo
			// 
			this.lblInfo.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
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
			// cboWhs
			// 
			this.cboWhs.Location = new System.Drawing.Point(62, 1);
			this.cboWhs.Name = "cboWhs";
			this.cboWhs.Size = new System.Drawing.Size(102, 22);
			this.cboWhs.TabIndex = 30;
			this.cboWhs.SelectedIndexChanged += new System.EventHandler(this.cboWhs_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(3, 1);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(60, 20);
			this.label3.Tag = "WHS_CD";
			this.label3.Text = "WHS_CD";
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
			// PDA_D003
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.btnSearch);
			this.Controls.Add(this.cboWhs);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.ucBcdList);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.chkRSave);
			this.Controls.Add(this.chkOEM);
			this.Name = "PDA_D003";
			this.Text = "Form1";
			this.Load += new System.EventHandler(this.PDA_D003_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PDA_D003_Closing);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
