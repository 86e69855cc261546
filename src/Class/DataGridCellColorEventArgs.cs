using System;

namespace CALLAVIO.Class
{
    /// <summary>
    /// 셀 색상 이벤트 인자 (Color: R, G, B, Y, O, S, W)
    /// </summary>
    public class DataGridCellColorEventArgs : EventArgs
    {
        /// <summary>
        /// Handlers may overwrite Color; Paint reads it back after the event returns.
        /// </summary>
        public int Row;
        public int Column;
        /// <summary>
        /// One-letter code: R red, G green, B blue, Y yellow, O orange, S navy (selected row), W or
        /// anything else white.
        /// </summary>
        public string Color;

        public DataGridCellColorEventArgs(int row, int column, string color)
        {
            Row = row;
            Column = column;
            Color = color;
        }
    }
}
