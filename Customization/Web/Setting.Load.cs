using System;
using System.Windows.Forms;
using Public;

namespace Customization.Web
{
    public partial class Setting : Form
    {
        /// <summary>
        /// Opens the web shop's database and FTP site where the other two shop screens find theirs
        /// (the program's settings), gives the picture table its columns, then fills the lists.
        /// </summary>
        private void Setting_Load(object sender, EventArgs e)
        {
            conStringWeb = PublicVars.GetWebConString();
            webFpCode = PublicVars.fpCode;
            ftpHost = PublicVars.webFtpHost;
            ftpUserName = PublicVars.webFtpUser;
            ftpPassword = PublicVars.webFtpPassword;
            ftpFolder = PublicVars.webFtpFolder;
            if (ProductImages.Columns.Count == 0)
            {
                ProductImages.Columns.Add("index", typeof(int));
                ProductImages.Columns.Add("fileName", typeof(string));
                ProductImages.Columns.Add("status", typeof(string));
                ProductImages.Columns.Add("pkweb", typeof(long));
                ProductImages.Columns.Add("image", typeof(byte[]));
                ProductImages.Columns.Add("alttext", typeof(string));
            }
            Rad1_Refresh();
            Rad2_Refresh();
            Rad6_Refresh();
            Rad8_Refresh();
            Grid1_Refresh();
            Grid3_Refresh();
            Grid4_Refresh();
            Grid5_Refresh();
            grid7_Refresh();
            Grid8_Refresh();
            GetInfo();
        }

        /// <summary>Reloads the product list after a save and keeps the same row current.</summary>
        private void Grid1_Select()
        {
            int row = grid1.CurrentCell == null ? 0 : grid1.CurrentCell.RowIndex;
            Grid1_Refresh();
            if (row < grid1.Rows.Count)
            {
                grid1.CurrentCell = grid1["code", row];
            }
        }
    }
}
