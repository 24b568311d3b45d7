/*
 * Holds the state of the warehouse receipt and issue form. Load titles it, loads the customer
 * list, sets the visible columns and starts a new document. Each activation consumes what pickers
 * left in the statics. openPK opens a saved document, darkhastKharidPK fills from a purchase
 * request, and factorHeaderPKForSession copies another document's lines. GetUnit then writes a
 * picked product or warehouse into the current row. The loading flag is held while the form fills
 * the grid itself, so grid1_CellValueChanged does not flag those lines as edited. CheckData and
 * SetShenavarElements run before saving and posting, and printA4OnTime prints through a Stimulsoft
 * report.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using Stimulsoft.Report;
using MainDB = Public.DBManagement.MainDB;

namespace Kharidforoosh
{
    // The state, start and helpers of the receipt / issue form that its other pieces use and none of them holds.
    public partial class ResidHavaleh
    {
        /// <summary>"resid" (warehouse receipt) or "havaleh" (warehouse issue).</summary>
        private string factorType;
        /// <summary>
        /// Either "new" or "edit". It is set by the new-document button and by OpenDocument.
        /// </summary>
        private string status = string.Empty;
        /// <summary>
        /// When a document is opened, firstPK and headerPK take its pk and firstFactorNo its stored
        /// number. All three are 0 for a new document.
        /// </summary>
        private long firstPK = 0;
        private long firstFactorNo = 0;
        private long headerPK = 0;
        /// <summary>
        /// Parallel to comboBox1.Items: the pk at an index belongs to the item at the same index.
        /// </summary>
        private List<long> combo1PK = new List<long>();
        /// <summary>
        /// Both lists are emptied whenever a new document is started.
        /// </summary>
        private ArrayList delPK = new ArrayList();
        private ArrayList deletedRowsPK = new ArrayList();
        private DataTable shenavarTbl = new DataTable();
        private bool goNew = false;
        private bool goEdit = false;
        private bool checkDataStatus = false;
        private string wichCol = string.Empty;
        private bool focusToGrid = false;
        private bool rowDeleted = false;
        private bool doChangeColWidth = false;
        private bool showProductsListOnGrid = true;
        /// <summary>
        /// While true, grid1_CellValueChanged ignores changes, so lines the form fills itself are
        /// not flagged as edited.
        /// </summary>
        private bool loading = false;
        /// <summary>
        /// The party of the document as it was opened.
        /// </summary>
        private long oldCustomerPK = 0;
        /// <summary>
        /// Printed by printA4OnTime, which first re-runs comboBox1_SelectedIndexChanged before
        /// reading these.
        /// </summary>
        private string address = string.Empty;
        private string tel = string.Empty;
        private string nationalCode = string.Empty;
        private string eqtesadiCode = string.Empty;

        /// <summary>Written by the pickers this form opens (ProductSearch1, DepoSearch1, DarkhastKharidList, FactorsList, FactorsListCRMSession, FactorsListResidHavaleh).</summary>
        public static string wichFocus = string.Empty;
        public static long productPk;
        public static string productCode;
        public static string productName;
        public static string serial1;
        public static long depoPk;
        public static string depoCode;
        public static string depoName;
        public static long darkhastKharidPK;
        public static long darkhastKharidCustomer;
        public static long pishFactorForooshPK1;
        public static string exType = string.Empty;
        public static long exPK;
        /// <summary>
        /// Read on activation. FillFromSession sets it back to 0 before doing anything else.
        /// </summary>
        public static long factorHeaderPKForSession;
        /// <summary>A saved document chosen in the list, to open.</summary>
        public static long openPK;

        public ResidHavaleh(string factorType)
        {
            this.factorType = factorType;
            InitializeComponent();
            // The handler is attached after InitializeComponent, once the button exists.
            toolStripButton1.Click += new EventHandler(toolStripButton1_Click);
        }

        private void ResidHavaleh_Load(object sender, EventArgs e)
        {
            Text = factorType == "resid" ? "رسید انبار" : "حواله انبار";
            // Only contacts of type customer in the current fiscal period are listed.
            combo1_Refresh("select pk,code,HAName,haFamily,HOName from contacts where (type = 'customer') and fpCode = " + PublicVars.fpCode + " order by  HAFamily,HAName,HOName ");
            SetVisibleCols();
            // Starting a new document comes after the customer list is filled, since it clears the
            // selection in that list.
            toolStripButton1.PerformClick();
        }

        /// <summary>Applies what the pickers left in this form's statics, once each.</summary>
        private void ResidHavaleh_Activated(object sender, EventArgs e)
        {
            if (openPK > 0)
            {
                // The pk is copied and the static is zeroed before opening, so an activation
                // raised while the document opens does not open it again.
                long pk = openPK;
                openPK = 0;
                OpenDocument(pk);
            }
            if (darkhastKharidPK > 0)
                GetInfoDarkhastKharid();
            if (factorHeaderPKForSession > 0)
                FillFromSession(factorHeaderPKForSession);
            // Applies any pending product or warehouse pick to the current row and then refreshes
            // that row's unit.
            if (grid1.CurrentCell != null)
                GetUnit(grid1.CurrentCell.RowIndex);
        }

        /// <summary>New document: an empty form with the next number and today's date.</summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Held across the clear so the emptied cells are not flagged as edits.
            loading = true;
            ClearData();
            status = "new";
            firstPK = headerPK = firstFactorNo = 0;
            deletedRowsPK.Clear();
            delPK.Clear();
            shenavarTbl.Rows.Clear();
            comboBox1.Enabled = true;
            comboBox1.SelectedIndex = -1;
            // The next free number for this document type.
            nTextBox1.Text = Class1.maxNumberRH(factorType).ToString();
            calendar2.SetDate(Class1.GetCurrentDate());
            loading = false;
        }

        /// <summary>Loads a saved document for editing or deleting.</summary>
        private void OpenDocument(long pk)
        {
            // The type must match, so a receipt pk cannot be opened in the issue form. If nothing
            // is found, the form is left unchanged.
            DataTable h = MainAction.PublicSelectParams("select * from factorHeader where pk = @pk and factorType = @t", "@pk", pk, "@t", factorType);
            if (h.Rows.Count == 0)
                return;
            // The reset sets loading back to false, which is why it is set again on the next line.
            toolStripButton1.PerformClick();
            loading = true;
            status = "edit";
            firstPK = headerPK = pk;
            firstFactorNo = Convert.ToInt64(h.Rows[0]["code"]);
            oldCustomerPK = Convert.ToInt64(h.Rows[0]["customerPK"]);
            nTextBox1.Text = firstFactorNo.ToString();
            nTextBox2.Text = Convert.ToString(h.Rows[0]["darkhastCode"]);
            // Only the first ten characters, the date part, go to the calendar.
            calendar2.SetDate(h.Rows[0]["date"].ToString().Length >= 10 ? h.Rows[0]["date"].ToString().Substring(0, 10) : h.Rows[0]["date"].ToString());
            // A customer that is missing from the list gives index -1, which leaves nothing
            // selected.
            comboBox1.SelectedIndex = combo1PK.IndexOf(oldCustomerPK);
            shenavarTbl = Class1.MakeStringToShenavar(h.Rows[0]["shenavar"].ToString());
            FillLines(pk, true);
            loading = false;
        }

        /// <summary>Adds the lines of a document to the grid; with own, they are this document's saved lines.</summary>
        private void FillLines(long pk, bool own)
        {
            // The lines come back in radif order, then pk order. The left joins keep lines whose
            // product or warehouse row is missing, with those names left blank.
            DataTable b = MainAction.PublicSelectParams("select factorBody.*, products.code as productCode, products.name as productName, products.serialNo, depo.code as depoCode, depo.name as depoName"
                + " from factorBody left join products on products.pk = factorBody.productPK left join depo on depo.pk = factorBody.depoPK where factorBody.headerCode = @h order by factorBody.radif, factorBody.pk", "@h", pk);
            foreach (DataRow r in b.Rows)
            {
                int i = grid1.Rows.Add();
                grid1["kalaPK", i].Value = r["productPK"].ToString();
                grid1["code", i].Value = r["productCode"].ToString();
                grid1["product", i].Value = r["productName"].ToString();
                grid1["product", i].Tag = r["productCode"].ToString();
                grid1["serial", i].Value = r["serialNo"].ToString();
                grid1["anbarPK", i].Value = r["depoPK"].ToString();
                grid1["depo", i].Value = r["depoCode"] + " " + r["depoName"];
                grid1["depo", i].Tag = r["depoCode"].ToString();
                // A null quantity becomes 0. Value and Tag hold the same double.
                grid1["bigUnitQuantity", i].Value = grid1["bigUnitQuantity", i].Tag = Convert.ToDouble(r["bigUnitQuantity"] == DBNull.Value ? 0 : r["bigUnitQuantity"]);
                grid1["littleUnitQuantity", i].Value = grid1["littleUnitQuantity", i].Tag = Convert.ToDouble(r["littleUnitQuantity"] == DBNull.Value ? 0 : r["littleUnitQuantity"]);
                grid1["quan", i].Value = Convert.ToDouble(r["quantity"] == DBNull.Value ? 0 : r["quantity"]);
                grid1["description", i].Value = r["description"].ToString();
                // With own, a line keeps its stored pk and is not flagged. A copied line gets no
                // pk and is flagged edited, so it counts as a line of this document.
                grid1["pk", i].Value = own ? r["pk"] : null;
                grid1["edited", i].Value = own ? "0" : "1";
                GetUnitWithRow(i);
            }
        }

        /// <summary>Fills the lines from an invoice or order chosen in a list (factorHeaderPKForSession); 0 does nothing.</summary>
        private void FillFromSession(long factorPK)
        {
            // Cleared first, so a pk that is not found is not looked up again on every activation.
            factorHeaderPKForSession = 0;
            if (factorPK <= 0)
                return;
            DataTable h = MainAction.PublicSelectParams("select customerPK from factorHeader where pk = @pk", "@pk", factorPK);
            if (h.Rows.Count == 0)
                return;
            loading = true;
            comboBox1.SelectedIndex = combo1PK.IndexOf(Convert.ToInt64(h.Rows[0]["customerPK"]));
            // Only a leading line with no product is removed, so the copied lines start at the
            // top.
            if (grid1.Rows.Count > 0 && !grid1.Rows[0].IsNewRow && grid1["kalaPK", 0].Value == null)
                grid1.Rows.RemoveAt(0);
            FillLines(factorPK, false);
            loading = false;
        }

        /// <summary>The customers list: comboBox1 items with their pks in combo1PK, in the same order.</summary>
        private void combo1_Refresh(string query)
        {
            // Keeps the typed text across the refresh.
            string text = comboBox1.Text;
            comboBox1.Items.Clear();
            combo1PK.Clear();
            foreach (DataRow r in MainAction.PublicSelect(query).Rows)
            {
                comboBox1.Items.Add((r["code"] + " " + r["HAFamily"] + " " + r["HAName"] + " " + r["HOName"]).Trim());
                combo1PK.Add(Convert.ToInt64(r["pk"]));
            }
            comboBox1.Text = text;
        }

        /// <summary>Puts the product or warehouse chosen in a picker into the row, then its unit.</summary>
        private void GetUnit(int row)
        {
            // A row index outside the grid does nothing.
            if (row < 0 || row >= grid1.Rows.Count)
                return;
            if (wichFocus == "product" && !string.IsNullOrEmpty(productCode))
            {
                // The picked value goes on the new-entry row, so a real row is added first. The
                // added row takes that same index: with 3 lines, the entry row is index 3, the
                // added row becomes 3 and the entry row moves to 4.
                if (grid1.Rows[row].IsNewRow)
                    grid1.Rows.Add();
                grid1["kalaPK", row].Value = productPk.ToString();
                grid1["code", row].Value = productCode;
                grid1["product", row].Value = productName;
                grid1["product", row].Tag = productCode;
                grid1["serial", row].Value = serial1;
                // Clearing the code is what makes the pick apply only once, because the check
                // above tests only the code.
                productCode = string.Empty;
            }
            if (wichFocus == "depo" && !string.IsNullOrEmpty(depoCode))
            {
                if (grid1.Rows[row].IsNewRow)
                    grid1.Rows.Add();
                grid1["anbarPK", row].Value = depoPk.ToString();
                grid1["depo", row].Value = depoCode + " " + depoName;
                grid1["depo", row].Tag = depoCode;
                depoCode = string.Empty;
            }
            GetUnitWithRow(row);
        }

        /// <summary>An edited cell marks its line for saving; the quantities keep their number in Tag.</summary>
        private void grid1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Changes made while loading, and changes to the header row, are ignored.
            if (loading || e.RowIndex < 0)
                return;
            string col = grid1.Columns[e.ColumnIndex].Name;
            if (col == "bigUnitQuantity" || col == "littleUnitQuantity")
                grid1[e.ColumnIndex, e.RowIndex].Tag = grid1[e.ColumnIndex, e.RowIndex].Value;
            // Writing to edited raises this event again. Skipping that column stops the event from
            // calling itself.
            if (col != "edited")
                grid1["edited", e.RowIndex].Value = "1";
        }

        /// <summary>The checks of a new document: those of an edited one.</summary>
        private void CheckData()
        {
            // A new document gets the same line checks as an edited one, with nothing more.
            CheckDataEdit();
        }

        /// <summary>Each line needs a product, a warehouse and a quantity above 0; the first failing line is shown.</summary>
        private void CheckDataEdit()
        {
            checkDataStatus = true;
            for (int i = 0; i < grid1.Rows.Count - 1; i++)
            {
                string message = null;
                double quantity;
                if (grid1["kalaPK", i].Value == null || grid1["kalaPK", i].Value.ToString() == string.Empty)
                    message = "کالا در خط شماره  " + (i + 1) + " وارد نشده است ";
                else if (grid1["anbarPK", i].Value == null || grid1["anbarPK", i].Value.ToString() == string.Empty || grid1["anbarPK", i].Value.ToString() == "0")
                    message = "انبار در خط شماره  " + (i + 1) + " وارد نشده است ";
                else if (!double.TryParse(Convert.ToString(grid1["quan", i].Value), out quantity) || quantity <= 0)
                    message = "مقدار در خط شماره  " + (i + 1) + " وارد نشده است ";
                if (message != null)
                {
                    MessageBox.Show(message, "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    grid1.CurrentCell = grid1["product", i];
                    checkDataStatus = false;
                    return;
                }
                // Lines that pass the checks get an empty description instead of null and are
                // flagged edited if they had no flag.
                if (grid1["description", i].Value == null)
                    grid1["description", i].Value = string.Empty;
                if (grid1["edited", i].Value == null)
                    grid1["edited", i].Value = "1";
            }
        }

        /// <summary>Ticks the document's party and warehouses in its shenavar before the vouchers are posted.</summary>
        private void SetShenavarElements()
        {
            Class1 shenc = new Class1();
            // Both groups are unticked first, so a party or warehouse removed from the document
            // does not stay ticked.
            shenavarTbl = shenc.UnTikaShenavarGroupItems(shenavarTbl, Class1.ShenavarGroups.Ashkhas);
            shenavarTbl = shenc.UnTikaShenavarGroupItems(shenavarTbl, Class1.ShenavarGroups.Depo);
            if (comboBox1.SelectedIndex >= 0)
                shenavarTbl = shenc.AddanItemToShenavar(shenavarTbl, Class1.ShenavarGroups.Ashkhas, comboBox1.Text, combo1PK[comboBox1.SelectedIndex]);
            for (int i = 0; i < grid1.Rows.Count - 1; i++)
                if (Class1.IsNumber(Convert.ToString(grid1["anbarPK", i].Value)) && Convert.ToInt64(grid1["anbarPK", i].Value) > 0)
                    shenavarTbl = shenc.AddanItemToShenavar(shenavarTbl, Class1.ShenavarGroups.Depo, Convert.ToString(grid1["depo", i].Value), Convert.ToInt64(grid1["anbarPK", i].Value));
        }

        /// <summary>Prints the document on A4 (print\KharidForoosh\residhavaleh.mrt).</summary>
        private void printA4OnTime()
        {
            try
            {
                // Refreshes address, tel, nationalCode and eqtesadiCode for the selected customer
                // before they are printed.
                comboBox1_SelectedIndexChanged(comboBox1, EventArgs.Empty);
                DataTable dse = new DataTable("rh");
                foreach (string c in new[] { "product", "serial", "depo", "unit", "quantity", "rowDescription" })
                    dse.Columns.Add(c);
                // One report row per grid line except the new-entry row, with the values exactly
                // as shown in the grid.
                for (int i = 0; i < grid1.Rows.Count - 1; i++)
                    dse.Rows.Add(grid1["product", i].Value, grid1["serial", i].Value, grid1["depo", i].Value, grid1["unit", i].Value, grid1["quan", i].Value, grid1["description", i].Value);
                StiReport report = new StiReport();
                // The data is registered first, then the template is loaded from the
                // print\KharidForoosh folder under the program's start-up folder and compiled.
                // Only after that can the variables below be set.
                report.RegData(dse);
                report.Load(Application.StartupPath + "\\print\\KharidForoosh\\residhavaleh.mrt");
                report.Compile();
                report["title"] = Text;
                report["number"] = nTextBox1.Text;
                report["date"] = calendar2.GetDate();
                report["customer"] = comboBox1.Text;
                report["address"] = address;
                report["tel"] = tel;
                report["nationalCode"] = nationalCode;
                report["eqtesadiCode"] = eqtesadiCode;
                // Passing false prints without showing the print dialog.
                report.Print(false);
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing template file, is shown as its message, and
                // nothing is printed.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
