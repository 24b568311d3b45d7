/*
 * Lists, searches and edits the lines of accounting vouchers on the SanadHesabdari form. Each menu
 * handler builds a SHHeader-to-SanadType query for one type number in the current fpCode and hands
 * it to grid2_Refresh. The search button finds headers by code or by mabna and opens the first
 * match in edit mode. Changes to grid1 cells mark the line as edited. The shenavar button gathers
 * the contacts, bank1 and sandoq rows whose six-level code matches a line into shenavarTbl, shows
 * the Shenavar dialog, and writes the ticked entries into every line's shenavarText. The handlers
 * share three fields: query, status and shenavarTbl.
 */
using System;
using System.Data;
using Public;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Public.DBManagement;


namespace Hesabdari
{
    public partial class SanadHesabdari : Form
    {
      
       
        #region func

       


        private void دریافتکالایامانیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Joins each header to its type row by SanadType.code = SHHeader.type and keeps only
            // the open fpCode and type 39. Rows are ordered by code and then by date. The query is
            // stored in the form's query field, not in a local variable.
            query = ("SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, " +
                     "SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                     "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, " +
                     "SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN " +
                     "SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " + PublicVars.fpCode +
                     ") and shheader.type = 39 ORDER BY SHHeader.code, SHHeader.date");
            // grid2_Refresh receives the text just stored in query. Because the field keeps it, a
            // later search with neither radio button checked runs this same list again.
            grid2_Refresh(query);

        }

        private void پرداختکالایامانیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same column list and join as the other menu handlers, filtered to type 38. Only the
            // type number differs between these handlers, so a change to the column list must be
            // made in each one.
            query = ("SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, " +
                     "SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status," +
                     " SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, " +
                     "SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER " +
                     "JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode =" + PublicVars.fpCode +
                     ") and shheader.type = 38 ORDER BY SHHeader.code, SHHeader.date");
            grid2_Refresh(query);
        }

        private void سندافتتاحیهToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same header query, restricted to type 41 for the current fpCode.
            query = ("SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, " +
                     "SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status," +
                     " SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, " +
                     "SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER" +
                     " JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode =" + PublicVars.fpCode +
                     ") and shheader.type = 41 ORDER BY SHHeader.code, SHHeader.date");
            grid2_Refresh(query);
        }

        private void واریزسودبانکیToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same header query, restricted to type 45 for the current fpCode.
            query = ("SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, " +
                     "SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status," +
                     " SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, " +
                     "SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER" +
                     " JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode =" + PublicVars.fpCode +
                     ") and shheader.type = 45 ORDER BY SHHeader.code, SHHeader.date");
            grid2_Refresh(query);
        }

        private void هزینهحملرویکلفاکتورToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same header query, restricted to type 46. It overwrites whatever query held from an
            // earlier menu choice or search.
            query = ("SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, " +
                     "SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, " +
                     "SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, " +
                     "SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type " +
                     "WHERE (SHHeader.fpCode = " + PublicVars.fpCode + ") and shheader.type = 46 ORDER BY SHHeader.code, SHHeader.date");
            grid2_Refresh(query);
        }

        private void هزینهسرویسرویکلفاکتورToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same header query, restricted to type 47 for the current fpCode.
            query = ("SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, " +
                     "SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, " +
                     "SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, " +
                     "SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE " +
                     "(SHHeader.fpCode = " + PublicVars.fpCode + ") and shheader.type = 47 ORDER BY SHHeader.code, SHHeader.date");
            grid2_Refresh(query);
        }

        private void textBox2_Enter(object sender, EventArgs e)
        {
            // The box is highlighted while it has focus, and textBox2_Leave resets it to white.
            textBox2.BackColor = Color.Yellow;
        }

        private void textBox2_Leave(object sender, EventArgs e)
        {
            textBox2.BackColor = Color.White;
        }

        private void textBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter moves focus to the search button instead of running the search. The user
                // then presses the button to run buttonX4_Click.
                buttonX4.Focus();
            }
        }

        /// <summary>
        /// Runs the header search. The typed number is matched against code or against mabna,
        /// depending on the radio button, and the first hit is opened in edit mode. An exception
        /// from any step ends the handler without a message.
        /// </summary>
        private void buttonX4_Click(object sender, EventArgs e)
        {
            try
            {
                long searchNumber;
                // Only text that long.TryParse accepts after trimming reaches the SQL, written
                // with invariant digits and sign. For example, " 125 " becomes 125. Anything else,
                // such as "12a", becomes the literal NULL, and under standard SQL null comparison
                // no row matches it, so the "not found" message appears.
                string searchValue = long.TryParse(textBox2.Text.Trim(), out searchNumber)
                    ? searchNumber.ToString(CultureInfo.InvariantCulture)
                    : "NULL";

                // The two radio tests are independent ifs. When neither button is checked, query
                // keeps its previous value, and that older query is refreshed below.
                if (radioButton1.Checked)
                {
                    query = ("SELECT SanadType.name AS typeName,shheader.code as sanadCode,mabna, " +
                             "SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                             "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, " +
                             "SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN " +
                             "SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " +
                             PublicVars.fpCode + ") and shheader.code = " + searchValue +
                             " ORDER BY SHHeader.code, SHHeader.date");
                    // nTextBox1 receives the trimmed typed text rather than the parsed number. For
                    // example, "0125" is shown as typed while the query uses 125.
                    nTextBox1.Text = textBox2.Text.Trim();
                }

                if (radioButton2.Checked)
                {
                    // Searching by mabna can match several headers. They come back ordered by code
                    // and date, so the first row holds the lowest code.
                    query = ("SELECT SanadType.name AS typeName,shheader.code as sanadCode,mabna, " +
                             "SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                             "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, " +
                             "SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN " +
                             "SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode = " +
                             PublicVars.fpCode + ") and shheader.mabna = " + searchValue +
                             " ORDER BY SHHeader.code, SHHeader.date");

                    DataTable dtemp = new DataTable();

                    // Runs the mabna query once here only to read the first row's sanadCode.
                    // grid2_Refresh below runs the same query again to fill the grid.
                    dtemp = MainAction.PublicSelect(query);

                    // When nothing matches, nTextBox1 keeps whatever text it held before.
                    if (dtemp.Rows.Count > 0)
                    {
                        nTextBox1.Text = dtemp.Rows[0]["sanadCode"].ToString();
                    }

                    dtemp.Dispose();
                }


                grid2_Refresh(query);

                if (grid2.Rows.Count > 0)
                {
                    // Makes the second column of the first row current before getInfo runs, so the
                    // first and lowest-ordered match is the row that is current at that point.
                    grid2.CurrentCell = grid2[1, 0];

                    getInfo();
                   
                    // A successful search switches the form into edit mode: buttonX3 is hidden,
                    // grid2 is enabled and status becomes "edit". While status is "edit", the
                    // radio Enter handlers no longer divert focus.
                    buttonX3.Visible = false;
                    grid2.Enabled = true;
                    status = "edit";
                    
                }
                else
                    MessageBox.Show("سندی یافت نشد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                        MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
            catch (Exception)
            {
            }


        }

        private void radioButton1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter on either search option sends focus to the search text box, so the
                // sequence goes option, then number, then button.
                textBox2.Focus();
            }
        }

        private void radioButton2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                textBox2.Focus();
            }
        }

        private void calendar2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter in calendar2 moves focus to grid1.
                grid1.Focus();
            }
        }

        private void radioButton1_Enter(object sender, EventArgs e)
        {
            // While a new voucher is being entered, focus that reaches either search radio button
            // is sent straight to grid1, so tabbing skips the search options.
            if (status == "new")
            {
                grid1.Focus();
            }
        }

        private void radioButton2_Enter(object sender, EventArgs e)
        {
            if (status == "new")
            {
                grid1.Focus();
            }
        }

        private void toolStripButton21_Click(object sender, EventArgs e)
        {
            // The dialog is modal. It is disposed as soon as ShowDialog returns, and its result is
            // not read.
            CopyArticle f = new CopyArticle();
            f.ShowDialog();
            f.Dispose();
        }

        private void toolStripButton22_Click(object sender, EventArgs e)
        {
            // The search dialog is passed the form's name as a string and disposed after it
            // closes.
            SHSearch s = new SHSearch("SanadHesabdari");
            s.ShowDialog();
            s.Dispose();
        }
        /// <summary>
        /// Runs for any cell change, but it uses CurrentCell's row instead of e.RowIndex. A change
        /// made in code to another row therefore marks the row that holds the focus.
        /// </summary>
        private void grid1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
             try
                {
                    // Stores the integer 1 in the edit column. toolStripButton30_Click stores the
                    // string "1" in the same column.
                    grid1["edit", grid1.CurrentCell.RowIndex].Value = 1;

                    // Row 0 has no line above it, so it never inherits a description.
                    if (grid1.CurrentCell.RowIndex != 0)
                    {
                        // If the previous row's description Value is null, ToString throws. The
                        // catch then swallows it, after the edit flag has already been set.
                        if (grid1["description", grid1.CurrentCell.RowIndex - 1].Value.ToString() != string.Empty)
                        {
                            if (grid1["description", grid1.CurrentCell.RowIndex].Value != null)
                            {
                                // A description of exactly one space copies the line above. For
                                // example, row 3 holding " " under a row 2 holding "Rent" becomes
                                // "Rent". The new value fires this handler again, but it is no
                                // longer " ", so it does not loop.
                                if (grid1["description", grid1.CurrentCell.RowIndex].Value.ToString() == " ")
                                {
                                    grid1["description", grid1.CurrentCell.RowIndex].Value =
                                        grid1["description", grid1.CurrentCell.RowIndex - 1].Value.ToString();
                                }
                            }
                        }
                    }

                }
                catch (Exception)
                {
                    
                }
        }

        private void اسنادهزینهخزانهداریToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same header query, restricted to type 37 for the current fpCode.
            query = ("SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, " +
                     "SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status," +
                     " SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, " +
                     "SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER" +
                     " JOIN SanadType ON SanadType.code = SHHeader.type WHERE (SHHeader.fpCode =" + PublicVars.fpCode +
                     ") and shheader.type = 37 ORDER BY SHHeader.code, SHHeader.date");
            grid2_Refresh(query);
        }

        private void اسنادهزینهضایعاتToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same header query, restricted to type 55 for the current fpCode.
            query = ("SELECT mabna,SanadType.name AS typeName,SHHeader.code as sanadCode, " +
                     "SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, " +
                     "SHHeader.status, SHHeader.type, SHHeader.fpCode,SanadType.pk AS Expr1, SanadType.code AS Expr2, " +
                     "SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type WHERE" +
                     " (SHHeader.fpCode = " + PublicVars.fpCode + ") and shheader.type = 55 ORDER BY SHHeader.code, SHHeader.date");
            grid2_Refresh(query);
        }
        /// <summary>
        /// Appends to one line's shenavarText the pk of every contacts, bank1 and sandoq row whose
        /// six code levels equal that line's cell Tags. Lower levels that are empty are first
        /// written back to the grid as "0".
        /// </summary>
        void SetShenavarElementsRow(int rowIndex)
        {
            try
            {
                DataTable dtAshkhas = new DataTable();
                DataTable dtBank = new DataTable();
                DataTable dtSandoq = new DataTable();
                MainAction mn = new MainAction();
                // All three lookups are limited to the current fpCode and run against
                // publicConString. They are loaded again on every call, not cached.
                dtAshkhas = mn.PublicSelectThread("select haname,hafamily,honame,kol,moeen,tafsili1,tafsili2,tafsili3,tafsili4," +
                                                  "pk from contacts where fpCode =" + PublicVars.fpCode, PublicVars.publicConString);

                dtBank = mn.PublicSelectThread("select name,kol,moeen,tafsili1,tafsili2,tafsili3,tafsili4,pk from bank1 where fpCode =" +
                                               PublicVars.fpCode, PublicVars.publicConString);

                dtSandoq = mn.PublicSelectThread("select name,kol,moeen,tafsili1,tafsili2,tafsili3,tafsili4,pk from sandoq where fpCode =" +
                                                 PublicVars.fpCode, PublicVars.publicConString);
                Class1 cls = new Class1();

                // Each Class1 call returns a table that replaces shenavarTbl. They run in the
                // order Ashkhas, Sandoq, Bank.
                shenavarTbl = cls.UnTikaShenavarGroupItems(shenavarTbl , Class1.ShenavarGroups.Ashkhas);
                shenavarTbl = cls.UnTikaShenavarGroupItems(shenavarTbl , Class1.ShenavarGroups.Sandoq);
                shenavarTbl = cls.UnTikaShenavarGroupItems(shenavarTbl , Class1.ShenavarGroups.Bank);

                // Lines with no kol Tag get no shenavar items at all.
                if (grid1["kol", rowIndex].Tag != null)
                {
                    if (grid1["kol", rowIndex].Tag.ToString() != string.Empty)
                    {
                        if (grid1["moeen", rowIndex].Tag == null)
                        {
                            // Both Tag and Value are set. Tag is what the matching below compares,
                            // and Value is what the grid shows. A Tag of null and a Tag of "" both
                            // end up as "0".
                            grid1["moeen", rowIndex].Tag = "0";
                            grid1["moeen", rowIndex].Value = "0";
                        }
                        if (grid1["moeen", rowIndex].Tag.ToString() == string.Empty)
                        {
                            grid1["moeen", rowIndex].Tag = "0";
                            grid1["moeen", rowIndex].Value = "0";
                        }

                        if (grid1["tafsili1", rowIndex].Tag == null)
                        {
                            grid1["tafsili1", rowIndex].Tag = "0";
                            grid1["tafsili1", rowIndex].Value = "0";
                        }
                        if (grid1["tafsili1", rowIndex].Tag.ToString() == string.Empty)
                        {
                            grid1["tafsili1", rowIndex].Tag = "0";
                            grid1["tafsili1", rowIndex].Value = "0";
                        }

                        if (grid1["tafsili2", rowIndex].Tag == null)
                        {
                            grid1["tafsili2", rowIndex].Tag = "0";
                            grid1["tafsili2", rowIndex].Value = "0";
                        }
                        if (grid1["tafsili2", rowIndex].Tag.ToString() == string.Empty)
                        {
                            grid1["tafsili2", rowIndex].Tag = "0";
                            grid1["tafsili2", rowIndex].Value = "0";
                        }

                        if (grid1["tafsili3", rowIndex].Tag == null)
                        {
                            grid1["tafsili3", rowIndex].Tag = "0";
                            grid1["tafsili3", rowIndex].Value = "0";
                        }
                        if (grid1["tafsili3", rowIndex].Tag.ToString() == string.Empty)
                        {
                            grid1["tafsili3", rowIndex].Tag = "0";
                            grid1["tafsili3", rowIndex].Value = "0";
                        }

                        if (grid1["tafsili4", rowIndex].Tag == null)
                        {
                            grid1["tafsili4", rowIndex].Tag = "0";
                            grid1["tafsili4", rowIndex].Value = "0";
                        }
                        if (grid1["tafsili4", rowIndex].Tag.ToString() == string.Empty)
                        {
                            grid1["tafsili4", rowIndex].Tag = "0";
                            grid1["tafsili4", rowIndex].Value = "0";
                        }


                        // Comparison is by exact string, level by level. A Tag "1" matches a
                        // database value 1 but not "01". Every matching contact is appended, not
                        // just the first.
                        for (int i = 0; i < dtAshkhas.Rows.Count; i++)
                        {

                            if (grid1["kol", rowIndex].Tag.ToString() == dtAshkhas.Rows[i]["kol"].ToString() &&
                                grid1["moeen", rowIndex].Tag.ToString() == dtAshkhas.Rows[i]["moeen"].ToString() &&
                                grid1["tafsili1", rowIndex].Tag.ToString() ==
                                dtAshkhas.Rows[i]["tafsili1"].ToString() &&
                                grid1["tafsili2", rowIndex].Tag.ToString() ==
                                dtAshkhas.Rows[i]["tafsili2"].ToString() &&
                                grid1["tafsili3", rowIndex].Tag.ToString() ==
                                dtAshkhas.Rows[i]["tafsili3"].ToString() &&
                                grid1["tafsili4", rowIndex].Tag.ToString() ==
                                dtAshkhas.Rows[i]["tafsili4"].ToString())
                            {
                                // A null shenavarText starts from an empty string. Otherwise the
                                // new pk is added to the existing text.
                                if (grid1["shenavarText", rowIndex].Value != null)
                                {
                                    grid1["shenavarText", rowIndex].Value = cls.AddanItemtoShenavarString(grid1["shenavarText", rowIndex].Value.ToString() , Class1.ShenavarGroups.Ashkhas , dtAshkhas.Rows[i]["pk"].ToString() , "");

                                }

                                else
                                {
                                    grid1["shenavarText", rowIndex].Value = cls.AddanItemtoShenavarString("", Class1.ShenavarGroups.Ashkhas , dtAshkhas.Rows[i]["pk"].ToString() , "");
                                }
                            }
                        }

                        // Bank accounts are matched on the same six levels and appended to the
                        // same string after the contacts.
                        for (int i = 0; i < dtBank.Rows.Count; i++)
                        {

                            if (grid1["kol", rowIndex].Tag.ToString() == dtBank.Rows[i]["kol"].ToString() &&
                                grid1["moeen", rowIndex].Tag.ToString() == dtBank.Rows[i]["moeen"].ToString() &&
                                grid1["tafsili1", rowIndex].Tag.ToString() == dtBank.Rows[i]["tafsili1"].ToString() &&
                                grid1["tafsili2", rowIndex].Tag.ToString() == dtBank.Rows[i]["tafsili2"].ToString() &&
                                grid1["tafsili3", rowIndex].Tag.ToString() == dtBank.Rows[i]["tafsili3"].ToString() &&
                                grid1["tafsili4", rowIndex].Tag.ToString() == dtBank.Rows[i]["tafsili4"].ToString())
                            {
                                if (grid1["shenavarText", rowIndex].Value != null)
                                {
                                    grid1["shenavarText", rowIndex].Value = cls.AddanItemtoShenavarString(grid1["shenavarText", rowIndex].Value.ToString() , Class1.ShenavarGroups.Bank , dtBank.Rows[i]["pk"].ToString() , "");

                                }

                                else
                                {
                                    grid1["shenavarText", rowIndex].Value = cls.AddanItemtoShenavarString("" , Class1.ShenavarGroups.Bank , dtBank.Rows[i]["pk"].ToString() , "");

                                }
                            }
                        }

                        // sandoq rows follow the bank rows into the same string, matched the same
                        // way.
                        for (int i = 0; i < dtSandoq.Rows.Count; i++)
                        {

                            if (grid1["kol", rowIndex].Tag.ToString() == dtSandoq.Rows[i]["kol"].ToString() &&
                                grid1["moeen", rowIndex].Tag.ToString() == dtSandoq.Rows[i]["moeen"].ToString() &&
                                grid1["tafsili1", rowIndex].Tag.ToString() == dtSandoq.Rows[i]["tafsili1"].ToString() &&
                                grid1["tafsili2", rowIndex].Tag.ToString() == dtSandoq.Rows[i]["tafsili2"].ToString() &&
                                grid1["tafsili3", rowIndex].Tag.ToString() == dtSandoq.Rows[i]["tafsili3"].ToString() &&
                                grid1["tafsili4", rowIndex].Tag.ToString() == dtSandoq.Rows[i]["tafsili4"].ToString())
                            {
                                if (grid1["shenavarText", rowIndex].Value != null)
                                {
                                    grid1["shenavarText", rowIndex].Value = cls.AddanItemtoShenavarString(grid1["shenavarText", rowIndex].Value.ToString() , Class1.ShenavarGroups.Sandoq , dtSandoq.Rows[i]["pk"].ToString() , "");

                                }

                                else
                                {
                                    grid1["shenavarText", rowIndex].Value = cls.AddanItemtoShenavarString("" , Class1.ShenavarGroups.Sandoq , dtSandoq.Rows[i]["pk"].ToString() , "");

                                }
                            }
                        }

                    }
                }


                // The tables are disposed only on the success path. An exception jumps to the
                // message box and skips these calls.
                dtAshkhas.Dispose();
                dtBank.Dispose();
                dtSandoq.Dispose();


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Rebuilds the contents of shenavarTbl from every real line of grid1. Each contacts, bank1
        /// or sandoq row whose code matches a line is added with a display name and its pk. Unlike
        /// SetShenavarElementsRow, this method leaves the grid cells untouched.
        /// </summary>
        void SetShenavarElements()
        {
            // Declared outside the try so that the catch can report how far the loop got. It is a
            // 1-based count of the rows reached.
            int rowNumber = 0;
            try
            {
                DataTable dtAshkhas = new DataTable();
                DataTable dtBank = new DataTable();
                DataTable dtSandoq = new DataTable();
                MainAction mn = new MainAction();
                // Same three lookups as in SetShenavarElementsRow, for the current fpCode only.
                dtAshkhas = mn.PublicSelectThread("select haname,hafamily,honame,kol,moeen,tafsili1,tafsili2,tafsili3," +
                        "tafsili4,pk from contacts where fpCode =" + PublicVars.fpCode , PublicVars.publicConString);

                dtBank = mn.PublicSelectThread("select name,kol,moeen,tafsili1,tafsili2,tafsili3,tafsili4,pk from bank1" +
                    " where fpCode =" + PublicVars.fpCode , PublicVars.publicConString);

                dtSandoq = mn.PublicSelectThread("select name,kol,moeen,tafsili1,tafsili2,tafsili3,tafsili4,pk from sandoq where " +
                    "fpCode =" + PublicVars.fpCode , PublicVars.publicConString);

                Class1 cls = new Class1();

                 // The table is passed through the same three Class1 calls before the lines add to
                 // it.
                 shenavarTbl = cls.UnTikaShenavarGroupItems(shenavarTbl , Class1.ShenavarGroups.Ashkhas);
                 shenavarTbl = cls.UnTikaShenavarGroupItems(shenavarTbl , Class1.ShenavarGroups.Sandoq);
                 shenavarTbl = cls.UnTikaShenavarGroupItems(shenavarTbl , Class1.ShenavarGroups.Bank);

                foreach (DataGridViewRow dr in grid1.Rows)
                {
                    rowNumber++;
                    // The last grid row is skipped. The line is counted before the test, so when
                    // rowNumber equals Rows.Count the loop is on the final row, which is the
                    // grid's blank new-entry row. With 5 rows, rows 1 to 4 are processed and row 5
                    // is skipped, and so is a line without a kol, as in SetShenavarElementsRow.
                    if (rowNumber != grid1.Rows.Count && Convert.ToString(dr.Cells["kol"].Tag) != string.Empty)
                    {
                        for (int i = 0; i < dtAshkhas.Rows.Count; i++)
                        {
                            // As in SetShenavarElementsRow, a lower level with a null or empty
                            // Tag is compared as "0" here, but the grid itself is not changed.
                            if (SameAccount(dr, dtAshkhas.Rows[i]))
                            {
                                // The display name joins haname, haFamily and honame with single
                                // spaces and trims only the ends. For example, "Ali", "" and "Co"
                                // give "Ali  Co". A DBNull pk makes Convert.ToInt64 throw, and the
                                // catch then reports the row.
                                shenavarTbl = cls.AddanItemToShenavar(shenavarTbl , Class1.ShenavarGroups.Ashkhas ,
                                    (dtAshkhas.Rows[i]["haname"].ToString() + " " + dtAshkhas.Rows[i]["haFamily"].ToString() + " " + dtAshkhas.Rows[i]["honame"].ToString()).Trim(),
                                    Convert.ToInt64(dtAshkhas.Rows[i]["pk"]));
                            }
                        }
                        for (int i = 0; i < dtBank.Rows.Count; i++)
                        {
                            if (SameAccount(dr, dtBank.Rows[i]))
                            {
                                // Bank entries use the trimmed name column and the row's pk
                                // converted to long.
                                shenavarTbl = cls.AddanItemToShenavar(shenavarTbl,Class1.ShenavarGroups.Bank,
                                    dtBank.Rows[i]["name"].ToString().Trim(),
                                    Convert.ToInt64(dtBank.Rows[i]["pk"]));
                            }
                        }
                        for (int i = 0; i < dtSandoq.Rows.Count; i++)
                        {
                            if (SameAccount(dr, dtSandoq.Rows[i]))
                            {
                                // sandoq entries are added the same way as bank entries, under the
                                // Sandoq group.
                                shenavarTbl = cls.AddanItemToShenavar(shenavarTbl , Class1.ShenavarGroups.Sandoq ,
                                    dtSandoq.Rows[i]["name"].ToString().Trim() ,
                                    Convert.ToInt64(dtSandoq.Rows[i]["pk"]));
                            }
                        }

                    }
                }

                dtAshkhas.Dispose();
                dtBank.Dispose();
                dtSandoq.Dispose();

            }
            catch (Exception ex)
            {
                // The row count appended after " | " points to the grid line being processed when
                // the failure happened.
                MessageBox.Show( ex.Message + " | " + rowNumber);
            }

        }

        /// <summary>
        /// Whether the line's six code levels are those of the account row. A level with a null or
        /// empty Tag is compared as "0".
        /// </summary>
        private static bool SameAccount(DataGridViewRow line, DataRow account)
        {
            // Checks the six levels in order and stops at the first difference. The method returns
            // true only when all six agree.
            foreach (string level in new[] { "kol", "moeen", "tafsili1", "tafsili2", "tafsili3", "tafsili4" })
            {
                // Convert.ToString turns a null Tag into "", which the next line reads as "0". For
                // example, a line with kol 1, moeen 2 and empty tafsili Tags matches an account
                // whose levels are 1, 2, 0, 0, 0, 0.
                string code = Convert.ToString(line.Cells[level].Tag);
                // Only the line side is defaulted. An account column holding DBNull becomes "",
                // which never equals "0", so such an account can never match.
                if ((code == string.Empty ? "0" : code) != account[level].ToString())
                    return false;
            }
            return true;
        }

        #endregion
       

        /// <summary>
        /// Opens the shenavar dialog on the table built from the current lines. When the dialog
        /// closes, every ticked entry of shenavarTbl is written into every real line's string, and
        /// each line is marked as edited.
        /// </summary>
        private void toolStripButton30_Click(object sender, EventArgs e)
        {
            try
            {
                // One Class1 instance serves every string append in the loop below.
                Class1 cls = new Class1();


                // Must run before the dialog opens, because it fills shenavarTbl with the entries
                // drawn from the current lines that the dialog is given.
                SetShenavarElements();

                // The dialog is created on the same shenavarTbl object. The loop after ShowDialog
                // reads the tik values that table holds once the dialog has closed.
                Public.Shenavar sh = new Shenavar(shenavarTbl, "SanadHesabdari");
                sh.ShowDialog();

                // Rows.Count - 1 leaves out the last grid row, as SetShenavarElements does. Every
                // other line receives the same set of ticked entries.
                for (int i = 0 ; i < grid1.Rows.Count - 1 ; i++)
                {
                    for (int ii = 0 ; ii < shenavarTbl.Rows.Count ; ii++)
                    {
                        // Unticked rows are left out, as MakeShenavarToString does for the header.
                        if (shenavarTbl.Rows[ii]["tik"].Equals(false))
                            continue;
                        // The first five group names are compared case-sensitively, so "Bank" does
                        // not match "bank". The costcenter and daramadcenter tests lower-case the
                        // group first.
                        if (shenavarTbl.Rows[ii]["group"].ToString() == "ashkhas")
                        {
                            // A null shenavarText is read as an empty string, so a new line
                            // starts a fresh list.
                            grid1["shenavarText" , i].Value = cls.AddanItemtoShenavarString(Convert.ToString(grid1["shenavarText" , i].Value) , Class1.ShenavarGroups.Ashkhas , shenavarTbl.Rows[ii]["pk"].ToString() , "");

                        }


                        else if (shenavarTbl.Rows[ii]["group"].ToString() == "bank")
                        {
                            // Appends a bank pk to the line's current string, with null read as
                            // empty.
                            grid1["shenavarText" , i].Value = cls.AddanItemtoShenavarString(Convert.ToString(grid1["shenavarText" , i].Value) , Class1.ShenavarGroups.Bank , shenavarTbl.Rows[ii]["pk"].ToString() , "");

                        }

                        else if (shenavarTbl.Rows[ii]["group"].ToString() == "sandoq")
                        {
                            // Appends a sandoq pk the same way.
                            grid1["shenavarText" , i].Value = cls.AddanItemtoShenavarString(Convert.ToString(grid1["shenavarText" , i].Value) , Class1.ShenavarGroups.Sandoq , shenavarTbl.Rows[ii]["pk"].ToString() , "");

                        }

                        else if (shenavarTbl.Rows[ii]["group"].ToString() == "anbar")
                        {
                            // Appends an anbar pk under the Anbar group.
                            grid1["shenavarText" , i].Value = cls.AddanItemtoShenavarString(Convert.ToString(grid1["shenavarText" , i].Value) , Class1.ShenavarGroups.Anbar , shenavarTbl.Rows[ii]["pk"].ToString() , "");

                        }
                        else if (shenavarTbl.Rows[ii]["group"].ToString() == "project")
                        {
                            // Appends a project pk under the Project group.
                            grid1["shenavarText" , i].Value = cls.AddanItemtoShenavarString(Convert.ToString(grid1["shenavarText" , i].Value) , Class1.ShenavarGroups.Project , shenavarTbl.Rows[ii]["pk"].ToString() , "");

                        }
                        else if (shenavarTbl.Rows[ii]["group"].ToString().ToLower() == "costcenter")
                        {
                            // Matches "CostCenter" in any letter case, because of ToLower.
                            grid1["shenavarText" , i].Value = cls.AddanItemtoShenavarString(Convert.ToString(grid1["shenavarText" , i].Value) , Class1.ShenavarGroups.costcenter , shenavarTbl.Rows[ii]["pk"].ToString() , "");
                        }

                        else if (shenavarTbl.Rows[ii]["group"].ToString().ToLower() == "daramadcenter")
                        {
                            // Matches "DaramadCenter" in any letter case, because of ToLower.
                            grid1["shenavarText" , i].Value = cls.AddanItemtoShenavarString(Convert.ToString(grid1["shenavarText" , i].Value) , Class1.ShenavarGroups.DaramadCenter , shenavarTbl.Rows[ii]["pk"].ToString() , "");
                        }
                        else
                        {
                            // Any other group name, including a wrongly cased "Bank", is passed
                            // with the DaramadCenter group plus the raw group text as the fourth
                            // argument. The other branches pass "" there.
                            grid1["shenavarText" , i].Value = cls.AddanItemtoShenavarString(Convert.ToString(grid1["shenavarText" , i].Value) , Class1.ShenavarGroups.DaramadCenter , shenavarTbl.Rows[ii]["pk"].ToString() , shenavarTbl.Rows[ii]["group"].ToString());

                        }
                        
                    }

                    // Every real line is marked edited with the string "1", whether or not any
                    // entry was ticked.
                    grid1["edit" , i].Value = "1";
                }


            }
            catch (Exception ex)
            {
                // An exception stops the loop midway, so lines before the failing one keep their
                // new text and edit flag.
                MessageBox.Show(ex.Message);

            }
        }
    }
}
