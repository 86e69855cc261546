/*
 * Shows scanned barcode rows in a DataGrid, with an entry box above and count, sum and delete
 * controls below. Pressing Enter raises BcdInputEvent with the typed text, and host code adds rows
 * through AddItem or RefreshItem and can check for duplicates with ExistItem. The delete button
 * only raises BcdDeleteEvent with the grid, and the handler does the removal. After each grid
 * change SetCount recomputes the row count and the QTY total, optionally limited to rows whose
 * PART_NO equals CntPartNo.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace CALLAVIO.UserControls
{
	public class ucBcdList : ucBase
	{
		public delegate void BcdInputEventHandler(string sBcd);
		public event BcdInputEventHandler       BcdInputEvent;

		public delegate void ucBcdListDeleteEventHandler(DataGrid dg);
		public event ucBcdListDeleteEventHandler			BcdDeleteEvent;

        private System.Windows.Forms.TextBox txtBcd;
        private System.Windows.Forms.Label lblBcd;
        public System.Windows.Forms.Panel pnlBcd;
        private System.Windows.Forms.Panel pnlBtn;
        public System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.DataGrid dgList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblCnt;
        private System.Windows.Forms.Label lblSum;
        private System.Windows.Forms.Label label3;

		/// <summary>
		/// Set by dgList_Click to the SERIAL value of the focused row.
		/// </summary>
		private string msClickBcd = "";
		public string Bcd
		{
			get { return txtBcd.Text; }
			set { txtBcd.Text = value;}
		}

		/// <summary>
		/// Null whenever the grid's DataSource is not a DataTable.
		/// </summary>
		public DataTable BcdList
		{
			get { DataTable dtTable = dgList.DataSource as DataTable;
					return dtTable;
				}
		}

		private string msCntPartNo = "";

		/// <summary>
		/// Write-only. Setting it recounts at once, and an empty string means every row is counted.
		/// </summary>
		public string CntPartNo
		{
			set { msCntPartNo = value; SetCount();}
		}

		public DataGrid dataGrid
		{
			get {return dgList;}
		}
		private System.ComponentModel.IContainer components = null;

		public ucBcdList()
		{
			//이 호출은 Windows Form 디자이너에 필요합니다.
			InitializeComponent();

            pnlBcd.BackColor = Color.Transparent;
            pnlBtn.BackColor = Color.Transparent;
            dgList.RowHeadersVisible = false;
            // The Tag holds the message key that GetMessageStr looks up. Appending "" turns a null
            // Tag into an empty key.
            lblBcd.Text = GetMessageStr(lblBcd.Tag + "");
            btnDelete.Text = GetMessageStr(btnDelete.Tag + "");
        }

		private void txtBcd_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				// The text box is not cleared here, so the handler sees the text and can reset it
				// through Bcd.
				if(e.KeyCode == Keys.Enter && txtBcd.Text.Length > 0 && BcdInputEvent != null)
					BcdInputEvent(txtBcd.Text);
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message);
			}
		}

		private void dgList_Click(object sender, System.EventArgs e)
		{
			base.OnClick (e);
			try
			{
				dgList.Refresh();
				msClickBcd = this.GetDataGridFocusValue(dgList, "SERIAL");
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message);
			}
		}

		public void dgList_DoubleClick(object sender, System.EventArgs e)
		{
		}


		public void btnDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				int iIdx = dgList.CurrentRowIndex;
				int iCount = GetDataGridRowCount(dgList);			
				// Returns early when the grid is empty or no row is current.
				if(iCount == 0 || iIdx < 0 || iIdx > iCount) return;
				
				// The handler receives the grid itself and removes rows there. The labels are
				// refreshed only afterwards.
				if(BcdDeleteEvent != null)
					BcdDeleteEvent(dgList);

				dgList.Refresh();
				this.SetCount();
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message);
			}
		}

		public void Init()
		{
			try
			{
				txtBcd.Text = "";				
       			SetDataGrid(dgList, null, null);
				this.SetCount();
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message);
			}	
		}

		public void InitGrid()
		{
			try
			{			
       			SetDataGrid(dgList, null, null);
				SetCount();
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message);
			}	
		}

		public void HideBCDPanel()
		{
			try
			{
				pnlBcd.Visible = false;
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message);
			}
		}

		public void HideBtnPanel()
		{
			try
			{
				pnlBtn.Visible = false;
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message);
			}
		}

		public void ShowBtnPanel()
		{
			try
			{
				pnlBtn.Visible = true;
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message);
			}
		}		

		public bool ExistItem(string sBcd)
		{
			try
			{

				int iRowCnt = GetDataGridRowCount(dgList);
				if (iRowCnt > 0)
				{
					DataRow [] foundRow;	

					DataTable dTable = dgList.DataSource as DataTable;
					// Single quotes are doubled for the filter syntax, so A'B is looked up as
					// 'A''B'.
					foundRow = dTable.Select(string.Format("SERIAL = '{0}'", (sBcd + "").Replace("'", "''")));

					if (foundRow.Length > 0)
					{
						return true;
					}
				}
				return false;
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message);
				// On error it reports the barcode as present, so a caller that rejects duplicates
				// will reject this scan as well.
				return true;
			}	
		}

		public void AddItem(DataTable dTable, string sColWidth)
		{
			try
			{
				int iCount = GetDataGridRowCount(dgList);
				// The first batch binds dTable directly with its column widths. Later batches are
				// copied row by row into the bound table, by the bound table's column names, which
				// must all exist in dTable.
				if (iCount == 0)
				{
					SetDataGrid(dgList, dTable, sColWidth);
					if(GetDataGridRowCount(dgList) > 0)
						dgList.CurrentRowIndex = 0;	
				}
				else
				{
					DataTable dt = dgList.DataSource as DataTable;
					foreach(DataRow row in dTable.Rows)
					{
						DataRow dr = dt.NewRow();
						foreach (DataColumn col in dt.Columns)
							dr[col.ColumnName] = row[col.ColumnName];
						// Each row goes to the top, so a batch A, B ends up as B, A above the
						// older rows, and selecting row 0 shows the newest.
						dt.Rows.InsertAt(dr, 0);
					}
					dgList.CurrentRowIndex = 0;
				}
				this.SetCount();
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message);
			}
		}

		/// <summary>
		/// There is no try/catch, so errors from SetDataGrid reach the caller.
		/// </summary>
		public void RefreshItem(DataTable dtTable, string sColWidth)
		{
			InitGrid();
			SetDataGrid(dgList, dtTable, sColWidth);
			SetCount();
		}

		private void SetCount()
		{
			try
			{
				int iCount = 0;
				double dSum = 0;
				if(GetDataGridRowCount(dgList) > 0)
				{
					if(msCntPartNo == "")
					{
						iCount = GetDataGridRowCount(dgList);
						foreach(DataRow row in (dgList.DataSource as DataTable).Rows)
						{
							// QTY is parsed from its string form. For rows with 2 and 3.5 the
							// labels show 2 and 5.5. A null or non-numeric QTY throws, and the
							// labels keep their old values.
							dSum += double.Parse(row["QTY"] + "");

						}
					}
					else
					{
						// Only rows whose PART_NO matches, with quotes escaped as in ExistItem,
						// are counted and summed.
						DataRow [] rows = (dgList.DataSource as DataTable).Select(string.Format("PART_NO = '{0}'", (msCntPartNo + "").Replace("'", "''")));						
						iCount = rows.Length;
						foreach(DataRow row in rows)	
							dSum += double.Parse(row["QTY"] + "");
					}
				}
				lblCnt.Text = iCount + "";
				lblSum.Text = dSum + "";
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message);
			}
		}

		private void pnlBtn_Click(object sender, System.EventArgs e)
		{
			base.OnClick(e);
		}

		/// <summary> 사용 중인 모든 리소스를 정리합니다. </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 구성 요소 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
            this.pnlBcd = new System.Windows.Forms.Panel();
            this.txtBcd = new System.Windows.Forms.TextBox();
            this.lblBcd = new System.Windows.Forms.Label();
            this.pnlBtn = new System.Windows.Forms.Panel();
            this.lblSum = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblCnt = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnDelete = new System.Windows.Forms.Button();
            this.dgList = new System.Windows.Forms.DataGrid();
            this.pnlBcd.SuspendLayout();
            this.pnlBtn.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBcd
            // 
            this.pnlBcd.Controls.Add(this.txtBcd);
            this.pnlBcd.Controls.Add(this.lblBcd);
            this.pnlBcd.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBcd.Location = new System.Drawing.Point(0, 0);
            this.pnlBcd.Name = "pnlBcd";
            this.pnlBcd.Size = new System.Drawing.Size(234, 21);
            // 
            // txtBcd
            // 
            this.txtBcd.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.txtBcd.Location = new System.Drawing.Point(59, 1);
            this.txtBcd.Name = "txtBcd";
            this.txtBcd.Size = new System.Drawing.Size(175, 18);
            this.txtBcd.TabIndex = 2;
            this.txtBcd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBcd_KeyDown);
            // 
            // lblBcd
            // 
            this.lblBcd.Location = new System.Drawing.Point(0, 1);
            this.lblBcd.Name = "lblBcd";
            this.lblBcd.Size = new System.Drawing.Size(60, 20);
            this.lblBcd.Tag = "BARCODE";
            this.lblBcd.Text = "BARCODE";
            // 
            // pnlBtn
            // 
            this.pnlBtn.Controls.Add(this.lblSum);
            this.pnlBtn.Controls.Add(this.label3);
            this.pnlBtn.Controls.Add(this.lblCnt);
            this.pnlBtn.Controls.Add(this.label1);
            this.pnlBtn.Controls.Add(this.btnDelete);
            this.pnlBtn.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBtn.Location = new System.Drawing.Point(0, 190);
            this.pnlBtn.Name = "pnlBtn";
            this.pnlBtn.Size = new System.Drawing.Size(234, 45);
            this.pnlBtn.Click += new System.EventHandler(this.pnlBtn_Click);
            // 
            // lblSum
            // 
            this.lblSum.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.lblSum.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblSum.Location = new System.Drawing.Point(136, 3);
            this.lblSum.Name = "lblSum";
            this.lblSum.Size = new System.Drawing.Size(95, 19);
            this.lblSum.Tag = "";
            this.lblSum.Text = "0";
            this.lblSum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(92, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(46, 20);
            this.label3.Tag = "";
            this.label3.Text = "Sum :";
            // 
            // lblCnt
            // 
            this.lblCnt.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.lblCnt.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblCnt.Location = new System.Drawing.Point(52, 2);
            this.lblCnt.Name = "lblCnt";
            this.lblCnt.Size = new System.Drawing.Size(32, 19);
            this.lblCnt.Tag = "";
            this.lblCnt.Text = "0";
            this.lblCnt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 20);
            this.label1.Tag = "";
            this.label1.Text = "Count :";
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.SystemColors.MenuText;
            this.btnDelete.ForeColor = System.Drawing.Color.White;
            this.btnDelete.Location = new System.Drawing.Point(0, 23);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(73, 22);
            this.btnDelete.TabIndex = 19;
            this.btnDelete.Tag = "DELETE";
            this.btnDelete.Text = "DELETE";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // dgList
            // 
            this.dgList.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.dgList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgList.Location = new System.Drawing.Point(0, 21);
            this.dgList.Name = "dgList";
            this.dgList.Size = new System.Drawing.Size(234, 169);
            this.dgList.TabIndex = 22;
            this.dgList.DoubleClick += new System.EventHandler(this.dgList_DoubleClick);
            this.dgList.Click += new System.EventHandler(this.dgList_Click);
            // 
            // ucBcdList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.dgList);
            this.Controls.Add(this.pnlBtn);
            this.Controls.Add(this.pnlBcd);
            this.Name = "ucBcdList";
            this.Size = new System.Drawing.Size(234, 235);
            this.pnlBcd.ResumeLayout(false);
            this.pnlBtn.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
