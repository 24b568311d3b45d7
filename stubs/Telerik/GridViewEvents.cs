// Stands in for the Telerik WinControls grid event arguments and handlers (cell validated, cell
// begin edit, cell value changed, current row changed).
using System;
using System.ComponentModel;

namespace Telerik.WinControls.UI
{
    public delegate void CellValidatedEventHandler(object sender, CellValidatedEventArgs e);

    public delegate void GridViewCellCancelEventHandler(object sender, GridViewCellCancelEventArgs e);

    public delegate void GridViewCellEventHandler(object sender, GridViewCellEventArgs e);

    public delegate void CurrentRowChangedEventHandler(object sender, CurrentRowChangedEventArgs e);

    public class CellValidatedEventArgs : EventArgs
    {
        public CellValidatedEventArgs(int rowIndex, GridViewColumn column)
        {
            RowIndex = rowIndex;
            Column = column;
        }

        public int RowIndex { get; }

        public GridViewColumn Column { get; }

        public int ColumnIndex => Column.Index;
    }

    public class GridViewCellCancelEventArgs : CancelEventArgs
    {
    }

    public class GridViewCellEventArgs : EventArgs
    {
    }

    public class CurrentRowChangedEventArgs : EventArgs
    {
    }
}
