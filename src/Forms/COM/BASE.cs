/*
 * Serves as a base form for the application's screens, giving them a shared message display,
 * stored-procedure calls through the shared helper in clsVal, and helpers that bind results to
 * DataGrid and ComboBox controls. Message codes are turned into text in the current language
 * through the clsVal.tLanguage table, which GetMessageStr reads for captions, grid headers and
 * messages. Most helpers catch their own exceptions and report them through ShowMessage instead of
 * throwing, returning null, "", 0 or false. Every service call uses one parameter collection on
 * clsVal.dHelper, clearing it before and after the call. The white message panel is shown by
 * ShowMessage type 0 and hidden again by the timer after a fixed number of ticks.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using ELVIVEX.SmartDevice.WCFClient;
using CALLAVIO.Class;
using System.Text.RegularExpressions;

namespace CALLAVIO.Forms.COM
{
	public class BASE:System.Windows.Forms.Form
	{   
		/// <summary>
		/// Required designer variable.
		/// </summary>
        ///
        #region Global Variable

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Caption for every message box this class shows, and the title written into the message
        /// panel for type 0 messages.
        /// </summary>
        private string msCaption = "MESSAGE";
        /// <summary>
        /// Number of extra timer ticks the message panel stays up. With the 500 ms interval and a
        /// value of 1, the panel hides on the second tick, about one second after it appears.
        /// </summary>
        private int miMsgShowTime = 1;
        /// <summary>
        /// Ticks counted so far for the current panel message. It is reset to 0 only when the panel
        /// hides, so a new type 0 message shown mid-count keeps the old count.
        /// </summary>
        private int miChkMsgShowTime = 0;

        private System.Windows.Forms.Panel pnlMsg;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Label lblMsgTitle;
		private System.Windows.Forms.Timer tmrMsg;
        public string msFormRole;
        public string msFormParam;
        #endregion

        #region Call Windows API, sounds played Variable

        /// <summary>
        /// Flag values for the native PlaySound call, to be OR-ed together. These are the standard
        /// Windows sound flags.
        /// </summary>
        public enum SND   // Sounded played 
        {
            SND_SYNC = 0,
            SND_ASYNC = 1,
            SND_NODEFAULT = 2,
            SND_MEMORY = 4,
            SND_LOOP = 8,
            SND_NOSTOP = 16,
            SND_NOWAIT = 8192,
            SND_ALIAS = 65536,
            SND_ALIAS_ID = 1114112,
            SND_FILENAME = 131072,
            SND_RESOURCE = 262148,
            SND_PURGE = 64,
            SND_APPLICATION = 128,
        }
        /// <summary>
        /// Native PlaySound from CoreDll.dll, the Windows CE core library. The managed
        /// PlaySound(int) overload passes 0 for hmod because the sound always comes from a file.
        /// </summary>
        [DllImport("CoreDll.dll", EntryPoint = "PlaySound", CharSet = CharSet.Auto)]
        private static extern int PlaySound(String pszSound, int hmod, int flags);
        #endregion

		/// <summary>
		/// Disposes the designer container only on an explicit Dispose. The base class then
		/// releases the form and its child controls.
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

		/// <summary>
		/// Builds the hidden message panel, its two labels and the hide timer. KeyPreview lets the
		/// form see key presses before the focused control does.
		/// </summary>
		private void InitializeComponent() 
		{
            this.pnlMsg = new System.Windows.Forms.Panel();
            this.lblMsg = new System.Windows.Forms.Label();
            this.lblMsgTitle = new System.Windows.Forms.Label();
            this.tmrMsg = new System.Windows.Forms.Timer();
            this.pnlMsg.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMsg
            // 
            this.pnlMsg.BackColor = System.Drawing.Color.White;
            this.pnlMsg.Controls.Add(this.lblMsg);
            this.pnlMsg.Controls.Add(this.lblMsgTitle);
            this.pnlMsg.Location = new System.Drawing.Point(10, 10);
            this.pnlMsg.Name = "pnlMsg";
            this.pnlMsg.Size = new System.Drawing.Size(220, 248);
            this.pnlMsg.Tag = "";
            // 
            // lblMsg
            // 
            this.lblMsg.BackColor = System.Drawing.Color.White;
            this.lblMsg.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblMsg.Location = new System.Drawing.Point(9, 31);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(202, 209);
            this.lblMsg.Tag = "";
            this.lblMsg.Text = "label2";
            // 
            // lblMsgTitle
            // 
            this.lblMsgTitle.BackColor = System.Drawing.Color.Blue;
            this.lblMsgTitle.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.lblMsgTitle.ForeColor = System.Drawing.Color.White;
            this.lblMsgTitle.Location = new System.Drawing.Point(2, 2);
            this.lblMsgTitle.Name = "lblMsgTitle";
            this.lblMsgTitle.Size = new System.Drawing.Size(216, 244);
            this.lblMsgTitle.Tag = "";
            this.lblMsgTitle.Text = "MESSAGE";
            this.lblMsgTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tmrMsg
            // 
            this.tmrMsg.Interval = 500;
            this.tmrMsg.Tick += new System.EventHandler(this.tmrMsg_Tick);
            // 
            // BASE
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.pnlMsg);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "BASE";
            this.Text = "BASE";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.BASE_Load);
            this.pnlMsg.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		/// <summary>
		/// The fixed 242 x 293 size replaces the designer's client size. The window state chosen
		/// later in BASE_Load decides the final on-screen size.
		/// </summary>
		public BASE():base()
		{
			this.InitializeComponent();                          
              
              //Form Default Size
              this.Size = new System.Drawing.Size(242, 293);
            
        }

        #region Message Handle

        /// <summary>
        /// Runs on form load, and again through BaseReLoad. It picks the window mode from the
        /// platform flag and hides the message panel, so the panel appears only after ShowMessage
        /// type 0.
        /// </summary>
        private void BASE_Load(object sender, EventArgs e)
		{
            if (clsVal.sPlatform == "WM")
            {
                // On the "WM" platform the form gets a new, empty main menu each time this runs,
                // and it stays at normal size instead of being maximized.
                MainMenu mMenu = new MainMenu();
                this.Menu = mMenu;

                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            }
            else
            {

                this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            }


            // Hiding the panel here means a reload also clears any message that is still on
            // screen.
            this.pnlMsg.Visible = false;

		}

        /// <summary>
        /// Timer that hides the custom message panel.
        /// </summary>
        /// 
		private void tmrMsg_Tick(object sender, System.EventArgs e)
		{
			try
			{
                // Counts ticks until the limit is reached. With miMsgShowTime = 1: the first tick
                // raises the count from 0 to 1, and the second tick finds 1 < 1 false and hides
                // the panel.
                if (this.miChkMsgShowTime < this.miMsgShowTime)
                { 
                    this.miChkMsgShowTime++;
                }
				else
				{
					// The timer is stopped before the count is reset, so no further tick can
					// re-enter this branch until ShowMessage enables the timer again.
					this.tmrMsg.Enabled = false;
                    this.pnlMsg.Visible = false;
					this.miChkMsgShowTime = 0;
				}
			}
			catch(Exception ex)
			{
				// Type 2 shows the raw exception text in a plain warning box, without a code
				// lookup.
				this.ShowMessage(2,ex.Message);
			}
		}
        #endregion

        #region WCF Services Call

        /// <summary>
        /// WCF Services Call.Return ReturnDataStructure.
        /// </summary>
        /// <param name="fPage">A WCF Call Class</param>
        /// <param name="sProcName">Procedure Select, Value Assignment</param>
        public ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure CallWCFService(System.Windows.Forms.Form fPage, string sProcName, string[] sParam, object[] sValue)
        {
            // Disables the calling form, loads the name/value pairs into the shared helper and
            // runs the procedure with overload 1. It then restores the cursor, clears the
            // parameters and re-enables the form. sParam and sValue are paired by index, so sValue
            // needs at least as many entries as sParam. A shorter or null array throws, and the
            // catch turns that into a message and a null result.
            try
            {
                fPage.Enabled = false;

                // Clearing first keeps pairs left over from an earlier call that never reached the
                // clear below from being sent with this one.
                clsVal.dHelper.SpParamClear();

                for (int i = 0; i < sParam.Length; i++)
                    clsVal.dHelper.SpParam.Add(sParam[i], sValue[i]);

                //Execute to the Procedure

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // This overload always passes 1. Use the nOverload version for other variants of
                // the same procedure.
                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure returnDataStructure = clsVal.dHelper.ExecuteProc(sProcName, 1);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                //Initialize the Procedure
                clsVal.dHelper.SpParamClear();
                fPage.Enabled = true;

                // Only a negative ReturnInt counts as failure; zero and positive values are
                // returned. On failure, ReturnString is treated as a message code. For example,
                // "CODE|detail" becomes a warning showing the translated code with "(detail)"
                // beneath it.
                if (returnDataStructure.ReturnInt < 0)
                {
                    this.ShowMessage(-1, returnDataStructure.ReturnString);
                    return null;
                }
                return returnDataStructure;
             
            }
            catch (System.Exception ex)
            {
                // An exception may come before the form and cursor were reset above, so both are
                // restored here before the error is shown.
                fPage.Enabled = true;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                this.ShowMessage(2, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// WCF Services Call.Return ReturnDataStructure.
        /// </summary>
        /// <param name="fPage">A WCF Call Class</param>
        /// <param name="sProcName">Procedure Select, Value Assignment</param>
        /// <param name="nOverload">Procedure Overload</param>
        public ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure CallWCFService(System.Windows.Forms.Form fPage, string sProcName, string[] sParam, object[] sValue, int nOverload)
        {
            try
            {
                // Same sequence as the overload above, except that ExecuteProc receives the
                // caller's nOverload.
                fPage.Enabled = false;

                clsVal.dHelper.SpParamClear();

                for (int i = 0; i < sParam.Length; i++)
                    clsVal.dHelper.SpParam.Add(sParam[i], sValue[i]);

                //Execute to the Procedure

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure returnDataStructure = clsVal.dHelper.ExecuteProc(sProcName, nOverload);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                //Initialize the Procedure
                clsVal.dHelper.SpParamClear();
                fPage.Enabled = true;

                if (returnDataStructure.ReturnInt < 0)
                {
                    this.ShowMessage(-1, returnDataStructure.ReturnString);
                    return null;
                }
                return returnDataStructure;

            }
            catch (System.Exception ex)
            {
                fPage.Enabled = true;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                this.ShowMessage(2, ex.Message);
                return null;
            }
        }
     
        /// <summary>
        /// WCF Services Call.Return whether the call succeeded.
        /// </summary>
        /// <param name="fPage">A WCF Call Class</param>
        /// <param name="sProcName">Procedure Select, Value Assignment</param>
        public bool CallWCFServiceBool(System.Windows.Forms.Form fPage, string sProcName, string[] sParam, object[] sValue)
        {
            try
            {
                // Failures have already been shown to the user by CallWCFService, so callers only
                // need the success flag: true for any non-null result.
                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure returnDataStructure = CallWCFService(fPage, sProcName, sParam, sValue);
                if (returnDataStructure == null)
                    return false;
                return true;
            }
            catch (System.Exception ex)
            {
                this.ShowMessage(2, ex.Message);
                return false;
            }
        }
        #endregion

        #region Set Grid Component

        /// <summary>
        /// Data Grid Control Set.
        /// <param name="fPage">A WCF Call Class</param>
        /// <param name="dGrid">Target Data Grid</param>
        /// <param name="sProcName">Procedure Select, Value Assignment</param>
        /// </summary>
		public void SetDataGrid(System.Windows.Forms.Form fPage, ref System.Windows.Forms.DataGrid dGrid, string sProcName, string[] sParam, string[] sValue)
		{
			try
			{
                // The string array is accepted where object[] is expected through array
                // covariance. On failure the grid is bound to an empty DataTable, so its old rows
                // disappear.
                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure rtReturnDataStructure = CallWCFService(fPage, sProcName, sParam, sValue);
                if (rtReturnDataStructure == null)
                {
                    dGrid.DataSource = new DataTable();
                    return;
                }

                // On success the first table becomes the grid source, and ReturnString is read as
                // the comma-separated column widths.
                dGrid.DataSource = rtReturnDataStructure.ReturnDataSet.Tables[0];
                // The source must be assigned first, because SetGridStyle reads the table name and
                // columns from dGrid.DataSource.
                this.SetGridStyle(fPage, ref dGrid, rtReturnDataStructure.ReturnString);
                dGrid.Refresh();
            }
			catch(System.Exception ex)
			{
				this.ShowMessage(2,ex.Message);
			}
		}

        /// <summary>
        /// Data Grid Control Set.
        /// <param name="fPage">A WCF Call Class</param>
        /// <param name="dGrid">Target Data Grid</param>
        /// <param name="dTable">Source Data Table</param>
        /// </summary>
        public void SetDataGrid(System.Windows.Forms.Form fPage, ref System.Windows.Forms.DataGrid dGrid, System.Data.DataTable dTable, string sColWidth)
        {
            try
            {
                // A null table empties the grid rather than leaving the previous data shown.
                // Otherwise the caller supplies the comma-separated widths directly.
                if (dTable == null)
                {
                    dGrid.DataSource = new DataTable();
                    return;
                }

                dGrid.DataSource = dTable;
                this.SetGridStyle(fPage, ref dGrid, sColWidth);
                dGrid.Refresh();
            }
            catch (System.Exception ex)
            {
                this.ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// Set the Data Grids  Style.
        /// <param name="dGrid">Target Data Grid</param>
        /// <param name="sColWidth">Value Column Value</param>
        /// </summary>
        private void SetGridStyle(System.Windows.Forms.Form fPage, ref System.Windows.Forms.DataGrid dGrid, string sColWidth)
        {
            try
            {
                // Widths are matched to columns by position and scaled by clsVal.AddPos. For
                // columns A, BCOLOR, C with "10,0,30" and an AddPos of 2, the widths are A=20,
                // BCOLOR=0 and C=60. A column with no entry gets width 0. A non-numeric entry
                // makes Int32.Parse throw, and then no style is added because the clear below has
                // already run.
                string[] sWidth = sColWidth.Split(',');

                // Removes styles from earlier bindings so they do not build up on each rebind.
                dGrid.TableStyles.Clear();

                // The DataGrid applies a table style only when its MappingName matches the bound
                // table's name.
                System.Windows.Forms.DataGridTableStyle dataGridTableStyle = new System.Windows.Forms.DataGridTableStyle();

                //Making the Mapping Name
                dataGridTableStyle.MappingName = (dGrid.DataSource as System.Data.DataTable).TableName;

                System.Data.DataTable dTable = dGrid.DataSource as System.Data.DataTable;
                // Anonymous methods cannot capture ref parameters, so the grid is copied into a
                // local for the colour callback below.
                System.Windows.Forms.DataGrid dTempGrid = dGrid;
                // As set here, the current row always takes the "S" code in the callback.
                bool bSelRow = true;

                for (int i = 0; i < dTable.Columns.Count; i++)
                {
                    // A per-column style built with the column's index. The header is the
                    // translated column name, falling back to the name itself when no translation
                    // exists.
                    CALLAVIO.Class.clsDataGridStyle dGridStyle = new CALLAVIO.Class.clsDataGridStyle(i);

                    dGridStyle.MappingName = dTable.Columns[i].ColumnName;
                    dGridStyle.HeaderText = this.GetMessageStr(dTable.Columns[i].ColumnName);

                    // Supplies a colour code for each cell: "S" for the grid's current row,
                    // otherwise the text of that row's BCOLOR column. Any failure, such as a
                    // missing BCOLOR column or an out-of-range row, gives "W".
                    dGridStyle.CheckCellColorEvent += new CALLAVIO.Class.CheckCellColorEventHandler(delegate(object sender, CALLAVIO.Class.DataGridCellColorEventArgs e)
                    {
                        try
                        {
                            if (bSelRow)
                            {
                                if (e.Row == dTempGrid.CurrentRowIndex)
                                    e.Color = "S";
                                else
                                    e.Color = dTable.Rows[e.Row]["BCOLOR"].ToString();
                            }
                            else
                            {
                                e.Color = dTable.Rows[e.Row]["BCOLOR"].ToString();
                            }
                        }
                        catch
                        {
                            e.Color = "W";
                        }
                    });

                    // BCOLOR only carries row colours, so it is always hidden, whatever width
                    // entry sits at its position.
                    if (dGridStyle.MappingName == "BCOLOR")
                        dGridStyle.Width = 0;
                    else if (i < sWidth.Length)
                        dGridStyle.Width = System.Int32.Parse(sWidth[i]) * clsVal.AddPos;
                    else
                        dGridStyle.Width = 0;
                    dataGridTableStyle.GridColumnStyles.Add(dGridStyle);
                }
                dGrid.TableStyles.Add(dataGridTableStyle);

            }
            catch (System.Exception ex)
            {
                this.ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// DataGrid control focuse, focuse value return.
        /// <param name="dGrid">Target Data Grid</param>
        /// <param name="sField">Field Name</param>
        /// </summary>
        ///
        public string GetDataGridFocusValue(System.Windows.Forms.DataGrid dGrid, string sField)
        {
            try
            {
                // Returns "" when there is no source or no rows. A source that is not a DataTable
                // reaches GetDataGridRowCount as null, which reports the error there and returns
                // 0. An unknown field name throws below and is reported, and "" is returned.
                if (dGrid.DataSource == null || GetDataGridRowCount(dGrid) == 0)
                    return "";

                return (dGrid.DataSource as System.Data.DataTable).Rows[dGrid.CurrentRowIndex][sField].ToString();
            }
            catch (System.Exception ex)
            {
                this.ShowMessage(2, ex.Message);
                return "";
            }
        }

        /// <summary>
        /// DataGrid Control given row, field value return.
        /// <param name="dGrid">Target Data Grid</param>
        /// <param name="nRow">Row Index</param>
        /// <param name="sField">Field Name</param>
        /// </summary>
        ///
        public string GetDataGridRowValue(System.Windows.Forms.DataGrid dGrid, int nRow, string sField)
        {
            try
            {
                // Only the lower bound of nRow is checked here. A row past the end throws, is
                // reported, and "" is returned.
                if (dGrid.DataSource == null || GetDataGridRowCount(dGrid) == 0 || nRow < 0)
                    return "";

                return (dGrid.DataSource as System.Data.DataTable).Rows[nRow][sField].ToString();
            }
            catch (System.Exception ex)
            {
                this.ShowMessage(2, ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Input a value in a DataGrid. (For readonly cell)
        /// <param name="dGrid">Target Data Grid</param>
        /// <param name="nRow">Row Index</param>
        /// <param name="sField">Field Name</param>
        /// </summary>
        ///
        public bool SetDataGridRowValue(System.Windows.Forms.DataGrid dGrid, int nRow, string sField, object oValue)
        {
            try
            {
                // Writes straight into the DataTable, which is how read-only grid cells get new
                // values. Refresh redraws the grid so the change shows at once.
                if (dGrid.DataSource == null || GetDataGridRowCount(dGrid) == 0 || nRow < 0)
                    return false;

                (dGrid.DataSource as System.Data.DataTable).Rows[nRow][sField] = oValue;
                dGrid.Refresh();
                return true;
            }
            catch (System.Exception ex)
            {
                this.ShowMessage(2, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// ReturnDataGrid Rows Data Count.
        /// <param name="dGrid">Target Data Grid</param>
        /// </summary>
        ///
        public int GetDataGridRowCount(System.Windows.Forms.DataGrid dGrid)
        {
            try
            {
                // A source of another type becomes null after the cast. Rows then throws, and the
                // catch reports it and returns 0.
                if (dGrid.DataSource == null) return 0;
                return (dGrid.DataSource as System.Data.DataTable).Rows.Count;
            }
            catch (System.Exception ex)
            {
                this.ShowMessage(2, ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// DataGrid Control given row Data Delete.
        /// <param name="dGrid">Target Data Grid</param>
        /// <param name="nRow">Row Index</param>
        /// </summary>
        ///
        public bool DataGridRemoveRow(System.Windows.Forms.DataGrid dGrid, int nRow)
        {
            try
            {
                if (dGrid.DataSource == null)
                    return false;
                // Checks both bounds, so an index equal to the row count returns false without an
                // exception.
                if (GetDataGridRowCount(dGrid) == 0 || nRow < 0 || nRow >= this.GetDataGridRowCount(dGrid))
                    return false;

                (dGrid.DataSource as System.Data.DataTable).Rows.RemoveAt(nRow);
                dGrid.Refresh();

                return true;
            }
            catch (System.Exception ex)
            {
                this.ShowMessage(2, ex.Message);
                return false;
            }
        }
        #endregion

        #region Set Combobox

        /// <summary>
        /// Set the ComboBox.
        /// <param name="fPage">A WCF Call Class</param>
        /// <param name="cBox">Target ComboBox</param>
        /// <param name="sProcName">Procedure Select, Value Assignment</param>
        /// </summary>
		public void SetComboBox(System.Windows.Forms.Form fPage, System.Windows.Forms.ComboBox cBox, string sProcName, string[] sParam, string[] sValue)
		{
			try
			{
                // Any failure clears the combo box. On success the first table must contain DSP
                // (shown text) and VAL (value) columns.
                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure rtReturnDataStructure = CallWCFService(fPage, sProcName, sParam, sValue);
                if (rtReturnDataStructure == null)
                {
                    cBox.DataSource = null;
                    return;
                }
                // The member names are set before DataSource so the binding uses them as soon as
                // the table is attached.
                cBox.DisplayMember = "DSP";
                cBox.ValueMember = "VAL";
                cBox.DataSource = rtReturnDataStructure.ReturnDataSet.Tables[0];
                cBox.Refresh();
            }
			catch(System.Exception ex)
			{
				this.ShowMessage(2,ex.Message);
			}
		}
        /// <summary>
        /// Set the ComboBox.
        /// <param name="fPage">A WCF Call Class</param>
        /// <param name="cBox">Target ComboBox</param>
        /// <param name="sProcName">Procedure Select, Value Assignment</param>
        /// </summary>
        public void SetComboBox(System.Windows.Forms.Form fPage, System.Windows.Forms.ComboBox cBox, string sProcName, string[] sParam, string[] sValue, int nOverload)
        {
            try
            {
                // Same as the overload above, but the procedure variant comes from nOverload.
                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure rtReturnDataStructure = CallWCFService(fPage, sProcName, sParam, sValue, nOverload);
                if (rtReturnDataStructure == null)
                {
                    cBox.DataSource = null;
                    return;
                }
                cBox.DisplayMember = "DSP";
                cBox.ValueMember = "VAL";
                cBox.DataSource = rtReturnDataStructure.ReturnDataSet.Tables[0];
                cBox.Refresh();
            }
            catch (System.Exception ex)
            {
                this.ShowMessage(2, ex.Message);
            }
        }
        /// <summary>
        /// Set the ComboBox.
        /// <param name="fPage">A WCF Call Class</param>
        /// <param name="cBox">Target ComboBox</param>
        /// <param name="dTable">Source Data Table</param>
        /// </summary>
        public void SetComboBox(System.Windows.Forms.Form fPage, System.Windows.Forms.ComboBox cBox, System.Data.DataTable dTable)
        {
            try
            {
                // Binds the caller's table directly. It needs the same DSP and VAL columns, and a
                // null table just clears the list.
                cBox.DisplayMember = "DSP";
                cBox.ValueMember = "VAL";
                cBox.DataSource = dTable;
                cBox.Refresh();
            }
            catch (System.Exception ex)
            {
                this.ShowMessage(2, ex.Message);
            }
        }
		#endregion

        #region Set Language

        /// <summary>
        /// Set the language Form.
        /// <param name="fPage">A target Form</param>
        /// </summary>
        public void SetLanguage(System.Windows.Forms.Form fPage)
        {
            try
            {
                // Walks the form's controls, recursing into panels and making their backgrounds
                // transparent. Text boxes keep their text and gain select-all on focus. Every
                // other control with a non-empty Tag gets that Tag translated as its text. The
                // match uses the exact type name, so subclasses of Panel or TextBox fall through
                // to the Tag branch. Each call attaches another focus handler, so repeat calls
                // stack handlers.
                foreach (System.Windows.Forms.Control c in fPage.Controls)
                {
                    if (c.GetType().Name == "Panel")
                    { 
                        c.BackColor = System.Drawing.Color.Transparent;
                        SetLanguage(c as Panel); continue; 
                    }
                    else if (c.GetType().Name == "TextBox")
                    {
                        c.GotFocus += new EventHandler(ctl_GotFocus);
                        continue;
                    }

                    // Convert.ToString turns a null Tag into "", so untagged controls keep their
                    // designer text.
                    if (Convert.ToString(c.Tag) != "")
                        c.Text = this.GetMessageStr(Convert.ToString(c.Tag));
                }
            }
            catch (System.Exception ex)
            {
                this.ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// Attached only to TextBox controls by SetLanguage, so sender is always a TextBox here.
        /// </summary>
        private void ctl_GotFocus(object sender, EventArgs e)
        {
            (sender as TextBox).SelectAll();
        }

        /// <summary>
        /// Set the language Pannel.
        /// <param name="pData">A target Pannel</param>
        /// </summary>
        public void SetLanguage(System.Windows.Forms.Panel pData)
        {
            // Applies the same rules as the form overload to one panel and its nested panels.
            try
            {
                foreach (System.Windows.Forms.Control c in pData.Controls)
                {
                    if (c.GetType().Name == "Panel")
                    {
                        c.BackColor = System.Drawing.Color.Transparent;
                        SetLanguage(c as Panel); 
                        continue;
                    }
                    else if (c.GetType().Name == "TextBox")
                    {
                        c.GotFocus +=new EventHandler(ctl_GotFocus);
                        continue;
                    }
                    
                    if (Convert.ToString(c.Tag) != "")
                        c.Text = this.GetMessageStr(Convert.ToString(c.Tag));
                }
            }
            catch (System.Exception ex)
            {
                this.ShowMessage(2, ex.Message);
            }
        }

        /// <summary>
        /// Return the Message String.
        /// <param name="sCode">A Target Message Code</param>
        /// </summary>
        public string GetMessageStr(string sCode)
        {
            // Falls back to the code itself when there is no matching row or the lookup throws,
            // for example when the language table is missing.
            string sRtnValue = sCode;

            try
            {
                // Single quotes are doubled for the DataTable filter syntax, so "A'B" becomes GLSR
                // = 'A''B'.
                DataRow[] dRow = clsVal.tLanguage.Select(string.Format("GLSR = '{0}'", sCode.Replace("'", "''")));
                if (dRow.Length > 0)
                {
                    // "KOREAN" reads the KOR column and "LOCAL" reads LOC; any other language
                    // setting reads ENG.
                    if (clsVal.sLanguage == "KOREAN")
                        sRtnValue = dRow[0]["KOR"].ToString();
                    else if (clsVal.sLanguage == "LOCAL")
                        sRtnValue = dRow[0]["LOC"].ToString();
                    else
                        sRtnValue = dRow[0]["ENG"].ToString();
                }
                else
                {                    
                    sRtnValue = sCode;
                }
            }
            catch
            {
            }
            return sRtnValue;
        }
        #endregion

        #region Barcode Check

        /// <summary>
        /// Barcode Type Check.
        /// <param name="sData">A Target Barcode</param>
        /// </summary>
        public string GetBarcodeType(string sData)
        {
            try
            {
                // Asks the server for the barcode's type, passing the barcode as A_BARCODE and
                // using this form as the one disabled during the call. The type comes back in
                // ReturnString. Failures have already been shown, and "" is returned.
                string sProcName = "PKGPDA_COMM.GET_BARCODETYPE";
                string[] sParam = { "A_BARCODE" };
                string[] sValue = { sData };

                ELVIVEX.SmartDevice.WCFClient.ReturnDataStructure rtReturnDataStructure = CallWCFService(this, sProcName, sParam, sValue);
                if (rtReturnDataStructure != null)
                    return rtReturnDataStructure.ReturnString;
                return "";
            }
            catch (System.Exception ex)
            {
                this.ShowMessage(2, ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Input Barcode not to feel that it has recognized
        /// <param name="sType">Barcode Type</param>
        /// <param name="sData">A Barcode Data value</param>
        /// </summary>
        public void NotAvailableBarcode(string sType, string sData)
        {
            try
            {
                // ShowMessage splits on '|', so SYS_COMM_0025 is translated and the type and data
                // lines appear in parentheses below it. Any '|' inside sData would cut the text
                // shown at that point.
                this.ShowMessage(-1, "SYS_COMM_0025|Type : " + GetMessageStr(sType) + "\r\nData : " + sData);
            }
            catch (System.Exception ex)
            {
                this.ShowMessage(2, ex.Message);
            }
        }
        #endregion

        #region Message Msg Box View

        /// <summary>
        /// Reruns the load logic: it reapplies the window mode and menu and hides the message
        /// panel.
        /// </summary>
        public void BaseReLoad()
        {
            this.BASE_Load(null, null);
        }
        /// <summary>
        /// Show a message.
        /// <param name="nType">-1 = Warning Box, 0 = Sound and Message Panel, 1 = Yes/No Box, other = Raw Text Box</param>
        /// <param name="sMsgCode">A Message code</param>
        /// </summary>
        public DialogResult ShowMessage(int nType, string sMsgCode)
        {
            // A new DialogResult is the default value, DialogResult.None. Only the Yes/No box
            // (type 1) returns anything else.
            DialogResult res = new DialogResult();

            try
            {
                // The text before the first '|' is the code and the text after it is detail. For
                // "ERR|disk", the text is "[ERR]", the translated text, and "(disk)" on separate
                // lines. Anything after a second '|' is dropped.
                string[] sInfo = sMsgCode.Split('|');
                string sMsgcd = sInfo[0];
                string sMsg = "[" + sMsgcd + "]" + "\r\n" + GetMessageStr(sMsgcd);

                if (sInfo.Length > 1) 
                    sMsg = sMsg + "\r\n" + "(" + sInfo[1] + ")";

                 #region Messsage Type Check

                if (nType == -1)//MessageBox Type
                {
                     MessageBox.Show(sMsg, msCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                }
                else if (nType == 0)//Custom Message Type
                {
                    // The only type that does not block. It plays the OK sound, fills the panel
                    // and starts the timer, which hides the panel about one second later.
                    PlaySound(nType);//Sound Play
                    this.lblMsgTitle.Text = msCaption;
                    this.lblMsgTitle.BackColor = Color.Blue;
                    this.lblMsg.Text = sMsg;
                    this.pnlMsg.Visible = true;
                    this.miMsgShowTime = 1;
                    this.tmrMsg.Enabled = true;
                }
                else if (nType == 1)//MessageBox Type
                {
                    res = MessageBox.Show(sMsg, msCaption, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                }
                else//MessageBox Type
                {
                    // Shows sMsgCode exactly as given, with no code lookup. This is why the catch
                    // blocks pass exception messages with type 2.
                    MessageBox.Show(sMsgCode, msCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                }
                #endregion

                return res;
            }
            catch (System.Exception ex)
            {
                // If building the message fails, the full exception text is shown instead.
                MessageBox.Show(ex.ToString(), msCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                return res;
            }
        }
        #endregion

        #region Sound
        /// <summary>
        /// Beep... sound play.
        /// </summary>
        /// <param name="aiType">0 = OK sound, other = Error sound</param>
        public void PlaySound(int aiType)
        {
            try
            {
                // Builds clsVal.sPath\Sound\ok.wav for type 0 and err.wav for any other type.
                string sPath = "";

                if (aiType == 0) sPath = Path.Combine("Sound", "ok.wav"); else sPath = Path.Combine("Sound", "err.wav");
                // The 0 argument selects the native overload. ASYNC returns immediately while the
                // sound plays, and FILENAME makes the first argument a file path.
                PlaySound(Path.Combine(clsVal.sPath, sPath), 0, (int)SND.SND_ASYNC | (int)SND.SND_FILENAME);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, msCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            }
        }
        #endregion

        #region Custom Function

        /// <summary>
        /// Return a Value
        /// </summary>
        /// <param name="sData">A Target Value</param>
        public string GetValue(string sData)
        {
            try
            {
                // Returns the trimmed text between the first and second colon, or the whole input
                // if it has no colon. For example, "LOT : A12" gives "A12" and "A:B:C" gives "B".
                // A null input throws, is reported, and "" is returned.
                if (sData.IndexOf(":")>-1)
                {
                    string[] sTemp =sData.Split(':');
                    return sTemp[1].Trim();
                }

                return sData;
            }
            catch (System.Exception ex)
            {
                this.ShowMessage(2, ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Input Check Is it a number or not.
        /// </summary>
        ///
        public bool IsNumber(string sStr)
        {
            // An empty string is false. char.IsNumber accepts Unicode numeric characters but not
            // signs or decimal points, so "12.5" and "-3" are false. A null input throws here, and
            // the exception is not caught.
            bool bRtnValue = sStr.Length > 0;
            Char[] temp = sStr.ToCharArray();

            foreach(char c in temp)
            {
               if(!char.IsNumber(c))
               {
                   bRtnValue = false;
                   break;
               }
            }
            return bRtnValue;
        }

        /// <summary>
        /// Return DataTable to XML String
        /// </summary>
        public String GetDataTableToXml(DataTable _dt)
        {
            // A null table yields an empty DocumentElement root.
            if (_dt == null)
                return "<DocumentElement></DocumentElement> ";

            // The copy is renamed, so the caller's table keeps its own name.
            DataTable dt = _dt.Copy();
            if (dt == null)
                return "<DocumentElement></DocumentElement> ";

            // The table name becomes the element name of each row in the XML that WriteXml writes.
            dt.TableName = "Table";

            String xmlTable = string.Empty;
            using (TextWriter writer = new StringWriter())
            {
                dt.WriteXml(writer);
                xmlTable = writer.ToString();
            }

            string pattern = string.Empty;
            string replacement = string.Empty;
            // For each DateTime column, a value written as yyyy-MM-dd followed by a time part
            // becomes plain yyyyMMdd between that column's tags. The pattern is case-insensitive
            // and matches across line breaks.
            foreach (DataColumn col in dt.Columns)
            {
                if (col.DataType == typeof(DateTime))
                {
                    pattern = string.Format("<{0}>(?<year>\\d\\d\\d\\d)-(?<month>\\d\\d)-(?<date>\\d\\d).*?</{0}>"
                        , col.ColumnName);
                    replacement = "${year}${month}${date}";
                    replacement = "<" + col.ColumnName + ">" + replacement + "</" + col.ColumnName + ">";

                    xmlTable = Regex.Replace(xmlTable, pattern, replacement
                        , RegexOptions.Singleline | RegexOptions.IgnoreCase);
                }
            }
            return xmlTable;
        }

        /// <summary>
        /// Call IP String... 
        /// (If abnormal operation of the application to determine the cause of the case)
        /// </summary>
        public string GetIP()
        {
            try
            {
                // Returns the first IPv4 address whose text does not start with "169", which skips
                // link-local 169.254.x.x addresses. It returns empty when none is found or name
                // resolution throws.
                IPHostEntry ipHost = Dns.GetHostEntry(Dns.GetHostName());
                string sRtnValue = string.Empty;
                for (int i = 0; i < ipHost.AddressList.Length; i++)
                {
                    if (ipHost.AddressList[i].AddressFamily == AddressFamily.InterNetwork)
                    {
                        if (ipHost.AddressList[i].ToString().Substring(0, 3) != "169")
                        {
                            sRtnValue = ipHost.AddressList[i].ToString();
                            break;
                        }
                    }
                }
                return sRtnValue;
            }
            catch
            {
                return string.Empty;
            }
        }

        #endregion
    }
}
