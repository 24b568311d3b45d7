/*
 * Loads one shheader row and its shBody lines into grid1, turning each line's stored kol, moeen
 * and tafsili1 to tafsili4 keys into displayed codes, and wires the keyboard, menus and toolbar of
 * the SanadHesabdari form around that load. getInfo is the centre: Enter in nTextBox1 and the
 * arrow keys in grid2 both reach it, and it sets shared state such as status, firstSanadCode,
 * shenavarTbl, imageTbl and whether the header fields can be edited. The menu handlers store a
 * filtered header query in the query field, which grid2_Refresh shows and which runs again after
 * deletions. Deletion works on grid2's current row: it logs to UsersHistory, then calls the
 * shenavar and image delete helpers and removes the header and body rows.
 */
using System;
using System.Security.AccessControl;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using Public;
using Public.DBManagement;
using Stimulsoft.Report;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;
using MainForm;
using MainDB = Public.DBManagement.MainDB;

namespace Hesabdari
{
    public partial class SanadHesabdari : Form
    {
        /// <summary>
        /// Returns the form to browsing: grid2 is re-enabled and focused, the loaded body lines are
        /// cleared and status is emptied, so the next Enter in nTextBox1 is not blocked by the
        /// "new" check. Hiding buttonX1 also turns off the F2 shortcut, which only clicks it while
        /// visible.
        /// </summary>
        void buttonX3_Click(System.Object sender, System.EventArgs e)
        {
            grid2.Enabled = true;
            grid2.Focus();
            grid2.Select();
            grid1.Rows.Clear();
            status = string.Empty;
            buttonX1.Visible = false;
            buttonX3.Visible = false;
        }
        
        /// <summary>
        /// Fills nTextBox1 with what Class1.maxNumber returns for the code column of shheader in
        /// the current fpCode; nothing is loaded until Enter is pressed in the box.
        /// </summary>
        void buttonX2_Click(System.Object sender, System.EventArgs e)
        {
            nTextBox1.Text = Class1.maxNumber("code", "shheader", PublicVars.fpCode).ToString();
        }
        
        /// <summary>
        /// The Enter and Leave handlers of nTextBox1 and textBox1 colour the focused field yellow
        /// and set it back to white when focus moves on.
        /// </summary>
        void nTextBox1_Enter(System.Object sender, System.EventArgs e)
        {
            nTextBox1.BackColor = System.Drawing.Color.Yellow;
        }
        
        void textBox1_Enter(System.Object sender, System.EventArgs e)
        {
            textBox1.BackColor = System.Drawing.Color.Yellow;
        }
        
        void textBox1_Leave(System.Object sender, System.EventArgs e)
        {
            textBox1.BackColor = System.Drawing.Color.White;
        }
        
        void nTextBox1_Leave(System.Object sender, System.EventArgs e)
        {
            nTextBox1.BackColor = System.Drawing.Color.White;
        }
        
        /// <summary>
        /// Enter moves focus along the header: nTextBox1 goes to comboBox1, textBox1 to calendar2
        /// and calendar2 to grid1, so the header can be filled from the keyboard alone.
        /// </summary>
        void nTextBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                comboBox1.Focus();
            }
        }
        
        void textBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                calendar2.Focus();
            }
        }
        
        void calendar2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') {
                grid1.Focus();
            }
        }

        /// <summary>
        /// Nothing is read from the database when nTextBox1 is empty, and then the form is only
        /// cleared. deletedRows and grid1 are cleared first in every case, so unsaved edits to the
        /// previous record are dropped. A code with no matching header leaves grid1 empty but still
        /// runs the totals, focus and permission steps near the end.
        /// </summary>
        private void getInfo()
        {
            // Anything thrown outside the inner handler, including from SetRadif, is swallowed
            // here, so the caller sees no error and the form keeps whatever was set before the
            // failure.
            try
            {
                // isLoadingSanad and dontDoAnything stay set while the grid is being filled, so
                // other handlers can skip their work during the load. The inner catch resets
                // isLoadingSanad and dontDoAnything when loading fails.
                isLoadingSanad = true;
                try
                {
                    dontDoAnything = true;
                    deletedRows.Clear();
                    grid1.Rows.Clear();
                    DataTable shh1 = new DataTable();
                    if (nTextBox1.SimpleText != string.Empty)
                    {
                        // SimpleText must parse as a number, or Convert.ToInt64 throws and the
                        // inner catch ends the load with grid1 empty. Only the first matching row
                        // is used.
                        shh1 = MainAction.PublicSelect("select * from shheader where fpCode = " + PublicVars.fpCode + " and code = " + Convert.ToInt64(nTextBox1.SimpleText));
                        if (shh1.Rows.Count > 0)
                        {
                            // Type 1 is the only value that unlocks the header fields, grid1 and
                            // buttonX1, and any other type loads the record view only. For
                            // example, a type 56 header loads read only even though the delete
                            // handler accepts that type.
                            if (Convert.ToInt16(shh1.Rows[0]["type"]) != 1)
                            {
                                nTextBox1.ReadOnly = true;
                                textBox1.ReadOnly = true;
                                calendar2.Enabled = false;
                                grid1.ReadOnly = true;
                                buttonX1.Visible = false;
                            }
                            else
                            {
                                nTextBox1.ReadOnly = false;
                                textBox1.ReadOnly = false;
                                calendar2.Enabled = true;
                                grid1.ReadOnly = false;
                                buttonX1.Visible = true;
                            }
                            // The status text maps to comboBox1 indexes: "0" and "1" both give 0,
                            // "2" gives 1, "3" gives 2 and "4" gives 3. Any other value leaves
                            // comboBox1 as it was.
                            if (shh1.Rows[0]["status"].ToString() == "0")
                            {
                                comboBox1.SelectedIndex = 0;
                            }
                            if (shh1.Rows[0]["status"].ToString() == "1")
                            {
                                comboBox1.SelectedIndex = 0;
                            }
                            if (shh1.Rows[0]["status"].ToString() == "2")
                            {
                                comboBox1.SelectedIndex = 1;
                            }
                            if (shh1.Rows[0]["status"].ToString() == "3")
                            {
                                comboBox1.SelectedIndex = 2;
                            }
                            if (shh1.Rows[0]["status"].ToString() == "4")
                            {
                                comboBox1.SelectedIndex = 3;
                            }
                            // firstSanadCode keeps the code as loaded, apart from nTextBox1, which
                            // the user may change afterwards while the record is type 1.
                            firstSanadCode = Convert.ToInt64(shh1.Rows[0]["code"]);
                            // shenavarTbl is emptied first so a header without shenavar data does
                            // not keep the previous record's entries. It is rebuilt only when the
                            // column is neither empty nor "0".
                            shenavarTbl.Rows.Clear();
                            if (shh1.Rows[0]["shenavar"].ToString() != string.Empty) {
                                if (shh1.Rows[0]["shenavar"].ToString() != "0") {
                                    shenavarTbl = Class1.MakeStringToShenavar(shh1.Rows[0]["shenavar"].ToString());
                                }
                            }
                            nTextBox1.Text = shh1.Rows[0]["code"].ToString();
                            // The header pk is kept in nTextBox1.Tag and label11 shows mabna; the
                            // same pk keys the image lookup into imageTbl below.
                            nTextBox1.Tag = shh1.Rows[0]["pk"].ToString();
                            textBox1.Text = shh1.Rows[0]["description"].ToString();
                            label11.Text = shh1.Rows[0]["mabna"].ToString();
                            calendar2.SetDate(shh1.Rows[0]["date"].ToString());
                            imageTbl = Class1.GetImage(Convert.ToInt64(shh1.Rows[0]["pk"]), "sanadhesabdari", PublicVars.fpCode);
                            string moaref = string.Empty;
                            DataTable forr = new DataTable();
                            // forbiddenCoding rows for this user and fpCode become an extra filter
                            // on the body query. Each row adds a clause that is true unless all
                            // six of kol, moeen and tafsili1 to tafsili4 equal that row's values,
                            // so a line is hidden only when it matches a forbidden row exactly.
                            // With two rows the text reads " and ((kol <> 5 or … tafsili4 <> 0)
                            // and (kol <> 8 or … ))", where the first row opens the outer bracket.
                            forr = MainAction.PublicSelect("select * from forbiddenCoding where userPK = " + PublicVars.userPK + " and fpCode = " + PublicVars.fpCode);
                            if (forr.Rows.Count > 0)
                            {
                                for (int y = 0; y < forr.Rows.Count; y++) {
                                    if (y == 0)
                                    {
                                        moaref = " and ((kol <> " + forr.Rows[y]["kolPK"] + " or moeen <> " + forr.Rows[y]["moeenPK"] + " or tafsili1 <> " + forr.Rows[y]["tafsili1PK"] + " or tafsili2 <> " + forr.Rows[y]["tafsili2PK"] + " or tafsili3 <> " + forr.Rows[y]["tafsili3PK"] + " or tafsili4 <> " + forr.Rows[y]["tafsili4PK"] + ")";
                                    }
                                    else {
                                        moaref = moaref + " and (kol <> " + forr.Rows[y]["kolPK"] + " or moeen <> " + forr.Rows[y]["moeenPK"] + " or tafsili1 <> " + forr.Rows[y]["tafsili1PK"] + " or tafsili2 <> " + forr.Rows[y]["tafsili2PK"] + " or tafsili3 <> " + forr.Rows[y]["tafsili3PK"] + " or tafsili4 <> " + forr.Rows[y]["tafsili4PK"] + ")";
                                    }
                                }
                                // Closes the outer bracket opened by the first row. With no
                                // forbidden rows moaref stays empty and the body query has no
                                // extra filter.
                                moaref = moaref + ")";
                            }
                            DataTable shB1 = new DataTable();
                            // Body lines come back ordered by radif and then pk, and that order
                            // becomes the grid row order.
                            shB1 = MainAction.PublicSelect("select * from shBody where fpCode = " + PublicVars.fpCode + " and headerPK = " + shh1.Rows[0]["pk"] + " " + moaref + " order by radif,pk");
                            long tafsili4Code = 0;
                            if (shB1.Rows.Count > 0)
                                grid1.Rows.Add(shB1.Rows.Count);
                            for (int i = 0; i < shB1.Rows.Count; i++) {
                                // Each of the six key columns is looked up by pk in its own table
                                // to get its code, and a missing row gives 0 rather than an error.
                                // A header with 50 lines therefore runs 300 lookups on top of the
                                // header and body queries.
                                long kolCode = 0;
                                DataTable kolDt = new DataTable();
                                kolDt = MainAction.PublicSelect("select * from kol where fpCode = " + PublicVars.fpCode + " and pk = " + shB1.Rows[i]["kol"]);
                                if (kolDt.Rows.Count < 1)
                                {
                                    kolCode = 0;
                                }
                                else {
                                    kolCode = Convert.ToInt64(kolDt.Rows[0]["code"]);
                                }
                                long MoeenCode = 0;
                                DataTable moeenDt = new DataTable();
                                moeenDt = MainAction.PublicSelect("select * from moeen where fpCode = " + PublicVars.fpCode + " and pk = " + shB1.Rows[i]["moeen"]);
                                if (moeenDt.Rows.Count < 1)
                                {
                                    MoeenCode = 0;
                                }
                                else {
                                    MoeenCode = Convert.ToInt64(moeenDt.Rows[0]["code"]);
                                }
                                long tafsili1Code = 0;
                                DataTable tafsili1Dt = new DataTable();
                                tafsili1Dt = MainAction.PublicSelect("select * from tafsili1 where fpCode = " + PublicVars.fpCode + " and pk = " + shB1.Rows[i]["tafsili1"]);
                                if (tafsili1Dt.Rows.Count < 1)
                                {
                                    tafsili1Code = 0;
                                }
                                else {
                                    tafsili1Code = Convert.ToInt64(tafsili1Dt.Rows[0]["code"]);
                                }
                                long tafsili2Code = 0;
                                DataTable tafsili2Dt = new DataTable();
                                tafsili2Dt = MainAction.PublicSelect("select * from tafsili2 where fpCode = " + PublicVars.fpCode + " and pk = " + shB1.Rows[i]["tafsili2"]);
                                if (tafsili2Dt.Rows.Count < 1)
                                {
                                    tafsili2Code = 0;
                                }
                                else {
                                    tafsili2Code = Convert.ToInt64(tafsili2Dt.Rows[0]["code"]);
                                }
                                long tafsili3Code = 0;
                                DataTable tafsili3Dt = new DataTable();
                                tafsili3Dt = MainAction.PublicSelect("select * from tafsili3 where fpCode = " + PublicVars.fpCode + " and pk = " + shB1.Rows[i]["tafsili3"]);
                                if (tafsili3Dt.Rows.Count < 1)
                                {
                                    tafsili3Code = 0;
                                }
                                else {
                                    tafsili3Code = Convert.ToInt64(tafsili3Dt.Rows[0]["code"]);
                                }
                                tafsili4Code = 0;
                                DataTable tafsili4Dt = new DataTable();
                                tafsili4Dt = MainAction.PublicSelect("select * from tafsili4 where fpCode = " + PublicVars.fpCode + " and pk = " + shB1.Rows[i]["tafsili4"]);
                                if (tafsili4Dt.Rows.Count < 1)
                                {
                                    tafsili4Code = 0;
                                }
                                else {
                                    tafsili4Code = Convert.ToInt64(tafsili4Dt.Rows[0]["code"]);
                                }
                                // Each key cell keeps the stored pk in Tag and shows the looked-up
                                // code in Value. Grid1_Select reads the Tags, so the two must stay
                                // paired when rows are edited.
                                grid1["pk", i].Value = shB1.Rows[i]["PK"];
                                grid1["kol", i].Tag = shB1.Rows[i]["kol"];
                                grid1["kol", i].Value = kolCode;
                                grid1["moeen", i].Tag = shB1.Rows[i]["moeen"];
                                grid1["moeen", i].Value = MoeenCode;
                                grid1["tafsili1", i].Tag = shB1.Rows[i]["tafsili1"];
                                grid1["tafsili1", i].Value = tafsili1Code;
                                grid1["tafsili2", i].Tag = shB1.Rows[i]["tafsili2"];
                                grid1["tafsili2", i].Value = tafsili2Code;
                                grid1["tafsili3", i].Tag = shB1.Rows[i]["tafsili3"];
                                grid1["tafsili3", i].Value = tafsili3Code;
                                grid1["tafsili4", i].Tag = shB1.Rows[i]["tafsili4"];
                                grid1["tafsili4", i].Value = tafsili4Code;
                                grid1["description", i].Value = shB1.Rows[i]["Description"];
                                grid1["atf", i].Value = shB1.Rows[i]["atf"];
                                // bedehkar and bestankar keep the raw stored value in Tag and show
                                // the text returned by Class1.money in Value.
                                grid1["bedehkar", i].Tag = shB1.Rows[i]["bedehkar"];
                                grid1["bedehkar", i].Value = Class1.money(shB1.Rows[i]["bedehkar"].ToString());
                                grid1["bestankar", i].Tag = shB1.Rows[i]["bestankar"];
                                grid1["bestankar", i].Value = Class1.money(shB1.Rows[i]["bestankar"].ToString());

                                // The shenavar string goes into the shenavarText column, and the
                                // shenavar cell turns orange whenever that string is not empty.
                                grid1["shenavarText", i].Value = shB1.Rows[i]["shenavar"].ToString();
                                if (shB1.Rows[i]["shenavar"].ToString() != string.Empty)
                                {
                                    grid1["shenavar", i].Style.BackColor = Color.Orange;
                                }

                                tafsili1Dt.Dispose();
                                tafsili2Dt.Dispose();
                                tafsili3Dt.Dispose();
                                tafsili4Dt.Dispose();
                            }
                            forr.Dispose();
                        }
                        // These steps run even when no header matched, after the body lines are in
                        // place. buttonX1 and toolStripButton3 start enabled here and may be
                        // turned off by the date check below.
                        TotalBedBes();
                        grid2.Focus();
                        grid2.Select();
                        buttonX1.Enabled = true;
                        toolStripButton3.Enabled = true;
                        // When PrevDateUsers has rows for this fpCode, the loaded date from
                        // calendar2 goes through Class1.ConvertShamsiDateToMiladiDate into
                        // Class1.UsrtCanModifyPreviousDate for the current user. A false result
                        // disables buttonX1 and toolStripButton3. With no rows, or if the check
                        // throws, both stay enabled.
                        try
                        {
                            DataTable prevD = new DataTable();
                            prevD = MainAction.PublicSelect("select * from PrevDateUsers where fpCode = " + PublicVars.fpCode);
                            if (prevD.Rows.Count == 0)
                            {
                                buttonX1.Enabled = true;
                                toolStripButton3.Enabled = true;
                            }
                            else {
                                if (!Class1.UsrtCanModifyPreviousDate(Class1.ConvertShamsiDateToMiladiDate(calendar2.GetDate()), PublicVars.userPK))
                                {
                                    buttonX1.Enabled = false;
                                    toolStripButton3.Enabled = false;
                                }
                            }
                            prevD.Dispose();
                        }
                        catch { }
                    }
                    // Cleared once a normal load ends so other handlers react again; the catch
                    // below handles the failing case.
                    dontDoAnything = false;
                    shh1.Dispose();
                }
                catch
                {
                    dontDoAnything = false;
                    isLoadingSanad = false;
                    SetRadif();
                }
                // Execution reaches here after both a normal load and the inner catch, so on
                // failure the flags are reset and SetRadif runs a second time.
                isLoadingSanad = false;
                SetRadif();
            }
            catch { }
        }
        
        void grid2_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }
        
        /// <summary>
        /// Return and Left send focus to nTextBox1, and Ctrl+D clicks toolStripButton3. Up or Down
        /// copies the current row's hesabdariCode into nTextBox1, loads it and sets status to
        /// "edit". grid2_KeyUp does the same, so one arrow press loads twice, each time from
        /// whichever row is current when the event fires. An empty cell throws before anything is
        /// assigned, and the error is swallowed.
        /// </summary>
        void grid2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return) {
                    nTextBox1.Focus();
                }
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) {
                    nTextBox1.Text = grid2["hesabdariCode", grid2.CurrentCell.RowIndex].Value.ToString();
                    getInfo();
                    status = "edit";
                }
                if (e.KeyCode == Keys.Left) {
                    nTextBox1.Focus();
                }
                if (e.KeyCode == Keys.D && e.Control)
                {
                    toolStripButton3.PerformClick();
                }
            }
            catch { }
        }

        /// <summary>
        /// Shows the descriptions of a grid1 row's six keys in LKol, LMoeen and LTafsili1 to
        /// LTafsili4, looked up by the pks in the cells' Tags rather than the displayed codes. The
        /// moeen lookup also takes the kol pk. A null Tag converts to 0, while a Tag that cannot be
        /// converted throws and leaves the remaining labels with their old text.
        /// </summary>
        private void Grid1_Select(int rowindex)
        {
            try {
                LKol.Text = Public.Class1.GetKolDescription(Convert.ToInt64(grid1["kol", rowindex].Tag), Public.PublicVars.fpCode);
                LMoeen.Text = Public.Class1.GetMoeenDescription(Convert.ToInt64(grid1["moeen", rowindex].Tag), Convert.ToInt64(grid1["kol", rowindex].Tag), Public.PublicVars.fpCode);
                LTafsili1.Text = Public.Class1.GetTafsili1Description(Convert.ToInt64(grid1["tafsili1", rowindex].Tag), Public.PublicVars.fpCode);
                LTafsili2.Text = Public.Class1.GetTafsili2Description(Convert.ToInt64(grid1["tafsili2", rowindex].Tag), Public.PublicVars.fpCode);
                LTafsili3.Text = Public.Class1.GetTafsili3Description(Convert.ToInt64(grid1["tafsili3", rowindex].Tag), Public.PublicVars.fpCode);
                LTafsili4.Text = Public.Class1.GetTafsili4Description(Convert.ToInt64(grid1["tafsili4", rowindex].Tag), Public.PublicVars.fpCode);
            }
            catch (Exception)
            {
            }
        }
        
        void grid1_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
        }
        
        /// <summary>
        /// Down moves to textBox1. Return with a non-empty box loads the record unless status is
        /// "new", then runs its own lookup and sets status to "edit" only when a header with that
        /// code exists, so an unknown code leaves status as it was. A non-numeric entry throws in
        /// that lookup and is swallowed before focus reaches comboBox1.
        /// </summary>
        void nTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Down) {
                    textBox1.Focus();
                }
                if (e.KeyCode == Keys.Return)
                {
                    if(nTextBox1.Text != string.Empty) {
                        if (status != "new")
                        {
                            getInfo();
                            DataTable shHeader = new DataTable();
                            shHeader = MainAction.PublicSelect("select pk from shheader where Code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                            if (shHeader.Rows.Count > 0)
                                status = "edit";
                            comboBox1.Focus();
                            shHeader.Dispose();
                        }
                    }
                }
            }
            catch { }
        }
        
        /// <summary>
        /// Down goes to calendar2 and Up goes back to comboBox1, following the order that Enter
        /// uses in the header fields.
        /// </summary>
        void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                calendar2.Focus();
            }
            if (e.KeyCode == Keys.Up)
            {
                comboBox1.Focus();
            }
        }
        
        /// <summary>
        /// Each list menu item stores its SQL in the query field before showing it in grid2, so
        /// refreshes after a deletion repeat the last chosen filter. This one lists every header of
        /// the current fpCode. The inner join on SanadType.code equal to type leaves out headers
        /// whose type has no SanadType row.
        /// </summary>
        void تماماسنادToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode,"
            + "SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type"
            + " WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }
        
        /// <summary>
        /// Lists only type 1 headers with status 2.
        /// </summary>
        void پیشنویسدستیToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode,"
            + "SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type"
            + " WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.status = 2 and shheader.type = 1 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }
        
        /// <summary>
        /// Lists type 1 headers whose status is at most shLevel. With shLevel 3, statuses 0 through
        /// 3 are listed and 4 is not.
        /// </summary>
        void قطعیدستیToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode,"
            + "SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type"
            + " WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.status <= " + shLevel + " and shheader.type = 1 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        /// <summary>
        /// Lists every header whose type is not 1; getInfo loads these as view only.
        /// </summary>
        private void تمامسیستمیهاToolStripMenuItem_Click(object sender, EventArgs e)
        {
            query = "SELECT mabna,SanadType.name AS typeName,shheader.code as sanadCode, SHHeader.pk, SHHeader.code, SHHeader.date, SHHeader.description, SHHeader.status, SHHeader.type, SHHeader.fpCode,"
            + "SanadType.pk AS Expr1, SanadType.code AS Expr2, SanadType.name FROM SHHeader INNER JOIN SanadType ON SanadType.code = SHHeader.type"
            + " WHERE (SHHeader.fpCode = " + Public.PublicVars.fpCode + ") and shheader.type <> 1 ORDER BY SHHeader.code, SHHeader.date";
            grid2_Refresh(query);
        }

        private void فروشToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Repeats the arrow-key load of grid2_KeyDown when the key is released, so each arrow
        /// press loads the record a second time.
        /// </summary>
        private void grid2_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) {
                    nTextBox1.Text = grid2["hesabdariCode", grid2.CurrentCell.RowIndex].Value.ToString();
                    getInfo();
                    status = "edit";
                }                
            }
            catch { }
        }

        /// <summary>
        /// Deletes the header selected in grid2, which may differ from the one loaded in the form,
        /// after the sanadHesabdariDel permission check. Only types "1" and "56" can be deleted,
        /// and other types get a message instead. If no shheader row matches, reading row 0 throws
        /// and the exception's message is shown.
        /// </summary>
        private void toolStripButton3_ButtonClick(object sender, EventArgs e)
        {
            try {
                if (Class1.HasAccessIUD("sanadHesabdariDel"))
                {
                    DataTable shh1 = new DataTable();
                    shh1 = MainAction.PublicSelect("select type,pk,fpCode from shheader where pk = " + grid2["pk1", grid2.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                    if (shh1.Rows[0]["type"].ToString() == "1" || shh1.Rows[0]["type"].ToString() == "56")
                    {
                        // With one row or none in grid1 it shows an information message and stops
                        // before asking for confirmation.
                        if (grid1.Rows.Count <= 1)
                        {
                            MessageBox.Show("لطفا ابتدا سند را انتخاب نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                            return;
                        }
                        DialogResult msg = MessageBox.Show("آیا مطمئن هستید که می خواهید سند " + grid2["type", grid2.CurrentCell.RowIndex].Value + " به شماره " + grid2["hesabdariCode", grid2.CurrentCell.RowIndex].Value + " و به تاریخ " + grid2["date", grid2.CurrentCell.RowIndex].Value + " را حذف نمائید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                        if (msg == System.Windows.Forms.DialogResult.Yes)
                        {
                            // The history entry is written before any data is removed. It
                            // describes the record from nTextBox1, label11, calendar2 and
                            // textBox1, while the rows removed below are chosen by grid2's pk1.
                            MainDB.UsersHistory.Reset();
                            MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                            MainDB.UsersHistory.UsersHistory_description = "حذف سند حسابداری به شماره " + nTextBox1.SimpleText + " و شماره مبنای " + label11.Text.Trim() + " و تاریخ " + calendar2.GetDate() + " و شرح " + textBox1.Text.Trim();
                            MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                            MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                            MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                            MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                            MainDB.UsersHistory.UsersHistory_source = "sanadHesabdari";
                            MainDB.UsersHistory.Insert(PublicVars.publicConString);

                            // SaveDeletedSanadHesabdari is called while the header and body rows
                            // still exist. Each body line's shenavar data is then removed through
                            // DeleteShenavarHesabdari before the body rows themselves are deleted.
                            Class1.SaveDeletedSanadHesabdari(Convert.ToInt64(grid2["pk1", grid2.CurrentCell.RowIndex].Value), Public.PublicVars.fpCode);

                            DataTable shb1 = new DataTable();
                            shb1 = MainAction.PublicSelect("select pk from shbody where headerPK = " + grid2["pk1", grid2.CurrentCell.RowIndex].Value + " and fpCode = " + PublicVars.fpCode);
                            if (shb1.Rows.Count > 0) {
                                for (int j = 0; j < shb1.Rows.Count; j++) {
                                    Public.SodooreAsnad.DeleteShenavarHesabdari(Convert.ToInt64(shb1.Rows[j]["pk"]), 1 , Public.PublicVars.fpCode);
                                }
                            }

                            Class1.DeleteImage(Convert.ToInt64(grid2["pk1", grid2.CurrentCell.RowIndex].Value), "sanadhesabdari", Public.PublicVars.fpCode);
                            // Header and body rows are deleted last, then grid2 reloads with the
                            // stored query so the removed header leaves the list.
                            MainAction.PublicIUD("delete from shheader where pk = " + grid2["pk1", grid2.CurrentCell.RowIndex].Value);
                            MainAction.PublicIUD("delete from shbody where headerpk = " + grid2["pk1", grid2.CurrentCell.RowIndex].Value);
                            grid2_Refresh(query);
                            shb1.Dispose();
                        }
                    }
                    else {
                        MessageBox.Show("این سند از نوع سیستمی است و قابل حذف نیست و باید از منشا تولید خود حذف شود", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    shh1.Dispose();
                }
                else {
                    MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception exx) {
                MessageBox.Show(exx.Message);
            }
        }

        /// <summary>
        /// Opens SHDelete as a modal dialog after a permission check and refreshes grid2 with the
        /// stored query once it closes.
        /// </summary>
        private void حذفپیشرToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Class1.HasAccessIUD("contactssimple1Del"))
            {
                SHDelete s = new SHDelete();
                s.ShowDialog();
                grid2_Refresh(query);
            }
            else {
                MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Updates the description labels for the current grid1 row after each key release. A null
        /// CurrentCell throws and is ignored.
        /// </summary>
        private void grid1_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                Grid1_Select(grid1.CurrentCell.RowIndex);
            }
            catch { }
        }
        
        /// <summary>
        /// Print and Print2 pass the header pk and the direct-print flag to the two Class1 portrait
        /// print routines.
        /// </summary>
        void Print(bool DirectPrint, long pk)
        {
            Public.Class1.SHPrintPortrate(pk, DirectPrint);
        }
        
        void Print2(bool DirectPrint, long pk)
        {
            Public.Class1.SHPrintPortrate2(pk, DirectPrint);
        }

        /// <summary>
        /// Opens the settings dialog with the "hesabdari" argument and disposes it once it closes.
        /// </summary>
        private void toolStripButton13_Click(object sender, EventArgs e)
        {
            Public.Setting p = new Public.Setting("hesabdari");
            p.ShowDialog();
            p.Dispose();
        }

        /// <summary>
        /// These menu items reuse toolbar actions: the delete item runs the ButtonClick path of
        /// toolStripButton3, and the row item clicks toolStripButton6.
        /// </summary>
        private void حذفToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripButton3.PerformButtonClick();
        }

        private void حذفسطرToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripButton6.PerformClick();
        }
        
        /// <summary>
        /// Every key first goes to MainForm.CallHotWideKey as an int, then the form shortcuts run.
        /// F11 opens AsnadList modally, F3 and F4 click toolStripButton17 and toolStripButton18,
        /// Insert focuses nTextBox1 and clicks toolStripButton1, Ctrl+P prints, Ctrl+D deletes and
        /// Ctrl+E exports. The checks are separate ifs, so each key is tested against every
        /// shortcut.
        /// </summary>
        void SanadHesabdari_KeyDown(object sender, KeyEventArgs e)
        {
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));
            if (e.KeyCode == Keys.F11) {
                AsnadList a = new AsnadList();
                a.ShowDialog();
            }
            // Escape closes the form only after a Yes. No is the default button, so pressing Enter
            // at the prompt keeps the form open.
            if
 (e.KeyCode == Keys.Escape) {
                if (MessageBox.Show("آیا مایل به خروج هستید؟", "تائیدیه خروج", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes) {
                    Close();
                }
            }
            if (e.KeyCode == Keys.F3) {
                toolStripButton17.PerformClick();
            }

            if (e.KeyCode == Keys.F4)
            {
                toolStripButton18.PerformClick();
            }

            if (e.KeyCode == Keys.Insert) {
                nTextBox1.Focus();
                toolStripButton1.PerformClick();
            }
            if (e.Control && e.KeyCode == Keys.P)
            {
                Print1Btn.PerformClick();
            }
            if (e.Control && e.KeyCode == Keys.D) {
                toolStripButton3.PerformClick();
            }
            if (e.Control && e.KeyCode == Keys.E)
            {
                toolStripButton11.PerformClick();
            }
            // F2 clicks buttonX1 only while it is visible; getInfo shows it for type 1 records and
            // hides it for others.
            if (e.KeyCode == Keys.F2) {
                if (buttonX1.Visible) {
                    buttonX1.PerformClick();
                }
            }
        }
        
        /// <summary>
        /// Exports only grid1, the body lines of the loaded record, through Class1.ExportToExcel.
        /// </summary>
        void toolStripButton11_Click(System.Object sender, System.EventArgs e)
        {
            Public.Class1.ExportToExcel(grid1);
        }

        /// <summary>
        /// ChangeWord opens modeless through Show, so this form stays usable while it is open.
        /// </summary>
        private void toolStripButton14_Click(object sender, EventArgs e)
        {
            ChangeWord c = new ChangeWord();
            c.Show();
        }
    }
}
