/*
 * Shows the current fpCode's products with a tick column. On accept, it copies the ticked rows
 * into a table of the same shape and acts on them by mode. Modes listed in columns write the value
 * typed in textBox2 into that product column for every ticked row. Other modes hand the copy to
 * the invoice or the barcode printer, or export the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Public.DBManagement;

namespace Public
{
    /// <summary>Picks several products and applies the mode to them: hands them to the invoice (MainFormFactor), prints their barcodes (barcodeprint), exports them (export), or writes the value typed here into one product column for all of them.</summary>
    public partial class ProductsSelect : PickerForm
    {
        /// <summary>Mode -> the products column it changes.</summary>
        static readonly Dictionary<string, string> columns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "lastForooshTime", "lastForooshTime" },
            { "KharidSoodChange", "lastKharidProductSood" },
            { "KharidArziSoodChange", "lastKharidProductSoodArzi" },
            { "minpricecp", "minForooshPrice" },
            { "changepricecparzi", "minForooshPriceArz" },
            { "ns", "ns" },
            { "changeproductdefdepo", "defualtDepo" }
        };

        /// <summary>Products ticked when the dialog opens.</summary>
        public List<long> defProductsPK = new List<long>();

        protected string mode;

        public ProductsSelect(string mode)
            : this(mode, "select pk, code, name, serialNo, barCode from products where fpCode = @fp order by code")
        {
        }

        /// <summary>
        /// checkable has to be set before Fill, because Fill adds the tik column only when it is
        /// true.
        /// </summary>
        protected ProductsSelect(string mode, string sql)
        {
            InitializeComponent();
            this.mode = mode;
            checkable = true;
            Text = "انتخاب کالاها";
            label1.Visible = textBox2.Visible = columns.ContainsKey(mode);
            label1.Text = mode == "changeproductdefdepo" ? "کد انبار" : "مقدار";
            Fill(sql, "@fp", PublicVars.fpCode);
            // Ticking waits for Load because defProductsPK is still its empty initial list while
            // the constructor runs; a caller can fill it before showing the dialog.
            Load += ProductsSelect_Load;
        }

        private void ProductsSelect_Load(object sender, EventArgs e)
        {
            foreach (DataRow row in table.Rows)
                row["tik"] = defProductsPK.Contains(Convert.ToInt64(row["pk"]));
        }

        protected override bool Accept()
        {
            List<DataRow> rows = CheckedRows();
            // Returning false when nothing is ticked keeps the dialog open.
            if (rows.Count == 0)
                return false;
            DataTable chosen = table.Clone();
            foreach (DataRow row in rows)
                chosen.ImportRow(row);
            if (mode == "MainFormFactor")
                DialogData.SetCaller(chosen, "Customization.CylaNo.MainFormFactor.selectGroupProducts");
            else if (mode == "barcodeprint")
                new BarCode.BarcodePrint(chosen).ShowDialog();
            else if (mode == "export")
                Class1.ExportToExcel(grid1);
            else if (columns.ContainsKey(mode))
            {
                double number;
                // Text that parses as a double is stored as a number and anything else as the
                // trimmed string, so "12.5" gives 12.5 while "A1" stays "A1".
                object value = double.TryParse(textBox2.Text.Trim(), out number) ? (object)number : textBox2.Text.Trim();
                if (mode == "changeproductdefdepo")
                {
                    DataTable depo = DialogData.Select("select pk from depo where fpCode = @fp and code = @code", "@fp", PublicVars.fpCode, "@code", value);
                    // An unknown warehouse code returns false before any product is updated, so
                    // the dialog stays open.
                    if (depo.Rows.Count == 0)
                        return false;
                    value = depo.Rows[0]["pk"];
                }
                foreach (DataRow row in rows)
                    MainAction.Execute("update products set [" + columns[mode] + "] = @v where pk = @pk", PublicVars.publicConString, "@v", value, "@pk", row["pk"]);
            }
            return true;
        }
    }
}
