/*
 * Loads a saved receipt record (table daryaft) by its code within the current fiscal period
 * (fpCode) and fills the form with its data. It fills amounts, date and time, cash box, bank,
 * linked accounting document codes, linked invoice, the cheque grid, the bank grid and the
 * customer, then decides whether editing stays enabled. nTextBox5_KeyDown is the entry point: on
 * Return it checks that the code exists, sets status to "edit" and calls GetInfo.
 * SetShenavarElements builds a list of (kind, pk) pairs from the customer, the bank grid rows and
 * the cash box, and hands it to tShenavar1.SetManual.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Stimulsoft.Report;
using NumericTextBox;
using MainForm;
using DevComponents.DotNetBar.Controls;
using static Public.PublicVars;
using static Public.Class1;
using Public;
using DBManagement = Public.DBManagement;

namespace Khazaneh
{
    public partial class Daryaft : Form
    {

        /// <summary>
        /// Form_Clear runs first, so a missing code leaves the form cleared rather than showing the
        /// previous record. Only the first matching row is read. Convert.ToInt64 throws on
        /// non-numeric text, and nTextBox5_KeyDown catches that.
        /// </summary>
        void GetInfo()
        {
            Form_Clear();
            DataTable dt = new DataTable(), dt3;
            dt = DBManagement.MainAction.PublicSelect("select * from daryaft where code = " + Convert.ToInt64(this.nTextBox5.SimpleText) + " and fpCode = " + fpCode);

            if (dt.Rows.Count < 1)
            {
                dt.Dispose();
                return;
            }

            // deletedCheques is emptied so cheque deletions recorded against the previously loaded
            // record do not carry over to this one.
            imageTbl = Public.Class1.GetImage(Convert.ToInt64(dt.Rows[0]["pk"]), "daryaft", fpCode);
            deletedCheques.Clear();
            // The record pk is kept twice: as a string on nTextBox5.Tag and, below, as a long in
            // daryaftPK. The cheque and bank queries further down depend on daryaftPK being set
            // first.
            nTextBox5.Tag = dt.Rows[0]["pk"].ToString();

            nTextBox7.Tag = dt.Rows[0]["takhfifPrice"].ToString();
            nTextBox7.Text = dt.Rows[0]["takhfifPrice"].ToString();
            // Previous selections are cleared first, and data is set only when the stored value is
            // neither empty nor "0".
            tShenavar1.UnSelectItems();
            if (dt.Rows[0]["shenavar"].ToString() != string.Empty && dt.Rows[0]["shenavar"].ToString() != "0")
                tShenavar1.SetData(Public.Class1.MakeStringToShenavar(dt.Rows[0]["shenavar"].ToString()));

            this.daryaftPK = Convert.ToInt64(dt.Rows[0]["pk"]);
            // Only the first 10 characters of the stored date are passed on; a shorter string
            // makes Substring throw.
            calendar1.SetDate(dt.Rows[0]["date"].ToString().Substring(0, 10));
            this.calendar1.Tag = dt.Rows[0]["time"].ToString();
            this.nTextBox1.Text = dt.Rows[0]["naqd"].ToString();
            this.textBox1.Text = dt.Rows[0]["naqdDescription"].ToString();
            // The cash box name is looked up by sandoqPK; when no row matches, comboBox3 keeps its
            // current text.
            dt3 = new DataTable();
            dt3 = DBManagement.MainAction.PublicSelect("select * from sandoq where pk = " +
                dt.Rows[0]["sandoqPK"] + " and fpCode = " + fpCode);

            if (dt3.Rows.Count > 0)
                this.comboBox3.Text = dt3.Rows[0]["name"].ToString();
            // This value is replaced further down by the sum of the bank grid rows.
            this.nTextBox3.Text = dt.Rows[0]["bankPrice"].ToString();
            dt3 = new DataTable();
            dt3 = DBManagement.MainAction.PublicSelect("select * from bank1  where pk = " + dt.Rows[0]["bankbank"] + " and fpCode = " + fpCode);

            if (dt3.Rows.Count > 0)
                this.comboBox2.Text = dt3.Rows[0]["name"].ToString();
            dt3 = new DataTable();
            // This and the next three queries find accounting headers linked through
            // shbody.sourcepk to this receipt, one per shheader.type (24, 2, 25, 43). Each one
            // puts the first header's code in a text box and its pk in that box's Tag, or sets Tag
            // 0 and empty text when nothing matches.
            dt3 = DBManagement.MainAction.PublicSelect("select shheader.code,shheader.pk " +
                "from shheader inner join shbody on shheader.pk= shbody.headerPK where shbody.sourcepk = " +
                dt.Rows[0]["pk"] + " and (shheader.type = 24) and shheader.fpcode = " + fpCode);

            if (dt3.Rows.Count > 0)
            {
                this.naqdiHesabdariCodeTxt.Tag = dt3.Rows[0]["pk"].ToString();
                this.naqdiHesabdariCodeTxt.Text = dt3.Rows[0]["code"].ToString();
            }
            else
            {
                naqdiHesabdariCodeTxt.Tag = 0;
                naqdiHesabdariCodeTxt.Text = "";
            }

            dt3 = DBManagement.MainAction.PublicSelect("select shheader.code,shheader.pk " +
                "from shheader inner join shbody on shheader.pk= shbody.headerPK where shbody.sourcepk = " +
                dt.Rows[0]["pk"] + " and (shheader.type = 2) and shheader.fpcode = " + fpCode);

            if (dt3.Rows.Count > 0)
            {
                this.asnadHesabdariCodeTxt.Tag = dt3.Rows[0]["pk"].ToString();
                this.asnadHesabdariCodeTxt.Text = dt3.Rows[0]["code"].ToString();
            }
            else
            {
                asnadHesabdariCodeTxt.Tag = 0;
                asnadHesabdariCodeTxt.Text = "";
            }

            dt3 = DBManagement.MainAction.PublicSelect("select shheader.code,shheader.pk " +
                "from shheader inner join shbody on shheader.pk= shbody.headerPK where shbody.sourcepk = " +
                dt.Rows[0]["pk"] + " and (shheader.type = 25) and shheader.fpcode = " + fpCode);

            if (dt3.Rows.Count > 0)
            {
                this.bankHesabdariCodeTxt.Tag = dt3.Rows[0]["pk"].ToString();
                this.bankHesabdariCodeTxt.Text = dt3.Rows[0]["code"].ToString();
            }
            else
            {
                bankHesabdariCodeTxt.Tag = 0;
                bankHesabdariCodeTxt.Text = "";
            }

            dt3 = DBManagement.MainAction.PublicSelect("select shheader.code,shheader.pk " +
                "from shheader inner join shbody on shheader.pk= shbody.headerPK where shbody.sourcepk = " +
                dt.Rows[0]["pk"] + " and (shheader.type = 43) and shheader.fpcode = " + fpCode);

            if (dt3.Rows.Count > 0)
            {
                this.takhfifHesabdariCodeTxt.Tag = dt3.Rows[0]["pk"].ToString();
                this.takhfifHesabdariCodeTxt.Text = dt3.Rows[0]["code"].ToString();
            }
            else
            {
                takhfifHesabdariCodeTxt.Tag = 0;
                takhfifHesabdariCodeTxt.Text = "";
            }

            // The linked invoice is found only when relatedFactorSource is foroosh, carfix or
            // bkharid. comboBox4 becomes 0 for foroosh or carfix, 1 for bkharid, and -1 when there
            // is no match.
            dt3 = DBManagement.MainAction.PublicSelect("select relatedFactorSource,relatedFactorPK,factorHeader.factorType,factorHeader.pk,factorHeader.code from daryaft inner " +
                "join factorHeader on factorHeader.pk= daryaft.relatedFactorPK where daryaft.pk = " +
                dt.Rows[0]["pk"] + " and (daryaft.relatedFactorSource = 'foroosh' or daryaft.relatedFactorSource = 'carfix' " +
                "or daryaft.relatedFactorSource = 'bkharid') and daryaft.fpcode = " + fpCode);

            if (dt3.Rows.Count > 0)
            {
                factorCodeTxt.Tag = dt3.Rows[0]["pk"].ToString();
                factorCodeTxt.Text = dt3.Rows[0]["code"].ToString();
                buttonX16.Tag = dt3.Rows[0]["factorType"].ToString();

                if (dt3.Rows[0]["relatedFactorSource"].ToString() == "foroosh" || dt3.Rows[0]["relatedFactorSource"].ToString() == "carfix")
                    comboBox4.SelectedIndex = 0;
                else
                    comboBox4.SelectedIndex = 1;
            }
            else
            {
                factorCodeTxt.Tag = 0;
                factorCodeTxt.Text = "";
                comboBox4.SelectedIndex = -1;
            }
            GetHesabTbl();

            /*--------Dar Khahad Shod---------*/
            dt3 = new DataTable();
            // Cheques are joined to the cheque table through daryaftcheque.
            dt3 = DBManagement.MainAction.PublicSelect("select * from daryaftcheque inner join cheque on cheque.pk = daryaftcheque.chequePK where daryaftPK = " +
                daryaftPK + " and daryaftcheque.fpCode = " + fpCode);

            double sum = 0;
            if (dt3.Rows.Count > 0)
            {
                // grid1 is cleared and refilled only when at least one cheque exists; with none,
                // grid1 and nTextBox2 are left as they were.
                this.grid1.Rows.Clear();
                this.grid1.Rows.Add(dt3.Rows.Count);

                for (int t = 0; t < dt3.Rows.Count; t++)
                {
                    grid1["checkNo", t].Value = dt3.Rows[t]["number"].ToString();
                    grid1["hesabNo", t].Value = dt3.Rows[t]["hesab"].ToString();
                    grid1["sarresidDate", t].Value = dt3.Rows[t]["sarresidDate"].ToString();

                    //Get Bank Title
                    DataTable bankTbl = new DataTable();

                    // One extra query runs per cheque row to fetch its bank name.
                    bankTbl = DBManagement.MainAction.PublicSelect("select name from bank2 where pk = " +
                        dt3.Rows[t]["bank"] + " and fpcode = " + fpCode);

                    // Only the first row is read; a cheque whose bank has no matching bank2 row
                    // in this fiscal period is shown with an empty bank.
                    grid1["bank1", t].Value = bankTbl.Rows.Count > 0 ? bankTbl.Rows[0]["name"] : string.Empty;

                    grid1["shobe", t].Value = dt3.Rows[t]["shobe"].ToString(); ;
                    grid1["poshtNo", t].Value = dt3.Rows[t]["poshtNo"].ToString(); ;
                    grid1["chequeDescription", t].Value = dt3.Rows[t]["description"].ToString(); ;
                    // The raw price goes in the cell's Tag and the Class1.money-formatted text in
                    // its Value. Prices 1000 and 2500 give sum 3500, stored raw in nTextBox2.Tag
                    // and formatted in its Text.
                    grid1["price", t].Tag = dt3.Rows[t]["price"].ToString();
                    grid1["price", t].Value = Class1.money(dt3.Rows[t]["price"].ToString());
                    grid1["pk", t].Value = dt3.Rows[t]["chequepk"].ToString();
                    grid1["state",t].Value = dt3.Rows[t]["state"].ToString();
                    // Every loaded row starts with edited set to "0".
                    grid1["edited", t].Value = "0";
                    sum += Convert.ToDouble(dt3.Rows[t]["price"]);
                }
                this.nTextBox2.Tag = sum;
                this.nTextBox2.Text = Class1.money(sum.ToString());
            }

            DataTable dt4 = new DataTable();
            dt4 = DBManagement.MainAction.PublicSelect("select * from daryaftBank inner join bank1 on bank1.pk = daryaftBank.bankPK where daryaftPK = " +
                daryaftPK + " and daryaftBank.fpCode = " + fpCode);

            double sum1 = 0;
            if (dt4.Rows.Count > 0)
            {
                // Unlike grid1, grid2 is not cleared here, so these rows are appended after any
                // rows it already holds.
                this.grid2.Rows.Add(dt4.Rows.Count);
                for (int t = 0; t < dt4.Rows.Count; t++)
                {
                    this.grid2["bank2", t].Tag = dt4.Rows[t]["bankPK"];
                    this.grid2["bank2", t].Value = dt4.Rows[t]["name"];
                    this.grid2["price2", t].Tag = dt4.Rows[t]["price"];
                    this.grid2["price2", t].Value = Class1.money(dt4.Rows[t]["price"].ToString());
                    sum1 += Convert.ToDouble(dt4.Rows[t]["price"]);
                }
            }
            // nTextBox3 receives the unformatted sum of the bank rows, or "0" when there are none,
            // replacing the bankPrice set earlier.
            this.nTextBox3.Text = sum1.ToString();

            // The customer pk goes in the Tag. A failure in the name lookup is shown in a message
            // box, and loading continues.
            this.textBox5.Tag = dt.Rows[0]["customerPK"];
            try
            {
                this.textBox5.Text = Class1.GetCustomerName(Convert.ToInt64(dt.Rows[0]["customerPK"]));
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // Both buttons start enabled. They are disabled only when PrevDateUsers has rows for
            // this fiscal period and UsrtCanModifyPreviousDate returns false for the record's
            // date, converted from Shamsi to Gregorian, and the current user.
            this.buttonX1.Enabled = true;
            toolStripButton3.Enabled = true;
            try
            {
                DataTable dt7 = new DataTable();
                dt7 = DBManagement.MainAction.PublicSelect("select * from PrevDateUsers where fpCode = " + PublicVars.fpCode);

                if (dt7.Rows.Count == 0)
                {
                    this.buttonX1.Enabled = true;
                    toolStripButton3.Enabled = true;
                }
                else
                {
                    if (Class1.UsrtCanModifyPreviousDate(Class1.ConvertShamsiDateToMiladiDate(this.calendar1.GetDate()),
                        PublicVars.userPK) == false)
                    {

                        this.buttonX1.Enabled = false;
                        toolStripButton3.Enabled = false;
                    }
                }

            }
            catch
            { }
            // dt3 holds only the result of the last query assigned to it; the earlier tables it
            // referenced are not disposed here.
            dt3.Dispose();
            dt4.Dispose();
            dt.Dispose();
        }

        /// <summary>
        /// Return runs the same lookup as GetInfo. A missing code with status other than "new"
        /// shows a message and clears the box. A missing code in "new" status loads nothing. A
        /// found code switches status to "edit" and loads the record.
        /// </summary>
        private void nTextBox5_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    DataTable dt = new DataTable();
                    dt = DBManagement.MainAction.PublicSelect("select * from daryaft where code= " + Convert.ToInt64(this.nTextBox5.SimpleText) + " and fpCode= " + fpCode);
                    if (dt.Rows.Count < 1 && status != "new")
                    {
                        MessageBox.Show("این سند قبلا ثبت نشده است", @"توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.nTextBox5.Text = string.Empty;
                        this.nTextBox5.Focus();
                    }
                    else if (dt.Rows.Count > 0)
                    {
                        this.deletedCheques.Clear();
                        status = "edit";
                        GetInfo();
                    }
                    // This runs for every Return, so focus ends on calendar1 even after nTextBox5
                    // was focused above.
                    this.calendar1.Focus();
                }
                // F5 and Insert are forwarded as clicks on buttonX4 and buttonX2.
                if(e.KeyCode==Keys.F5)
                    buttonX4.PerformClick();
                if (e.KeyCode == Keys.Insert)
                    buttonX2.PerformClick();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The Pole, Daryaft and Masraf groups are cleared before the new list is applied.
        /// </summary>
        private void SetShenavarElements()
        {
            Public.Class1 mov = new Class1();
            tShenavar1.UnTikaShenavarGroupItems(ShenavarGroups.Pole);
            tShenavar1.UnTikaShenavarGroupItems(ShenavarGroups.Daryaft);
            tShenavar1.UnTikaShenavarGroupItems(ShenavarGroups.Masraf);
            List<string[]> l = new List<string[]>();
            // The customer is added only when its name box is not empty, using the pk held in
            // textBox5.Tag.
            if (this.textBox5.Text != string.Empty)
            {
                string[] array = new string[2];
                array[0] = "ashkhas";
                array[1] = this.textBox5.Tag.ToString();
                l.Add(array);
            }

            // Each grid2 row whose bank2 Tag is set, not empty and not "0" adds one bank pair. Two
            // rows with the same bank add two pairs.
            if (this.grid2.Rows.Count > 0)
            {
                foreach (DataGridViewRow row in grid2.Rows)
                {
                    if (row.Cells["bank2"].Tag != null)
                    {
                        if (row.Cells["bank2"].Tag.ToString() != string.Empty && row.Cells["bank2"].Tag.ToString() != "0")
                        {
                            string[] array = new string[2];
                            array[0] = "bank";
                            array[1] = row.Cells["bank2"].Tag.ToString();
                            l.Add(array);
                        }
                    }
                }
            }
            // The cash box is added only when the cash amount is above zero and a cash box is
            // selected. combo3PK is indexed in step with comboBox3's items.
            if (Convert.ToDouble(nTextBox1.SimpleText) > 0)
            {
                if (comboBox3.SelectedIndex != -1)
                {
                    string[] array = new string[2];
                    array[0] = "sandoq";
                    array[1] = combo3PK[this.comboBox3.SelectedIndex].ToString();
                    l.Add(array);
                }
            }
            // SetManual is called even when the list is empty.
            tShenavar1.SetManual(l);
        }
    }
}
