/*
 * Creates a ledger account one level below the deepest code passed in, named by the text box. The
 * constructor keeps the six pks in level order. The click finds the deepest positive one and
 * numbers the new code after the largest existing code. It then inserts the code and, below moeen,
 * links it to its parent through that level's Related table.
 */
using System;
using System.Windows.Forms;
using Public.DBManagement;

namespace Public
{
    /// <summary>Makes a new ledger code one level below the deepest given code (kol, moeen, tafsili1-4 pks), e.g. a new income or expense account.</summary>
    public partial class CreateCodesQuick : Form
    {
        /// <summary>
        /// Level names double as table names, in the same order as codes.
        /// </summary>
        static readonly string[] levels = { "kol", "moeen", "tafsili1", "tafsili2", "tafsili3", "tafsili4" };
        long[] codes;

        public CreateCodesQuick(string source, long kol, long moeen, long tafsili1, long tafsili2, long tafsili3, long tafsili4)
        {
            InitializeComponent();
            codes = new long[] { kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4 };
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            // Example: kol 5, moeen 12 and the rest 0 give parent 1, so a tafsili1 is made and
            // linked through tafsili1Related's moeenPK column. Nothing happens if the name is
            // blank, no code is positive, or tafsili4 is already the deepest.
            int parent = Array.FindLastIndex(codes, c => c > 0);
            if (textBox1.Text.Trim() == string.Empty || parent < 0 || parent == levels.Length - 1)
                return;
            string table = levels[parent + 1];
            string parentColumn = parent == 0 ? "kolPK" : levels[parent] + "PK";
            // ifnull makes the first code 1 for an empty table; a new moeen is numbered within its
            // kol, and a deeper code across the whole fiscal period.
            long code = Convert.ToInt64(MainAction.PublicSelectParams("select ifnull(max(code), 0) + 1 as c from [" + table + "] where fpCode = @fp" + (parent == 0 ? " and kolPK = @p" : ""),
                "@fp", PublicVars.fpCode, "@p", codes[0]).Rows[0]["c"]);
            if (parent == 0)
            {
                MainAction.Execute("insert into moeen (kolPK, code, name, fpCode) values (@p, @code, @name, @fp)", PublicVars.publicConString,
                    "@p", codes[0], "@code", code, "@name", textBox1.Text.Trim(), "@fp", PublicVars.fpCode);
            }
            else
            {
                // Execute returns last_insert_rowid, which serves as the new code's pk in the link
                // row.
                long pk = MainAction.Execute("insert into [" + table + "] (code, name, fpCode) values (@code, @name, @fp)", PublicVars.publicConString,
                    "@code", code, "@name", textBox1.Text.Trim(), "@fp", PublicVars.fpCode);
                MainAction.Execute("insert into [" + table + "Related] ([" + parentColumn + "], [" + table + "PK], fpCode) values (@p, @pk, @fp)", PublicVars.publicConString,
                    "@p", codes[parent], "@pk", pk, "@fp", PublicVars.fpCode);
            }
            Close();
        }
    }
}
