/*
 * Gives user controls the BASE grid and message helpers by forwarding each call to one BASE
 * instance, which is created on first use.
 */
using System.Data;
using System.Windows.Forms;
using CALLAVIO.Forms.COM;

namespace CALLAVIO.UserControls
{
	/// <summary>
	/// Base of the user controls: the BASE form helpers they use.
	/// </summary>
	public class ucBase : UserControl
	{
		private BASE mBase;

		private BASE Base
		{
			get { if (mBase == null) mBase = new BASE(); return mBase; }
		}

		public string GetMessageStr(string sCode)
		{
			return Base.GetMessageStr(sCode);
		}

		public string GetDataGridFocusValue(DataGrid dGrid, string sField)
		{
			return Base.GetDataGridFocusValue(dGrid, sField);
		}

		public int GetDataGridRowCount(DataGrid dGrid)
		{
			return Base.GetDataGridRowCount(dGrid);
		}

		public void SetDataGrid(DataGrid dGrid, DataTable dTable, string sColWidth)
		{
			// FindForm is null until the control sits on a form, and BASE then gets that null.
			Base.SetDataGrid(this.FindForm(), ref dGrid, dTable, sColWidth);
		}
	}
}
