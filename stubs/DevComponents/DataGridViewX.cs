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

        /// <summary>Mono raises CellValidated before it puts the typed text into the cell; .NET commits it first.</summary>
        protected override void OnCellValidated(DataGridViewCellEventArgs e)
        {
            if (IsCurrentCellDirty)
                CommitEdit(DataGridViewDataErrorContexts.Commit);
            base.OnCellValidated(e);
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

        /// <summary>Mono keeps rows at the height of the grid's font and draws no text in a cell whose own font is taller; rows made once the grid is shown fit their columns' fonts.</summary>
        protected override void OnHandleCreated(System.EventArgs e)
        {
            foreach (DataGridViewColumn column in Columns)
                RowTemplate.Height = System.Math.Max(RowTemplate.Height, (column.DefaultCellStyle.Font ?? DefaultCellStyle.Font ?? Font).Height + 6);
            // Reading the template's height gave it a style, and Mono would hand that one style object to every new row.
            RowTemplate.DefaultCellStyle = null;
            base.OnHandleCreated(e);
        }

        public void EndInit()
        {
            ((ISupportInitialize)this).EndInit();
        }
    }
}
