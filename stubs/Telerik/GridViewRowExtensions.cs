// Stand-in for the Telerik WinControls grid rows and cells: the row, cell and style members the forms
// use, added to the Windows Forms grid's own rows and cells that the RadGridView stand-in hands out.
// They stand in the global namespace, as the real members need no using line.
using System.Windows.Forms;

public static class GridViewRowExtensions
{
    extension(DataGridViewRow row)
    {
        public bool IsCurrent
        {
            get { return row.DataGridView != null && row.DataGridView.CurrentRow == row; }
            set
            {
                if (value && row.DataGridView != null && row.Cells.Count > 0)
                    row.DataGridView.CurrentCell = row.Cells[0];
            }
        }

        public bool IsSelected
        {
            get { return row.Selected; }
            set { row.Selected = value; }
        }
    }

}

public static class GridViewCellExtensions
{
    extension(DataGridViewCell cell)
    {
        public bool IsSelected
        {
            get { return cell.Selected; }
            set { cell.Selected = value; }
        }
    }

    extension(DataGridViewCellStyle style)
    {
        /// <summary>The grid always paints a cell's own BackColor; the flag only keeps the form's setting.</summary>
        public bool CustomizeFill
        {
            get { return true; }
            set { }
        }
    }
}
