/*
 * Reads the first sheet of the chosen workbook into a table of strings with ReadSheet, then
 * handles its rows according to kind. A transfer hands over the whole table, products are updated
 * by code, and every other kind is inserted row by row. Write builds each statement from the sheet
 * columns the target table also has, and the label reports how many statements ran.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Public.DBManagement;
using Excel = Microsoft.Office.Interop.Excel;

namespace Public
{
    /// <summary>Imports the rows of the kind it names from a workbook whose first row names the columns: new contacts, products or services,
    /// changes to products found by code, warehouse transfers, or the lines of one transfer handed to AnbarToAnbar.ExcelToFactorDT.
    /// Without a lock the trial limits of the contacts and products screens hold here too.</summary>
    public partial class DataImport : Form
    {
        string kind;

        public DataImport(string kind)
        {
            InitializeComponent();
            this.kind = kind;
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            if (ofd.ShowDialog() == DialogResult.OK)
                textBox1.Text = ofd.FileName;
        }

        private void buttonX2_Click(object sender, EventArgs e)
        {
            if (!File.Exists(textBox1.Text))
                return;
            DataTable sheet = ReadSheet(textBox1.Text);
            int count = 0;
            if (kind == "anbartoanbar")
            {
                // The sheet is not written here; it goes to the transfer form's ExcelToFactorDT
                // field, and all its rows are counted.
                DialogData.SetCaller(sheet, "Kharidforoosh.AnbarToAnbar.ExcelToFactorDT");
                count = sheet.Rows.Count;
            }
            else if (kind == "productsdetail" || kind == "avaleDoreProducts")
            {
                // Needs a code column: each row updates the products of the current fp with that
                // code, matched through the extra @code parameter.
                foreach (DataRow row in sheet.Rows)
                    count += Write(row, "update products set {0} where code = @code and fpCode = @fp", "products", "@code", row["code"]);
            }
            else
            {
                string table = kind == "contacts" ? "contacts" : kind == "anbartoanbar2" ? "anbartoanbar" : "products";
                // Only contacts, products and khadamat are limited; khadamat counts only type 4
                // products, and any other kind gets null and no check.
                string limit = kind == "contacts" ? "select count(pk) from contacts where fpCode = @fp" : kind == "products" ? "select count(pk) from products where fpCode = @fp"
                    : kind == "khadamat" ? "select count(pk) from products where type = 4 and fpCode = @fp" : null;
                if (table == "products" && !sheet.Columns.Contains("type"))
                    sheet.Columns.Add("type");
                foreach (DataRow row in sheet.Rows)
                {
                    // && binds before ||, so khadamat rows always get type 4, while other product
                    // rows get 1 only where the cell is empty.
                    if (kind == "khadamat" || table == "products" && row["type"] == DBNull.Value)
                        row["type"] = kind == "khadamat" ? "4" : "1";
                    // Checked before each insert: with 15 records one row is written, the next
                    // check sees 16, the notice shows and the remaining rows are skipped.
                    if (!PublicVars.hasLock && limit != null && Convert.ToInt64(MainAction.PublicScalarParams(limit, "@fp", PublicVars.fpCode)) >= 16)
                    {
                        new ExamVersion().ShowDialog();
                        break;
                    }
                    count += Write(row, "insert into [" + table + "] (fpCode, {0}) values (@fp, {1})", table);
                }
            }
            label1.Text = count + " ردیف وارد شد";
        }

        /// <summary>Runs the statement with the row's columns that the table has ({0}: "[c] = @v0, ..." for an update, or the column list with {1} the values).</summary>
        int Write(DataRow row, string sql, string table, params object[] more)
        {
            // Queried only for its columns, so sheet columns the table lacks are left out, as are
            // pk and fpCode, which the insert sets itself through @fp.
            DataTable target = MainAction.PublicSelectParams("select * from [" + table + "] limit 0");
            List<string> cols = new List<string>();
            // Name and value pairs: @fp first, then the caller's extra pairs, then @v0, @v1 and so
            // on for the kept columns in sheet order.
            List<object> p = new List<object> { "@fp", PublicVars.fpCode };
            p.AddRange(more);
            foreach (DataColumn c in row.Table.Columns)
                if (target.Columns.Contains(c.ColumnName) && c.ColumnName.ToLower() != "pk" && c.ColumnName.ToLower() != "fpcode")
                {
                    cols.Add(c.ColumnName);
                    p.Add("@v" + (cols.Count - 1));
                    p.Add(row[c]);
                }
            if (cols.Count == 0)
                return 0;
            string set = string.Empty, names = string.Empty, values = string.Empty;
            for (int i = 0; i < cols.Count; i++)
            {
                // Sheet columns code, name and price against a table without price give set
                // "[code] = @v0, [name] = @v1", names "[code], [name]" and values "@v0, @v1".
                set += (i > 0 ? ", [" : "[") + cols[i] + "] = @v" + i;
                names += (i > 0 ? ", [" : "[") + cols[i] + "]";
                values += (i > 0 ? ", @v" : "@v") + i;
            }
            // An update uses only {0}; an insert gets the column list in {0} and the values in
            // {1}.
            MainAction.Execute(string.Format(sql, sql.StartsWith("update") ? set : names, values), PublicVars.publicConString, p.ToArray());
            return 1;
        }

        /// <summary>The first sheet: its first row gives the column names, each later row a row.</summary>
        static DataTable ReadSheet(string file)
        {
            Excel.Application app = new Excel.ApplicationClass();
            Excel.Workbook book = app.Workbooks.Open(file);
            Excel.Range used = ((Excel.Worksheet)book.Worksheets[1]).UsedRange;
            // Cell count over row count gives the width: a 5 by 3 range holds 15 cells, so cols is
            // 3.
            int rows = used.Rows.Count, cols = used.Count / rows;
            DataTable dt = new DataTable();
            for (int c = 1; c <= cols; c++)
                dt.Columns.Add(Convert.ToString((used.Cells[1, c] as Excel.Range).Value2).Trim());
            for (int r = 2; r <= rows; r++)
            {
                DataRow dr = dt.NewRow();
                for (int c = 1; c <= cols; c++)
                {
                    object v = (used.Cells[r, c] as Excel.Range).Value2;
                    // Excel counts from 1 and the DataRow from 0; empty cells become DBNull and
                    // the rest trimmed strings.
                    dr[c - 1] = v == null ? (object)DBNull.Value : v.ToString().Trim();
                }
                dt.Rows.Add(dr);
            }
            app.Quit();
            return dt;
        }
    }
}
