/*
 * Copies the visible columns of a WinForms grid into a new Excel workbook through Office interop
 * and saves it at the path chosen in SaveFileDialog. Nothing happens when the dialog is cancelled.
 */
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace Public
{
    public partial class Class1
    {
        /// <summary>Writes the grid's visible columns, titles first, to an Excel file the user picks.</summary>
        public static void ExportToExcel(DataGridView grid)
        {
            string path = SaveFileDialog("Excel|*.xls");
            if (path == string.Empty)
                return;
            Excel.Application app = new Excel.Application();
            Excel.Workbook book = app.Workbooks.Add(Type.Missing);
            Excel.Worksheet sheet = (Excel.Worksheet)book.Worksheets[1];
            // Counts only visible columns, so the Excel columns stay contiguous when grid columns
            // are hidden. Excel indexes from 1, so titles go in row 1 and grid row r goes in row r
            // + 2.
            int column = 0;
            foreach (DataGridViewColumn c in grid.Columns)
            {
                if (!c.Visible)
                    continue;
                column++;
                sheet.Cells[1, column] = c.HeaderText;
                for (int r = 0; r < grid.Rows.Count; r++)
                    sheet.Cells[r + 2, column] = grid.Rows[r].Cells[c.Index].Value;
            }
            book.SaveAs(path);
            // The workbook is closed without saving again after SaveAs, and then the Excel
            // instance is quit.
            book.Close(false);
            app.Quit();
        }

        public static void ExportToExcelTelerik(Telerik.WinControls.UI.RadGridView grid)
        {
            ExportToExcel(grid);
        }
    }
}
