/*
 * Lets a DataGrid text column pick each cell's colours at paint time. Every time the grid paints a
 * cell of this column, Paint raises CheckCellColorEvent with the row number, the column index
 * fixed at construction and the value "W". The subscriber writes a one-letter code into the event
 * args, and Paint turns that code into a background and text brush before the base class draws the
 * cell. With no subscriber, the grid's own brushes are used unchanged.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CALLAVIO.Class
{
    /// <summary>
    /// 셀 색상을 이벤트로 지정하는 부분
    /// </summary>
    internal class clsDataGridStyle : DataGridTextBoxColumn
    {
        /// <summary>
        /// Raised once per painted cell; subscribers set e.Color to choose the colours for that
        /// row.
        /// </summary>
        public event CheckCellColorEventHandler CheckCellColorEvent;
        /// <summary>
        /// Paint receives only the row number, so the column index is stored here and handed to
        /// every event.
        /// </summary>
        private int _col;

        /// <summary>
        /// Initializes a new instance of the <see cref="clsDataGridStyle"/> class.
        /// </summary>
        /// <param name="column">The column.</param>
        public clsDataGridStyle(int column)
        {
            _col = column;
        }
        /// <summary>
        /// Paints the specified g.
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="Bounds">The bounds.</param>
        /// <param name="Source">The source.</param>
        /// <param name="RowNum">The row num.</param>
        /// <param name="BackBrush">The back brush.</param>
        /// <param name="ForeBrush">The fore brush.</param>
        /// <param name="AlignToRight">if set to <c>true</c> [align to right].</param>
        protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, Brush BackBrush, Brush ForeBrush, bool AlignToRight)
        {
            string sEdit = "W";

            if (CheckCellColorEvent != null)
            {
                DataGridCellColorEventArgs e = new DataGridCellColorEventArgs(RowNum, _col, sEdit);
                CheckCellColorEvent(this, e);

                // For example, a handler that sets "Y" gets a yellow background with black text;
                // any code not listed here, including empty or null, falls to white with black
                // text.
                if (e.Color == "R")
                {
                    BackBrush = new SolidBrush(Color.Red);
                    ForeBrush = new SolidBrush(Color.White);
                }
                else if (e.Color == "G")
                {
                    BackBrush = new SolidBrush(Color.Green);
                    ForeBrush = new SolidBrush(Color.White);
                }
                else if (e.Color == "B")
                {
                    BackBrush = new SolidBrush(Color.Blue);
                    ForeBrush = new SolidBrush(Color.White);
                }
                else if (e.Color == "Y")
                {
                    BackBrush = new SolidBrush(Color.Yellow);
                    ForeBrush = new SolidBrush(Color.Black);
                }
                else if (e.Color == "O")
                {
                    BackBrush = new SolidBrush(Color.Orange );
                    ForeBrush = new SolidBrush(Color.Black);
                }
                else if (e.Color == "S")
                {
                    BackBrush = new SolidBrush(Color.Navy);
                    ForeBrush = new SolidBrush(Color.White);
                }
                else
                {
                    BackBrush = new SolidBrush(Color.White);
                    ForeBrush = new SolidBrush(Color.Black);
                }
            }
            base.Paint(g, Bounds, Source, RowNum, BackBrush, ForeBrush, AlignToRight);
            // The brushes are disposed only when the branch above replaced them, leaving the
            // caller's brushes to their owner.
            if (CheckCellColorEvent != null)
            {
                BackBrush.Dispose();
                ForeBrush.Dispose();
            }
        }
    }

    public delegate void CheckCellColorEventHandler(object sender, DataGridCellColorEventArgs e);

}
