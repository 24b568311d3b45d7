using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Public.DBManagement;

namespace Public
{
    public partial class Class1
    {
        public static void SuccessMessage()
        {
            MessageBox.Show("عملیات با موفقیت انجام شد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
        }

        /// <summary>Whether any row of the grid has its check column ticked.</summary>
        public static bool GridHasTik(DataGridView grid, string column)
        {
            foreach (DataGridViewRow r in grid.Rows)
                if (r.Cells[column].Value != null && r.Cells[column].Value != DBNull.Value && Convert.ToBoolean(r.Cells[column].Value))
                    return true;
            return false;
        }

        /// <summary>Keeps the size of a form for the user, the fiscal period and the form.</summary>
        public static void SaveFormSize(string source, int width, int height)
        {
            string con = PublicVars.publicConString;
            MainAction.Execute("delete from formSize where userPK = @u and fpCode = @fp and source = @s", con, "@u", PublicVars.userPK, "@fp", PublicVars.fpCode, "@s", source);
            MainAction.Execute("insert into formSize (userPK, fpCode, source, width, height) values (@u, @fp, @s, @w, @h)", con, "@u", PublicVars.userPK, "@fp", PublicVars.fpCode, "@s", source, "@w", width, "@h", height);
        }

        /// <summary>Keeps the widths of a grid's columns for the user (table colsWidth).</summary>
        public static void SaveColsWidth(string formName, DataGridView grid)
        {
            string con = PublicVars.publicConString;
            MainAction.Execute("delete from colsWidth where userPK = @u and fpCode = @fp and formName = @f and gridName = @g", con, "@u", PublicVars.userPK, "@fp", PublicVars.fpCode, "@f", formName, "@g", grid.Name);
            foreach (DataGridViewColumn c in grid.Columns)
                MainAction.Execute("insert into colsWidth (userPK, fpCode, formName, gridName, colName, size) values (@u, @fp, @f, @g, @c, @s)", con, "@u", PublicVars.userPK, "@fp", PublicVars.fpCode, "@f", formName, "@g", grid.Name, "@c", c.Name, "@s", c.Width);
        }

        /// <summary>The kept widths of a grid's columns: rows of colName and size.</summary>
        public static DataTable GetColsWidth(string formName, string gridName)
        {
            return MainAction.PublicSelectParams("select colName, size from colsWidth where userPK = @u and fpCode = @fp and formName = @f and gridName = @g", "@u", PublicVars.userPK, "@fp", PublicVars.fpCode, "@f", formName, "@g", gridName);
        }

        static void SetInputLanguage(string language)
        {
            foreach (InputLanguage l in InputLanguage.InstalledInputLanguages)
                if (l.Culture.TwoLetterISOLanguageName == language)
                {
                    InputLanguage.CurrentInputLanguage = l;
                    return;
                }
        }

        public static void SetLanguageToEnglish()
        {
            SetInputLanguage("en");
        }

        public static void SetLanguageToPersian()
        {
            SetInputLanguage("fa");
        }

        /// <summary>The path the user picks to save a file to, "" when cancelled.</summary>
        public static string SaveFileDialog(string filter)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                if (filter != string.Empty)
                    dialog.Filter = filter;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : string.Empty;
            }
        }

        /// <summary>Saves a picture of the control as JPEG: fileName.jpg in the folder, or where the user picks when no name is given.</summary>
        public static void GetControlImageJPEG(Control control, string fileName, string folder)
        {
            string path = fileName == string.Empty ? SaveFileDialog("JPEG|*.jpg") : Path.Combine(folder, fileName + ".jpg");
            if (path == string.Empty)
                return;
            using (Bitmap bmp = new Bitmap(Math.Max(1, control.Width), Math.Max(1, control.Height)))
            {
                control.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
                bmp.Save(path, ImageFormat.Jpeg);
            }
        }
    }
}
