/*
 * Loads a saved payment into the payment form and provides two helpers used around it. GetInfo
 * clears the form and reads the payment row by code within the current fiscal period. It then sets
 * pardakhtPK, which every later query depends on. From there it fills the header fields, cash box
 * and shenavar selection, the five voucher-number boxes (through SetVoucherCode) and the related
 * invoice. Last come the customer-cheque, own-cheque and bank grids, each summed into its own
 * total box before CalcTotalPrice runs. relatedFactorSource and hasPermitToDeleteFactor are
 * static, so they are shared by every Pardakht form rather than held per form.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace Khazaneh
{
    public partial class Pardakht
    {
        /// <summary>
        /// Set by GetInfo from the loaded row; because it is static, loading a payment in a second
        /// form overwrites the value the first form saw.
        /// </summary>
        public static string relatedFactorSource = string.Empty;
        public static bool hasPermitToDeleteFactor = false;

        /// <summary>
        /// Loads the payment whose code is in nTextBox5 into the form: header, cash, bank rows,
        /// customers' and own cheques, the related invoice and the voucher numbers.
        /// </summary>
        void GetInfo()
        {
            // Clearing runs before the lookup, so when no payment matches and the method returns
            // early, the previous payment's values are not left on screen.
            Form_Clear();
            // Convert.ToInt64 throws on non-numeric text in nTextBox5 before any query runs; when
            // several rows match, only the first is used.
            DataTable dt = MainAction.PublicSelect("select * from pardakht where code = " + Convert.ToInt64(nTextBox5.SimpleText) + " and fpCode = " + PublicVars.fpCode);
            if (dt.Rows.Count < 1)
            {
                return;
            }
            DataRow row = dt.Rows[0];
            // pardakhtPK must be set here, before SetVoucherCode and the three grid queries, which
            // all filter on it.
            pardakhtPK = Convert.ToInt64(row["pk"]);
            nTextBox5.Tag = row["pk"].ToString();
            imageTbl = Class1.GetImage(pardakhtPK, "pardakht", PublicVars.fpCode);
            // The deleted-cheque lists belong to whatever payment was loaded before, so they are
            // emptied for the new one.
            deletedCheques1.Clear();
            deletedCheques2.Clear();
            // Only the first ten characters of the stored date go to the calendar; a stored value
            // shorter than that throws ArgumentOutOfRangeException.
            calendar1.SetDate(row["date"].ToString().Substring(0, 10));
            calendar1.Tag = row["time"].ToString();
            textBox5.Tag = row["customerPK"];
            textBox5.Text = Class1.GetCustomerName(Convert.ToInt64(row["customerPK"]));
            nTextBox1.Text = row["naqd"].ToString();
            textBox1.Text = row["naqdDescription"].ToString();
            nTextBox4.Text = row["takhfifPrice"].ToString();
            // A null sandoqPK is queried as pk 0; when no cash box row comes back, comboBox4 keeps
            // whatever text it had.
            DataTable sandoq = MainAction.PublicSelect("select name from sandoq where pk = " + Convert.ToInt64(row["sandoqPK"] == DBNull.Value ? 0 : row["sandoqPK"]) + " and fpCode = " + PublicVars.fpCode);
            if (sandoq.Rows.Count > 0)
            {
                comboBox4.Text = sandoq.Rows[0]["name"].ToString();
            }
            // Selections are cleared first, so an empty or "0" shenavar leaves nothing selected
            // instead of the previous payment's items.
            tShenavar1.UnSelectItems();
            if (row["shenavar"].ToString() != string.Empty && row["shenavar"].ToString() != "0")
            {
                tShenavar1.SetData(Class1.MakeStringToShenavar(row["shenavar"].ToString()));
            }

            SetVoucherCode(naqdiHesabdariCodeTxt, (int)SourceType.Pardakht);
            SetVoucherCode(bankHesabdariCodeTxt, (int)SourceType.PardakhtBank);
            SetVoucherCode(asnadHesabdariCustomerCodeTxt, (int)SourceType.PardakhtCheque);
            SetVoucherCode(asnadHesabdariUSCodeTxt, (int)SourceType.PardakhtChequeOut);
            // The discount voucher is looked up with the literal type 40 rather than a SourceType
            // member.
            SetVoucherCode(takhfifHesabdariCodeTxt, 40);

            // A null relatedFactorPK becomes 0; the invoice query still runs, but the > 0 test
            // below stops pk 0 from being shown.
            relatedFactorPK = Convert.ToInt64(row["relatedFactorPK"] == DBNull.Value ? 0 : row["relatedFactorPK"]);
            relatedFactorSource = row["relatedFactorSource"].ToString();
            DataTable factor = MainAction.PublicSelect("select code from factorHeader where pk = " + relatedFactorPK + " and fpCode = " + PublicVars.fpCode);
            if (relatedFactorPK > 0 && factor.Rows.Count > 0)
            {
                factorCodeTxt.Tag = relatedFactorPK.ToString();
                factorCodeTxt.Text = factor.Rows[0]["code"].ToString();
                // A source of "bforoosh" selects index 1; any other source selects index 0.
                comboBox1.SelectedIndex = relatedFactorSource == "bforoosh" ? 1 : 0;
            }
            else
            {
                factorCodeTxt.Tag = 0;
                factorCodeTxt.Text = string.Empty;
                // With no invoice, the Tag is 0 and index -1 leaves comboBox1 with nothing chosen.
                comboBox1.SelectedIndex = -1;
            }
            GetHesabTbl();

            // Customers' cheques spent on this payment (grid1) and own cheques written for it (grid2).
            double sum = 0;
            // Here the bank name comes from GetBankName, one call per cheque, whereas the
            // own-cheque query below reads it from a join.
            foreach (DataRow c in MainAction.PublicSelect("select cheque.* from pardakhtChequeCustomer inner join cheque on cheque.pk = pardakhtChequeCustomer.chequePK where pardakhtPK = " + pardakhtPK + " and pardakhtChequeCustomer.fpCode = " + PublicVars.fpCode).Rows)
            {
                int i = grid1.Rows.Add();
                grid1["checkNo", i].Value = c["number"].ToString();
                grid1["hesabNo", i].Value = c["hesab"].ToString();
                grid1["sarresidDate", i].Value = c["sarresidDate"].ToString();
                grid1["bank1", i].Tag = c["bank"];
                grid1["bank1", i].Value = GetBankName(Convert.ToInt64(c["bank"]));
                grid1["shobe", i].Value = c["shobe"].ToString();
                grid1["poshtNo1", i].Value = c["poshtNo"].ToString();
                grid1["chequeDescription1", i].Value = c["description"].ToString();
                // Tag keeps the raw price string and Value shows it formatted by Class1.money.
                grid1["price", i].Tag = c["price"].ToString();
                grid1["price", i].Value = Class1.money(c["price"].ToString());
                grid1["pk", i].Value = c["pk"].ToString();
                grid1["state", i].Value = c["state"].ToString();
                grid1["edited", i].Value = "0";
                sum += Convert.ToDouble(c["price"]);
            }
            nTextBox2.Text = sum.ToString();
            // The sum is reset so that each grid's total box holds only its own rows.
            sum = 0;
            // The left join keeps cheques that have no matching bank1 row; their bankName is
            // DBNull, which shows as an empty string.
            foreach (DataRow c in MainAction.PublicSelect("select cheque.*, bank1.name as bankName from pardakhtChequeUS inner join cheque on cheque.pk = pardakhtChequeUS.chequePK left join bank1 on bank1.pk = cheque.bank where pardakhtPK = " + pardakhtPK + " and pardakhtChequeUS.fpCode = " + PublicVars.fpCode).Rows)
            {
                int i = grid2.Rows.Add();
                grid2["checkNo2", i].Value = c["number"].ToString();
                grid2["hesabNo2", i].Value = c["hesab"].ToString();
                grid2["sarresidDate2", i].Value = c["sarresidDate"].ToString();
                grid2["bank2", i].Tag = c["bank"];
                grid2["bank2", i].Value = c["bankName"].ToString();
                grid2["poshtNo", i].Value = c["poshtNo"].ToString();
                grid2["chequeDescription", i].Value = c["description"].ToString();
                grid2["price2", i].Tag = c["price"].ToString();
                grid2["price2", i].Value = Class1.money(c["price"].ToString());
                grid2["pk2", i].Value = c["pk"].ToString();
                grid2["state2", i].Value = c["state"].ToString();
                grid2["edited2", i].Value = "0";
                sum += Convert.ToDouble(c["price"]);
            }
            nTextBox6.Text = sum.ToString();
            sum = 0;
            // The inner join drops bank rows whose bankPK has no bank1 row, so their price is
            // neither shown nor added to nTextBox3.
            foreach (DataRow b in MainAction.PublicSelect("select pardakhtBank.*, bank1.name from pardakhtBank inner join bank1 on bank1.pk = pardakhtBank.bankPK where pardakhtPK = " + pardakhtPK + " and pardakhtBank.fpCode = " + PublicVars.fpCode).Rows)
            {
                int i = grid3.Rows.Add();
                grid3["bank3", i].Tag = b["bankPK"];
                grid3["bank3", i].Value = b["name"].ToString();
                grid3["price3", i].Tag = b["price"].ToString();
                grid3["price3", i].Value = Class1.money(b["price"].ToString());
                grid3["karmozd3", i].Tag = b["karmozd"].ToString();
                grid3["karmozd3", i].Value = Class1.money(b["karmozd"].ToString());
                sum += Convert.ToDouble(b["price"]);
            }
            nTextBox3.Text = sum.ToString();
            // Runs only after all three total boxes are set.
            CalcTotalPrice();

            buttonX1.Enabled = true;
            toolStripButton3.Enabled = true;
            // Editing stays enabled when the fiscal period has no PrevDateUsers rows at all;
            // otherwise it is disabled when the user may not modify the payment's date, which is
            // converted from Shamsi to Gregorian for the check.
            if (MainAction.PublicSelect("select * from PrevDateUsers where fpCode = " + PublicVars.fpCode).Rows.Count > 0 &&
                !Class1.UsrtCanModifyPreviousDate(Class1.ConvertShamsiDateToMiladiDate(calendar1.GetDate()), PublicVars.userPK))
            {
                buttonX1.Enabled = false;
                toolStripButton3.Enabled = false;
            }
        }

        /// <summary>Shows the number of this payment's voucher of the given kind in the box, its pk in the Tag (0 and empty when there is none).</summary>
        void SetVoucherCode(NumericTextBox.NTextBox box, int type)
        {
            // Uses pardakhtPK, so it must be called after GetInfo sets it; when the header has
            // several body rows, the duplicates are ignored and the first row is taken.
            DataTable dt = MainAction.PublicSelect("select shheader.code,shheader.pk from shheader inner join shbody on shheader.pk = shbody.headerPK where shbody.sourcepk = " +
                pardakhtPK + " and shheader.type = " + type + " and shheader.fpcode = " + PublicVars.fpCode);
            box.Tag = dt.Rows.Count > 0 ? dt.Rows[0]["pk"].ToString() : "0";
            box.Text = dt.Rows.Count > 0 ? dt.Rows[0]["code"].ToString() : string.Empty;
        }

        /// <summary>Counts the bank rows of grid3 that name the given bank.</summary>
        private int checkBankCount(long bankPK)
        {
            // Returns 0 for an empty grid; a row whose Tag is null converts to 0 and so counts as
            // a match for bankPK 0.
            int count = 0;
            for (int j = 0; j < grid3.Rows.Count; j++)
            {
                if (Convert.ToInt64(grid3["bank3", j].Tag) == bankPK)
                {
                    count += 1;
                }
            }
            return count;
        }
    }
}
