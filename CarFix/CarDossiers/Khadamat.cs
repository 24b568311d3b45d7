/*
 * Looks up the primary key of an account code typed into one of the form's text-box rows and
 * stores it in the newPK field. A group key (such as "f" or "tbk") selects which numbered row of
 * boxes to read, and a level from 1 to 6 selects the table (kol, moeen, tafsili1 to tafsili4).
 * Parent-linked levels take the parent key from the Tag of the box one level up, so that Tag must
 * already hold a key before a lower level is looked up. Every user value passes through SqlNumber
 * before it is joined into the query text, and PublicVars.fpCode is added to every query.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using NumericTextBox;
using Telerik.WinControls.UI;



namespace CarFix.CarDossiers
{
    public partial class Khadamat : Form
    {
        #region Methods

        /// <summary>
        /// Turns a text-box Text or Tag into an integer literal for a query, or into the SQL
        /// keyword NULL when the value is not a whole number. A null object becomes an empty string
        /// in Convert.ToString, fails the parse, and so also gives NULL.
        /// </summary>
        private static string SqlNumber(object value)
        {
            // Holds the parsed value; it is only read when TryParse succeeds.
            long number;
            // The invariant culture is used both to stringify and to parse, so a boxed long Tag of
            // 15 gives "15" whatever the user's locale. Trim plus NumberStyles.Integer accepts
            // surrounding spaces and a leading sign: " 0042 " gives "42" and "-7" gives "-7".
            // "3.5", "12a" and "99999999999999999999" (beyond long's range) all fail and fall
            // through.
            if (long.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                return number.ToString(CultureInfo.InvariantCulture);
            // Comparing a column to NULL with "=" matches no row under standard SQL null rules, so
            // a bad or empty code makes the lookup return nothing rather than an error from
            // malformed query text.
            return "NULL";
        }

        /// <summary>
        /// form names a row of text boxes and level names the table to search. The result is not
        /// returned; it is written to newPK, and only when a row is found.
        /// </summary>
        private void getPK(string form, int level)
        {
            // Stays empty when form or level matches none of the cases below, and that empty text
            // is still passed to PublicSelect.
            string Query = string.Empty;
            // Group "f" reads the boxes whose names end in 1. The checks are separate ifs rather
            // than else-ifs, but since form and level each hold one value, at most one assignment
            // runs.
            if (form == "f")
            {
                // Level 1 is the top of the chain: it searches kol by code alone, with no parent
                // key.
                if (level == 1)
                    Query = "select pk from kol where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtkol1.Text);
                // Level 2 narrows moeen by the parent kol key read from txtkol1.Tag, not from its
                // Text. If that Tag was never set, SqlNumber yields NULL and no row matches.
                if (level == 2)
                    Query = "select pk from moeen where fpCode = " + PublicVars.fpCode + " and kolPK = " + SqlNumber(txtkol1.Tag) + " and code = " + SqlNumber(txtMoeen1.Text);
                // Level 3 starts a second chain: tafsili1 is looked up by code alone, with no link
                // to the kol or moeen result.
                if (level == 3)
                    Query = "select pk from tafsili1 where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtTafsili1_1.Text);
                // Levels 4 to 6 each take the parent key from the Tag of the previous tafsili box.
                // The boxes must therefore be resolved in order from 3 to 6, with each found key
                // stored in that box's Tag before the next level is asked for.
                if (level == 4)
                    Query = "select pk from tafsili2 where fpCode = " + PublicVars.fpCode + " and tafsili1PK = " + SqlNumber(txtTafsili1_1.Tag) + " and code = " + SqlNumber(txtTafsili2_1.Text);
                // Example: with txtTafsili2_1.Tag holding 15 and txtTafsili3_1.Text holding " 7",
                // the query ends in "tafsili2PK = 15 and code = 7".
                if (level == 5)
                    Query = "select pk from tafsili3 where fpCode = " + PublicVars.fpCode + " and tafsili2PK = " + SqlNumber(txtTafsili2_1.Tag) + " and code = " + SqlNumber(txtTafsili3_1.Text);
                // Level 6 is the deepest case; any level above 6, or 0, leaves Query unchanged.
                if (level == 6)
                    Query = "select pk from tafsili4 where fpCode = " + PublicVars.fpCode + " and tafsili3PK = " + SqlNumber(txtTafsili3_1.Tag) + " and code = " + SqlNumber(txtTafsili4_1.Text);
            }
            // Group "bf" repeats the same six-level scheme on the boxes ending in 2.
            if (form == "bf")
            {
                if (level == 1)
                    Query = "select pk from kol where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtkol2.Text);
                if (level == 2)
                    Query = "select pk from moeen where fpCode = " + PublicVars.fpCode + " and kolPK = " + SqlNumber(txtkol2.Tag) + " and code = " + SqlNumber(txtMoeen2.Text);
                if (level == 3)
                    Query = "select pk from tafsili1 where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtTafsili1_2.Text);
                if (level == 4)
                    Query = "select pk from tafsili2 where fpCode = " + PublicVars.fpCode + " and tafsili1PK = " + SqlNumber(txtTafsili1_2.Tag) + " and code = " + SqlNumber(txtTafsili2_2.Text);
                if (level == 5)
                    Query = "select pk from tafsili3 where fpCode = " + PublicVars.fpCode + " and tafsili2PK = " + SqlNumber(txtTafsili2_2.Tag) + " and code = " + SqlNumber(txtTafsili3_2.Text);
                if (level == 6)
                    Query = "select pk from tafsili4 where fpCode = " + PublicVars.fpCode + " and tafsili3PK = " + SqlNumber(txtTafsili3_2.Tag) + " and code = " + SqlNumber(txtTafsili4_2.Text);
            }
            // Group "k" uses the boxes ending in 3.
            if (form == "k")
            {
                if (level == 1)
                    Query = "select pk from kol where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtkol3.Text);
                if (level == 2)
                    Query = "select pk from moeen where fpCode = " + PublicVars.fpCode + " and kolPK = " + SqlNumber(txtkol3.Tag) + " and code = " + SqlNumber(txtMoeen3.Text);
                if (level == 3)
                    Query = "select pk from tafsili1 where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtTafsili1_3.Text);
                if (level == 4)
                    Query = "select pk from tafsili2 where fpCode = " + PublicVars.fpCode + " and tafsili1PK = " + SqlNumber(txtTafsili1_3.Tag) + " and code = " + SqlNumber(txtTafsili2_3.Text);
                if (level == 5)
                    Query = "select pk from tafsili3 where fpCode = " + PublicVars.fpCode + " and tafsili2PK = " + SqlNumber(txtTafsili2_3.Tag) + " and code = " + SqlNumber(txtTafsili3_3.Text);
                if (level == 6)
                    Query = "select pk from tafsili4 where fpCode = " + PublicVars.fpCode + " and tafsili3PK = " + SqlNumber(txtTafsili3_3.Tag) + " and code = " + SqlNumber(txtTafsili4_3.Text);
            }
            // Group "bk" uses the boxes ending in 4.
            if (form == "bk")
            {
                if (level == 1)
                    Query = "select pk from kol where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtkol4.Text);
                if (level == 2)
                    Query = "select pk from moeen where fpCode = " + PublicVars.fpCode + " and kolPK = " + SqlNumber(txtkol4.Tag) + " and code = " + SqlNumber(txtMoeen4.Text);
                if (level == 3)
                    Query = "select pk from tafsili1 where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtTafsili1_4.Text);
                if (level == 4)
                    Query = "select pk from tafsili2 where fpCode = " + PublicVars.fpCode + " and tafsili1PK = " + SqlNumber(txtTafsili1_4.Tag) + " and code = " + SqlNumber(txtTafsili2_4.Text);
                if (level == 5)
                    Query = "select pk from tafsili3 where fpCode = " + PublicVars.fpCode + " and tafsili2PK = " + SqlNumber(txtTafsili2_4.Tag) + " and code = " + SqlNumber(txtTafsili3_4.Text);
                if (level == 6)
                    Query = "select pk from tafsili4 where fpCode = " + PublicVars.fpCode + " and tafsili3PK = " + SqlNumber(txtTafsili3_4.Tag) + " and code = " + SqlNumber(txtTafsili4_4.Text);
            }
            // Group "tf" uses the boxes ending in 5.
            if (form == "tf")
            {
                if (level == 1)
                    Query = "select pk from kol where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtkol5.Text);
                if (level == 2)
                    Query = "select pk from moeen where fpCode = " + PublicVars.fpCode + " and kolPK = " + SqlNumber(txtkol5.Tag) + " and code = " + SqlNumber(txtMoeen5.Text);
                if (level == 3)
                    Query = "select pk from tafsili1 where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtTafsili1_5.Text);
                if (level == 4)
                    Query = "select pk from tafsili2 where fpCode = " + PublicVars.fpCode + " and tafsili1PK = " + SqlNumber(txtTafsili1_5.Tag) + " and code = " + SqlNumber(txtTafsili2_5.Text);
                if (level == 5)
                    Query = "select pk from tafsili3 where fpCode = " + PublicVars.fpCode + " and tafsili2PK = " + SqlNumber(txtTafsili2_5.Tag) + " and code = " + SqlNumber(txtTafsili3_5.Text);
                if (level == 6)
                    Query = "select pk from tafsili4 where fpCode = " + PublicVars.fpCode + " and tafsili3PK = " + SqlNumber(txtTafsili3_5.Tag) + " and code = " + SqlNumber(txtTafsili4_5.Text);
            }
            // Group "tbf" uses the boxes ending in 6.
            if (form == "tbf")
            {
                if (level == 1)
                    Query = "select pk from kol where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtkol6.Text);
                if (level == 2)
                    Query = "select pk from moeen where fpCode = " + PublicVars.fpCode + " and kolPK = " + SqlNumber(txtkol6.Tag) + " and code = " + SqlNumber(txtMoeen6.Text);
                if (level == 3)
                    Query = "select pk from tafsili1 where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtTafsili1_6.Text);
                if (level == 4)
                    Query = "select pk from tafsili2 where fpCode = " + PublicVars.fpCode + " and tafsili1PK = " + SqlNumber(txtTafsili1_6.Tag) + " and code = " + SqlNumber(txtTafsili2_6.Text);
                if (level == 5)
                    Query = "select pk from tafsili3 where fpCode = " + PublicVars.fpCode + " and tafsili2PK = " + SqlNumber(txtTafsili2_6.Tag) + " and code = " + SqlNumber(txtTafsili3_6.Text);
                if (level == 6)
                    Query = "select pk from tafsili4 where fpCode = " + PublicVars.fpCode + " and tafsili3PK = " + SqlNumber(txtTafsili3_6.Tag) + " and code = " + SqlNumber(txtTafsili4_6.Text);
            }
            // Group "tk" uses the boxes ending in 7.
            if (form == "tk")
            {
                if (level == 1)
                    Query = "select pk from kol where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtkol7.Text);
                if (level == 2)
                    Query = "select pk from moeen where fpCode = " + PublicVars.fpCode + " and kolPK = " + SqlNumber(txtkol7.Tag) + " and code = " + SqlNumber(txtMoeen7.Text);
                if (level == 3)
                    Query = "select pk from tafsili1 where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtTafsili1_7.Text);
                if (level == 4)
                    Query = "select pk from tafsili2 where fpCode = " + PublicVars.fpCode + " and tafsili1PK = " + SqlNumber(txtTafsili1_7.Tag) + " and code = " + SqlNumber(txtTafsili2_7.Text);
                if (level == 5)
                    Query = "select pk from tafsili3 where fpCode = " + PublicVars.fpCode + " and tafsili2PK = " + SqlNumber(txtTafsili2_7.Tag) + " and code = " + SqlNumber(txtTafsili3_7.Text);
                if (level == 6)
                    Query = "select pk from tafsili4 where fpCode = " + PublicVars.fpCode + " and tafsili3PK = " + SqlNumber(txtTafsili3_7.Tag) + " and code = " + SqlNumber(txtTafsili4_7.Text);
            }
            // Group "tbk" uses the boxes ending in 8.
            if (form == "tbk")
            {
                if (level == 1)
                    Query = "select pk from kol where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtkol8.Text);
                if (level == 2)
                    Query = "select pk from moeen where fpCode = " + PublicVars.fpCode + " and kolPK = " + SqlNumber(txtkol8.Tag) + " and code = " + SqlNumber(txtMoeen8.Text);
                if (level == 3)
                    Query = "select pk from tafsili1 where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtTafsili1_8.Text);
                if (level == 4)
                    Query = "select pk from tafsili2 where fpCode = " + PublicVars.fpCode + " and tafsili1PK = " + SqlNumber(txtTafsili1_8.Tag) + " and code = " + SqlNumber(txtTafsili2_8.Text);
                if (level == 5)
                    Query = "select pk from tafsili3 where fpCode = " + PublicVars.fpCode + " and tafsili2PK = " + SqlNumber(txtTafsili2_8.Tag) + " and code = " + SqlNumber(txtTafsili3_8.Text);
                if (level == 6)
                    Query = "select pk from tafsili4 where fpCode = " + PublicVars.fpCode + " and tafsili3PK = " + SqlNumber(txtTafsili3_8.Tag) + " and code = " + SqlNumber(txtTafsili4_8.Text);
            }
            // Group "aff" takes its kol, tafsili1, tafsili2, tafsili3 and tafsili4 boxes from the
            // set ending in 9.
            if (form == "aff")
            {
                if (level == 1)
                    Query = "select pk from kol where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtkol9.Text);
                if (level == 2)
                    Query = "select pk from moeen where fpCode = " + PublicVars.fpCode + " and kolPK = " + SqlNumber(txtkol9.Tag) + " and code = " + SqlNumber(txtMoeen5.Text);
                if (level == 3)
                    Query = "select pk from tafsili1 where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtTafsili1_9.Text);
                if (level == 4)
                    Query = "select pk from tafsili2 where fpCode = " + PublicVars.fpCode + " and tafsili1PK = " + SqlNumber(txtTafsili1_9.Tag) + " and code = " + SqlNumber(txtTafsili2_9.Text);
                if (level == 5)
                    Query = "select pk from tafsili3 where fpCode = " + PublicVars.fpCode + " and tafsili2PK = " + SqlNumber(txtTafsili2_9.Tag) + " and code = " + SqlNumber(txtTafsili3_9.Text);
                if (level == 6)
                    Query = "select pk from tafsili4 where fpCode = " + PublicVars.fpCode + " and tafsili3PK = " + SqlNumber(txtTafsili3_9.Tag) + " and code = " + SqlNumber(txtTafsili4_9.Text);
            }
            // Group "afbf" uses the boxes ending in 10 at every level.
            if (form == "afbf")
            {
                if (level == 1)
                    Query = "select pk from kol where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtkol10.Text);
                if (level == 2)
                    Query = "select pk from moeen where fpCode = " + PublicVars.fpCode + " and kolPK = " + SqlNumber(txtkol10.Tag) + " and code = " + SqlNumber(txtMoeen10.Text);
                if (level == 3)
                    Query = "select pk from tafsili1 where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtTafsili1_10.Text);
                if (level == 4)
                    Query = "select pk from tafsili2 where fpCode = " + PublicVars.fpCode + " and tafsili1PK = " + SqlNumber(txtTafsili1_10.Tag) + " and code = " + SqlNumber(txtTafsili2_10.Text);
                if (level == 5)
                    Query = "select pk from tafsili3 where fpCode = " + PublicVars.fpCode + " and tafsili2PK = " + SqlNumber(txtTafsili2_10.Tag) + " and code = " + SqlNumber(txtTafsili3_10.Text);
                if (level == 6)
                    Query = "select pk from tafsili4 where fpCode = " + PublicVars.fpCode + " and tafsili3PK = " + SqlNumber(txtTafsili3_10.Tag) + " and code = " + SqlNumber(txtTafsili4_10.Text);
            }
            // Group "afk" takes its kol and tafsili boxes from the set ending in 11.
            if (form == "afk")
            {
                if (level == 1)
                    Query = "select pk from kol where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtkol11.Text);
                if (level == 2)
                    Query = "select pk from moeen where fpCode = " + PublicVars.fpCode + " and kolPK = " + SqlNumber(txtkol11.Tag) + " and code = " + SqlNumber(txtMoeen7.Text);
                if (level == 3)
                    Query = "select pk from tafsili1 where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtTafsili1_11.Text);
                if (level == 4)
                    Query = "select pk from tafsili2 where fpCode = " + PublicVars.fpCode + " and tafsili1PK = " + SqlNumber(txtTafsili1_11.Tag) + " and code = " + SqlNumber(txtTafsili2_11.Text);
                if (level == 5)
                    Query = "select pk from tafsili3 where fpCode = " + PublicVars.fpCode + " and tafsili2PK = " + SqlNumber(txtTafsili2_11.Tag) + " and code = " + SqlNumber(txtTafsili3_11.Text);
                if (level == 6)
                    Query = "select pk from tafsili4 where fpCode = " + PublicVars.fpCode + " and tafsili3PK = " + SqlNumber(txtTafsili3_11.Tag) + " and code = " + SqlNumber(txtTafsili4_11.Text);
            }
            // Group "afbk" takes its kol and tafsili boxes from the set ending in 12.
            if (form == "afbk")
            {
                if (level == 1)
                    Query = "select pk from kol where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtkol12.Text);
                if (level == 2)
                    Query = "select pk from moeen where fpCode = " + PublicVars.fpCode + " and kolPK = " + SqlNumber(txtkol12.Tag) + " and code = " + SqlNumber(txtMoeen8.Text);
                if (level == 3)
                    Query = "select pk from tafsili1 where fpCode = " + PublicVars.fpCode + " and code = " + SqlNumber(txtTafsili1_12.Text);
                if (level == 4)
                    Query = "select pk from tafsili2 where fpCode = " + PublicVars.fpCode + " and tafsili1PK = " + SqlNumber(txtTafsili1_12.Tag) + " and code = " + SqlNumber(txtTafsili2_12.Text);
                if (level == 5)
                    Query = "select pk from tafsili3 where fpCode = " + PublicVars.fpCode + " and tafsili2PK = " + SqlNumber(txtTafsili2_12.Tag) + " and code = " + SqlNumber(txtTafsili3_12.Text);
                if (level == 6)
                    Query = "select pk from tafsili4 where fpCode = " + PublicVars.fpCode + " and tafsili3PK = " + SqlNumber(txtTafsili3_12.Tag) + " and code = " + SqlNumber(txtTafsili4_12.Text);
            }
            // The table that PublicSelect returns takes the place of this one, so only its rows
            // matter below.
            DataTable dt = new DataTable();
            // Runs the assembled text as a select. Each case asks for a single pk column, so the
            // result has at most that one column.
            dt = MainAction.PublicSelect(Query);
            // When nothing matches, the method returns without touching newPK, so newPK keeps
            // whatever value it had before the call. A caller that needs to tell a miss from a hit
            // has to reset newPK first or compare it afterwards.
            if (dt.Rows.Count < 1)
                return;
            // Only the first row is read; if the filters match several rows, the rest are ignored.
            // Convert.ToInt64 accepts any numeric column type, but a database null in pk would not
            // convert and would throw.
            newPK = Convert.ToInt64(dt.Rows[0]["pk"]);
            // The method ends here whether or not a key was found; callers learn the result only
            // through newPK.
            return;
        }
        #endregion
    }
}
