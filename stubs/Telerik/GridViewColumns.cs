// Stands in for the Telerik WinControls grid columns (GridViewColumn, GridViewDataColumn and the
// text box, check box and image columns): DataGridView columns with the grid's property names.
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public class GridViewColumn : DataGridViewColumn
    {
        public GridViewColumn()
            : this(new DataGridViewTextBoxCell())
        {
        }

        protected GridViewColumn(DataGridViewCell cellTemplate)
            : base(cellTemplate)
        {
        }

        public string FieldName
        {
            get { return DataPropertyName; }
            set { DataPropertyName = value; }
        }

        public bool IsVisible
        {
            get { return Visible; }
            set { Visible = value; }
        }

        public bool AllowResize
        {
            get { return Resizable != DataGridViewTriState.False; }
            set { Resizable = value ? DataGridViewTriState.True : DataGridViewTriState.False; }
        }

        public int MinWidth
        {
            get { return MinimumWidth; }
            set { MinimumWidth = value; }
        }

        /// <summary>
        /// AllowSort, AllowGroup, EnableExpressionEditor and SortOrder are only stored here.
        /// Nothing sorts, groups or opens an editor by them, as Telerik's grid does.
        /// </summary>
        public bool AllowSort { get; set; }

        public bool AllowGroup { get; set; }

        public bool EnableExpressionEditor { get; set; }

        public RadSortOrder SortOrder { get; set; }
    }

    public class GridViewDataColumn : GridViewColumn
    {
        public GridViewDataColumn()
        {
        }

        protected GridViewDataColumn(DataGridViewCell cellTemplate)
            : base(cellTemplate)
        {
        }
    }

    public class GridViewTextBoxColumn : GridViewDataColumn
    {
    }

    public class GridViewCheckBoxColumn : GridViewDataColumn
    {
        public GridViewCheckBoxColumn()
            : base(new DataGridViewCheckBoxCell())
        {
        }
    }

    public class GridViewImageColumn : GridViewDataColumn
    {
        public GridViewImageColumn()
            : base(new DataGridViewImageCell())
        {
        }

        private ImageLayout imageLayout;

        public ImageLayout ImageLayout
        {
            get { return imageLayout; }
            set
            {
                imageLayout = value;
                ((DataGridViewImageCell)CellTemplate).ImageLayout = value == ImageLayout.Zoom ? DataGridViewImageCellLayout.Zoom
                    : value == ImageLayout.Stretch ? DataGridViewImageCellLayout.Stretch : DataGridViewImageCellLayout.Normal;
            }
        }
    }

    /// <summary>
    /// Only None and Ascending exist here, while Telerik's RadSortOrder also has Descending.
    /// </summary>
    public enum RadSortOrder
    {
        None,
        Ascending
    }

    public class TableViewDefinition
    {
    }
}
