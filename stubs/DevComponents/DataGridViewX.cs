// Stands in for the DevComponents DotNetBar DataGridViewX: a plain Windows Forms DataGridView.
using System.ComponentModel;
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

        public void EndInit()
        {
            ((ISupportInitialize)this).EndInit();
        }
    }
}
