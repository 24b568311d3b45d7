/*
 * Event handlers and helpers of the contact form that load a picked contact into the edit fields.
 * A contact chosen in grid1, or reached through the pk in the first cell of grid4 or grid5, is
 * read from contacts by pk; its names, phones, codes, groups and accounting codes go into the
 * boxes, and its letters fill grid6. Key turns nullable pk columns into 0 for the group and
 * account lookups.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using Dossiers.Contacts;

namespace Customization.CylaNo
{
    public partial class ContactsSimple1 : Form
    {
        /// <summary>Level-1 contact groups: the group editor, then the refreshed list.</summary>
        private void groups1Btn_Click(object sender, EventArgs e)
        {
            new Group1().ShowDialog();
            // The combo is refreshed after the modal editor closes, so changes made there show.
            combo1_Refresh();
        }

        /// <summary>Clears the ticks of the users allowed to see the contact.</summary>
        private void toolStripButton16_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < grid2.Rows.Count; i++)
            {
                grid2["tik2", i].Value = false;
            }
        }

        /// <summary>An appointment picked in CarNobatDehiSearch fills the contact's fields.</summary>
        private void ContactsSimple1_Activated(object sender, EventArgs e)
        {
            // nobatDehiPK is reset after use, so a later activation does not fill the fields
            // again.
            if (nobatDehiPK > 0)
            {
                GetInfoNobatDehi();
                nobatDehiPK = 0;
            }
        }

        /// <summary>Shows the contact selected in grid1 in the fields, so that the next save is an edit, and lists its letters in grid6.</summary>
        private void grid1_Select()
        {
            // grid6 is cleared before the null check, so with no current row the letters list is
            // left empty.
            grid6.Rows.Clear();
            if (grid1.CurrentCell == null)
            {
                return;
            }
            DataTable c = MainAction.PublicSelect("select * from contacts where pk = " + Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value));
            if (c.Rows.Count > 0)
            {
                DataRow r = c.Rows[0];
                status = "edit";
                textBox1.Text = r["HAName"].ToString();
                textBox10.Text = r["HAFamily"].ToString();
                textBox11.Text = r["HOName"].ToString();
                // oldName keeps the joined, trimmed name as loaded, e.g. name "Ali" with an empty
                // family and HOName gives "Ali".
                oldName = (textBox1.Text.Trim() + " " + textBox10.Text.Trim() + " " + textBox11.Text.Trim()).Trim();
                textBox7.Text = r["HAMobile"].ToString();
                textBox12.Text = r["HAWorkTel"].ToString();
                textBox13.Text = r["HOMainOfficeAddress"].ToString();
                textBox8.Text = r["HAEmail"].ToString();
                textBox4.Text = r["HANationalCode"].ToString();
                textBox5.Text = r["HOEqtesadiCode"].ToString();
                textBox14.Text = r["shenasehMelli"].ToString();
                textBox2.Text = r["rabet"].ToString();
                nTextBox1.Text = r["avaleDorePrice"] == DBNull.Value ? "0" : r["avaleDorePrice"].ToString();
                // Array.IndexOf gives -1 for a pk not in the combo's list, which leaves no group
                // selected; a null combo2PK list does the same.
                comboBoxEx1.SelectedIndex = Array.IndexOf(combo1PK, Key(r["group1PK"]));
                comboBoxEx2.SelectedIndex = combo2PK == null ? -1 : Array.IndexOf(combo2PK, Key(r["group2PK"]));
                // Each account level keeps its pk in Tag and shows its code, with the description
                // in the matching label; a null column becomes pk 0 through Key.
                kolTextBox.Tag = Key(r["kol"]);
                kolTextBox.Text = CommonHelpers.GetKolCode(Key(r["kol"]), PublicVars.fpCode);
                moeenTextBox.Tag = Key(r["moeen"]);
                moeenTextBox.Text = CommonHelpers.GetMoeenCode(Key(r["moeen"]), PublicVars.fpCode);
                tafsili1TextBox.Tag = Key(r["tafsili1"]);
                tafsili1TextBox.Text = CommonHelpers.GetTafsili1Code(Key(r["tafsili1"]), PublicVars.fpCode);
                tafsili2TextBox.Tag = Key(r["tafsili2"]);
                tafsili2TextBox.Text = CommonHelpers.GetTafsili2Code(Key(r["tafsili2"]), PublicVars.fpCode);
                tafsili3TextBox.Tag = Key(r["tafsili3"]);
                tafsili3TextBox.Text = CommonHelpers.GetTafsili3Code(Key(r["tafsili3"]), PublicVars.fpCode);
                tafsili4TextBox.Tag = Key(r["tafsili4"]);
                tafsili4TextBox.Text = CommonHelpers.GetTafsili4Code(Key(r["tafsili4"]), PublicVars.fpCode);
                lKol.Text = CommonHelpers.GetKolDescription(Key(r["kol"]), PublicVars.fpCode);
                // The moeen description is looked up with its kol pk as well.
                lMoeen.Text = CommonHelpers.GetMoeenDescription(Key(r["moeen"]), Key(r["kol"]), PublicVars.fpCode);
                lTafsili1.Text = CommonHelpers.GetTafsili1Description(Key(r["tafsili1"]), PublicVars.fpCode);
                lTafsili2.Text = CommonHelpers.GetTafsili2Description(Key(r["tafsili2"]), PublicVars.fpCode);
                lTafsili3.Text = CommonHelpers.GetTafsili3Description(Key(r["tafsili3"]), PublicVars.fpCode);
                lTafsili4.Text = CommonHelpers.GetTafsili4Description(Key(r["tafsili4"]), PublicVars.fpCode);
            }
            // Letters are read even when no contact row was found; they are limited to this
            // contact and fiscal period and ordered by number.
            DataTable dt = MainAction.PublicSelect("select * from letters where contactPK = " + Convert.ToInt64(grid1["pk", grid1.CurrentCell.RowIndex].Value) + " and fpCode = " + PublicVars.fpCode + " order by number");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // grid6 was emptied above, so the row added here has index i.
                grid6.Rows.Add();
                grid6["pk6", i].Value = dt.Rows[i]["pk"];
                grid6["number6", i].Value = dt.Rows[i]["number"];
                grid6["date6", i].Value = dt.Rows[i]["date"];
                // A null projectPK is passed as 0.
                grid6["project6", i].Value = CommonHelpers.GetProjectName(Convert.ToInt64(dt.Rows[i]["projectPK"] == DBNull.Value ? 0 : dt.Rows[i]["projectPK"]));
            }
        }

        private static long Key(object value)
        {
            // E.g. DBNull gives 0 and a stored 15 gives 15.
            return value == DBNull.Value ? 0 : Convert.ToInt64(value);
        }

        /// <summary>The picked row of grid4 or grid5 opens in grid1 as the current contact.</summary>
        private void Grid4_Select()
        {
            SelectInGrid1(grid4);
        }

        private void Grid5_Select()
        {
            SelectInGrid1(grid5);
        }

        private void SelectInGrid1(DataGridView grid)
        {
            // Nothing happens when the source grid has no current row or its first cell is empty.
            if (grid.CurrentRow == null || grid.CurrentRow.Cells[0].Value == null)
            {
                return;
            }
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                // Pks are compared as strings, and the loop stops at the first match; a pk missing
                // from grid1 changes nothing.
                if (Convert.ToString(grid1["pk", i].Value) == grid.CurrentRow.Cells[0].Value.ToString())
                {
                    // WinForms does not accept a hidden cell as CurrentCell, so a hidden pk column
                    // falls back to the first displayed column, or to column 0.
                    grid1.CurrentCell = grid1["pk", i].Visible ? grid1["pk", i] : grid1.Rows[i].Cells[grid1.FirstDisplayedCell == null ? 0 : grid1.FirstDisplayedCell.ColumnIndex];
                    grid1_Select();
                    return;
                }
            }
        }
    }
}
