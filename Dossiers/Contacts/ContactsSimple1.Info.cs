/*
 * Backs the contact form: the constructor fills the choice lists, the contact groups and the user
 * grid, and list1_Refresh fills the contact list from a query. The New button and grid1_Select set
 * the form up for a new or an existing contact, and set status to "new" or "edit" to match. Each
 * account-level box shows an account code in its Text and keeps that account's pk in its Tag. Code
 * writes both, and GetLastHesabdariName reads the Tags back. grid1_Select also keeps the contact's
 * pks, name and code as loaded, and ItemsClear zeroes them again, so they must be cleared before a
 * new contact starts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using Telerik.WinControls.UI;

namespace Dossiers.Contacts
{
    /// <summary>The list, the loading of a contact and of the choice lists, and the state the other pieces read.</summary>
    public partial class ContactsSimple1
    {
        /// <summary>The account levels a picker hands back (written by the pickers through their names).</summary>
        public static long kolPK = 0, moeenPK = 0, tafsili1PK = 0, tafsili2PK = 0, tafsili3PK = 0, tafsili4PK = 0;
        /// <summary>
        /// The account pks the contact had when grid1_Select loaded it; ItemsClear sets them to 0,
        /// so a new contact has 0 in each.
        /// </summary>
        long oldKolPK, oldMoeenPK, oldTafsili1PK, oldTafsili2PK, oldTafsili3PK, oldTafsili4PK;
        /// <summary>
        /// Parallel to the combos Fill loads: entry i is the pk of item i, so an index maps to a pk
        /// and Array.IndexOf maps a pk back to an index (-1 when absent).
        /// </summary>
        long[] combo1PK = new long[0], combo2PK = new long[0], combo3PK = new long[0];
        /// <summary>
        /// Only countryCBOPK is filled here, by the constructor.
        /// </summary>
        long[] countryCBOPK = new long[0], ostanCBOPK = new long[0], cityCBOPK = new long[0];
        /// <summary>
        /// status stays empty until New sets "new" or a grid selection sets "edit"; oldName,
        /// firstName and firstCode hold the loaded contact's name and code.
        /// </summary>
        string contactType, status = string.Empty, oldName = string.Empty, firstName = string.Empty, firstCode = string.Empty;
        /// <summary>
        /// Parsed from avaleDoreMahiat in grid1_Select; stays 0 when that value is not a number.
        /// </summary>
        long firstMahiat;
        bool codeChanges, firstLine, bp;
        int selectedRow;
        /// <summary>
        /// An instance is needed only for GetUsersFieldValidity; the other Class1 calls here are
        /// static.
        /// </summary>
        Class1 class1 = new Class1();

        /// <summary>contactType: "customer", "lead" or "shenasaee", the kind of contacts listed and saved.</summary>
        public ContactsSimple1(string contactType)
        {
            this.contactType = contactType;
            InitializeComponent();
            combo1_Refresh();
            // Code reads the Tag, "haqiqi" or "hoquqi", and the Text is only the label shown.
            radDropDownList1.Items.Add(new RadListDataItem { Text = "حقیقی", Tag = "haqiqi" });
            radDropDownList1.Items.Add(new RadListDataItem { Text = "حقوقی", Tag = "hoquqi" });
            // Each how-heard item keeps its row pk in Tag.
            foreach (DataRow r in MainAction.PublicSelect("select * from contactsAshnaee order by name").Rows)
                radDropDownList2.Items.Add(new RadListDataItem { Text = r["name"].ToString(), Tag = r["pk"] });
            // A job item carries its name as Value and its pk, as a string, in Tag.
            foreach (DataRow r in MainAction.PublicSelect("select * from contactsJob order by name").Rows)
                radCheckedDropDownList1.Items.Add(new RadCheckedListDataItem { Text = r["name"].ToString(), Value = r["name"].ToString(), Tag = r["pk"].ToString() });
            countryCBOPK = Fill(countryCBO, "select * from country order by name");
            // Each user gets a row, unticked, with its pk in pk2.
            foreach (DataRow r in MainAction.PublicSelect("select pk, name from users order by name").Rows)
            {
                int i = grid2.Rows.Add();
                grid2["tik2", i].Value = false;
                grid2["name2", i].Value = r["name"];
                grid2["pk2", i].Value = r["pk"];
            }
            // Runs the textBox3 change handler once, with a null sender, before the user has typed
            // anything.
            textBox3_TextChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Clears the combo and adds the names in query order, returning the pks in the same order
        /// so index i of the combo matches pks[i]; the query must return name and pk, and an empty
        /// result gives an empty array.
        /// </summary>
        static long[] Fill(ComboBox combo, string sql)
        {
            combo.Items.Clear();
            DataTable dt = MainAction.PublicSelect(sql);
            long[] pks = new long[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                combo.Items.Add(dt.Rows[i]["name"].ToString());
                pks[i] = Convert.ToInt64(dt.Rows[i]["pk"]);
            }
            return pks;
        }

        /// <summary>Reloads groups 1 and 2 of this fiscal period.</summary>
        void combo1_Refresh()
        {
            // Both group lists are limited to the current fiscal period, with fpCode written into
            // the SQL.
            combo1PK = Fill(comboBoxEx1, "select * from contactsGroups1 where fpCode = " + PublicVars.fpCode);
            combo2PK = Fill(comboBoxEx2, "select * from contactsGroups2 where fpCode = " + PublicVars.fpCode);
            // Selects the first item only when there is one, since index 0 of an empty combo is
            // out of range.
            if (comboBoxEx1.Items.Count > 0)
                comboBoxEx1.SelectedIndex = 0;
            if (comboBoxEx2.Items.Count > 0)
                comboBoxEx2.SelectedIndex = 0;
        }

        /// <summary>Lists the contacts the query returns (pk, code, haName, haFamily, hoName), unticked.</summary>
        void list1_Refresh(string sql)
        {
            // Clears first, so each call replaces the list rather than adding to it.
            grid1.Rows.Clear();
            foreach (DataRow r in MainAction.PublicSelect(sql).Rows)
            {
                int i = grid1.Rows.Add();
                grid1["tik", i].Value = false;
                grid1["code", i].Value = r["code"];
                // Family comes first, then name, then the organisation name; Trim drops the spaces
                // left by empty parts, e.g. family "A", name "B" and no organisation give "A B".
                grid1["name", i].Value = (r["haFamily"] + " " + r["haName"] + " " + r["hoName"]).Trim();
                grid1["pk", i].Value = r["pk"];
            }
        }

        /// <summary>Starts a new contact of the first kind (customer), with the default account codes of contacts and the next free code in the level below their last.</summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            status = "new";
            ItemsClear();
            comboBoxEx5.SelectedIndex = 0;
            // One row of default account codes per fiscal period; when there is none, every level
            // gets 0.
            DataTable dc = MainAction.PublicSelectParams("select * from contactsDefCodes where fpCode = @fp", "@fp", PublicVars.fpCode);
            string[] levels = { "kol", "moeen", "tafsili1", "tafsili2", "tafsili3", "tafsili4" };
            TextBox[] boxes = { kolTextBox, moeenTextBox, tafsili1TextBox, tafsili2TextBox, tafsili3TextBox, tafsili4TextBox };
            // Each box shows its default account's code, or "0", with the pk in its Tag.
            for (int i = 0; i < levels.Length; i++)
                Code(boxes[i], levels[i], dc.Rows.Count > 0 ? dc.Rows[0][levels[i]] : 0);
            // last is the deepest level with a nonzero pk, and next is the level under it, capped
            // at tafsili4. Example: defaults with kol and moeen give last 1 and next 2. If only
            // kol is set, moeen gets maxNumberMoeen under that kol. If all six are set, tafsili4
            // itself is overwritten. If none is set, last is -1 and nothing is written.
            int last = Array.FindLastIndex(boxes, b => Number(b.Tag) != 0), next = Math.Min(last + 1, 5);
            if (last >= 0)
                boxes[next].Text = (last == 0 ? Class1.maxNumberMoeen(Number(kolTextBox.Tag), PublicVars.fpCode) : Class1.maxNumberWithFpCode("code", levels[next], PublicVars.fpCode)).ToString();
            // The contact's own code is the next free number in contacts for this period.
            codeTxt.Text = Class1.maxNumber("code", "contacts", PublicVars.fpCode).ToString();
            publicCode1.setNewNumber();
            textBox1.Focus();
        }

        void ItemsClear()
        {
            // Every listed box gets empty text and a Tag of 0, which Number later reads as 0.
            foreach (Control c in new Control[] { textBox1, textBox2, textBox4, textBox5, textBox6, textBox7, textBox8, textBox9, textBox10, textBox11, textBox12, textBox13, textBox14, textBox15, pishNoHomeTxt, pishNoWorkTxt, postalCodeTxt, urlTxt, telegramTxt, richTextBox1, kolTextBox, moeenTextBox, tafsili1TextBox, tafsili2TextBox, tafsili3TextBox, tafsili4TextBox })
            {
                c.Text = string.Empty;
                c.Tag = 0;
            }
            // The two numeric boxes get "0" rather than empty text.
            nTextBox1.Text = "0";
            nTextBox2.Text = "0";
            // Resetting the loaded values keeps a new contact from carrying the previous one's
            // name, code or account pks.
            oldName = firstName = firstCode = string.Empty;
            oldKolPK = oldMoeenPK = oldTafsili1PK = oldTafsili2PK = oldTafsili3PK = oldTafsili4PK = 0;
            for (int i = 0; i < grid2.Rows.Count; i++)
                grid2["tik2", i].Value = false;
        }

        /// <summary>Shows the contact of the grid's current row for editing.</summary>
        void grid1_Select()
        {
            // Without a current cell there is nothing to load, and the form is left as it is.
            if (grid1.CurrentCell == null)
                return;
            // The contact's pk is read from the hidden pk column of the current row.
            DataTable dt = MainAction.PublicSelectParams("select * from contacts where pk = @pk", "@pk", Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
            // If the contact no longer exists, status and fields stay unchanged.
            if (dt.Rows.Count == 0)
                return;
            DataRow r = dt.Rows[0];
            status = "edit";
            textBox1.Text = r["HAName"].ToString();
            textBox10.Text = r["HAFamily"].ToString();
            textBox11.Text = r["HOName"].ToString();
            textBox2.Text = r["HAHomeTel"].ToString();
            textBox8.Text = r["HAEmail"].ToString();
            textBox13.Text = r["HOMainOfficeAddress"].ToString();
            textBox6.Text = r["HAHomeAddress"].ToString();
            textBox12.Text = r["HAWorkTel"].ToString();
            textBox7.Text = r["HAMobile"].ToString();
            textBox4.Text = r["HANationalCode"].ToString();
            textBox5.Text = r["HOEqtesadiCode"].ToString();
            textBox15.Text = r["characterDescription"].ToString();
            textBox14.Text = r["shenasehMelli"].ToString();
            textBox9.Text = r["hesabNo"].ToString();
            pishNoWorkTxt.Text = r["pishNoWork"].ToString();
            pishNoHomeTxt.Text = r["pishNoHome"].ToString();
            postalCodeTxt.Text = r["HAWorkPostalCode"].ToString();
            urlTxt.Text = r["HAUrl"].ToString();
            telegramTxt.Text = r["telegramID"].ToString();
            richTextBox1.Text = r["description"].ToString();
            nTextBox1.Text = r["avaleDorePrice"].ToString();
            nTextBox2.Text = r["saqfForoosh"].ToString();
            codeTxt.Text = r["code"].ToString();
            publicCode1.Tag = r["code"].ToString();
            // A group pk that is not in the loaded lists gives index -1, which leaves nothing
            // selected.
            comboBoxEx1.SelectedIndex = Array.IndexOf(combo1PK, Number(r["group1PK"]));
            comboBoxEx2.SelectedIndex = Array.IndexOf(combo2PK, Number(r["group2PK"]));
            long.TryParse(r["avaleDoreMahiat"].ToString(), out firstMahiat);
            // Each level box shows its account code with the pk in Tag, and the returned pk is
            // stored as the value the contact had when loaded.
            oldKolPK = Code(kolTextBox, "kol", r["kol"]);
            oldMoeenPK = Code(moeenTextBox, "moeen", r["moeen"]);
            oldTafsili1PK = Code(tafsili1TextBox, "tafsili1", r["tafsili1"]);
            oldTafsili2PK = Code(tafsili2TextBox, "tafsili2", r["tafsili2"]);
            oldTafsili3PK = Code(tafsili3TextBox, "tafsili3", r["tafsili3"]);
            oldTafsili4PK = Code(tafsili4TextBox, "tafsili4", r["tafsili4"]);
            // The name is built in the order name, family, organisation, unlike the family-first
            // order the list uses.
            oldName = firstName = (r["HAName"] + " " + r["HAFamily"] + " " + r["HOName"]).Trim();
            firstCode = r["code"].ToString();
        }

        /// <summary>
        /// DBNull and empty text both count as 0; anything else goes through Convert.ToInt64, so a
        /// boxed int Tag of 0 also gives 0.
        /// </summary>
        static long Number(object value)
        {
            return value == DBNull.Value || value.ToString() == string.Empty ? 0 : Convert.ToInt64(value);
        }

        /// <summary>
        /// level and field are written into the SQL, and only pk is a parameter; gives an empty
        /// string when no row matches.
        /// </summary>
        static string Account(string level, string field, long pk)
        {
            DataTable dt = MainAction.PublicSelectParams("select " + field + " from " + level + " where pk = @pk", "@pk", pk);
            return dt.Rows.Count == 0 ? string.Empty : dt.Rows[0][0].ToString();
        }

        /// <summary>
        /// pk 0 shows "0" without a query; otherwise the Text is the account's code (empty if the
        /// account is missing) and the Tag is the pk.
        /// </summary>
        static long Code(TextBox box, string level, object value)
        {
            long pk = Number(value);
            box.Text = pk == 0 ? "0" : Account(level, "code", pk);
            box.Tag = pk;
            return pk;
        }

        /// <summary>The name of the deepest account the contact's codes (the boxes' Tags) reach.</summary>
        string GetLastHesabdariName()
        {
            // As used here, the result holds the deepest level's table in [0] and that account's
            // pk in [1]; an empty table name gives an empty name.
            string[] last = Class1.GetHesabLastLevel(Number(kolTextBox.Tag), Number(moeenTextBox.Tag), Number(tafsili1TextBox.Tag), Number(tafsili2TextBox.Tag), Number(tafsili3TextBox.Tag), Number(tafsili4TextBox.Tag), PublicVars.fpCode);
            return last[0] == string.Empty ? string.Empty : Account(last[0], "name", Convert.ToInt64(last[1]));
        }

        /// <summary>Fills the names, codes and mobile of the appointment nobatDehiPK.</summary>
        void GetInfoNobatDehi()
        {
            // Does nothing when the appointment row is missing.
            DataTable dt = MainAction.PublicSelectParams("select * from carfixNobatdehi where pk = @pk", "@pk", nobatDehiPK);
            if (dt.Rows.Count == 0)
                return;
            // New runs first, clearing the form and setting default codes, so the appointment's
            // values are copied after that and are not cleared.
            toolStripButton1.PerformClick();
            textBox1.Text = dt.Rows[0]["haname"].ToString();
            textBox10.Text = dt.Rows[0]["haFamily"].ToString();
            textBox11.Text = dt.Rows[0]["honame"].ToString();
            textBox7.Text = dt.Rows[0]["mobile"].ToString();
            textBox4.Text = dt.Rows[0]["nationalCode"].ToString();
            textBox5.Text = dt.Rows[0]["eqtesadiCode"].ToString();
        }

        /// <summary>Marks a field red when the user's rule for it (must be filled, fixed length) is broken.</summary>
        void FieldsValidation(string form, string fieldName)
        {
            // Keys are matched without regard to case, so a field name in any casing finds its
            // box.
            Dictionary<string, Control> boxes = new Dictionary<string, Control>(StringComparer.OrdinalIgnoreCase)
            {
                { "haname", textBox1 }, { "hafamily", textBox10 }, { "honame", textBox11 }, { "hahometel", textBox2 }, { "haworktel", textBox12 },
                { "hamobile", textBox7 }, { "hahomeaddress", textBox6 }, { "HOMainOfficeAddress", textBox13 }, { "hanationalcode", textBox4 },
                { "shenasehmelli", textBox14 }, { "hoeqtesadicode", textBox5 }, { "haemail", textBox8 }, { "hesabno", textBox9 },
            };
            Control box;
            // Fields with no box here are not checked.
            if (!boxes.TryGetValue(fieldName, out box))
                return;
            // vlc[0] "1" means the field must be filled, and vlc[1] is a required length, where 0
            // means none.
            string[] vlc = class1.GetUsersFieldValidity(form, fieldName);
            // && binds before ||. Example: vlc {"0","10"} with 9 characters is wrong; with 10 it
            // is right; an empty box is also wrong, since 0 differs from 10.
            bool wrong = vlc[0] == "1" && box.Text == string.Empty || Convert.ToInt64(vlc[1]) > 0 && box.Text.Length != Convert.ToInt64(vlc[1]);
            box.BackColor = wrong ? Color.MistyRose : Color.White;
        }

        /// <summary>
        /// Forwards to Contacts.CheckDaryaft for the given customer pk.
        /// </summary>
        static bool CheckDaryaft(long customerPK)
        {
            return Contacts.CheckDaryaft(customerPK);
        }

        /// <summary>
        /// Forwards to Contacts.CheckPardakht for the given customer pk.
        /// </summary>
        static bool CheckPardakht(long customerPK)
        {
            return Contacts.CheckPardakht(customerPK);
        }
    }
}
