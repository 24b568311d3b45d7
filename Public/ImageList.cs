using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Public
{
    /// <summary>The pictures attached to a document: edits, in place, the caller's image table handed over in the static tbl ("image" column); the caller saves it with its document.</summary>
    public partial class ImageList : Form
    {
        public static DataTable tbl = new DataTable();

        public ImageList(string source)
        {
            InitializeComponent();
        }

        public void RefreshData()
        {
            if (tbl == null)
                tbl = new DataTable();
            if (!tbl.Columns.Contains("image"))
                tbl.Columns.Add("image", typeof(byte[]));
            grid1.DataSource = tbl;
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Images|*.jpg;*.jpeg;*.png;*.bmp;*.gif";
            if (ofd.ShowDialog() != DialogResult.OK)
                return;
            DataRow dr = tbl.NewRow();
            dr["image"] = File.ReadAllBytes(ofd.FileName);
            tbl.Rows.Add(dr);
        }

        private void buttonX2_Click(object sender, EventArgs e)
        {
            if (grid1.CurrentRow != null && grid1.CurrentRow.DataBoundItem != null)
                tbl.Rows.Remove(((DataRowView)grid1.CurrentRow.DataBoundItem).Row);
        }
    }
}
