// Stands in for the Telerik WinControls RadGridView: a Windows Forms DataGridView (with the Mono mends of the
// DataGridViewX stand-in) that gives its rows, columns, current row and column, master template and events under
// the grid's own names.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.UI
{
    public class RadGridView : DevComponents.DotNetBar.Controls.DataGridViewX
    {
        private DataGridViewRow lastRow;

        public RadGridView()
        {
            AutoGenerateColumns = false;
            // The new-row line starts off here, while in Telerik AllowAddNewRow starts true.
            AllowUserToAddRows = false;
            Rows = new GridViewRowCollection(this);
            Columns = new GridViewColumnCollection(this);
            MasterTemplate = new GridViewTemplate(this);
            GridNavigator = new GridNavigator(this);
        }

        public new GridViewRowCollection Rows { get; }

        public new GridViewColumnCollection Columns { get; }

        public GridViewTemplate MasterTemplate { get; }

        public GridNavigator GridNavigator { get; }

        /// <summary>
        /// ShowGroupPanel is only stored, as are EnableGrouping, EnableSorting and SortDescriptors
        /// on the template. This grid neither groups nor sorts by them.
        /// </summary>
        public bool ShowGroupPanel { get; set; }

        internal DataGridViewRowCollection BaseRows => base.Rows;

        internal DataGridViewColumnCollection BaseColumns => base.Columns;

        public new DataGridViewRow CurrentRow
        {
            get { return base.CurrentRow; }
            set { GridNavigator.Select(value, CurrentColumn); }
        }

        public GridViewColumn CurrentColumn
        {
            get { return CurrentCell == null ? null : Columns[CurrentCell.ColumnIndex]; }
            set { GridNavigator.Select(CurrentRow, value); }
        }

        // Columns are made for the table's fields that no column shows yet, as the grid does by itself.
        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                if (value is DataTable table)
                {
                    foreach (DataColumn dataColumn in table.Columns)
                    {
                        GridViewColumn column = Columns.Find(dataColumn.ColumnName);
                        if (column == null)
                        {
                            Columns.Add(dataColumn.ColumnName, dataColumn.ColumnName, dataColumn.ColumnName);
                        }
                        else if (column.FieldName == string.Empty)
                        {
                            column.FieldName = dataColumn.ColumnName;
                        }
                    }
                }
                base.DataSource = value;
            }
        }

        public new event CellValidatedEventHandler CellValidated;

        public new event GridViewCellCancelEventHandler CellBeginEdit;

        public new event GridViewCellEventHandler CellValueChanged;

        public event CurrentRowChangedEventHandler CurrentRowChanged;

        protected override void OnCellValidated(DataGridViewCellEventArgs e)
        {
            base.OnCellValidated(e);
            CellValidated?.Invoke(this, new CellValidatedEventArgs(e.RowIndex, Columns[e.ColumnIndex]));
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            base.OnCellBeginEdit(e);
            // These arguments carry no row or column, unlike Telerik's cell event arguments; only
            // Cancel is read back.
            GridViewCellCancelEventArgs args = new GridViewCellCancelEventArgs();
            CellBeginEdit?.Invoke(this, args);
            e.Cancel = e.Cancel || args.Cancel;
        }

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            base.OnCellValueChanged(e);
            CellValueChanged?.Invoke(this, new GridViewCellEventArgs());
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            if (base.CurrentRow != lastRow)
            {
                lastRow = base.CurrentRow;
                if (lastRow != null)
                {
                    // Raised with empty arguments, without the CurrentRow and OldRow that
                    // Telerik's arguments give.
                    CurrentRowChanged?.Invoke(this, new CurrentRowChangedEventArgs());
                }
            }
        }
    }

    // The grid's master template: its settings are the grid's own; BeginInit/EndInit have nothing to do.
    public class GridViewTemplate : ISupportInitialize
    {
        private readonly RadGridView grid;

        internal GridViewTemplate(RadGridView grid)
        {
            this.grid = grid;
        }

        public GridViewColumnCollection Columns => grid.Columns;

        public List<SortDescriptor> SortDescriptors { get; } = new List<SortDescriptor>();

        public TableViewDefinition ViewDefinition { get; set; }

        public bool AllowAddNewRow
        {
            get { return grid.AllowUserToAddRows; }
            set { grid.AllowUserToAddRows = value; }
        }

        public bool AllowDeleteRow
        {
            get { return grid.AllowUserToDeleteRows; }
            set { grid.AllowUserToDeleteRows = value; }
        }

        public bool ShowRowHeaderColumn
        {
            get { return grid.RowHeadersVisible; }
            set { grid.RowHeadersVisible = value; }
        }

        public bool EnableGrouping { get; set; }

        public bool EnableSorting { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class GridNavigator
    {
        private readonly RadGridView grid;

        internal GridNavigator(RadGridView grid)
        {
            this.grid = grid;
        }

        public void Select(DataGridViewRow row, GridViewColumn column)
        {
            if (row != null)
            {
                grid.CurrentCell = row.Cells[column == null ? 0 : column.Index];
            }
        }
    }

    // The rows of the grid, without the row that adds new rows.
    public class GridViewRowCollection
    {
        private readonly RadGridView grid;

        internal GridViewRowCollection(RadGridView grid)
        {
            this.grid = grid;
        }

        public DataGridViewRow this[int index] => grid.BaseRows[index];

        public int Count
        {
            get
            {
                int count = grid.BaseRows.Count;
                return count > 0 && grid.BaseRows[count - 1].IsNewRow ? count - 1 : count;
            }
        }

        public DataGridViewRow AddNew()
        {
            return grid.BaseRows[grid.BaseRows.Add()];
        }

        public void RemoveAt(int index)
        {
            grid.BaseRows.RemoveAt(index);
        }

        public void Clear()
        {
            grid.BaseRows.Clear();
        }
    }

    public class GridViewColumnCollection
    {
        private readonly RadGridView grid;

        internal GridViewColumnCollection(RadGridView grid)
        {
            this.grid = grid;
        }

        public GridViewColumn this[int index] => (GridViewColumn)grid.BaseColumns[index];

        public GridViewColumn this[string name] => (GridViewColumn)grid.BaseColumns[name];

        public int Count => grid.BaseColumns.Count;

        public void Add(GridViewDataColumn column)
        {
            grid.BaseColumns.Add(column);
        }

        public void Add(string name, string headerText, string fieldName)
        {
            Add(new GridViewTextBoxColumn { Name = name, HeaderText = headerText, FieldName = fieldName });
        }

        public void AddRange(params GridViewDataColumn[] columns)
        {
            grid.BaseColumns.AddRange(columns);
        }

        public void Clear()
        {
            grid.BaseColumns.Clear();
        }

        internal GridViewColumn Find(string fieldName)
        {
            foreach (GridViewColumn column in grid.BaseColumns)
            {
                if (string.Equals(column.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)
                    || (column.FieldName == string.Empty && string.Equals(column.Name, fieldName, StringComparison.OrdinalIgnoreCase)))
                {
                    return column;
                }
            }
            return null;
        }
    }
}
