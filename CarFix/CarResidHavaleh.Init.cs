/*
 * Sets up the document for parts received ("residcarfix") or issued ("havalehcarfix") against a
 * car reception. Pickers hand their choices back through the public static fields and through dPK
 * and receptionPK. CarResidHavaleh_Activated, run when the form regains focus, loads a chosen
 * document or reception, or writes a chosen warehouse or repairman into the current grid line.
 * Each handed-back key is zeroed once used. The lines keep their keys in hidden cells and Tags,
 * and edited lines are marked with "1" in the edited column. The type also chooses the stock
 * voucher posted and the number series.
 */
using Public;
using Public.DBManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace CarFix
{
    public partial class CarResidHavaleh : Form
    {
        /// <summary>
        /// Set by the product picker and read by GetUnit, which clears productPk after use.
        /// </summary>
        public static string productPk;
        public static string productCode;
        public static string productName;
        /// <summary>
        /// depoPK and tamirkarPK are set by the pickers and read in Activated, which zeroes them
        /// once written into a line.
        /// </summary>
        public static long depoPK;
        public static string depoName;
        public static long tamirkarPK;
        private string factorType;
        /// <summary>
        /// A document key to load on the next activation, then moved to firstPK.
        /// </summary>
        private long dPK;
        private long firstPK;
        private long headerPK;
        private long firstFactorNo;
        /// <summary>
        /// A reception key to load on the next activation, then zeroed.
        /// </summary>
        private long receptionPK;
        /// <summary>
        /// Passed along to SodooreAsnad when the stock voucher is posted.
        /// </summary>
        private DataTable shenavarTbl = new DataTable();
        /// <summary>
        /// Users' keys in the same order as the comboBox1 items, so an item index is also a list
        /// index.
        /// </summary>
        private List<long> combo1PK = new List<long>();
        private ArrayList delPK = new ArrayList();
        private ArrayList deletedRowsPK = new ArrayList();
        private bool checkDataStatus;
        private bool d;
        private bool doChangeColWidth;
        private bool focusToGrid;
        private bool goEdit;
        private bool goNew;
        private string wichCol = "nothing";
        /// <summary>
        /// Names the line column a picker was opened for ("depo" or "tamirkar"), so Activated knows
        /// where the result goes.
        /// </summary>
        private string wichFocus = string.Empty;
        private string status = string.Empty;
        private string time = string.Empty;

        /// <summary>factorType is "residcarfix" (parts received) or "havalehcarfix" (parts issued).</summary>
        public CarResidHavaleh(string factorType)
        {
            this.factorType = factorType;
            InitializeComponent();
            // Picked results are read on Activated because the form becomes active again when a
            // picker closes.
            this.Activated += CarResidHavaleh_Activated;
        }

        /// <summary>Takes what the pickers handed back: a document (dPK), a reception, or the warehouse or repairman of the current line (wichFocus).</summary>
        private void CarResidHavaleh_Activated(object sender, EventArgs e)
        {
            // GetInfo loads the document, which is then opened for editing.
            if (dPK > 0)
            {
                GetInfo();
                status = "edit";
                // dPK is checked again after GetInfo before it becomes firstPK, and then cleared
                // so the next activation does not reload it.
                if (dPK > 0)
                    firstPK = dPK;
                dPK = 0;
            }
            // A reception pick starts a document for that reception.
            if (receptionPK > 0)
            {
                GetReceptionTotaly();
                receptionPK = 0;
            }
            // Without a current line, or on the grid's blank new row, there is nowhere to put a
            // warehouse or repairman.
            if (grid1.CurrentCell == null || grid1.Rows[grid1.CurrentCell.RowIndex].IsNewRow)
                return;
            int row = grid1.CurrentCell.RowIndex;
            // The warehouse name is shown in the cell, and its key goes to both the cell Tag and
            // the hidden anbarPK cell.
            if (wichFocus == "depo" && depoPK > 0)
            {
                grid1["depo", row].Value = depoName;
                grid1["depo", row].Tag = depoPK.ToString();
                grid1["anbarPK", row].Value = depoPK.ToString();
                // Marks the line as changed.
                grid1["edited", row].Value = "1";
                depoPK = 0;
            }
            if (wichFocus == "tamirkar" && tamirkarPK > 0)
            {
                // The repairman's name is looked up from his key, which is kept in the cell Tag.
                grid1["tamirkar", row].Value = Class1.GetUserName(tamirkarPK);
                grid1["tamirkar", row].Tag = tamirkarPK;
                grid1["edited", row].Value = "1";
                tamirkarPK = 0;
            }
        }

        /// <summary>The stock voucher of the document: a receipt ("residcarfix") is ResidAnbar (65), an issue HavalehAnbar (66).</summary>
        private int AnbarType
        {
            // Any factorType other than "residcarfix" is treated as an issue.
            get { return factorType == "residcarfix" ? 65 : 66; }
        }

        private void PostAnbar(long pk)
        {
            if (AnbarType == 65)
                SodooreAsnad.ResidAnbar(pk, shenavarTbl, PublicVars.fpCode);
            else
                SodooreAsnad.HavalehAnbar(pk, shenavarTbl, PublicVars.fpCode);
        }

        /// <summary>A quantity typed in a line goes to the cell's Tag, which the save reads, and the line's quantity is counted again.</summary>
        private void grid1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only the two quantity columns of a line that has a product count here.
            string col = grid1.Columns[e.ColumnIndex].Name;
            if ((col != "bigUnitQuantity" && col != "littleUnitQuantity") || grid1["kalaPK", e.RowIndex].Value == null)
                return;
            // The typed quantity is kept as a number in the Tag.
            grid1[col, e.RowIndex].Tag = Convert.ToDouble(grid1[col, e.RowIndex].Value);
            DataTable dt = MainAction.PublicSelectParams("select productsScale.littleScale from products inner join productsScale on products.scale = productsScale.pk where products.pk = @p", "@p", Convert.ToInt64(grid1["kalaPK", e.RowIndex].Value));
            // quan is the big quantity times the product scale's littleScale plus the little
            // quantity; for example, 2 × 12 + 3 = 27. A product without a scale counts 1 little
            // per big, and a column never typed has a null Tag, which converts to 0.
            grid1["quan", e.RowIndex].Value = Convert.ToDouble(grid1["bigUnitQuantity", e.RowIndex].Tag) * (dt.Rows.Count > 0 ? Convert.ToDouble(dt.Rows[0]["littleScale"]) : 1) + Convert.ToDouble(grid1["littleUnitQuantity", e.RowIndex].Tag);
            grid1["edited", e.RowIndex].Value = "1";
        }

        /// <summary>New document: empty lines and reception, the next number, today's date.</summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // status "new" with headerPK 0 marks a document not yet stored, and both lists of
            // removed keys start empty.
            status = "new";
            firstPK = 0;
            headerPK = 0;
            delPK.Clear();
            deletedRowsPK.Clear();
            grid1.Rows.Clear();
            // The next number comes from Class1.maxNumberRH for this document type.
            nTextBox1.Text = Class1.maxNumberRH(factorType).ToString();
            nTextBox2.Text = string.Empty;
            // The reception boxes and their keys are cleared.
            foreach (TextBox t in new TextBox[] { nTextBox3, nTextBox4, nTextBox5, nTextBox6, nTextBox7, textBox1 })
            {
                t.Text = string.Empty;
                t.Tag = null;
            }
            // The date is set to today, and the current time is kept in calendar2.Tag and in time.
            calendar2.SetDate(Class1.GetCurrentDate());
            calendar2.Tag = Class1.GetCurrentTime();
            time = Class1.GetCurrentTime();
            toolStripButton2.Enabled = true;
            toolStripButton3.Enabled = true;
        }

        /// <summary>
        /// Lists users of the fiscal period as "family name", trimmed when a part is missing.
        /// </summary>
        private void Combo1_Refresh()
        {
            comboBox1.Items.Clear();
            combo1PK.Clear();
            DataTable dt = MainAction.PublicSelect("select pk,name,family from users where fpCode = " + PublicVars.fpCode + " order by family,name");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                comboBox1.Items.Add((dt.Rows[i]["family"] + " " + dt.Rows[i]["name"]).Trim());
                combo1PK.Add(Convert.ToInt64(dt.Rows[i]["pk"]));
            }
        }

        /// <summary>
        /// Lists warehouses by code, each item's Tag holding its pk as text, and selects the first
        /// one if any exist.
        /// </summary>
        private void rad1_Reresh()
        {
            radDropDownList1.Items.Clear();
            DataTable dt = MainAction.PublicSelect("select pk,name from depo where fpCode = " + PublicVars.fpCode + " order by code");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                radDropDownList1.Items.Add(new Telerik.WinControls.UI.RadListDataItem { Text = dt.Rows[i]["name"].ToString(), Tag = dt.Rows[i]["pk"].ToString() });
            }
            if (radDropDownList1.Items.Count > 0)
                radDropDownList1.SelectedIndex = 0;
        }

        /// <summary>Puts the product picked in ProductSearch1 on the current line.</summary>
        private void GetUnit()
        {
            // Does nothing until the picker has left a product and a line is current.
            if (string.IsNullOrEmpty(productPk) || grid1.CurrentCell == null)
                return;
            int row = grid1.CurrentCell.RowIndex;
            // On the blank new row a real row is added first; Rows.Add returns the index of the
            // added row.
            if (grid1.Rows[row].IsNewRow)
                row = grid1.Rows.Add();
            InsertInNewLine(row, Convert.ToInt64(productPk));
            // Cleared so the same product is not inserted again on the next call.
            productPk = string.Empty;
        }

        private void GetUnitWithRowIndex(int rowIndex)
        {
            try
            {
                // The line's unit is the little unit of the product's scale.
                DataTable dt = MainAction.PublicSelect("select productsScale.pk,productsUnits.name as unitName,productsUnits.pk as unitCode from products inner join productsScale on products.scale = productsScale.pk inner join productsUnits on productsScale.littleUnit = productsUnits.pk where products.pk = " + Convert.ToInt64(grid1["kalaPK", rowIndex].Value) + " and products.fpCode = " + PublicVars.fpCode);
                grid1["unit", rowIndex].Value = dt.Rows[0]["unitName"].ToString();
                grid1["unit", rowIndex].Tag = dt.Rows[0]["unitCode"].ToString();
                // Any failure, such as a product with no scale row, leaves the line's unit cells
                // as they were.
                grid1["vahedPK", rowIndex].Value = dt.Rows[0]["pk"].ToString();
            }
            catch
            {
            }
        }

        /// <summary>Shows the reception receptionPK: its number, customer and car.</summary>
        private void GetInfoReception()
        {
            // The car model name comes through a left join, so a reception without a model still
            // shows, with an empty model box.
            DataTable dt = MainAction.PublicSelect("select carreception.pk,pCode,customerPK,motorNo,shasiNo,pelakIran,carModel.description as modelName from carreception left join carModel on carModel.pk = carreception.modelPK where carreception.pk = " + receptionPK + " and carreception.fpCode = " + PublicVars.fpCode);
            if (dt.Rows.Count < 1)
                return;
            nTextBox3.Text = dt.Rows[0]["pCode"].ToString();
            // The reception key is kept in the Tag of its number box and the customer key in the
            // Tag of the customer box.
            nTextBox3.Tag = dt.Rows[0]["pk"].ToString();
            nTextBox4.Tag = dt.Rows[0]["customerPK"].ToString();
            // A reception without a customer shows an empty customer name.
            nTextBox4.Text = dt.Rows[0]["customerPK"] == DBNull.Value ? string.Empty : Class1.GetCustomerName(Convert.ToInt64(dt.Rows[0]["customerPK"]));
            nTextBox5.Text = dt.Rows[0]["modelName"].ToString();
            nTextBox6.Text = dt.Rows[0]["motorNo"].ToString();
            nTextBox7.Text = dt.Rows[0]["shasiNo"].ToString();
            textBox1.Text = dt.Rows[0]["pelakIran"].ToString();
        }

        /// <summary>A new document for the reception receptionPK.</summary>
        private void GetReceptionTotaly()
        {
            GetInfoReception();
            // The date and time are reset to now, as for a new document.
            calendar2.SetDate(Class1.GetCurrentDate());
            calendar2.Tag = Class1.GetCurrentTime();
            time = Class1.GetCurrentTime();
        }

        /// <summary>Prints the saved document with the user's default layout.</summary>
        private void printA4OnTime()
        {
            // The layout setting is read again before each print, so a changed default takes
            // effect at once; "2" selects Print2, and any other value selects Print1.
            PublicVars.GetDefCarfixRHPrint();
            if (PublicVars.defCarfixRHPrint == "2")
                Print2();
            else
                Print1();
        }

        private void SetWM(Stimulsoft.Report.StiReport sti)
        {
            // Adds the watermark text and picture configured for this form to the report.
            Class1.SetWMText(this.Name, "CarResidHavaleh", sti);
            Class1.SetWMPic(this.Name, "CarResidHavaleh", sti);
        }
    }
}
