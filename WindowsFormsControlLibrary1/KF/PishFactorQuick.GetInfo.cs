/*
 * Resets, loads and works out the quick pro-forma form. StartGetInfo empties every box and grid,
 * takes the next invoice number and refills grid2 with the saved pro-formas; choosing one there,
 * or ShowFactor with its pk, runs Grid2_Select to load its header and lines. Typing a customer
 * name searches contacts into grid4 until Grid4_Select takes one, whose pk is kept in nameTxt.Tag.
 * Typed lines go through CalcRow, which keeps raw amounts in cell Tags for CalcTotal to sum into
 * label9. While the code itself fills controls, dontDoActions is true and Grid4_Refresh and
 * CalcRow return early.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1.KF
{
    public partial class PishFactorQuick : UserControl
    {
        /// <summary>
        /// The fiscal period is formatted into {0}; both pro-forma kinds are listed, and the inner
        /// join leaves out headers whose customer has no contact row.
        /// </summary>
        const string ListSql = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName,contacts.code as customerCode FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.PK WHERE (FactorHeader.fpCode = {0}) AND (FactorHeader.factorType = 'pishfactorquick' or FactorHeader.factorType = 'pishfactorforoosh') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";

        /// <summary>Empties the form for a new pro-forma of the current fiscal period and lists the saved ones.</summary>
        public void StartGetInfo()
        {
            // Held true until the end so the box and grid changes below do not start a contact
            // search or line work.
            dontDoActions = true;
            status = "new";
            // fpCode1 also drives CalcRow's product lookups and the list query below.
            fpCode = fpCode1 = PublicVars.fpCode;
            headerPK = exPK = 0;
            exType = hazinehDescription = ashkhasName = firstCustomerName = string.Empty;
            shenavarTbl = new DataTable();
            // Rows removed from an earlier invoice must not carry into this one.
            deletedRowsPK.Clear();
            foreach (TextBox t in new[] { nameTxt, familyTxt, companyTxt, mobileTxt, telTxt, addressTxt, textBox1, textBox2, textBox3 })
                t.Text = string.Empty;
            // A null Tag means no existing contact is chosen.
            nameTxt.Tag = null;
            grid4.Visible = false;
            nTextBox2.Text = nTextBox4.Text = "0";
            comboBox3.SelectedIndex = comboBox5.SelectedIndex = 0;
            // The number shown comes from Class1.maxNumberFactor for this invoice kind and period
            // and is kept in firstFactorNo.
            firstFactorNo = Class1.maxNumberFactor(factorType, fpCode1);
            nTextBox1.Text = firstFactorNo.ToString();
            calendar2.SetDate(Class1.GetCurrentDate());
            // Grid2_Select stores a loaded invoice's saved time here, so a new one starts with
            // none.
            calendar2.Tag = string.Empty;
            calendar1.ClearDate();
            // The customer item is added only once, so repeated resets do not duplicate it.
            if (radDropDownList1.Items.Count == 0)
                radDropDownList1.Items.Add(new Telerik.WinControls.UI.RadListDataItem { Text = "مشتری", Tag = "customer" });
            radDropDownList1.SelectedIndex = 0;
            grid1.Rows.Clear();
            // With grid1 empty this sets label9 and label25 to zero.
            CalcTotal();
            combo2_Refresh(string.Format(ListSql, fpCode1));
            Grid5_Refresh();
            DefineDefaultPrint();
            dontDoActions = false;
        }

        /// <summary>Empties the form, then loads the saved pro-forma with this pk for editing.</summary>
        public void ShowFactor(long pk)
        {
            StartGetInfo();
            // The loop does not stop at a match; if no listed pro-forma has this pk, the form
            // stays empty and new.
            for (int i = 0; i < grid2.Rows.Count; i++)
                if (Convert.ToInt64(grid2["pk2", i].Value) == pk)
                {
                    grid2.CurrentCell = grid2["code2", i];
                    Grid2_Select();
                }
        }

        /// <summary>Each line of the pro-forma needs a product and a quantity above zero.</summary>
        private void CheckData()
        {
            // Starts as passed; the first bad line sets it false and stops the check.
            checkDataStatus = true;
            // The last row is the grid's empty new row and is not checked.
            for (int i = 0; i < grid1.Rows.Count - 1; i++)
            {
                if (Convert.ToString(grid1["product", i].Value).Trim() == string.Empty || ToNumber(grid1["quan", i].Value) <= 0)
                {
                    MessageBox.Show("کالا یا تعداد ردیف " + (i + 1) + " وارد نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Puts the cursor on the failing line's quantity cell.
                    grid1.CurrentCell = grid1["quan", i];
                    checkDataStatus = false;
                    return;
                }
            }
        }

        private void CheckDataEdit()
        {
            CheckData();
        }

        /// <summary>Hands the customer to the CRM as a follow-up (one CRMTasksShenavar row, next session number).</summary>
        private void ErsalToCRM()
        {
            // requestPK is 0 and the session number comes from Class1.maxNumber on
            // CRMTasksShenavar.session for the current period.
            MainAction.Execute("insert into CRMTasksShenavar (contactPK, requestPK, session) values (@c, 0, @s)", PublicVars.publicConString,
                "@c", Convert.ToInt64(nameTxt.Tag), "@s", Class1.maxNumber("session", "CRMTasksShenavar", PublicVars.fpCode));
        }

        /// <summary>The product's purchase and minimum sale prices go into its line (the save stores them).</summary>
        private void GetSideBarInformation(long productPK, string date)
        {
            DataTable dt = MainAction.PublicSelectParams("select buyPrice, minForooshPrice from products where pk = @pk", "@pk", productPK);
            // Nothing is written when the product is not found or no line is current; the values
            // go to the current row, not a given one.
            if (dt.Rows.Count == 0 || grid1.CurrentRow == null)
                return;
            grid1["kharidPrice", grid1.CurrentRow.Index].Value = ToNumber(dt.Rows[0]["buyPrice"]);
            grid1["minForooshPrice", grid1.CurrentRow.Index].Value = ToNumber(dt.Rows[0]["minForooshPrice"]);
        }

        /// <summary>Loads the saved pro-forma chosen in grid2 for editing.</summary>
        private void Grid2_Select()
        {
            if (grid2.CurrentCell == null)
                return;
            // Contact fields are aliased n1 to n6 so the loop below can map them to the six
            // customer boxes in order.
            DataTable h = MainAction.PublicSelectParams("select factorHeader.*, contacts.haName as n1, contacts.haFamily as n2, contacts.hoName as n3, contacts.haMobile as n4, contacts.haHomeTel as n5, contacts.haHomeAddress as n6 " +
                "from factorHeader left join contacts on contacts.pk = factorHeader.customerPK where factorHeader.pk = @pk", "@pk", grid2["pk2", grid2.CurrentCell.RowIndex].Value);
            if (h.Rows.Count == 0)
                return;
            DataRow r = h.Rows[0];
            dontDoActions = true;
            status = "edit";
            headerPK = Convert.ToInt64(r["pk"]);
            firstFactorNo = Convert.ToInt64(r["code"]);
            nTextBox1.Text = firstFactorNo.ToString();
            string date = r["date"].ToString();
            // Only the first ten characters go to the calendar, the date part when the stored
            // value is longer; the time column is kept in calendar2.Tag.
            calendar2.SetDate(date.Length >= 10 ? date.Substring(0, 10) : date);
            calendar2.Tag = r["time"].ToString();
            // The settlement date is set only when the header has one.
            if (r["tasviyehDate"].ToString() != string.Empty)
                calendar1.SetDate(r["tasviyehDate"].ToString());
            TextBox[] boxes = { nameTxt, familyTxt, companyTxt, mobileTxt, telTxt, addressTxt };
            for (int i = 0; i < boxes.Length; i++)
                boxes[i].Text = r["n" + (i + 1)].ToString();
            nameTxt.Tag = r["customerPK"];
            firstCustomerName = nameTxt.Text.Trim();
            textBox1.Text = r["description"].ToString();
            // A missing discount kind gives index 0, an amount; index 1 means percent in
            // CalcTotal.
            comboBox3.SelectedIndex = r["takhfifTypeAll"] == DBNull.Value ? 0 : Convert.ToInt32(r["takhfifTypeAll"]);
            nTextBox2.Text = ToNumber(r["takhfifPriceAll"]).ToString();
            // Index 0 is no charge, 1 an amount, 2 a percent.
            comboBox5.SelectedIndex = r["hazinehType"] == DBNull.Value ? 0 : Convert.ToInt32(r["hazinehType"]);
            nTextBox4.Text = ToNumber(r["hazinehValue"]).ToString();
            hazinehDescription = r["hazinehDescription"].ToString();
            ashkhasName = r["ashkhasName"].ToString();
            shenavarTbl = Class1.MakeStringToShenavar(r["shenavar"].ToString());
            exPK = r["exPK"] == DBNull.Value ? 0 : Convert.ToInt64(r["exPK"]);
            exType = r["exType"].ToString();
            deletedRowsPK.Clear();
            // The lines of the previously shown invoice are dropped before the saved ones are
            // added.
            grid1.Rows.Clear();
            DataTable b = MainAction.PublicSelectParams("select factorBody.*, products.name as productName, products.code as productCode from factorBody left join products on products.pk = factorBody.productPK where headerCode = @h order by radif", "@h", headerPK);
            foreach (DataRow br in b.Rows)
            {
                int i = grid1.Rows.Add();
                grid1["pk", i].Value = br["pk"];
                grid1["kalaPK", i].Value = br["productPK"];
                grid1["product", i].Value = br["productName"];
                grid1["product", i].Tag = br["productCode"];
                grid1["vahedPK", i].Value = br["unitPK"];
                grid1["takhfiftype", i].Value = br["takhfifType"];
                // Each entry is "grid column:database column", copied as is.
                foreach (string c in new[] { "quan:quantity", "afpercent:afPercent", "canSaveZeroPrice:canSaveZeroPrice", "afPart1Percent:afPart1Percent", "afPart2Percent:afPart2Percent", "minForooshPrice:minForooshPrice", "kharidPrice:kharidPrice", "sood:sood", "description:description" })
                    grid1[c.Split(':')[0], i].Value = br[c.Split(':')[1]];
                // Stored amounts are copied, not worked out again, so loaded lines show what was
                // saved: raw number in Tag, formatted in Value.
                foreach (string c in new[] { "uniqPrice", "takhfifPrice", "totalPrice1", "totalPrice2", "afPrice", "totalPrice3", "bigUnitQuantity", "littleUnitQuantity" })
                {
                    grid1[c, i].Tag = ToNumber(br[c]);
                    grid1[c, i].Value = Class1.money(ToNumber(br[c]).ToString());
                }
                grid1["radif", i].Value = i + 1;
                // Marks loaded lines as unchanged; CalcRow sets it to "1" when the line is edited.
                grid1["edited", i].Value = "0";
            }
            CalcTotal();
            dontDoActions = false;
        }

        /// <summary>Lists the contacts whose names start with what is typed; typing a name means a new customer until one is chosen.</summary>
        private void Grid4_Refresh()
        {
            if (dontDoActions)
                return;
            // Any typing drops a chosen contact, so the name counts as a new customer until one is
            // picked again.
            nameTxt.Tag = null;
            grid4.Rows.Clear();
            // With all three boxes empty the list is hidden and no query runs.
            if (nameTxt.Text.Trim() + familyTxt.Text.Trim() + companyTxt.Text.Trim() == string.Empty)
            {
                grid4.Visible = false;
                return;
            }
            // Each box is a prefix match and ifnull lets a contact with a missing part match an
            // empty box; for example "Ma" in the name box alone matches every contact whose first
            // name starts with "Ma", up to 20 rows.
            DataTable dt = MainAction.PublicSelectParams("select pk, haName, haFamily, hoName, haMobile from contacts where ifnull(haName,'') like @n and ifnull(haFamily,'') like @f and ifnull(hoName,'') like @c limit 20",
                "@n", nameTxt.Text.Trim() + "%", "@f", familyTxt.Text.Trim() + "%", "@c", companyTxt.Text.Trim() + "%");
            foreach (DataRow r in dt.Rows)
                grid4.Rows.Add(r["pk"], (r["haName"] + " " + r["haFamily"] + " " + r["hoName"]).Trim(), r["haMobile"]);
            grid4.Visible = dt.Rows.Count > 0;
        }

        /// <summary>Takes the contact chosen in grid4 as the customer.</summary>
        private void Grid4_Select()
        {
            if (grid4.CurrentCell == null)
                return;
            DataTable dt = MainAction.PublicSelectParams("select * from contacts where pk = @pk", "@pk", grid4["pk4", grid4.CurrentCell.RowIndex].Value);
            if (dt.Rows.Count == 0)
                return;
            DataRow r = dt.Rows[0];
            // Filling the boxes raises their change events; the flag keeps them from searching
            // again and clearing the Tag set here.
            dontDoActions = true;
            nameTxt.Text = r["haName"].ToString();
            familyTxt.Text = r["haFamily"].ToString();
            companyTxt.Text = r["hoName"].ToString();
            mobileTxt.Text = r["haMobile"].ToString();
            telTxt.Text = r["haHomeTel"].ToString();
            addressTxt.Text = r["haHomeAddress"].ToString();
            nameTxt.Tag = r["pk"];
            dontDoActions = false;
            grid4.Visible = false;
            grid1.Focus();
        }

        private void Grid5_Select()
        {
            // A footnote with pk 0 empties textBox3; any other copies its title.
            if (grid5.CurrentCell != null)
                textBox3.Text = Convert.ToInt64(grid5["pk5", grid5.CurrentCell.RowIndex].Value) == 0 ? string.Empty : Convert.ToString(grid5["title5", grid5.CurrentCell.RowIndex].Value);
        }

        /// <summary>A line whose discount kind is not chosen yet gets an amount discount.</summary>
        private void combo1ExShow()
        {
            // Needs a current cell; the value 1 means an amount discount in CalcRow.
            grid1["takhfiftype", grid1.CurrentCell.RowIndex].Value = 1;
        }

        /// <summary>Fills the list of saved pro-formas from the given select.</summary>
        private void combo2_Refresh(string sql)
        {
            grid2.Rows.Clear();
            DataTable dt = MainAction.PublicSelect(sql);
            foreach (DataRow r in dt.Rows)
                grid2.Rows.Add(r["pk"], r["code"], r["date"], (r["HAName"] + " " + r["HAFamily"] + " " + r["HOName"]).Trim());
        }

        private int getLastVisibleColIndex()
        {
            // Index 0 is never tested, so 0 comes back when no later column is visible; in grid1
            // the answer is the description column, since all columns after it are hidden.
            for (int i = grid1.Columns.Count - 1; i > 0; i--)
                if (grid1.Columns[i].Visible)
                    return i;
            return 0;
        }

        private int getNextVisibleColIndex(int col)
        {
            // Returns col itself when no later column is visible; for example, from totalPrice3 it
            // gives description, and from description it gives description again.
            for (int i = col + 1; i < grid1.Columns.Count; i++)
                if (grid1.Columns[i].Visible)
                    return i;
            return col;
        }

        /// <summary>
        /// Null, empty or unparsable text gives 0; comma separators are stripped first, so "1,250"
        /// reads as 1250.
        /// </summary>
        static double ToNumber(object value)
        {
            double n;
            return double.TryParse(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture).Replace(",", string.Empty), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out n) ? n : 0;
        }

        /// <summary>After a cell is typed: finds a known product by name, and works out the line's amounts
        /// (kept raw in each cell's Tag, shown formatted): quantity x price, less the discount (1 amount, 2 percent), plus value added.</summary>
        private void CalcRow(int i, string column)
        {
            // The index arrives through BeginInvoke after the edit ends, so the row may be gone by
            // then.
            if (dontDoActions || i < 0 || i >= grid1.Rows.Count)
                return;
            grid1["edited", i].Value = "1";
            if (column == "product")
            {
                // The product must match the typed name exactly, after trimming, in this fiscal
                // period; with no match kalaPK and the product cell's Tag become null and the line
                // stays free text.
                DataTable p = MainAction.PublicSelectParams("select pk, code, salePrice, canSaveZeroPrice from products where name = @n and fpCode = @fp", "@n", Convert.ToString(grid1["product", i].Value).Trim(), "@fp", fpCode1);
                grid1["kalaPK", i].Value = p.Rows.Count > 0 ? p.Rows[0]["pk"] : null;
                grid1["product", i].Tag = p.Rows.Count > 0 ? p.Rows[0]["code"] : null;
                // The sale price is filled only while the line's price is zero, so a typed price
                // is kept.
                if (p.Rows.Count > 0 && ToNumber(grid1["uniqPrice", i].Value) == 0)
                    grid1["uniqPrice", i].Value = ToNumber(p.Rows[0]["salePrice"]);
                GetUnit();
            }
            if (ToNumber(grid1["quan", i].Value) == 0)
                grid1["quan", i].Value = 1;
            // Unset lines default to an amount discount, and canSaveZeroPrice to 0.
            if (grid1["takhfiftype", i].Value == null)
                grid1["takhfiftype", i].Value = 1;
            grid1["canSaveZeroPrice", i].Value = grid1["canSaveZeroPrice", i].Value ?? 0;
            double total1 = ToNumber(grid1["quan", i].Value) * ToNumber(grid1["uniqPrice", i].Value);
            // Type 2 reads takhfifPrice as a percent of the line: quantity 2 at 5,000 with 10
            // gives a discount of 1,000, and 9 percent value added on the remaining 9,000 gives
            // 810, so totalPrice3 is 9,810.
            double takhfif = ToNumber(grid1["takhfiftype", i].Value) == 2 ? total1 * ToNumber(grid1["takhfifPrice", i].Value) / 100 : ToNumber(grid1["takhfifPrice", i].Value);
            double af = (total1 - takhfif) * ToNumber(grid1["afpercent", i].Value) / 100;
            string[] cols = { "uniqPrice", "takhfifPrice", "totalPrice1", "totalPrice2", "afPrice", "totalPrice3" };
            // takhfifPrice is written back with the discount amount worked out here, 1,000 in the
            // example, not the percent typed.
            double[] values = { ToNumber(grid1["uniqPrice", i].Value), takhfif, total1, total1 - takhfif, af, total1 - takhfif + af };
            for (int c = 0; c < cols.Length; c++)
            {
                grid1[cols[c], i].Tag = values[c];
                grid1[cols[c], i].Value = Class1.money(values[c].ToString());
            }
            // Only this line's number is set; other lines keep theirs.
            grid1["radif", i].Value = i + 1;
            CalcTotal();
        }

        /// <summary>label9: the lines' total less the invoice discount plus the charge (label25: amount, or percent of the lines).</summary>
        private void CalcTotal()
        {
            double sum = 0;
            // The new row and lines never worked out have no Tag and add 0.
            for (int i = 0; i < grid1.Rows.Count; i++)
                sum += ToNumber(grid1["totalPrice3", i].Tag);
            double discount = comboBox3.SelectedIndex == 1 ? sum * ToNumber(nTextBox2.Text) / 100 : ToNumber(nTextBox2.Text);
            // A percent charge is taken on the lines' total before the invoice discount; for
            // example, a 20,000 total with a 5 percent discount (1,000) and a 500 charge gives
            // 19,500 in label9.
            double charge = comboBox5.SelectedIndex == 2 ? sum * ToNumber(nTextBox4.Text) / 100 : comboBox5.SelectedIndex == 1 ? ToNumber(nTextBox4.Text) : 0;
            label25.Tag = charge;
            label25.Text = Class1.money(charge.ToString());
            label9.Tag = sum - discount + charge;
            label9.Text = Class1.money((sum - discount + charge).ToString());
        }
    }
}
