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

        /// <summary>Mono raises CellValidated before it puts the typed text into the cell; .NET commits it first.
        /// Mono then writes the typed text again, so what the handlers left is put back once it has.</summary>
        protected override void OnCellValidated(DataGridViewCellEventArgs e)
        {
            IDataGridViewEditingControl editor = IsCurrentCellInEditMode ? EditingControl as IDataGridViewEditingControl : null;
            if (editor == null)
            {
                base.OnCellValidated(e);
                return;
            }
            DataGridViewCell cell = base[e.ColumnIndex, e.RowIndex];
            // Mono's combo box editor keeps neither the item chosen nor that it changed; its text is the choice.
            ComboBox combo = editor as ComboBox;
            object typed = cell.ParseFormattedValue(combo != null ? combo.Text : editor.EditingControlFormattedValue, cell.InheritedStyle, null, null);
            if (editor.EditingControlValueChanged || combo != null && !Equals(typed, cell.Value))
                cell.Value = typed;
            base.OnCellValidated(e);
            object value = cell.Value;
            BeginInvoke((MethodInvoker)delegate
            {
                if (cell.DataGridView != null && !Equals(cell.Value, value) && Equals(cell.Value, typed))
                    cell.Value = value;
            });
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

        /// <summary>Mono draws no text in a cell whose font is taller than its row; .NET draws the part that fits.</summary>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            string text = e.FormattedValue as string;
            if (e.Handled || e.RowIndex < 0 || e.ColumnIndex < 0 || string.IsNullOrEmpty(text) || e.CellStyle.Font.Height + 4 <= e.CellBounds.Height)
                return;
            e.Paint(e.ClipBounds, e.PaintParts & ~DataGridViewPaintParts.ContentForeground);
            string align = e.CellStyle.Alignment.ToString();
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine
                | (align.EndsWith("Center") ? TextFormatFlags.HorizontalCenter : align.EndsWith("Right") ? TextFormatFlags.Right : TextFormatFlags.Left);
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            TextRenderer.DrawText(e.Graphics, text, e.CellStyle.Font, e.CellBounds, selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor, flags);
            e.Handled = true;
        }

        /// <summary>Mono removes the selected rows on Delete without raising UserDeletingRow and UserDeletedRow; .NET raises them around each row.</summary>
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (e.KeyData != Keys.Delete || !AllowUserToDeleteRows || IsCurrentCellInEditMode || DataSource != null)
                return base.ProcessDataGridViewKey(e);
            DataGridViewRow[] rows = new DataGridViewRow[SelectedRows.Count];
            SelectedRows.CopyTo(rows, 0);
            foreach (DataGridViewRow row in rows)
            {
                if (row.IsNewRow)
                    continue;
                DataGridViewRowCancelEventArgs deleting = new DataGridViewRowCancelEventArgs(row);
                OnUserDeletingRow(deleting);
                if (deleting.Cancel)
                    continue;
                Rows.Remove(row);
                OnUserDeletedRow(new DataGridViewRowEventArgs(row));
            }
            return rows.Length > 0;
        }

        /// <summary>The text columns get cells that convert typed text as .NET does.</summary>
        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            if (e.Column.CellTemplate != null && e.Column.CellTemplate.GetType() == typeof(DataGridViewTextBoxCell))
                e.Column.CellTemplate = new TextBoxCell();
            base.OnColumnAdded(e);
        }

        /// <summary>Mono converts the typed text to the type of the value the cell holds (a text typed over a
        /// handler's true is refused); .NET converts it to the cell's value type.</summary>
        class TextBoxCell : DataGridViewTextBoxCell
        {
            public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
            {
                return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter ?? TypeDescriptor.GetConverter(ValueType));
            }

            /// <summary>Mono keeps a value set on the current cell of the new row hidden; as .NET makes the row a row, the value goes to a row inserted in its place.</summary>
            protected override bool SetValue(int rowIndex, object value)
            {
                DataGridView grid = DataGridView;
                if (grid == null || grid.DataSource != null || rowIndex != grid.NewRowIndex || grid.CurrentCell != this)
                    return base.SetValue(rowIndex, value);
                grid.Rows.Insert(rowIndex, 1);
                grid.CurrentCell = grid[ColumnIndex, rowIndex];
                grid.CurrentCell.Value = value;
                return false;
            }
        }

        protected override DataGridViewRowCollection CreateRowsInstance()
        {
            return new RowCollection(this);
        }

        /// <summary>Mono makes the new row current when the current row above it is removed; .NET the row above it.</summary>
        class RowCollection : DataGridViewRowCollection
        {
            public RowCollection(DataGridView grid) : base(grid)
            {
            }

            public override void Remove(DataGridViewRow row)
            {
                DataGridViewCell cell = DataGridView.CurrentCell;
                int index = row.Index;
                if (cell != null && cell.RowIndex == index && index > 0 && index + 1 < Count && this[index + 1].IsNewRow)
                    DataGridView.CurrentCell = DataGridView[cell.ColumnIndex, index - 1];
                base.Remove(row);
            }
        }

        public void EndInit()
        {
            ((ISupportInitialize)this).EndInit();
        }
    }
}
