/*
 * Drives a handheld screen for working through one delivery order and the serials posted against
 * it. An order number is typed (Enter) or scanned while no order is loaded. GetOrderInfo then
 * fetches it through CallWCFService with "PKGPDA_TEST.GET_DNLIST" and fills lblInfo, the line grid
 * dgDN_list and the serial list ucBcdList. Later scans are posted by AddBcdList with
 * PUT_DN_SERIAL, and each successful call repaints both grids from the tables it returns. msDnNo
 * and the text in lblInfo together mark an order as loaded; both must be non-empty before any
 * serial is accepted. Save completes the order, and both Save and INIT return the form to its
 * empty state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ELVIVEX.SmartDevice.WCFClient;

namespace CALLAVIO.Forms.PDA
{
	public class PDA_A001 : CALLAVIO.Forms.COM.BASE
	{
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtOrder;
		private System.Windows.Forms.Label lblInfo;
		/// <summary>
		/// Serial list control whose BcdList table is what Save checks for at least one row; its
		/// delete and typed-input events are wired in Load.
		/// </summary>
		private CALLAVIO.UserControls.ucBcdList ucBcdList;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.DataGrid dgDN_list;
		private System.Windows.Forms.CheckBox chkOEM;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		/// <summary>
		/// Lets ScanEvent marshal scanner data onto the form's thread through Invoke.
		/// </summary>
		private delegate void ScanEventCallBack(string sData);
		/// <summary>
		/// Disposes the designer container when there is one, then lets the base form release the
		/// rest.
		/// </summary>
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
		/// <summary>
		/// Designer layout for a 240x268 client area. lblInfo and dgDN_list share the same top-left
		/// point (3,45). chkOEM starts checked and hidden, so AddBcdList sends "Y" for A_NOSTK
		/// unless code changes it.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnClose = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.txtOrder = new System.Windows.Forms.TextBox();
			this.lblInfo = new System.Windows.Forms.Label();
			this.ucBcdList = new CALLAVIO.UserControls.ucBcdList();
			this.btnSearch = new System.Windows.Forms.Button();
			this.dgDN_list = new System.Windows.Forms.DataGrid();
			this.chkOEM = new System.Windows.Forms.CheckBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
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
			this.btnSave.Tag = "상차완료";
			this.btnSave.Text = "상차완료";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(3, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 20);
			this.label2.Tag = "ORDER";
			this.label2.Text = "ORDER";
			// 
			// txtOrder
			// 
			this.txtOrder.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.txtOrder.Location = new System.Drawing.Point(62, 24);
			this.txtOrder.Name = "txtOrder";
			this.txtOrder.Size = new System.Drawing.Size(175, 18);
			this.txtOrder.TabIndex = 26;
			this.txtOrder.TextChanged += new System.EventHandler(this.txtOrder_TextChanged);
			this.txtOrder.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtOrder_KeyDown);
			// 
			// lblInfo
			// 
			this.lblInfo.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.lblInfo.Location = new System.Drawing.Point(3, 45);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(234, 31);
			this.lblInfo.Tag = "";
			this.lblInfo.Text = "123\r\n123";
			// 
			// ucBcdList
			// 
			this.ucBcdList.Location = new System.Drawing.Point(3, 161);
			this.ucBcdList.Name = "ucBcdList";
			this.ucBcdList.Size = new System.Drawing.Size(234, 104);
			this.ucBcdList.TabIndex = 28;
			this.ucBcdList.Click += new System.EventHandler(this.ucBcdList_Click);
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
			// dgDN_list
			// 
			this.dgDN_list.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.dgDN_list.Location = new System.Drawing.Point(3, 45);
			this.dgDN_list.Name = "dgDN_list";
			this.dgDN_list.Size = new System.Drawing.Size(234, 115);
			this.dgDN_list.TabIndex = 36;
			this.dgDN_list.CurrentCellChanged += new System.EventHandler(this.dgDN_list_CurrentCellChanged);
			this.dgDN_list.Click += new System.EventHandler(this.dgDN_list_Click);
			// 
			// chkOEM
			// 
			this.chkOEM.Checked = true;
			this.chkOEM.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkOEM.Location = new System.Drawing.Point(164, 45);
			this.chkOEM.Name = "chkOEM";
			this.chkOEM.Size = new System.Drawing.Size(73, 20);
			this.chkOEM.TabIndex = 40;
			this.chkOEM.Text = "NO STK";
			this.chkOEM.Visible = false;
			this.chkOEM.CheckStateChanged += new System.EventHandler(this.chkOEM_CheckStateChanged);
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.SystemColors.MenuText;
			this.button1.ForeColor = System.Drawing.Color.White;
			this.button1.Location = new System.Drawing.Point(3, 1);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(40, 22);
			this.button1.TabIndex = 44;
			this.button1.Tag = "+";
			this.button1.Text = "+";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.BackColor = System.Drawing.SystemColors.MenuText;
			this.button2.ForeColor = System.Drawing.Color.White;
			this.button2.Location = new System.Drawing.Point(45, 1);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(40, 22);
			this.button2.TabIndex = 45;
			this.button2.Tag = "-";
			this.button2.Text = "-";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// PDA_A001
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.dgDN_list);
			this.Controls.Add(this.btnSearch);
			this.Controls.Add(this.txtOrder);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.ucBcdList);
			this.Controls.Add(this.chkOEM);
			this.Controls.Add(this.lblInfo);
			this.Name = "PDA_A001";
			this.Text = "Form1";
			this.Load += new System.EventHandler(this.PDA_A001_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PDA_A001_Closing);
			this.ResumeLayout(false);
		}
		#endregion
		private System.ComponentModel.IContainer components = null;

		private string msCarNo = "";
		/// <summary>
		/// Order number from the last successful GET_DNLIST call, sent as A_DN_NO by the put,
		/// delete and complete calls; empty means no order is loaded.
		/// </summary>
		private string msDnNo = "";
		/// <summary>
		/// "1" after the line grid was clicked, "2" after the serial list was clicked. It starts
		/// empty, so the +/- buttons act on the serial list until the grid is clicked.
		/// </summary>
		private string mSelect = "";
		public PDA_A001()
		{
			InitializeComponent();
		}

		#region INIT
		/// <summary>
		/// Sets up the form once at load. The scanner subscription made here is removed in
		/// PDA_A001_Closing. The method ends by running the INIT reset so the form opens with no
		/// order loaded.
		/// </summary>
		private void PDA_A001_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Users whose role is not "W" lose save and delete. GetOrderInfo later changes
				// only Visible, so Save stays disabled for them.
				if (msFormRole != "W")
				{
					btnSave.Enabled = false;
					ucBcdList.btnDelete.Visible = false;
				}
				dgDN_list.ColumnHeadersVisible = false;
				ucBcdList.HideBCDPanel();
				ucBcdList.BcdDeleteEvent += new CALLAVIO.UserControls.ucBcdList.ucBcdListDeleteEventHandler(ucBcdList_BcdDeleteEvent);
				ucBcdList.BcdInputEvent += new CALLAVIO.UserControls.ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);
				SetScanEvent(true);
				SetLanguage(this);
				// The reset handler ignores its sender and arguments, so passing nulls is enough.
				btnSearch_Click(null, null);
			}
			catch (System.Exception err)
			{
				ShowMessage(2, err.Message);
			}
		}
		/// <summary>
		/// Deletes the focused row of the serial list after a confirmation prompt, then repaints
		/// both grids from the server's reply.
		/// </summary>
		private void ucBcdList_BcdDeleteEvent(DataGrid dg)
		{
			if (ShowMessage(1, "SYS_COMM_0006") != DialogResult.Yes)
			{
				return;
			}

			string sSerial = GetDataGridFocusValue(dg, "SERIAL");
			// A non-blank PLT_NO takes precedence over SERIAL as the key sent in A_SERIAL.
			if (GetDataGridFocusValue(dg, "PLT_NO").Trim() != "")
			{
				sSerial = GetDataGridFocusValue(dg, "PLT_NO");
			}

			string sProcedure = "PKGPDA_TEST.DEL_DN_SERIALLIST";

			string[] Parameter = new string[] { "A_PLANT", 
												"A_DN_NO", 
												"A_SERIAL",
												"A_USER" };

			ReturnDataStructure rDataStructure = CallWCFService(this, sProcedure, Parameter
																, new object[]{
																			   CALLAVIO.Class.clsVal.sPlant,
																			   msDnNo,
																			   sSerial,
																			   CALLAVIO.Class.clsVal.sUserId});

			if (rDataStructure != null)
			{
				if (rDataStructure.ReturnInt == 0)
				{
					// This reply carries the serial list in Tables[0] and the order lines in
					// Tables[1]. GET_DNLIST uses Tables[1] and Tables[2] for the same data.
					ucBcdList.RefreshItem(rDataStructure.ReturnDataSet.Tables[0], "20,30,30,150,80,80,150,80");
					SetDataGrid(this, ref dgDN_list, rDataStructure.ReturnDataSet.Tables[1], "40,125,30,30");
					dgDN_list.RowHeadersVisible = false;
					// Moves to the first line only when the grid has a row to select.
					if (GetDataGridRowCount(dgDN_list) > 0) dgDN_list.CurrentRowIndex = 0;
				}
				else
				{
					ShowMessage(-1, rDataStructure.ReturnString);
				}
			}
		}

		/// <summary>
		/// Serials typed into the list control take the same path as scanned ones.
		/// </summary>
		private void ucBcdList_BcdInputEvent(string sData)
		{
			try
			{
				AddBcdList(sData);
			}
			catch (System.Exception err)
			{
				ShowMessage(2, err.Message);
			}
		}
		/// <summary>
		/// Detaches the scanner and key handlers so the shared scanner object stops calling into
		/// this form once it closes.
		/// </summary>
		private void PDA_A001_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				ucBcdList.BcdInputEvent -= new CALLAVIO.UserControls.ucBcdList.BcdInputEventHandler(ucBcdList_BcdInputEvent);
				SetScanEvent(false);
			}
			catch (System.Exception err)
			{
				ShowMessage(2, err.Message);
			}
		}
		#endregion

		#region EVENT
		private void cboTruck_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}

		private void txtOrder_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				// Looks up whatever text is in the box when Enter is pressed.
				if (e.KeyCode == Keys.Enter) GetOrderInfo();
			}
			catch (System.Exception err)
			{
				ShowMessage(2, err.Message);
			}
		}
		private void txtOrder_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Clearing lblInfo marks the order as not loaded. After any edit, the next scan is
				// treated as an order number, and AddBcdList refuses serials until a lookup
				// succeeds.
				lblInfo.Text = "";
			}
			catch (System.Exception err)
			{
				ShowMessage(2, err.Message);
			}
		}

		/// <summary>
		/// INIT button and shared reset routine: forgets the order and empties the text box,
		/// header, serial list and line grid.
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			try
			{
				msCarNo = "";
				msDnNo = "";
				txtOrder.Text = "";
				lblInfo.Text = "";
				ucBcdList.Init();
				SetDataGrid(this, ref dgDN_list, null, null);
			}
			catch (System.Exception err)
			{
				ShowMessage(2, err.Message);
			}
		}
		/// <summary>
		/// Completes the loaded order, but only when at least one serial has been scanned and the
		/// user confirms. A second prompt decides whether START_DN_SERIALLIST also runs, with an
		/// empty car number. Any successful completion resets the form. A failed completion shows
		/// the server text and leaves the order loaded. A null reply does neither.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Data.DataTable tmp = ucBcdList.BcdList;
                if (tmp == null || tmp.Rows.Count == 0)
                {
                    ShowMessage(-1, "SYS_COMM_0024");
                    return;
                }
                if (ShowMessage(1, "SYS_SHIP_0009") != DialogResult.Yes)
                {
                    return;
                }

                string sProcedure = "PKGPDA_TEST.COMP_DN_SERIALLIST";

                string[] Parameter = new string[] { "A_PLANT", 
                                                    "A_DN_NO", 
                                                    "A_USER" };

                ReturnDataStructure rDataStructure = CallWCFService(this, sProcedure, Parameter
                                                                    , new object[]{
                                                                               CALLAVIO.Class.clsVal.sPlant,
                                                                               msDnNo,
                                                                               CALLAVIO.Class.clsVal.sUserId});

                if (rDataStructure != null)
                {
                    if (rDataStructure.ReturnInt == 0)
                    {
                        // Declining here skips the second call and shows a message, but the form
                        // is still reset below.
                        if (ShowMessage(1, "SYS_PDA_0009") != DialogResult.Yes)
                        {
                            ShowMessage(-1, "SYS_SHIP_0044");

                        }
                        else
                        {
                            sProcedure = "PKGPDA_TEST.START_DN_SERIALLIST";

                            Parameter = new string[] { "A_PLANT", 
                                                        "A_DN_NO", 
                                                        "A_CAR_NO",
                                                        "A_USER" };

                            ReturnDataStructure rDataStructure2 = CallWCFService(this, sProcedure, Parameter
                                                                                , new object[]{
                                                                                           CALLAVIO.Class.clsVal.sPlant,
                                                                                           msDnNo,
                                                                                           "",
                                                                                           CALLAVIO.Class.clsVal.sUserId});

                            if (rDataStructure2 != null)
                            {
                                if (rDataStructure2.ReturnInt == 0)
                                {
                                    ShowMessage(0, "DBMSG_SUCCESS");
                                }
                                else
                                {
                                    ShowMessage(-1, rDataStructure2.ReturnString);
                                }
                            }

                        }
                        // The reset runs whether the second call was skipped, succeeded or failed.
                        txtOrder.Text = "";
                        ucBcdList.Init();
                        btnSearch_Click(null, null);
                    }
                    else
                    {
                        ShowMessage(-1, rDataStructure.ReturnString);
                        return;
                    }
                }
            }
            catch (System.Exception err)
            {
                ShowMessage(2, err.Message);
            }
		}
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Close();
			}
			catch (System.Exception err)
			{
				ShowMessage(2, err.Message);
			}
		}
		#endregion

		#region Method
		/// <summary>
		/// Invoke runs ScanDataProcessing on the form's thread and waits for it, so handlers there
		/// can touch the controls.
		/// </summary>
		private void ScanEvent(string sData)
		{
			try
			{
				this.Invoke(new ScanEventCallBack(ScanDataProcessing), new object[] { sData });
			}
			catch (System.Exception err)
			{
				ShowMessage(2, err.Message);
			}
		}
		/// <summary>
		/// Sends a scan to order lookup or serial posting. Handlers are detached while it runs, so
		/// a scan arriving mid-call is not handled again. For example, with lblInfo empty a scanned
		/// value becomes the order number; with a header and at least one line shown it is posted
		/// as a serial.
		/// </summary>
		private void ScanDataProcessing(string sData)
		{
			try
			{
				SetScanEvent(false);
				if (lblInfo.Text.Trim() == "" || GetDataGridRowCount(dgDN_list) == 0)
				{
					txtOrder.Text = sData;
					GetOrderInfo();
				}
				else
				{
					// Shows the scanned value in the list control before it is posted.
					ucBcdList.Bcd = sData;
					AddBcdList(sData);
				}
				SetScanEvent(true);
			}
			catch (System.Exception err)
			{
				ShowMessage(2, err.Message);
				// Removing first and then re-adding leaves exactly one subscription, whether the
				// failure happened before or after the handlers were detached.
				SetScanEvent(false);
				SetScanEvent(true);
			}
		}

		/// <summary>
		/// Attaches or detaches both the form key handler and the shared scanner handler. Each true
		/// call adds another subscription, so calls must alternate or every scan runs more than
		/// once.
		/// </summary>
		private void SetScanEvent(bool bConnection)
		{
			try
			{

				if (bConnection)
				{
					this.KeyDown += new KeyEventHandler(Form_KeyDown);
					CALLAVIO.Class.clsVal.cScan.ScanEvent += new CALLAVIO.Class.clsScan.ScanEventHandler(ScanEvent);
				}
				else
				{
					this.KeyDown -= new KeyEventHandler(Form_KeyDown);
					CALLAVIO.Class.clsVal.cScan.ScanEvent -= new CALLAVIO.Class.clsScan.ScanEventHandler(ScanEvent);
				}
			}
			catch (System.Exception err)
			{
				ShowMessage(2, err.Message);
			}
		}

		private void Form_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				// Any of these four key values triggers a lookup of the current order text.
				if (e.KeyValue == 154 || e.KeyValue == 152 || e.KeyValue == 153 || e.KeyValue == 155)
				{
					GetOrderInfo();
				}
			}
			catch (System.Exception err)
			{
				ShowMessage(2, err.Message);
			}
		}
		/// <summary>
		/// Loads the order typed in txtOrder with an empty car code. The lookup succeeds only if
		/// the reply has a first table with at least one row, and the code then also reads
		/// Tables[1] and Tables[2]. A failed lookup leaves lblInfo empty, so serial posting stays
		/// blocked even if msDnNo still holds an earlier order.
		/// </summary>
		private void GetOrderInfo()
		{
			try
			{
				lblInfo.Text = "";
				string sProcedure = "PKGPDA_TEST.GET_DNLIST";
				string[] Parameter = new string[] { "A_PLANT", 
													"A_DN_NO", 
													"A_CAR_CD" };
				ReturnDataStructure rDataStructure = CallWCFService(this, sProcedure, Parameter
																	, new object[]{
																				   CALLAVIO.Class.clsVal.sPlant,
																				   txtOrder.Text,
																				   ""});
				if (rDataStructure != null && rDataStructure.ReturnDataSet.Tables.Count > 0 && rDataStructure.ReturnDataSet.Tables[0].Rows.Count > 0)
				{
					// Appending "" turns a null or DBNull flag into text. Only "Y" hides save and
					// delete.
					if (rDataStructure.ReturnDataSet.Tables[0].Rows[0]["IC_END_YN"] + "" == "Y")
					{
						ShowMessage(0, "SYS_SHIP_0011");
						btnSave.Visible = false;
						ucBcdList.btnDelete.Visible = false;
					}
					else
					{
						btnSave.Visible = true;
						// An open order shows delete only to "W" users.
						ucBcdList.btnDelete.Visible = msFormRole == "W";
						ucBcdList.ShowBtnPanel();
					}
					string _DispLine = "";
					// Shows the first two columns of the header row, each followed by a line
					// break. For example, values "A" and "B" give "A\r\nB\r\n".
					for (int i = 0; i < 2; i++)
					{
						_DispLine = _DispLine + rDataStructure.ReturnDataSet.Tables[0].Rows[0][i] + "\r\n";
					}
					lblInfo.Text = _DispLine;
					SetDataGrid(this, ref dgDN_list, rDataStructure.ReturnDataSet.Tables[1], "40,125,30,30");
					dgDN_list.RowHeadersVisible = false;
					if (GetDataGridRowCount(dgDN_list) > 0) dgDN_list.CurrentRowIndex = 0;
					// The order is recorded only after every display step above has succeeded.
					msDnNo = txtOrder.Text;
					ucBcdList.RefreshItem(rDataStructure.ReturnDataSet.Tables[2], "20,30,30,150,80,80,150,80");
                    ucBcdList.CntPartNo = "";
				}
				else
				{
					ShowMessage(-1, "SYS_SHIP_0012");
				}
			}
			catch (System.Exception err)
			{
				ShowMessage(2, err.Message);
			}
		}
		/// <summary>
		/// Posts one scanned serial against the loaded order and handles the server's ReturnInt. 0
		/// repaints both grids. 5 reloads the whole order and selects the matching row. 1 formats
		/// the server message with the order number. Any other value shows the server text.
		/// </summary>
		private void AddBcdList(string sData)
        {
            try 
	        {	        
                // Requires both a header and a recorded order. Either one empty sends focus back
                // to the order box.
                if (lblInfo.Text == "" || msDnNo == "")
                {
                    ShowMessage(-1, "ORD_COMM_0001");
                    txtOrder.Focus();
                    return;
                }

                string sProcedure = "PKGPDA_TEST.PUT_DN_SERIAL";

                string[] Parameter = new string[] { "A_SERIAL", 
                                                    "A_PLANT", 
                                                    "A_STOCK",
												    "A_DN_NO", 
                                                    "A_USER", 
                                                    "A_PCNO",
													"A_NOSTK"};

                // A_STOCK is always "Y", and A_NOSTK follows the hidden checkbox, which starts
                // checked.
                ReturnDataStructure rDataStructure = CallWCFService(this, sProcedure, Parameter
                                                                , new object[]{
                                                                               sData,
                                                                               CALLAVIO.Class.clsVal.sPlant,
                                                                               "Y",
                                                                               msDnNo,
                                                                               CALLAVIO.Class.clsVal.sUserId,
                                                                               CALLAVIO.Class.clsVal.sPCNO,
                                                                               (chkOEM.Checked ? "Y" : "N")});

                if (rDataStructure != null)
                {
                    if (rDataStructure.ReturnInt == 0)
                    {
                        ucBcdList.RefreshItem(rDataStructure.ReturnDataSet.Tables[0], "20,30,30,150,80,80,150,80");
                        SetDataGrid(this, ref dgDN_list, rDataStructure.ReturnDataSet.Tables[1], "40,125,30,30");
                        dgDN_list.RowHeadersVisible = false;
                        if (GetDataGridRowCount(dgDN_list) > 0) dgDN_list.CurrentRowIndex = 0;
                    }
                    else if (rDataStructure.ReturnInt == 5)
                    {
                        // Reloads by txtOrder.Text. Because editing that box clears lblInfo and
                        // blocks this method, the text still equals msDnNo here.
                        sProcedure = "PKGPDA_TEST.GET_DNLIST";
                        Parameter = new string[] { "A_PLANT", 
                                                "A_DN_NO", 
                                                "A_CAR_CD" };
                        ReturnDataStructure rDataStructure1 = CallWCFService(this, sProcedure, Parameter
                                                                            , new object[]{
                                                                                       CALLAVIO.Class.clsVal.sPlant,
                                                                                       txtOrder.Text,
                                                                                       ""});
                        if (rDataStructure1 != null)
                        {
                            string sPickingDisp = "";
                            for (int i = 0; i < 2; i++)
                            {
                                sPickingDisp = sPickingDisp + rDataStructure1.ReturnDataSet.Tables[0].Rows[0][i] + "\r\n";
                            }
                            lblInfo.Text = sPickingDisp;
                            SetDataGrid(this, ref dgDN_list, rDataStructure1.ReturnDataSet.Tables[1], "40,125,30,30");
                            dgDN_list.RowHeadersVisible = false;
                            msDnNo = txtOrder.Text;
                            ucBcdList.RefreshItem(rDataStructure1.ReturnDataSet.Tables[2], "20,30,30,150,80,80,150,80");
                            System.Data.DataTable tmp = ucBcdList.BcdList;

                            for (int rc = 0; rc < tmp.Rows.Count; rc++)
                            {
                                // Matches the scanned value against either the serial or the
                                // pallet column and stops at the first hit.
                                if (tmp.Rows[rc]["SERIAL"] + "" == sData || tmp.Rows[rc]["PLT_NO"] + "" == sData)
                                {
                                    ucBcdList.dataGrid.CurrentRowIndex = rc;
                                    break;
                                }
                            }
                            // Lets pending paint messages run so the newly selected row shows
                            // before the message appears.
                            System.Windows.Forms.Application.DoEvents();
                            ucBcdList.dataGrid.Refresh();
                            ShowMessage(-1, "SYS_COMM_0025");
                            return;
                        }
                    }
                    else if (rDataStructure.ReturnInt == 1)
                    {
                        // The looked-up message text is used as a format string, with the order
                        // number filling {0}.
                        ShowMessage(2, string.Format(GetMessageStr(rDataStructure.ReturnString), txtOrder.Text));
                    }
                    else
                    {
                        ShowMessage(-1, rDataStructure.ReturnString);
                        return;
                    }
                }
	        }
	        catch (System.Exception err)
	        {
		        ShowMessage(2, err.Message);
	        }

		}
        #endregion

        private void dgDN_list_CurrentCellChanged(object sender, EventArgs e)
        {

        }

        private void chkOEM_CheckStateChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Enlarges whichever control was clicked last to 468x484 at (6,48) and brings it to the
        /// front. AutoScroll on the form allows scrolling when it exceeds the client area.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (mSelect == "1")
            {
                dgDN_list.Size = new System.Drawing.Size(468, 484);
                dgDN_list.Location = new System.Drawing.Point(6, 48);
                dgDN_list.BringToFront();
            }
            else
            {
                ucBcdList.Size = new System.Drawing.Size(468, 484);
                ucBcdList.Location = new System.Drawing.Point(6, 48);
                ucBcdList.BringToFront();
            }
        }

        /// <summary>
        /// Shrinks the last-clicked control to a fixed size and position. Only the serial list is
        /// also sent behind the other controls.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (mSelect == "1")
            {
                dgDN_list.Size = new System.Drawing.Size(468, 230);
                dgDN_list.Location = new System.Drawing.Point(6, 90);
            }
            else
            {
                ucBcdList.Size = new System.Drawing.Size(468, 208);
                ucBcdList.Location = new System.Drawing.Point(6, 322);
                ucBcdList.SendToBack();
            }
        }

        /// <summary>
        /// Marks the line grid as the target of the +/- buttons.
        /// </summary>
        private void dgDN_list_Click(object sender, EventArgs e)
        {
            mSelect = "1";
        }

        private void ucBcdList_Click(object sender, EventArgs e)
        {
            // Marks the serial list as the target of the +/- buttons.
            mSelect = "2";
        }
	}
}
