/*
 * Base form for bank deposit screens; subclasses supply the deposit table, title and persistence.
 * The constructor builds the form, loads the bank and cash box combos, then calls New, which
 * suggests the next number, resets date and amount, and lists the table's deposits. Saving, by
 * button or F2, validates the inputs, maps the combo choices back to their pks, hands everything
 * to the virtual Save, then calls New again for the next document.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace Khazaneh
{
    /// <summary>
    /// What the bank deposit screens share: a numbered document of a date, a bank account (bank1)
    /// and an amount, optionally taken from a cash box (sandoq), saved with F2 or the save button
    /// and listed below with the period's other deposits.
    /// </summary>
    public class BankDeposit : Form
    {
        protected readonly NumericTextBox.NTextBox nTextBox2 = new NumericTextBox.NTextBox();
        protected readonly WindowsFormsControlLibrary1.Calendar calendar1 = new WindowsFormsControlLibrary1.Calendar();
        protected readonly ComboBox comboBox1 = new ComboBox();
        protected readonly ComboBox comboBox2 = new ComboBox();
        protected readonly NumericTextBox.NTextBox nTextBox1 = new NumericTextBox.NTextBox();
        protected readonly Button buttonX1 = new Button();
        protected readonly DataGridView grid1 = new DataGridView();
        /// <summary>
        /// Deposit table name, used both for numbering in NextCode and for the list query in New.
        /// </summary>
        readonly string table;
        /// <summary>
        /// When true, a cash box combo is shown and must be chosen, and the list joins the bank on
        /// column bankPK instead of bank.
        /// </summary>
        readonly bool withSandoq;
        /// <summary>
        /// Rows behind comboBox1 and comboBox2, in the same order as the combo items, so a
        /// SelectedIndex is also a row index. Cash boxes are loaded even when withSandoq is false.
        /// </summary>
        DataTable banks, sandoqs;

        public BankDeposit(string table, string title, bool withSandoq)
        {
            this.table = table;
            this.withSandoq = withSandoq;
            Text = title;
            RightToLeft = RightToLeft.Yes;
            StartPosition = FormStartPosition.CenterScreen;
            // Lets the form see F2 first, whichever control has focus.
            KeyPreview = true;
            ClientSize = new System.Drawing.Size(640, 420);
            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 100 };
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            buttonX1.Text = "ثبت (F2)";
            top.Controls.Add(new Label { Text = "شماره", Width = 45, TextAlign = System.Drawing.ContentAlignment.MiddleRight });
            top.Controls.Add(nTextBox2);
            top.Controls.Add(new Label { Text = "تاریخ", Width = 45, TextAlign = System.Drawing.ContentAlignment.MiddleRight });
            top.Controls.Add(calendar1);
            if (withSandoq)
            {
                top.Controls.Add(new Label { Text = "از صندوق", Width = 60, TextAlign = System.Drawing.ContentAlignment.MiddleRight });
                top.Controls.Add(comboBox2);
            }
            top.Controls.Add(new Label { Text = "بانک", Width = 45, TextAlign = System.Drawing.ContentAlignment.MiddleRight });
            top.Controls.Add(comboBox1);
            top.Controls.Add(new Label { Text = "مبلغ", Width = 45, TextAlign = System.Drawing.ContentAlignment.MiddleRight });
            top.Controls.Add(nTextBox1);
            top.Controls.Add(buttonX1);
            grid1.Dock = DockStyle.Fill;
            grid1.ReadOnly = true;
            grid1.AllowUserToAddRows = false;
            grid1.RowHeadersVisible = false;
            grid1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            Controls.Add(grid1);
            // Added after the grid so the top panel docks first and the Fill grid takes the rest.
            Controls.Add(top);
            buttonX1.Click += buttonX1_Click;
            KeyDown += delegate (object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.F2)
                    buttonX1.PerformClick();
            };
            banks = Fill(comboBox1, "bank1");
            sandoqs = Fill(comboBox2, "sandoq");
            // Runs last, after table and withSandoq are set, since New uses both.
            New();
        }

        /// <summary>
        /// Adds names in the query's row order, so combo index i matches row i of the returned
        /// table. The first item is preselected. An empty table leaves SelectedIndex at -1, which
        /// the save click rejects.
        /// </summary>
        static DataTable Fill(ComboBox combo, string from)
        {
            DataTable dt = MainAction.PublicSelectParams("select pk, name from " + from + " where fpCode = @fp order by priority, name", "@fp", PublicVars.fpCode);
            foreach (DataRow row in dt.Rows)
                combo.Items.Add(row["name"].ToString());
            if (combo.Items.Count > 0)
                combo.SelectedIndex = 0;
            return dt;
        }

        void New()
        {
            nTextBox2.Text = NextCode().ToString();
            calendar1.SetDate(Class1.GetCurrentDate());
            nTextBox1.Text = string.Empty;
            // The join column depends on withSandoq: with a cash box it is d.bankPK, without one
            // d.bank. Rows are limited to banks of the current period and sorted by number.
            grid1.DataSource = MainAction.PublicSelectParams("select d.code as 'شماره', d.date as 'تاریخ', bank1.name as 'بانک', d.price as 'مبلغ' from " + table +
                " d left join bank1 on bank1.pk = d.bank" + (withSandoq ? "PK" : string.Empty) + " where bank1.fpCode = @fp order by d.code", "@fp", PublicVars.fpCode);
        }

        void buttonX1_Click(object sender, EventArgs e)
        {
            // Rejects a missing date, a missing bank, a missing cash box when one is required, or
            // an amount that is empty or not above zero (0 and -5 both fail). The form is left
            // unchanged.
            if (calendar1.GetDate() == string.Empty || comboBox1.SelectedIndex < 0 || (withSandoq && comboBox2.SelectedIndex < 0) ||
                nTextBox1.SimpleText == string.Empty || Convert.ToDouble(nTextBox1.SimpleText) <= 0)
            {
                MessageBox.Show("کاربر گرامی ، لطفا تاریخ ، بانک و مبلغ را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            long bankPK = Convert.ToInt64(banks.Rows[comboBox1.SelectedIndex]["pk"]);
            // Deposits without a cash box pass 0 as the cash box key.
            long sandoqPK = withSandoq ? Convert.ToInt64(sandoqs.Rows[comboBox2.SelectedIndex]["pk"]) : 0;
            // The time is the current time, not a form field. The number is whatever is in
            // nTextBox2, which the user may have edited.
            long pk = Save(Convert.ToInt64(nTextBox2.SimpleText), calendar1.GetDate(), Class1.GetCurrentTime(), bankPK, sandoqPK, Convert.ToDouble(nTextBox1.SimpleText));
            Class1.SuccessMessage();
            // Clears the form for the next document and refreshes the list, so it shows the new
            // row if Save wrote one.
            New();
        }

        protected virtual long NextCode()
        {
            // Overridable; by default it asks Class1.maxNumber about the table's code column
            // within the current period.
            return Class1.maxNumber("code", table, PublicVars.fpCode);
        }

        /// <summary>Writes the document and returns its pk.</summary>
        protected virtual long Save(long code, string date, string time, long bankPK, long sandoqPK, double price)
        {
            // The base writes nothing and returns 0. A subclass must override this for a deposit
            // to be stored.
            return 0;
        }
    }
}
