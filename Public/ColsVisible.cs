/*
 * Lets the user choose which grid columns are shown, in one of two modes chosen by the
 * constructor. The invoice-type constructor reads the user's kfcolsVisible row and offers its flag
 * columns. The source constructor offers the given titles, checked by the colsVisible rows stored
 * for that source. buttonX1_Click tells the modes apart by whether keys is set, writes the choice
 * back in the matching form and closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Public.DBManagement;

namespace Public
{
    /// <summary>Picks the grid columns the user sees. With an invoice type it edits the user's kfcolsVisible row (a 1/0 flag per column);
    /// with a source and column lists it keeps one colsVisible row per visible column, which the caller reads back.</summary>
    public partial class ColsVisible : Form
    {
        string source;
        List<string> names;
        /// <summary>
        /// Set only by the invoice-type constructor; when it is non-null, the click saves to
        /// kfcolsVisible.
        /// </summary>
        object[] keys;

        public ColsVisible(string factorType)
        {
            InitializeComponent();
            keys = new object[] { "factorType", factorType, "userPK", PublicVars.userPK, "fpCode", PublicVars.fpCode };
            DataRow row = DialogData.FindRow("kfcolsVisible", keys);
            names = new List<string>();
            // Every column except the four key columns becomes an item, compared without case;
            // names keeps the same order so item i pairs with column i on save.
            foreach (DataColumn c in row.Table.Columns)
                if (Array.IndexOf(new[] { "pk", "factortype", "userpk", "fpcode" }, c.ColumnName.ToLower()) < 0)
                {
                    names.Add(c.ColumnName);
                    // Any stored value other than "0" counts as visible, so an empty or DBNull
                    // cell shows checked.
                    checkedListBox1.Items.Add(c.ColumnName, row[c].ToString() != "0");
                }
        }

        public ColsVisible(string source, List<string> titles, List<string> names)
        {
            InitializeComponent();
            this.source = source;
            this.names = names;
            DataTable dt = MainAction.PublicSelectParams("select colName from colsVisible where userPK = @u and source = @s and fpCode = @fp", "@u", PublicVars.userPK, "@s", source, "@fp", PublicVars.fpCode);
            // Items follow names by index, so titles needs at least as many entries. With no saved
            // rows every column starts checked; otherwise only the names found are checked. Quotes
            // are doubled for the DataTable.Select expression.
            for (int i = 0; i < names.Count; i++)
                checkedListBox1.Items.Add(titles[i], dt.Rows.Count == 0 || dt.Select("colName = '" + names[i].Replace("'", "''") + "'").Length > 0);
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            if (keys != null)
            {
                object[] flags = new object[names.Count];
                for (int i = 0; i < names.Count; i++)
                    flags[i] = checkedListBox1.GetItemChecked(i) ? 1 : 0;
                DialogData.SaveRow("kfcolsVisible", keys, names.ToArray(), flags);
            }
            else
            {
                // All old rows for the source are removed and one row is inserted per checked
                // item; if nothing is checked no rows remain, and the next opening shows every
                // column checked.
                MainAction.Execute("delete from colsVisible where userPK = @u and source = @s and fpCode = @fp", PublicVars.publicConString, "@u", PublicVars.userPK, "@s", source, "@fp", PublicVars.fpCode);
                for (int i = 0; i < names.Count; i++)
                    if (checkedListBox1.GetItemChecked(i))
                        MainAction.Execute("insert into colsVisible (userPK, source, fpCode, colName) values (@u, @s, @fp, @c)", PublicVars.publicConString,
                            "@u", PublicVars.userPK, "@s", source, "@fp", PublicVars.fpCode, "@c", names[i]);
            }
            Close();
        }
    }
}
