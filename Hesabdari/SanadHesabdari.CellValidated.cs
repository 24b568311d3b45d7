/*
 * Validates each edited cell of the voucher-line grid and keeps the line's account path
 * consistent: kol, moeen, then tafsili1 to tafsili4. Each level is found by the code typed in its
 * cell, within the pk chosen one level up and the current fiscal period. For account cells, Value
 * shows the code and Tag holds the pk that the next level's queries read. A level with nothing
 * under it gets "0" in both. An empty or unknown code generally opens that level's picker after
 * wichFocus is set. Amount cells keep formatted text in Value and the plain number in Tag, and a
 * positive amount on one side zeroes the other.
 */
using System;
namespace Hesabdari
{
    public partial class SanadHesabdari : System.Windows.Forms.Form
    {
        /// <summary>
        /// Turns a cell value into text that is spliced into SQL. A value that parses as a whole
        /// number under the invariant culture comes back in plain form; anything else, null
        /// included, comes back as NULL. Examples: " 42 " gives "42", "+7" gives "7", "-3" gives
        /// "-3", while "4,2", "4.5" and "abc" give "NULL".
        /// </summary>
        private static string SqlNumber(object value)
        {
            long number;
            if (value != null && long.TryParse(value.ToString(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out number))
            {
                return number.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            // A comparison code = NULL is never true in SQL. An unparsable code therefore finds no
            // row and takes the caller's not-found path.
            return "NULL";
        }

        /// <summary>
        /// Each column's branch reads the row of the current cell. The amount defaults near the end
        /// read the row from e.RowIndex instead.
        /// </summary>
        private void grid1_CellValidated(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            try
            {
                // cls is used only for the KolHasMoeen check in the moeen branch.
                Public.Class1 cls = new Public.Class1();


                // Totals are refreshed first for every validated cell, whatever its column, and
                // again after an amount is reformatted.
                TotalBedBes();

                // Kol branch. A null or empty cell, or a code with no kol row in this period,
                // opens KolSelect. A found code is written back as stored, and its pk goes to the
                // Tag, which the moeen queries read.
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "kol")
                {
                    if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["kol"].Value == null)
                    {
                        // wichFocus is set to the name of the column being chosen before the modal
                        // picker opens. The same pattern is used at every level below.
                        wichFocus = "kol";
                        Public.KolSelect f2 = new Public.KolSelect("SanadHesabdari" , "crud");
                        f2.ShowDialog();
                        // A form shown with ShowDialog is not disposed when it closes, so each
                        // picker is disposed as soon as ShowDialog returns.
                        f2.Dispose();

                    }
                    else
                    {
                        // An empty string is handled like null: the picker opens with no query.
                        if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["kol"].Value.ToString() == "")
                        {
                            wichFocus = "kol";
                            Public.KolSelect f2 = new Public.KolSelect("SanadHesabdari", "crud");
                            f2.ShowDialog();
                            f2.Dispose();
                        }


                        else
                        {
                            System.Data.DataTable dt = new System.Data.DataTable();
                            // Example: a typed "11" gives code = 11 in the query. A typed "1a"
                            // gives code = NULL, finds nothing and opens the picker as for an
                            // unknown code.
                            dt = Public.DBManagement.MainAction.PublicSelect("select * from kol " +
                                "where fpCode = " + Public.PublicVars.fpCode + " and code = " + SqlNumber(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["kol"].Value));
                            if (dt.Rows.Count < 1)
                            {
                                wichFocus = "kol";
                                Public.KolSelect f2 = new Public.KolSelect("SanadHesabdari", "crud");
                                f2.ShowDialog();
                                f2.Dispose();
                            }
                            else
                            {
                                // The typed text is replaced by the stored code, so " 11" is shown
                                // as 11.
                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["kol"].Value = dt.Rows[0]["code"].ToString();
                                // The Tag keeps the kol pk as text. The moeen lookups and the
                                // description call read it from here, not from the shown code.
                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["kol"].Tag = dt.Rows[0]["pk"].ToString();
                            }
                            dt.Dispose();
                        }
                    }
                    

                    // Convert.ToInt64 of a null Tag gives 0, so a kol that is still unresolved
                    // asks for the description of pk 0.
                    LKol.Text = Public.Class1.GetKolDescription(Convert.ToInt64(grid1["kol", grid1.CurrentCell.RowIndex].Tag) , Public.PublicVars.fpCode);

                }

                // Moeen branch. The moeen is sought within the kol whose pk is in the kol Tag. A
                // kol with no moeen forces moeen and all four tafsili cells to "0". Otherwise an
                // empty or unknown code generally opens MoeenSelect for that kol.
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "moeen")
                    {
                        

                            if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["moeen"].Value == null)
                            {
                               
                                    // With a null cell and no kol pk in the Tag, this branch
                                    // changes nothing and only the description below runs.
                                    if (grid1["kol", grid1.CurrentCell.RowIndex].Tag != null)
                                    {
                                        System.Data.DataTable dt = new System.Data.DataTable();
                                        // These rows are fetched only to see whether the kol has
                                        // any moeen in this period. None of their values is used.
                                        dt = Public.DBManagement.MainAction.PublicSelect("select * from moeen where kolpk = " + Convert.ToInt64(grid1["kol", grid1.CurrentCell.RowIndex].Tag)+ " and  fpCode = " + Public.PublicVars.fpCode);

                                        if (dt.Rows.Count < 1)
                                        {
                                          
                                            // The kol has no moeen, so the whole path below it is
                                            // cleared. Each of the five lower cells gets "0" as
                                            // both Value and Tag, the marker for an unused level.
                                            grid1.Rows[grid1.CurrentCell.RowIndex].Cells["moeen"].Value = "0";

                                            grid1.Rows[grid1.CurrentCell.RowIndex].Cells["moeen"].Tag = "0";

                                            grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili1"].Value = "0";

                                            grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili1"].Tag = "0";




                                            grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili2"].Value = "0";

                                            grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili2"].Tag = "0";




                                            grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili3"].Value = "0";

                                            grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili3"].Tag = "0";



                                            grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili4"].Value = "0";

                                            grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili4"].Tag = "0";
                                    }
                                        else
                                        {
                                            // Moeen rows exist, so an empty moeen cell sends the
                                            // user to the picker, filtered by the kol pk.
                                            wichFocus = "moeen";
                                            
                                                Public.MoeenSelect f2 = new Public.MoeenSelect("SanadHesabdari", Convert.ToInt64(grid1["kol", grid1.CurrentCell.RowIndex].Tag), "crud");
                                                f2.ShowDialog();
                                                f2.Dispose();
                                            
                                        }
                                        dt.Dispose();
                                    }
                                
                            }
                            else
                            {
                                // A typed 0 stands for no moeen, unless KolHasMoeen reports moeens
                                // under the kol; then the picker opens. The Tag is not changed on
                                // this path.
                                if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["moeen"].Value.ToString() == "0")
                                {
                                 if(cls.KolHasMoeen(Convert.ToInt64(grid1["kol", grid1.CurrentCell.RowIndex].Tag)))
                                    {
                                       
                                            wichFocus = "moeen";
                                        Public.MoeenSelect f2 = new Public.MoeenSelect("SanadHesabdari", Convert.ToInt64(grid1["kol", grid1.CurrentCell.RowIndex].Tag), "crud");
                                        f2.ShowDialog();
                                        f2.Dispose();
                                    
                                }

                                }
                                else
                                {
                                    // A positive code is looked up by code, period and kol pk
                                    // together, so only a moeen under the chosen kol can match.
                                    if (Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["moeen"].Value) > 0)
                                    {
                                        System.Data.DataTable dt = new System.Data.DataTable();
                                        dt = Public.DBManagement.MainAction.PublicSelect("select * from moeen " +
                                  "where code  = " + SqlNumber(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["moeen"].Value) + " and fpCode = "+Public.PublicVars.fpCode +" and kolpk = "
                                  + grid1.Rows[grid1.CurrentCell.RowIndex].Cells["kol"].Tag);
                                        // An unknown code opens MoeenSelect for the kol. A found
                                        // one only sets the Tag, and the typed text stays as the
                                        // shown value.
                                        if (dt.Rows.Count < 1)
                                        {
                                            wichFocus = "moeen";
                                          
                                                Public.MoeenSelect f2 = new Public.MoeenSelect("SanadHesabdari", Convert.ToInt64(grid1["kol", grid1.CurrentCell.RowIndex].Tag), "crud");

                                                f2.ShowDialog();
                                                f2.Dispose();

                                        }
                                        else
                                        {
                                            grid1.Rows[grid1.CurrentCell.RowIndex].Cells["moeen"].Tag = dt.Rows[0]["pk"].ToString();
                                        }
                                        dt.Dispose();

                                    }
                                    else
                                    {
                                        // Reached when the text parses to zero or less but is not
                                        // exactly "0", for example "00" or "-3".
                                        if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["kol"].Value.ToString() == "")
                                        {
                                            if (grid1["kol", grid1.CurrentCell.RowIndex].Tag != null)
                                            {
                                                wichFocus = "moeen";
                                                Public.MoeenSelect f2 = new Public.MoeenSelect("SanadHesabdari", Convert.ToInt64(grid1["kol", grid1.CurrentCell.RowIndex].Tag), "crud");
                                                f2.ShowDialog();
                                                f2.Dispose();

                                            }

                                        }
                                        else
                                        {

                                            // When the kol cell has a code, the first moeen row
                                            // the query returns for that kol becomes the line's
                                            // moeen, code and pk both. If the kol has none, the
                                            // lower levels are cleared to "0".
                                            System.Data.DataTable dt = new System.Data.DataTable();
                                            dt = Public.DBManagement.MainAction.PublicSelect("select * from moeen where  fpCode = " + Public.PublicVars.fpCode + " and kolPK = "
                                               + grid1["kol", grid1.CurrentCell.RowIndex].Tag);
                                            if (dt.Rows.Count < 1)
                                            {
                                                if (grid1["kol", grid1.CurrentCell.RowIndex].Tag != null)
                                                {

                                                    // Same clearing as when the kol has no moeen: moeen
                                                    // and all four tafsili levels become "0" in Value
                                                    // and Tag.
                                                    grid1["moeen", grid1.CurrentCell.RowIndex].Value = "0";
                                                    grid1["moeen", grid1.CurrentCell.RowIndex].Tag = "0";
                                                    grid1["tafsili1", grid1.CurrentCell.RowIndex].Value = "0";
                                                    grid1["tafsili1", grid1.CurrentCell.RowIndex].Tag = "0";
                                                    grid1["tafsili2", grid1.CurrentCell.RowIndex].Value = "0";
                                                    grid1["tafsili2", grid1.CurrentCell.RowIndex].Tag = "0";
                                                    grid1["tafsili3", grid1.CurrentCell.RowIndex].Value = "0";
                                                    grid1["tafsili3", grid1.CurrentCell.RowIndex].Tag = "0";
                                                    grid1["tafsili4", grid1.CurrentCell.RowIndex].Value = "0";
                                                    grid1["tafsili4", grid1.CurrentCell.RowIndex].Tag = "0";
                                                }
                                            }
                                            else
                                            {
                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["moeen"].Value = dt.Rows[0]["code"].ToString();
                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["moeen"].Tag = dt.Rows[0]["pk"].ToString();

                                            }
                                            dt.Dispose();

                                        }
                                    }
                                }
                                
                            }
                    // The moeen description needs both the moeen and the kol pk. A null Tag reads
                    // as 0 in either.
                    LMoeen.Text = Public.Class1.GetMoeenDescription(Convert.ToInt64(grid1["moeen", grid1.CurrentCell.RowIndex].Tag), Convert.ToInt64( grid1["kol", grid1.CurrentCell.RowIndex].Tag), Public.PublicVars.fpCode);


                }

                // Tafsili1 branch, inside its own try. Tafsili1 rows are reached through
                // tafsili1Related for the moeen pk held in the moeen Tag. If the moeen has no
                // related tafsili1, the cell becomes "0". A found code stores its pk in the Tag,
                // and an empty or unknown code opens Tafsili1Select. Any exception here is dropped
                // with no message, so the amount defaults further down still run.
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "tafsili1")
                    {
                       

                            //tafsili 1
                            try
                            {
                                System.Data.DataTable dt = new System.Data.DataTable();
                                dt = Public.DBManagement.MainAction.PublicSelect("select * from tafsili1Related "+
                                "inner join tafsili1 on tafsili1Related.tafsili1PK = tafsili1.pk " +
                                  "where tafsili1Related.moeenPk = " + grid1["moeen", grid1.CurrentCell.RowIndex].Tag +
                                  " and tafsili1.fpCode = " + Public.PublicVars.fpCode);

                                // The moeen has no tafsili1 in this period, so the level is marked
                                // unused.
                                if (dt.Rows.Count < 1)
                                {
                                    grid1["tafsili1", grid1.CurrentCell.RowIndex].Value = "0";
                                    grid1["tafsili1", grid1.CurrentCell.RowIndex].Tag = "0";
                                }
                                else
                                {
                                    // Null and empty cells both go straight to the picker,
                                    // filtered by the moeen pk.
                                    if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili1"].Value == null)
                                    {
                                        wichFocus = "tafsili1";
                                        Public.Tafsili1Select f2 = new Public.Tafsili1Select("SanadHesabdari", Convert.ToInt64(grid1["moeen", grid1.CurrentCell.RowIndex].Tag), "crud");
                                        f2.ShowDialog();
                                        f2.Dispose();
                                
                            }
                                    else
                                    {

                                        if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili1"].Value.ToString() == "")
                                        {
                                            wichFocus = "tafsili1";
                                            Public.Tafsili1Select f2 = new Public.Tafsili1Select("SanadHesabdari", Convert.ToInt64(grid1["moeen", grid1.CurrentCell.RowIndex].Tag), "crud");
                                            f2.ShowDialog();
                                            f2.Dispose();
                                        }
                                        else
                                        {
                                            System.Data.DataTable dt2t = new System.Data.DataTable();
                                            // Both joined tables have a pk column, so tafsili1.pk
                                            // is also selected as tpk. The Tag is read from that
                                            // name, not from the shared pk.
                                            dt2t = Public.DBManagement.MainAction.PublicSelect("select tafsili1.pk as tpk,* from tafsili1Related inner join tafsili1 on tafsili1Related.tafsili1pk = tafsili1.pk  "+
                                            "where tafsili1Related.moeenPK = " + grid1["moeen", grid1.CurrentCell.RowIndex].Tag +
                                            " and tafsili1.fpCode = " + Public.PublicVars.fpCode + " and code = "
                                              + SqlNumber(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili1"].Value));
                                            if (dt2t.Rows.Count < 1)
                                            {

                                                // A moeen Tag of "0" means no moeen. In that case an
                                                // unknown code opens no picker, and the cell keeps
                                                // what was typed.
                                                if (grid1["moeen", grid1.CurrentCell.RowIndex].Tag.ToString() != "0")
                                                {
                                                    wichFocus = "tafsili1";
                                                    Public.Tafsili1Select f2 = new Public.Tafsili1Select("SanadHesabdari", Convert.ToInt64(grid1["moeen", grid1.CurrentCell.RowIndex].Tag), "crud");
                                                    f2.ShowDialog();
                                                    f2.Dispose();
                                                }
                                            }
                                            else
                                            {
                                                // The stored code replaces the typed text, and the
                                                // tafsili1 pk from tpk goes to the Tag.
                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili1"].Value = dt2t.Rows[0]["code"].ToString();
                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili1"].Tag = dt2t.Rows[0]["tpk"].ToString();
                                            }
                                        }

                                    }



                                }
                                // Whether the chosen tafsili1 has tafsili2 under it decides the
                                // rest of the row. Without them, tafsili2 to tafsili4 are forced
                                // to "0" and nextIndex is 7. With them, only null Tags are set to
                                // "0" and nextIndex is 4. Both cases point nextRow at this row.
                                if (!Convert.ToBoolean(CheckTafsili1HasTafsili2(Convert.ToInt64(grid1["tafsili1", grid1.CurrentCell.RowIndex].Tag))))
                                {
                                    grid1["tafsili2", grid1.CurrentCell.RowIndex].Value = "0";
                                    grid1["tafsili2", grid1.CurrentCell.RowIndex].Tag = "0";

                                    grid1["tafsili3", grid1.CurrentCell.RowIndex].Value = "0";
                                    grid1["tafsili3", grid1.CurrentCell.RowIndex].Tag = "0";


                                    grid1["tafsili4", grid1.CurrentCell.RowIndex].Value = "0";
                                    grid1["tafsili4", grid1.CurrentCell.RowIndex].Tag = "0";
                                    nextIndex = 7;

                                    nextRow = grid1.CurrentCell.RowIndex;
                                }
                                else
                                {
                                // Only null Tags are defaulted, so a tafsili2, 3 or 4 already
                                // chosen on this row survives a re-edit of tafsili1.
                                if (grid1["tafsili2", grid1.CurrentCell.RowIndex].Tag == null)
                                {


                                    grid1["tafsili2", grid1.CurrentCell.RowIndex].Value = "0";
                                    grid1["tafsili2", grid1.CurrentCell.RowIndex].Tag = "0";
                                }
                                if (grid1["tafsili3", grid1.CurrentCell.RowIndex].Tag == null)
                                {


                                    grid1["tafsili3", grid1.CurrentCell.RowIndex].Value = "0";
                                    grid1["tafsili3", grid1.CurrentCell.RowIndex].Tag = "0";
                                }
                                if (grid1["tafsili4", grid1.CurrentCell.RowIndex].Tag == null)
                                {



                                    grid1["tafsili4", grid1.CurrentCell.RowIndex].Value = "0";
                                    grid1["tafsili4", grid1.CurrentCell.RowIndex].Tag = "0";
                                }
                                nextIndex = 4;

                                nextRow = grid1.CurrentCell.RowIndex;
                            }
                                // A null tafsili1 Tag reads as 0 for the description.
                                LTafsili1.Text = Public.Class1.GetTafsili1Description(Convert.ToInt64(grid1["tafsili1", grid1.CurrentCell.RowIndex].Tag), Public.PublicVars.fpCode);

                            }

                            catch
                            {
                            

                            }

                    
                }
                //tafsili2
                try
                {
                    // Tafsili2 branch. A tafsili1 Tag of "0" forces tafsili2 to "0", and a null
                    // cell opens Tafsili2Select for the tafsili1 pk. Otherwise the typed code is
                    // sought among the tafsili2 related to that tafsili1 in this period.
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "tafsili2")
                    {
                        // If the tafsili1 Tag is null, ToString throws here, and this section's
                        // catch ends the branch with no message.
                        if (grid1["tafsili1", grid1.CurrentCell.RowIndex].Tag.ToString() == "0")
                        {
                            grid1["tafsili2", grid1.CurrentCell.RowIndex].Value = "0";
                            grid1["tafsili2", grid1.CurrentCell.RowIndex].Tag = "0";
                        }
                        else
                        {
                            if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili2"].Value == null)
                            {
                                wichFocus = "tafsili2";
                                Public.Tafsili2Select f2 = new Public.Tafsili2Select("SanadHesabdari", Convert.ToInt64(grid1["tafsili1", grid1.CurrentCell.RowIndex].Tag), "crud");
                                f2.ShowDialog();
                                f2.Dispose();
                            }
                            else
                
                            {
                                // dt2 only tells whether the code exists under tafsili1. It comes
                                // from select *, so it has no separate tafsili2 pk to store.
                                System.Data.DataTable dt2 = new System.Data.DataTable();
                                dt2 = Public.DBManagement.MainAction.PublicSelect("select * from tafsili2Related inner join tafsili2 on tafsili2Related.tafsili2PK = tafsili2.pk  " +
                                    "where tafsili2Related.tafsili1PK = "
                                    + grid1["tafsili1", grid1.CurrentCell.RowIndex].Tag +
                                    " and tafsili2.fpCode = " + Public.PublicVars.fpCode + " and code = "
                                      + SqlNumber(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili2"].Value));

                                    // For a code that is not found, a second query checks whether
                                    // tafsili1 has any tafsili2 at all. None sets tafsili2 to "0",
                                    // and some open the picker.
                                    if (dt2.Rows.Count < 1)
                                    {

                                        System.Data.DataTable dt2t = new System.Data.DataTable();
                                        dt2t = Public.DBManagement.MainAction.PublicSelect("select * from tafsili2Related " +
                                            "inner join tafsili2 on tafsili2Related.tafsili2PK = tafsili2.pk "+
                                            "where tafsili2Related.tafsili1PK = "
                                            + grid1["tafsili1", grid1.CurrentCell.RowIndex].Tag +
                                            " and tafsili2.fpCode = " + Public.PublicVars.fpCode);

                                        if (dt2t.Rows.Count < 1)
                                        {


                                            grid1["tafsili2", grid1.CurrentCell.RowIndex].Value = "0";
                                            grid1["tafsili2", grid1.CurrentCell.RowIndex].Tag = "0";

                                        }
                                        else
                                        {
                                            wichFocus = "tafsili2";
                                            Public.Tafsili2Select f2 = new Public.Tafsili2Select("SanadHesabdari", Convert.ToInt64(grid1["tafsili1", grid1.CurrentCell.RowIndex].Tag), "crud");
                                            f2.ShowDialog();
                                            f2.Dispose();
                                        }
                                    dt2t.Dispose();
                                }
                                    else
                                    {
                                    if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili2"].Value == null)
                                    {
                                        if (grid1["tafsili1", grid1.CurrentCell.RowIndex].Tag != null)
                                        {

                                            wichFocus = "tafsili2";
                                            Public.Tafsili2Select f2 = new Public.Tafsili2Select("SanadHesabdari", Convert.ToInt64(grid1["tafsili1", grid1.CurrentCell.RowIndex].Tag), "crud");
                                            f2.ShowDialog();
                                            f2.Dispose();
                                        }
                                    }


                                    else
                                    {

                                        if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili1"].Value.ToString() == "")
                                        {
                                            if (grid1["tafsili1", grid1.CurrentCell.RowIndex].Tag != null)
                                            {

                                                wichFocus = "tafsili2";
                                                Public.Tafsili2Select f2 = new Public.Tafsili2Select("SanadHesabdari", Convert.ToInt64(grid1["tafsili1", grid1.CurrentCell.RowIndex].Tag), "crud");
                                                f2.ShowDialog();
                                                f2.Dispose();
                                            }
                                        }
                                        else
                                        {


                                            // For a code that is found, it is looked up again with
                                            // tafsili2.pk aliased as tpk. The stored code and that
                                            // pk are then written to the cell.
                                            System.Data.DataTable dt2t = new System.Data.DataTable();
                                            dt2t = Public.DBManagement.MainAction.PublicSelect("select tafsili2.pk as tpk,* from tafsili2Related "+
                                                "inner join tafsili2 on tafsili2Related.tafsili2PK = tafsili2.pk "+
                                                "where tafsili2Related.tafsili1PK = "
                                              + grid1["tafsili1", grid1.CurrentCell.RowIndex].Tag +
                                              " and tafsili2.fpCode = " + Public.PublicVars.fpCode + " and code = "
                                                + SqlNumber(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili2"].Value));
                                            if (dt2t.Rows.Count < 1)
                                            {
                                                if (grid1["tafsili1", grid1.CurrentCell.RowIndex].Tag != null)
                                                {
                                                    wichFocus = "tafsili2";
                                                    Public.Tafsili2Select f2 = new Public.Tafsili2Select("SanadHesabdari", Convert.ToInt64(grid1["tafsili1", grid1.CurrentCell.RowIndex].Tag), "crud");
                                                    f2.ShowDialog();
                                                    f2.Dispose();
                                                }
                                            }
                                            else
                                            {
                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili2"].Value = dt2t.Rows[0]["code"].ToString();
                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili2"].Tag = dt2t.Rows[0]["tpk"].ToString();
                                            }
                                            dt2t.Dispose();

                                        }
                                    }
                                }
                                        // Runs for any non-null cell, found or not. A tafsili2
                                        // with no tafsili3 under it forces tafsili3 and tafsili4
                                        // to "0" and sets nextIndex 7 on this row. A tafsili2 with
                                        // tafsili3 leaves nextIndex unchanged.
                                        if (!Convert.ToBoolean(CheckTafsili2HasTafsili3(Convert.ToInt64(grid1["tafsili2", grid1.CurrentCell.RowIndex].Tag))))
                                        {
                                            grid1["tafsili3", grid1.CurrentCell.RowIndex].Value = "0";
                                            grid1["tafsili3", grid1.CurrentCell.RowIndex].Tag = "0";


                                            grid1["tafsili4", grid1.CurrentCell.RowIndex].Value = "0";
                                            grid1["tafsili4", grid1.CurrentCell.RowIndex].Tag = "0";

                                            nextIndex = 7;
                                            nextRow = grid1.CurrentCell.RowIndex;
                                        }
                                        dt2.Dispose();
                            }
                                
                        }
                        // The description is refreshed even when tafsili2 was just forced to "0".
                        LTafsili2.Text = Public.Class1.GetTafsili2Description(Convert.ToInt64(grid1["tafsili2", grid1.CurrentCell.RowIndex].Tag), Public.PublicVars.fpCode);

                    }
                }
                catch
                {


                }
                //Tafsili3
                try
                {

                    // Tafsili3 branch, the same steps as tafsili2 one level down. It is keyed on
                    // the tafsili2 pk, uses Tafsili3Select as the picker, and ends with the check
                    // for tafsili4 below the chosen tafsili3. A null tafsili2 Tag ends the branch
                    // through the catch.
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "tafsili3")
                    {
                        
                        if (grid1["tafsili2", grid1.CurrentCell.RowIndex].Tag.ToString() == "0")
                        {
                            grid1["tafsili3", grid1.CurrentCell.RowIndex].Value = "0";
                            grid1["tafsili3", grid1.CurrentCell.RowIndex].Tag = "0";
                        }
                        else
                        {
                            if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili3"].Value == null)
                            {
                                wichFocus = "tafsili3";
                                Public.Tafsili3Select f2 = new Public.Tafsili3Select("SanadHesabdari", Convert.ToInt64(grid1["tafsili2", grid1.CurrentCell.RowIndex].Tag), "crud");
                                f2.ShowDialog();
                                f2.Dispose();
                            }
                            else
                            {
                                // Existence check for the typed code under the tafsili2 pk; a null
                                // or unparsable code becomes NULL and is not found.
                                System.Data.DataTable dt2 = new System.Data.DataTable();
                                dt2
                                = Public.DBManagement.MainAction.PublicSelect("select * from tafsili3Related inner join tafsili3 on tafsili3Related.tafsili3PK = tafsili3.pk  "+
                                    "where tafsili3Related.tafsili2PK = "
                                    + grid1["tafsili2", grid1.CurrentCell.RowIndex].Tag +
                                    " and tafsili3.fpCode = " + Public.PublicVars.fpCode + " and code = "
                                      + SqlNumber(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili3"].Value));

                                    // When the code is not found, tafsili3 becomes "0" if tafsili2
                                    // has no related tafsili3 in this period. Otherwise
                                    // Tafsili3Select opens.
                                    if (dt2.Rows.Count < 1)
                                    {

                                        System.Data.DataTable dt2t = new System.Data.DataTable();
                                        dt2t = Public.DBManagement.MainAction.PublicSelect("select * from tafsili3Related " +
                                            "inner join tafsili3 on tafsili3Related.tafsili3PK = tafsili3.pk "+
                                            "where tafsili3Related.tafsili2PK = "
                                            + grid1["tafsili2", grid1.CurrentCell.RowIndex].Tag +
                                            " and tafsili3.fpCode = " + Public.PublicVars.fpCode);

                                        if (dt2t.Rows.Count < 1)
                                        {


                                            grid1["tafsili3", grid1.CurrentCell.RowIndex].Value = "0";
                                            grid1["tafsili3", grid1.CurrentCell.RowIndex].Tag = "0";

                                        }
                                        else
                                        {
                                            wichFocus = "tafsili3";
                                            Public.Tafsili3Select f2 = new Public.Tafsili3Select("SanadHesabdari", Convert.ToInt64(grid1["tafsili2", grid1.CurrentCell.RowIndex].Tag), "crud");
                                            f2.ShowDialog();
                                            f2.Dispose();
                                        }
                                    dt2t.Dispose();
                                }
                                    else
                                    {
                                    if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili3"].Value == null)
                                    {
                                        if (grid1["tafsili2", grid1.CurrentCell.RowIndex].Tag != null)
                                        {

                                            wichFocus = "tafsili3";
                                            Public.Tafsili3Select f2 = new Public.Tafsili3Select("SanadHesabdari", Convert.ToInt64(grid1["tafsili2", grid1.CurrentCell.RowIndex].Tag));
                                            f2.ShowDialog();
                                            f2.Dispose();
                                        }
                                    }


                                    else
                                    {

                                        if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili2"].Value.ToString() == "")
                                        {
                                            if (grid1["tafsili2", grid1.CurrentCell.RowIndex].Tag != null)
                                            {

                                                wichFocus = "tafsili3";
                                                Public.Tafsili3Select f2 = new Public.Tafsili3Select("SanadHesabdari", Convert.ToInt64(grid1["tafsili2", grid1.CurrentCell.RowIndex].Tag), "crud");
                                                f2.ShowDialog();
                                                f2.Dispose();
                                            }
                                        }
                                        else
                                        {


                                            // tpk carries tafsili3.pk, because both joined tables
                                            // have a pk column.
                                            System.Data.DataTable dt2t = new System.Data.DataTable();
                                            dt2t = Public.DBManagement.MainAction.PublicSelect("select tafsili3.pk as tpk,* from tafsili3Related "+
                                                "inner join tafsili3 on tafsili3Related.tafsili3PK = tafsili3.pk "+
                                                "where tafsili3Related.tafsili2PK = "
                                              + grid1["tafsili2", grid1.CurrentCell.RowIndex].Tag +
                                              " and tafsili3.fpCode = " + Public.PublicVars.fpCode + " and code = "
                                                + SqlNumber(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili3"].Value));
                                            if (dt2t.Rows.Count < 1)
                                            {
                                                if (grid1["tafsili2", grid1.CurrentCell.RowIndex].Tag != null)
                                                {
                                                    wichFocus = "tafsili3";
                                                    Public.Tafsili3Select f2 = new Public.Tafsili3Select("SanadHesabdari", Convert.ToInt64(grid1["tafsili2", grid1.CurrentCell.RowIndex].Tag), "crud");
                                                    f2.ShowDialog();
                                                    f2.Dispose();
                                                }
                                            }
                                            else
                                            {
                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili3"].Value = dt2t.Rows[0]["code"].ToString();
                                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili3"].Tag = dt2t.Rows[0]["tpk"].ToString();
                                            }
                                            dt2t.Dispose();

                                        }
                                    }
                                }
                            // A tafsili3 with nothing under it forces tafsili4 to "0" and sets
                            // nextIndex 7 on this row.
                            if (!Convert.ToBoolean(CheckTafsili3HasTafsili4(Convert.ToInt64(grid1["tafsili3", grid1.CurrentCell.RowIndex].Tag))))
                            {




                                grid1["tafsili4", grid1.CurrentCell.RowIndex].Value = "0";
                                grid1["tafsili4", grid1.CurrentCell.RowIndex].Tag = "0";

                                nextIndex = 7;
                                nextRow = grid1.CurrentCell.RowIndex;
                            }

                            dt2.Dispose();
                            }

                        }
                        // As with the other levels, a null Tag reads as 0 for the description.
                        LTafsili3.Text = Public.Class1.GetTafsili3Description(Convert.ToInt64(grid1["tafsili3", grid1.CurrentCell.RowIndex].Tag), Public.PublicVars.fpCode);
                    }
                }

                catch
                {


                }
                //tafsili4
                try
                {
                    // Tafsili4 branch. Unlike the levels above, the lookup runs before any null
                    // check. A null cell becomes code = NULL through SqlNumber, finds nothing and
                    // takes the not-found path. That path opens Tafsili4Select when tafsili3 has
                    // related tafsili4, and otherwise sets "0".
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "tafsili4")
                    {
                        // A tafsili3 Tag of "0" means no tafsili3, so tafsili4 is marked unused
                        // without a query.
                        if (grid1["tafsili3", grid1.CurrentCell.RowIndex].Tag.ToString() == "0")
                        {
                            grid1["tafsili4", grid1.CurrentCell.RowIndex].Value = "0";
                            grid1["tafsili4", grid1.CurrentCell.RowIndex].Tag = "0";
                        }
                        else
                        {
                            System.Data.DataTable dt2 = new System.Data.DataTable();
                            dt2 = Public.DBManagement.MainAction.PublicSelect("select * from tafsili4Related inner join tafsili4 on tafsili4Related.tafsili4PK = tafsili4.pk "+
                                "where tafsili4Related.tafsili3PK = "
                                + grid1["tafsili3", grid1.CurrentCell.RowIndex].Tag +
                                " and tafsili4.fpCode = " + Public.PublicVars.fpCode + " and code = "
                                  + SqlNumber(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili4"].Value));

                                if (dt2.Rows.Count < 1)
                                {

                                    System.Data.DataTable dt2t = new System.Data.DataTable();
                                    dt2t = Public.DBManagement.MainAction.PublicSelect("select * from tafsili4Related inner join tafsili4 on tafsili4Related.tafsili4pk = tafsili4.pk " +
                                    "where tafsili4Related.tafsili3Pk = "
                                    + grid1["tafsili3", grid1.CurrentCell.RowIndex].Tag +
                                    " and tafsili4.fpCode = " + Public.PublicVars.fpCode);

                                    // No tafsili4 is related to this tafsili3 in the period, so
                                    // the last level is marked unused.
                                    if (dt2t.Rows.Count < 1)
                                    {


                                        grid1["tafsili4", grid1.CurrentCell.RowIndex].Value = "0";
                                        grid1["tafsili4", grid1.CurrentCell.RowIndex].Tag = "0";

                                    }
                                    else
                                    {
                                        wichFocus = "tafsili4";
                                        Public.Tafsili4Select f2 = new Public.Tafsili4Select("SanadHesabdari", Convert.ToInt64(grid1["tafsili3", grid1.CurrentCell.RowIndex].Tag), "crud");
                                        f2.ShowDialog();
                                        f2.Dispose();
                                    }
                                    dt2t.Dispose();
                            }
                                else
                                {
                                if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili4"].Value == null)
                                {
                                    if (grid1["tafsili3", grid1.CurrentCell.RowIndex].Tag != null)
                                    {

                                        wichFocus = "tafsili4";
                                        Public.Tafsili4Select f2 = new Public.Tafsili4Select("SanadHesabdari", Convert.ToInt64(grid1["tafsili3", grid1.CurrentCell.RowIndex].Tag), "crud");
                                        f2.ShowDialog();
                                        f2.Dispose();
                                    }
                                }


                                else
                                {

                                    // An empty cell on the found path opens the picker for the
                                    // tafsili3 pk.
                                    if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili4"].Value.ToString() == "")
                                    {
                                        if (grid1["tafsili3", grid1.CurrentCell.RowIndex].Tag != null)
                                        {

                                            wichFocus = "tafsili4";
                                            Public.Tafsili4Select f2 = new Public.Tafsili4Select("SanadHesabdari", Convert.ToInt64(grid1["tafsili3", grid1.CurrentCell.RowIndex].Tag), "crud");
                                            f2.ShowDialog();
                                            f2.Dispose();
                                        }
                                    }
                                    else
                                    {


                                        // The found code is read again with tafsili4.pk aliased as
                                        // tpk, because both joined tables have a pk column.
                                        System.Data.DataTable dt2t = new System.Data.DataTable();
                                        dt2t = Public.DBManagement.MainAction.PublicSelect("select tafsili4.pk as tpk,* from tafsili4Related " +
                                            "inner join tafsili4 on tafsili4Related.tafsili4Pk = tafsili4.pk "+
                                            "where tafsili4Related.tafsili3PK = "
                                          + grid1["tafsili3", grid1.CurrentCell.RowIndex].Tag +
                                          " and tafsili4.fpCode = " + Public.PublicVars.fpCode + " and code = "
                                            + SqlNumber(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili4"].Value));
                                        if (dt2t.Rows.Count < 1)
                                        {
                                            if (grid1["tafsili3", grid1.CurrentCell.RowIndex].Tag != null)
                                            {
                                                wichFocus = "tafsili4";
                                                Public.Tafsili4Select f2 = new Public.Tafsili4Select("SanadHesabdari", Convert.ToInt64(grid1["tafsili3", grid1.CurrentCell.RowIndex].Tag), "crud");
                                                f2.ShowDialog();
                                                f2.Dispose();
                                            }
                                        }
                                        else
                                        {
                                            // The stored code and its pk are written back.
                                            // Tafsili4 is the last level, so nothing below it is
                                            // cleared.
                                            grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili4"].Value = dt2t.Rows[0]["code"].ToString();
                                            grid1.Rows[grid1.CurrentCell.RowIndex].Cells["tafsili4"].Tag = dt2t.Rows[0]["tpk"].ToString();
                                        }
                                        dt2t.Dispose();

                                    }
                                }
                            }
                        
                        }
                            // A null tafsili4 Tag reads as 0 for the description.
                            LTafsili4.Text = Public.Class1.GetTafsili4Description(Convert.ToInt64(grid1["tafsili4", grid1.CurrentCell.RowIndex].Tag), Public.PublicVars.fpCode);

                    }
                }
                catch
                {


                }






                // Leaving the description cell rechecks the lock. If a lock is present and
                // DetermineLockLevel(2) is false, two toolbar buttons are hidden. They are not
                // shown again here when the check passes.
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "description")
                {
                    if (Public.PublicVars.hasLock == true)
                    {
                        if (Public.Class1.DetermineLockLevel(2) == true)
                        {

                        }
                        else
                        {
                            this.toolStripButton3.Visible = false;
                            this.toolStripButton30.Visible = false;
                        }
                    }
                    else
                    {

                    }
                    // wichCol is set only in this branch, naming the description column as the one
                    // just validated.
                    wichCol = "description";
                }

                //Handling bedehkar & bestankar
                //Determine the value is Null or 0.
                if (grid1["bedehkar", e.RowIndex].Value == null)
                {
                    // Runs for every validated cell, whatever its column. A null debit in the
                    // validated row becomes "0" in Value and Tag, so the ToString calls below meet
                    // no null.
                    grid1["bedehkar", e.RowIndex].Tag = "0";
                    grid1["bedehkar", e.RowIndex].Value = "0";

                }
                if (grid1["bestankar", e.RowIndex].Value == null)
                {
                    // Same default for the credit side of the validated row.
                    grid1["bestankar", e.RowIndex].Tag = "0";
                    grid1["bestankar", e.RowIndex].Value = "0";

                }
          

                //if user editing bedehkar
                if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "bedehkar") {

                    


                    //Money the given amount
                    //it also removes the "," and replace it with spacific characters [,000,000,000]
                    if (grid1["bedehkar", e.RowIndex].Value != null)
                    {
                        if (grid1["bedehkar", e.RowIndex].Value.ToString() != "")
                        {
                            // Example: typing "1,250,000" or "1250000" both give "1250000" after
                            // the commas are stripped, and Class1.money then formats that number.
                            grid1["bedehkar", e.RowIndex].Value = Public.Class1.money(grid1["bedehkar", e.RowIndex].Value.ToString().Replace(",", ""));
                        }
                        else
                        {
                            // An emptied debit cell becomes "0" in both Value and Tag.
                            grid1["bedehkar", grid1.CurrentCell.RowIndex].Tag = "0";
                            grid1["bedehkar", grid1.CurrentCell.RowIndex].Value = "0";
                        }
                    }
                    else
                    {
                        grid1["bedehkar", grid1.CurrentCell.RowIndex].Tag = "0";
                        grid1["bedehkar", grid1.CurrentCell.RowIndex].Value = "0";

                    }

                    //if the user edit inproperly
                    if (Public.Class1.IsNumber(grid1["bedehkar", grid1.CurrentCell.RowIndex].Value.ToString()))
                    {
                        // A positive debit makes this a debit line. Its Tag gets the number
                        // without commas, so "1,250,000" gives "1250000".
                        if (Convert.ToDouble(grid1["bedehkar", grid1.CurrentCell.RowIndex].Value) > 0)
                        {
                            grid1["bedehkar", grid1.CurrentCell.RowIndex].Tag = grid1["bedehkar", grid1.CurrentCell.RowIndex].Value.ToString().Replace(",", "");
                            // A line carries only one side, so a positive debit sets the credit to
                            // "0" in Value and Tag.
                            grid1["bestankar", grid1.CurrentCell.RowIndex].Tag = "0";
                            grid1["bestankar", grid1.CurrentCell.RowIndex].Value = "0";
                            // After a debit, nextIndex 0 and nextRow one past this row are
                            // recorded.
                            nextIndex = 0;
                            nextRow = grid1.CurrentCell.RowIndex + 1;
                        }
                        else
                        {
                            // A debit of zero or less clears the debit Tag. A positive credit
                            // already on the line is kept, and any other credit is reset to "0".
                            grid1["bedehkar", grid1.CurrentCell.RowIndex].Tag = "0";
                            if (grid1["bestankar", e.RowIndex].Value == null)
                            {
                                grid1["bestankar", grid1.CurrentCell.RowIndex].Tag = "0";
                                grid1["bestankar", grid1.CurrentCell.RowIndex].Value = "0";
                            }
                            else
                            {
                                if (Convert.ToDouble(grid1["bestankar", grid1.CurrentCell.RowIndex].Value.ToString().Replace(",", "")) > 0)
                                {

                                }
                                else
                                {
                                    grid1["bestankar", grid1.CurrentCell.RowIndex].Tag = "0";
                                    grid1["bestankar", grid1.CurrentCell.RowIndex].Value = "0";
                                }
                            }
                        }
                    }
                    // Totals are recomputed after the debit change.
                    TotalBedBes();
                }

                //if user editing bestankar

                if(Public.Class1.IsNumber(grid1["bestankar", grid1.CurrentCell.RowIndex].Value.ToString()))
                {
                    // The credit branch runs only when IsNumber accepts the current row's credit
                    // text. That test is made before the column name is checked.
                    if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "bestankar") {

                        //Money the given amount
                        //it also removes the "," and replace it with spacific characters [,000,000,000]
                        if (grid1["bestankar", e.RowIndex].Value != null)
                        {
                            if (grid1["bestankar", e.RowIndex].Value.ToString() != "")
                            {
                                // The credit text is reformatted the same way as the debit, commas
                                // stripped first.
                                grid1["bestankar", e.RowIndex].Value = Public.Class1.money(grid1["bestankar", e.RowIndex].Value.ToString().Replace(",", ""));
                            }
                            else
                            {
                                grid1["bestankar", grid1.CurrentCell.RowIndex].Tag = "0";
                                grid1["bestankar", grid1.CurrentCell.RowIndex].Value = "0";
                            }
                        }
                        else
                        {
                            grid1["bestankar", grid1.CurrentCell.RowIndex].Tag = "0";
                            grid1["bestankar", grid1.CurrentCell.RowIndex].Value = "0";

                        }

                        //if the user edit inproperly
                        if (grid1["bestankar", grid1.CurrentCell.RowIndex].Value != null)
                        {
                            // The credit Tag gets the text with commas removed, so "300,000" gives
                            // "300000".
                            grid1["bestankar", grid1.CurrentCell.RowIndex].Tag = grid1["bestankar", grid1.CurrentCell.RowIndex].Value.ToString().Replace(",", "");
                        }
                        else
                        {
                            if (Convert.ToDouble(grid1["bestankar", grid1.CurrentCell.RowIndex].Value) > 0)
                            {
                                grid1["bestankar", grid1.CurrentCell.RowIndex].Tag = "0";
                            }
                        }

                        // A positive credit clears the debit side. Here both debit cells are set
                        // to the integer 0 rather than the text "0".
                        if (Convert.ToDouble(grid1["bestankar", grid1.CurrentCell.RowIndex].Tag) > 0)
                        {
                            grid1["bedehkar", grid1.CurrentCell.RowIndex].Tag = 0;
                        grid1["bedehkar", grid1.CurrentCell.RowIndex].Value = 0 ;
                        }


                        // Totals are recomputed after the credit change.
                        TotalBedBes();
                    }
                }

            }

            catch (System.Exception ex)
            {
                // Exceptions from the kol, moeen, description and amount steps end here as a plain
                // message box. The four tafsili sections catch their own without a message.
                System.Windows.Forms.MessageBox.Show(ex.Message);

            }



        }

    }
}
