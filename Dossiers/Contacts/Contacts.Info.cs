/*
 * Loads one contact from the contacts table into the form, empties the form for a new entry, and
 * provides lookups that the rest of Contacts uses. GetInfo clears the form and maps each column to
 * its box. It then turns stored pks into combo indexes through the parallel pk arrays and puts
 * account codes in the account boxes, with their pks in the Tags. Last, it ticks jobs and
 * followers, fills the detail grids through Details, and loads the photos. The pk arrays must
 * match their combos item for item before GetInfo runs, or the looked-up indexes point at the
 * wrong items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using Public;
using Public.DBManagement;
using Telerik.WinControls.UI;

namespace Dossiers.Contacts
{
    /// <summary>The contact's loading, clearing and check lists, and the state the other pieces read.</summary>
    public partial class Contacts
    {
        /// <summary>The account levels a picker hands back (written by the pickers through their names).</summary>
        public static long kolPK = 0, moeenPK = 0, tafsili1PK = 0, tafsili2PK = 0, tafsili3PK = 0, tafsili4PK = 0;
        /// <summary>
        /// The account pks as GetInfo loaded them, kept apart from the boxes' Tags.
        /// </summary>
        long oldKolPK, oldMoeenPK, oldTafsili1PK, oldTafsili2PK, oldTafsili3PK, oldTafsili4PK;
        /// <summary>
        /// Index i of each array holds the pk of item i of its combo; a stored pk missing from the
        /// array gives IndexOf -1, which leaves the combo with no selection.
        /// </summary>
        long[] combo2PK = new long[0], combo4PK = new long[0], combo8PK = new long[0];
        long[] countryCBOPK = new long[0], ostanCBOPK = new long[0], cityCBOPK = new long[0];
        /// <summary>
        /// Set from the loaded row by GetInfo and emptied by ClearData.
        /// </summary>
        string oldName = "", firstCode = "", firstName = "";
        int selectedRow, oldGrid11RowIndex;
        Class1 class1 = new Class1();

        public Contacts()
        {
            InitializeComponent();
            // Each type carries its key as Tag, and SelectTag matches the stored hahoType against
            // these Tags.
            radDropDownList1.Items.Add(new RadListDataItem { Text = "حقیقی", Tag = "haqiqi" });
            radDropDownList1.Items.Add(new RadListDataItem { Text = "حقوقی", Tag = "hoquqi" });
        }

        /// <summary>Shows the saved contact pk on the form: its fields, groups, codes, jobs, followers and photos.</summary>
        void GetInfo(long pk)
        {
            DataTable dt = MainAction.PublicSelectParams("select * from contacts where pk = @pk", "@pk", pk);
            // An unknown pk returns before ClearData, so whatever the form showed stays on screen.
            if (dt.Rows.Count == 0)
                return;
            DataRow r = dt.Rows[0];
            // Clearing comes after the lookup succeeds; it also empties oldName, firstCode and
            // firstName, which are set again below.
            ClearData();
            TXTHAOtherBimehNo.Text = r["HABimehNo"].ToString();
            TXTHABirthDate.Text = r["HABirthDate"].ToString();
            TXTHABirthPlace.Text = r["HABirthPlace"].ToString();
            TXTHAOtherDescription.Text = r["HADescription"].ToString();
            TXTHAEmail.Text = r["HAEmail"].ToString();
            TXTHAFamily.Text = r["HAFamily"].ToString();
            TXTHAFatherName.Text = r["HAFatherName"].ToString();
            TXTHAFax.Text = r["HAFax"].ToString();
            TXTHAGender.Text = r["HAGender"].ToString();
            TXTHAOtherGovahinamehMotor.Text = r["HAGovahinamehMotor"].ToString();
            TXTHAOtherGovahinamehNo.Text = r["HAGovahinamehNo"].ToString();
            TXTHAOtherGozarnameh.Text = r["HAGozarnameh"].ToString();
            TXTHAHamsarBirthDate.Text = r["HAHamsarBirthDate"].ToString();
            TXTHAHamsarBirthPlace.Text = r["HAHamsarBirthPlace"].ToString();
            TXTHAHamsarEducation.Text = r["HAHamsarEducation"].ToString();
            TXTHAHamsarFamily.Text = r["HAHamsarFamily"].ToString();
            TXTHAHamsarFatherName.Text = r["HAHamsarFatherName"].ToString();
            TXTHAHamsarMostar.Text = r["HAHamsarMostar"].ToString();
            TXTHAHamsarName.Text = r["HAHamsarName"].ToString();
            TXTHAHamsarNAtionalCode.Text = r["HAHamsarNationalCode"].ToString();
            TXTHAHamsarReshteh.Text = r["HAHamsarReshteh"].ToString();
            TXTHAHamsarSHSH.Text = r["HAHamsarSHSH"].ToString();
            TXTHAHomeAddress.Text = r["HAHomeAddress"].ToString();
            TXTHAHomePostalCode.Text = r["HAHomePostalCode"].ToString();
            TXTHAHomeTel.Text = r["HAHomeTel"].ToString();
            TXTHAMoarefName.Text = r["HAMoarefName"].ToString();
            TXTHAMoarefTel.Text = r["HAMoarefTel"].ToString();
            TXTHAMobile.Text = r["HAMobile"].ToString();
            TXTHAMostar.Text = r["HAMostar"].ToString();
            TXTHAName.Text = r["HAName"].ToString();
            TXTHANationalCode.Text = r["HANationalCode"].ToString();
            TXTHASHSH.Text = r["HASHSH"].ToString();
            TXTHASHSHSeri.Text = r["HASHSHSeri"].ToString();
            TXTHAURL.Text = r["HAUrl"].ToString();
            TXTHAWebLog.Text = r["HAWebLog"].ToString();
            TXTHAWorkAddress.Text = r["HAWorkAddress"].ToString();
            TXTHAWorkBakhsh.Text = r["HAWorkBakhsh"].ToString();
            TXTHAWorkDakheli.Text = r["HAWorkDakheli"].ToString();
            TXTHAWorkDescription.Text = r["HAWorkDescription"].ToString();
            TXTHAWorkFax.Text = r["HAWorkFax"].ToString();
            TXTHAWorkManager.Text = r["HAWorkManagerName"].ToString();
            TXTHAWorkName.Text = r["HAWorkName"].ToString();
            TXTHAWorkPostalCode.Text = r["HAWorkPostalCode"].ToString();
            TXTHAWorkSemat.Text = r["HAWorkSemat"].ToString();
            TXTHAWorkTel.Text = r["HAWorkTel"].ToString();
            TXTHAWorkType.Text = r["HAWorkType"].ToString();
            TXTHOEqtesadiCode.Text = r["HOEqtesadiCode"].ToString();
            TXTHOFactoryAddress.Text = r["HOFactoryAddress"].ToString();
            TXTHOFactoryEmail.Text = r["HOFactoryEmail"].ToString();
            TXTHOFactoryFax.Text = r["HOFactoryFax"].ToString();
            TXTHOFactoryMAnagerName.Text = r["HOFactoryManagerName"].ToString();
            TXTHOFactoryTel.Text = r["HOFactoryTel"].ToString();
            TXTHOFactoryURL.Text = r["HOFactoryURL"].ToString();
            TXTHOISO.Text = r["HOIso"].ToString();
            TXTHOMainOfficeAddress.Text = r["HOMainOfficeAddress"].ToString();
            TXTHOEmail.Text = r["HOMainOfficeEmail"].ToString();
            TXTHOFax.Text = r["HOMainOfficeFax"].ToString();
            TXTHOURL.Text = r["HOMainOfficeURL"].ToString();
            TXTHOTel.Text = r["HOMainOfficeeTel"].ToString();
            TXTHOManagerName.Text = r["HOManagerName"].ToString();
            TXTHOName.Text = r["HOName"].ToString();
            TXTHORotbeh.Text = r["HORotbeh"].ToString();
            TXTHOWorkType.Text = r["HOWorkType"].ToString();
            textBox2.Text = r["customerCode"].ToString();
            richTextBox1.Text = r["description"].ToString();
            pishNoHomeTxt.Text = r["pishNoHome"].ToString();
            pishNoWorkTxt.Text = r["pishNoWork"].ToString();
            textBox4.Text = r["rabet"].ToString();
            txtShenasehMelli.Text = r["shenasehMelli"].ToString();
            telegramTxt.Text = r["telegramID"].ToString();
            nTextBox1.Text = r["avaleDorePrice"].ToString();
            nTextBox2.Text = r["saqfForoosh"].ToString();
            // Number turns DBNull or an empty value into 0, and a pk absent from the array gives
            // index -1.
            comboBoxEx2.SelectedIndex = Array.IndexOf(combo2PK, Number(r["group1PK"]));
            comboBoxEx4.SelectedIndex = Array.IndexOf(combo4PK, Number(r["group2PK"]));
            comboBoxEx8.SelectedIndex = Array.IndexOf(combo8PK, Number(r["vipPK"]));
            countryCBO.SelectedIndex = Array.IndexOf(countryCBOPK, Number(r["countryPK"]));
            ostanCBO.SelectedIndex = Array.IndexOf(ostanCBOPK, Number(r["ostanPK"]));
            cityCBO.SelectedIndex = Array.IndexOf(cityCBOPK, Number(r["cityPK"]));
            // A stored value with no matching Tag leaves the list with no selection.
            SelectTag(radDropDownList1, r["hahoType"].ToString());
            SelectTag(radDropDownList2, r["ashnaeePK"].ToString());
            // Code shows each account's code, stores its pk in the box's Tag and returns that pk,
            // which is kept as the loaded value.
            oldKolPK = Code(kolTextBox, "kol", r["kol"]);
            oldMoeenPK = Code(moeenTextBox, "moeen", r["moeen"]);
            oldTafsili1PK = Code(tafsili1TextBox, "tafsili1", r["tafsili1"]);
            oldTafsili2PK = Code(tafsili2TextBox, "tafsili2", r["tafsili2"]);
            oldTafsili3PK = Code(tafsili3TextBox, "tafsili3", r["tafsili3"]);
            oldTafsili4PK = Code(tafsili4TextBox, "tafsili4", r["tafsili4"]);
            // Trim removes only the outer spaces, e.g. HAName "N" with empty family and company
            // name gives "N", and an empty personal name with HOName "C" gives "C".
            oldName = (r["HAName"] + " " + r["HAFamily"] + " " + r["HOName"]).Trim();
            firstName = oldName;
            firstCode = r["code"].ToString();
            List<string> jobs = new List<string>();
            // Job pks are compared as strings with the checked list items' Tags, so each Tag's
            // string form must equal the jobPK's.
            foreach (DataRow j in MainAction.PublicSelectParams("select jobPK from contactsToJob where contactPK = @pk", "@pk", pk).Rows)
                jobs.Add(j["jobPK"].ToString());
            // Every item is set, ticked or not, so jobs of the previous contact are unticked.
            for (int i = 0; i < radCheckedDropDownList1.Items.Count; i++)
                radCheckedDropDownList1.Items[i].Checked = jobs.Contains(Convert.ToString(radCheckedDropDownList1.Items[i].Tag));
            List<string> users = new List<string>();
            // grid2 keeps its rows through ClearData and only loses its ticks, so a row is ticked
            // here when its pk2 cell equals one of the contact's userPK values.
            foreach (DataRow u in MainAction.PublicSelectParams("select userPK from customersMotalebat where customerPK = @pk", "@pk", pk).Rows)
                users.Add(u["userPK"].ToString());
            for (int i = 0; i < grid2.Rows.Count; i++)
                grid2["tik2", i].Value = users.Contains(Convert.ToString(grid2["pk2", i].Value));
            // Picture gives null for DBNull or an empty blob, which clears the box.
            pictureBox1.Image = Picture(r["HAPic"]);
            pictureBox2.Image = Picture(r["HAHamsarPic"]);
            // Details appends rows; the grids were emptied by ClearData above, so rows of
            // different contacts don't pile up.
            Details(dataGridViewX1, "contactsHAEducation", pk, "level=HAEducationDegree", "educationEndDate=HAEducationEndDate", "gerayesh=HAEducationGerayesh", "daneshnameh=HAEducationHasDaneshnameh",
                "moadel=HAEducationMoaddel", "reshteh=HAEducationReshteh", "educationstartdate=HAEducationStartDate", "universityName=HAEducationUniversityName");
            Details(dataGridViewX10, "contactsHAPajhoohesh", pk, "pajhooheshDate=HAPajhooheshDate", "pajhooheshDescription=HAPajhooheshDescription", "pajhooheshName=HAPajhooheshName", "pajhooheshType=HAPajhooheshType");
            Details(dataGridViewX2, "contactsHAAmoozesh", pk, "grdAmoozeshEnddate=HAAmoozeshEndDate", "grdAmoozeshInstitueName=HAAmoozeshInstitueName", "grdAmoozeshNAME=HAAmoozeshName", "grdAmoozeshNomreh=HAAmoozeshNomreh",
                "grdAmoozeshStartdate=HAAmoozeshStartDate");
            Details(dataGridViewX3, "contactsHASavabeq", pk, "grdSavabeqAddress=HASavabeqAddress", "grdSavabeqDescription=HASavabeqDescription", "grdSavabeqEllat=HASavabeqEllat", "grdSavabeqEndDate=HASavabeqEndDate",
                "grdSavabeqManagerName=HASavabeqManagerName", "grdSavabeqName=HASavabeqName", "grdSavabeqSalary=HASavabeqSalary", "grdSavabeqSemat=HASavabeqSemat", "grdSavabeqStartDate=HASavabeqStartDate", "grdSavabeqTel=HASavabeqTel");
            Details(dataGridViewX4, "contactsHAChild", pk, "grdChildBirthDate=HAChildBirthDate", "grdChildBirthPlace=HAChildBirthPlace", "grdChildGender=HAChildGender", "grdChildName=HAChildName", "grdChildNationalCode=HAChildNationalCode");
            Details(dataGridViewX5, "contactsHAZamen", pk, "grdZamenAddress=HAZamenAddress", "grdZamenDescription=HAZamenDescription", "grdZamenMadrak=HAZamenMadrak", "grdZamenName=HAZamenName",
                "grdZamenNationalCode=HAZamenNationalCode", "grdZamenTel=HAZamenTel");
            Details(dataGridViewX6, "contactsHOUnits", pk, "grdVahedAddress=HOUnitsAddress", "grdVahedDakheli=HOUnitsDakheli", "grdVahedDescription=HOUnitsDescription", "grdVahedManagerName=HOUnitsManagerName",
                "grdVahedName=HOUnitsName", "grdVahedTel=HOUnitsTel");
            Details(dataGridViewX7, "contactsHOTolidi", pk, "grdTolidiEmail=HOTolidiEmail", "grdTolidiFax=HOTolidiFax", "grdTolidiFactoryaddress=HOTolidiKargahAddress", "grdTolidiKargahaddress=HOTolidiKargahAddress",
                "grdTolidiManagerName=HOTolidiManagerName", "grdTolidiName=HOTolidiName", "grdTolidiOfficeAddress=HOTolidiOfficeAddress", "grdTolidiTel=HOTolidiTel");
            Details(dataGridViewX8, "contactsHONamayandegi", pk, "grdNamayandegiAddress=HONamayandegiAddress", "grdNamayandegiEmail=HONamayandegiEmail", "grdNamayandegiFax=HONamayandegiFax",
                "grdNamayandegiManagerName=HONamayandegiManagerName", "grdNamayandegiName=HONamayandegiName", "grdNamayandegiTel=HONamayandegiTel", "grdNamayandegiUrl=HONamayandegiURL");
            Details(dataGridViewX9, "contactsHOProjects", pk, "grdProjectDescription=HOProjectDescription", "grdProjectEndDate=HOProjectEndDate", "grdProjectKarfarmaName=HOProjectKarfarmaName",
                "grdProjectName=HOProjectName", "grdProjectStartDate=HOProjectStartDate", "grdProjectType=HOProjectType");
        }

        /// <summary>Fills a detail list with the contact's rows of its table, each "column=field" pair naming where a field goes.</summary>
        static void Details(DataGridView grid, string table, long pk, params string[] pairs)
        {
            // Rows are filtered by contactPK and the current fpCode and taken in pk order; the
            // table name and fpCode go into the SQL text, and only the contact pk is a parameter.
            foreach (DataRow r in MainAction.PublicSelectParams("select * from " + table + " where contactPK = @pk and fpCode = " + PublicVars.fpCode + " order by pk", "@pk", pk).Rows)
            {
                // Each pair is split at "=" into grid column and table field, e.g.
                // "moadel=HAEducationMoaddel" copies field HAEducationMoaddel into column moadel
                // of the new row; a column or field that doesn't exist throws.
                int i = grid.Rows.Add();
                foreach (string p in pairs)
                    grid[p.Split('=')[0], i].Value = r[p.Split('=')[1]].ToString();
            }
        }

        static long Number(object value)
        {
            // DBNull and the empty string both count as 0; any other value must convert to a
            // 64-bit integer, or Convert throws.
            return value == DBNull.Value || value.ToString() == string.Empty ? 0 : Convert.ToInt64(value);
        }

        static void SelectTag(RadDropDownList list, string tag)
        {
            // The selection is reset first so that no match leaves -1; with duplicate Tags the
            // last match wins.
            list.SelectedIndex = -1;
            for (int i = 0; i < list.Items.Count; i++)
                if (Convert.ToString(list.Items[i].Tag) == tag)
                    list.SelectedIndex = i;
        }

        /// <summary>Puts an account's code in the box and then its pk in the box's Tag (the box's TextChanged looks the code up); returns the pk.</summary>
        static long Code(TextBox box, string level, object value)
        {
            // A pk of 0 shows "0" without a lookup; any other pk is looked up in the level's
            // table, and a pk not found there leaves the box empty while its Tag still holds the
            // pk.
            long pk = Number(value);
            box.Text = pk == 0 ? "0" : Account(level, "code", pk);
            box.Tag = pk;
            return pk;
        }

        static string Account(string level, string field, long pk)
        {
            // level names the table and field the column, both joined into the SQL; a missing pk
            // yields an empty string.
            DataTable dt = MainAction.PublicSelectParams("select " + field + " from " + level + " where pk = @pk", "@pk", pk);
            return dt.Rows.Count == 0 ? string.Empty : dt.Rows[0][0].ToString();
        }

        static Image Picture(object value)
        {
            // A value that isn't a byte array, such as DBNull, gives null just as an empty blob
            // does; the MemoryStream stays open because Image.FromStream needs its stream for the
            // image's lifetime.
            byte[] bytes = value as byte[];
            return bytes == null || bytes.Length == 0 ? null : Image.FromStream(new MemoryStream(bytes));
        }

        /// <summary>Empties the form for a new contact; the account code boxes keep what GetCustomerCodes put there (0 where it put nothing).</summary>
        void ClearData()
        {
            // Text boxes are emptied except textBox1, txtSearch and those whose names end in
            // "TextBox", the six account boxes among them; DataGridViewX grids are emptied except
            // grid11 and grid2.
            foreach (Control c in AllControls(this))
            {
                if (c is TextBox && c != textBox1 && c != txtSearch && !c.Name.EndsWith("TextBox"))
                    c.Text = string.Empty;
                else if (c is DataGridViewX && c != grid11 && c != grid2)
                    ((DataGridView)c).Rows.Clear();
            }
            // An account box left empty gets "0" and Tag 0; Code with pk 0 does no lookup, so the
            // "kol" level passed makes no difference.
            foreach (TextBox box in new[] { kolTextBox, moeenTextBox, tafsili1TextBox, tafsili2TextBox, tafsili3TextBox, tafsili4TextBox })
                if (box.Text == string.Empty)
                    Code(box, "kol", 0);
            // richTextBox1 is not a TextBox, so the loop above skips it.
            richTextBox1.Text = string.Empty;
            pictureBox1.Image = null;
            pictureBox2.Image = null;
            // grid2 keeps its rows, the list of users, and only its ticks are cleared.
            for (int i = 0; i < grid2.Rows.Count; i++)
                grid2["tik2", i].Value = false;
            oldName = firstCode = firstName = string.Empty;
        }

        static IEnumerable<Control> AllControls(Control parent)
        {
            // Depth-first, each control is yielded before its children, so controls nested in
            // panels and tabs are reached too.
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in AllControls(c))
                    yield return child;
            }
        }

        /// <summary>Loads the ways a contact may have heard of the business, each with its pk as Tag.</summary>
        void Rad2_Refresh()
        {
            // Each item's Tag is the raw pk, and SelectTag compares its string form with the
            // contact's ashnaeePK.
            radDropDownList2.Items.Clear();
            foreach (DataRow r in MainAction.PublicSelect("select * from contactsAshnaee order by name").Rows)
                radDropDownList2.Items.Add(new RadListDataItem { Text = r["name"].ToString(), Tag = r["pk"] });
        }

        /// <summary>The "column-value" items of the fields whose format is checked on an edit.</summary>
        List<string> CreateValidityList()
        {
            // Each item is the column name, a hyphen and the trimmed value, e.g. " 123 " in the
            // mobile box gives "haMobile-123"; an empty box still yields an item.
            return new List<string>
            {
                "haName-" + TXTHAName.Text.Trim(),
                "haFamily-" + TXTHAFamily.Text.Trim(),
                "hoName-" + TXTHOName.Text.Trim(),
                "haHomeTel-" + TXTHAHomeTel.Text.Trim(),
                "haMobile-" + TXTHAMobile.Text.Trim(),
                "haWorkTel-" + TXTHAWorkTel.Text.Trim(),
                "haHomeAddress-" + TXTHAHomeAddress.Text.Trim(),
                "haNationalCode-" + TXTHANationalCode.Text.Trim(),
                "shenasehMelli-" + txtShenasehMelli.Text.Trim(),
                "hoEqtesadiCode-" + TXTHOEqtesadiCode.Text.Trim(),
                "haEmail-" + TXTHAEmail.Text.Trim(),
                "haHomePostalCode-" + TXTHAHomePostalCode.Text.Trim(),
                "haWorkPostalCode-" + TXTHAWorkPostalCode.Text.Trim(),
                "description-" + richTextBox1.Text.Trim(),
            };
        }

        /// <summary>The name of the deepest account the contact's codes (the boxes' Tags) reach.</summary>
        string GetLastHesabdariName()
        {
            // Each Tag goes through Number, so a null or empty Tag counts as 0.
            // GetHesabLastLevel's result is used with [0] as the level's table name and [1] as its
            // pk, and an empty name gives an empty result without a lookup.
            string[] last = Class1.GetHesabLastLevel(Number(kolTextBox.Tag), Number(moeenTextBox.Tag), Number(tafsili1TextBox.Tag), Number(tafsili2TextBox.Tag), Number(tafsili3TextBox.Tag), Number(tafsili4TextBox.Tag), PublicVars.fpCode);
            return last[0] == string.Empty ? string.Empty : Account(last[0], "name", Convert.ToInt64(last[1]));
        }
    }
}
