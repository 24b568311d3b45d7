// Stands in for the DevComponents DotNetBar DataGridViewX: a plain Windows Forms DataGridView.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public class DataGridViewX : DataGridView
    {
        public void BeginInit()
        {
            ((ISupportInitialize)this).BeginInit();
        }

        /// <summary>Finds the column by name ignoring case, as Windows Forms does (Mono compares names exactly).</summary>
        public new DataGridViewCell this[string columnName, int rowIndex]
        {
            get { return base[ColumnIndex(columnName), rowIndex]; }
            set { base[ColumnIndex(columnName), rowIndex] = value; }
        }

        private int ColumnIndex(string columnName)
        {
            foreach (DataGridViewColumn column in Columns)
            {
                if (string.Equals(column.Name, columnName, System.StringComparison.OrdinalIgnoreCase))
                {
                    return column.Index;
                }
            }
            return -1;
        }

        /// <summary>The cells whose CellValueChanged is being raised.</summary>
        private readonly HashSet<Point> changing = new HashSet<Point>();

        /// <summary>Mono raises CellValueChanged also when a cell is set to the value it holds; a handler that sets its own cell is not called again, as in .NET.</summary>
        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            Point cell = new Point(e.ColumnIndex, e.RowIndex);
            if (cell == typedCell && changing.Add(cell))
            {
                // Mono writes the typed text into the cell again after CellValidated; what the handlers made of it stays, as in .NET.
                typedCell = new Point(-1, -1);
                try
                {
                    this[e.ColumnIndex, e.RowIndex].Value = typedResult;
                }
                finally
                {
                    changing.Remove(cell);
                }
                return;
            }
            if (!changing.Add(cell))
                return;
            try
            {
                base.OnCellValueChanged(e);
            }
            finally
            {
                changing.Remove(cell);
            }
        }

        /// <summary>The cell whose typed text Mono is still to write, and the value the handlers left in it.</summary>
        private Point typedCell = new Point(-1, -1);
        private object typedResult;

        /// <summary>Mono raises CellValidated before it puts the typed text into the cell (and no longer counts the cell dirty); .NET commits it first.</summary>
        protected override void OnCellValidated(DataGridViewCellEventArgs e)
        {
            IDataGridViewEditingControl editor = EditingControl as IDataGridViewEditingControl;
            bool typed = !IsCurrentCellDirty && editor != null && editor.EditingControlValueChanged && CurrentCell != null && CurrentCell.RowIndex == e.RowIndex && CurrentCell.ColumnIndex == e.ColumnIndex;
            if (IsCurrentCellDirty)
                CommitEdit(DataGridViewDataErrorContexts.Commit);
            else if (typed)
                CurrentCell.Value = CurrentCell.ParseFormattedValue(editor.GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Commit), CurrentCell.InheritedStyle, null, null);
            base.OnCellValidated(e);
            if (typed && e.RowIndex < Rows.Count)
            {
                typedCell = new Point(e.ColumnIndex, e.RowIndex);
                typedResult = this[e.ColumnIndex, e.RowIndex].Value;
            }
        }

        protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
        {
            typedCell = new Point(-1, -1);
            base.OnCellEndEdit(e);
        }

        /// <summary>Mono drops what is typed into the new row; as .NET makes it a row, the edit moves to a row inserted in its place.</summary>
        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            base.OnCellBeginEdit(e);
            if (e.Cancel || DataSource != null || e.RowIndex < 0 || !Rows[e.RowIndex].IsNewRow)
                return;
            e.Cancel = true;
            Rows.Insert(e.RowIndex, 1);
            CurrentCell = this[e.ColumnIndex, e.RowIndex];
            BeginEdit(false);
        }

        public void EndInit()
        {
            ((ISupportInitialize)this).EndInit();
        }
    }
}
