/*
 * A UserControl for entering a chain of six numeric account codes: Kol, Moeen and four Tafsili
 * levels, each in its own eight-digit masked box beside a label. Every keystroke looks up the
 * typed code in the database, limited to Public.PublicVars.fpCode. A match shows the row's name in
 * the label and stores its pk in the box's Tag. Each level after Kol filters by the pk in the
 * previous box's Tag, so the Tags are the shared state and the boxes have to be resolved from top
 * to bottom. Leaving a box whose code did not resolve opens a picker dialog, and a code of "0"
 * pushes zeros down to every lower level. Other code reads the result through the Get*PK and
 * Get*Code methods and fills the boxes through the Set* methods.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Data;
using Public;

namespace WindowsFormsControlLibrary1
{
    public partial class HesabdariCodes : UserControl
    {
        /// <summary>
        /// Set to the level name ("moeen", "tafsili1", "tafsili2" or "tafsili3") just before a
        /// Leave handler opens that level's picker with "CodesSelect"; the Kol pickers and the
        /// "HesabdariCodes" Moeen picker leave it unchanged.
        /// </summary>
        private string wichCode;

        /// <summary>
        /// InitializeComponent creates the boxes and attaches every TextChanged, Enter, KeyDown and
        /// Leave handler below, so no lookup can run before it returns.
        /// </summary>
        public HesabdariCodes()
        {
            InitializeComponent();
            
        }

        /// <summary>
        /// TextChanged fires for each keystroke, so typing 123 runs three queries (for 1, 12 and
        /// 123), and the label shows a name whenever the digits typed so far happen to match a
        /// code.
        /// </summary>
        private void nTextBox1_TextChanged(object sender, EventArgs e)
        {
            // Any exception from the query or the row reads is swallowed here, so the label and
            // Tag keep whatever the last successful run left in them.
            try
            {
                if (nTextBox1.Text != string.Empty)
                {
                    DataTable tblKol = new DataTable();
                    // Looks up the general code within the current fiscal period. On a match, the
                    // row's pk goes into Tag, and the moeen lookup uses that Tag as its parent
                    // key. If nothing matches, the Tag is reset to 0.
                    tblKol = Public.DBManagement.MainAction.PublicSelect("select pk,code,name from kol where code = " + nTextBox1.Text.Trim() + " and fpcode = " +Public.PublicVars.fpCode);
                    if (tblKol.Rows.Count < 1)
                    {
                        nTextBox1.Tag = "0";
                        LKol.Text = string.Empty;
                    }
                    else
                    {
                        // If several rows share the code in the period, only the first returned
                        // row is used.
                        nTextBox1.Tag = tblKol.Rows[0]["pk"].ToString();
                        LKol.Text = tblKol.Rows[0]["name"].ToString();
                    }
                }
                else
                {
                    // Clearing the box blanks the label but leaves the Tag as it was; GetKolPK
                    // still returns 0 because it checks the text first.
                    LKol.Text = string.Empty;
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Shows the moeen name for the typed code. A zero moeen zeroes its own pk and name and all
        /// four detail levels.
        /// Each assignment below fires that box's own TextChanged, so the zeros ripple down through
        /// the handlers.
        /// </summary>
        private void nTextBox2_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The test is an exact string match: only the text "0" starts the cascade, and any
                // other digits, including "00", go through the lookup.
                if (nTextBox2.Text == "0")
                {
                    nTextBox2.Tag = "0";
                    LMoeen.Text = string.Empty;
                    nTextBox3.Text = "0";
                    nTextBox3.Tag = "0";
                    nTextBox4.Text = "0";
                    nTextBox4.Tag = "0";
                    nTextBox5.Text = "0";
                    nTextBox5.Tag = "0";
                    nTextBox6.Text = "0";
                    nTextBox6.Tag = "0";
                }
                else
                {
                    if (nTextBox2.Text != string.Empty)
                    {
                        DataTable tblMoeen = new DataTable();
                        // Because the filter uses nTextBox1.Tag, a Moeen code resolves only
                        // against the Kol that was resolved last; with a Tag of "0" it can only
                        // match rows whose kolPK is 0.
                        tblMoeen = Public.DBManagement.MainAction.PublicSelect("select pk,code,name from moeen where code = " + nTextBox2.Text.Trim() + " and kolPK = " + nTextBox1.Tag+ " and fpcode = " + Public.PublicVars.fpCode);
                        if (tblMoeen.Rows.Count < 1)
                        {
                            nTextBox2.Tag = "0";
                            LMoeen.Text = string.Empty;
                        }
                        else
                        {
                            nTextBox2.Tag = tblMoeen.Rows[0]["pk"].ToString();
                            LMoeen.Text = tblMoeen.Rows[0]["name"].ToString();
                        }
                    }
                    else
                    {
                        LMoeen.Text = string.Empty;
                    }

                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Resolves the first Tafsili level through the tafsili1Related link table, using the Moeen
        /// pk in nTextBox2.Tag as the parent. A "0" clears this level and pushes zeros into levels
        /// two to four.
        /// </summary>
        private void nTextBox3_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (nTextBox3.Text == "0")
                {
                    nTextBox3.Tag = "0";
                    LTafsili1.Text = string.Empty;
                    nTextBox4.Text = "0";
                    nTextBox4.Tag = "0";
                    nTextBox5.Text = "0";
                    nTextBox5.Tag = "0";
                    nTextBox6.Text = "0";
                    nTextBox6.Tag = "0";
                }
                else
                {
                    if (nTextBox3.Text != string.Empty)
                    {
                        DataTable tblTafsili = new DataTable();
                        // The tafsili1 pk is aliased as tpk so the value read below is the
                        // tafsili1 key and not another pk-like column from the joined link table.
                        tblTafsili = Public.DBManagement.MainAction.PublicSelect("select tafsili1.pk as tpk,* from tafsili1Related inner join tafsili1 on tafsili1Related.tafsili1PK = tafsili1.pk where tafsili1Related.moeenPk = " + nTextBox2.Tag + " and code = " + nTextBox3.Text.Trim() + " and tafsili1.fpcode = " + Public.PublicVars.fpCode);
                        if (tblTafsili.Rows.Count < 1)
                        {
                            nTextBox3.Tag = "0";
                            LTafsili1.Text = string.Empty;
                        }
                        else
                        {
                            nTextBox3.Tag = tblTafsili.Rows[0]["tpk"].ToString();
                            LTafsili1.Text = tblTafsili.Rows[0]["name"].ToString();
                        }
                    }
                    else
                    {
                        LTafsili1.Text = string.Empty;
                    }

                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Same pattern one level down: the parent key is the level-one pk in nTextBox3.Tag, and a
        /// "0" pushes zeros into levels three and four.
        /// </summary>
        private void nTextBox4_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (nTextBox4.Text == "0")
                {
                    nTextBox4.Tag = "0";
                    LTafsili2.Text = string.Empty;
                    nTextBox5.Text = "0";
                    nTextBox5.Tag = "0";
                    nTextBox6.Text = "0";
                    nTextBox6.Tag = "0";
                }
                else
                {
                    if (nTextBox4.Text != string.Empty)
                    {
                        DataTable tblTafsili = new DataTable();
                        // The alias is written tPK but read as "tpk" below; DataRow column lookup
                        // falls back to a case-insensitive match, so it finds the column.
                        tblTafsili = Public.DBManagement.MainAction.PublicSelect("select tafsili2.pk as tPK,* from tafsili2Related inner join tafsili2 on tafsili2Related.tafsili2PK = tafsili2.pk where tafsili2Related.tafsili1Pk = " + nTextBox3.Tag + " and code = " + nTextBox4.Text.Trim() + " and tafsili2.fpcode = " + Public.PublicVars.fpCode);
                        if (tblTafsili.Rows.Count < 1)
                        {
                            nTextBox4.Tag = "0";
                            LTafsili2.Text = string.Empty;
                        }
                        else
                        {
                            nTextBox4.Tag = tblTafsili.Rows[0]["tpk"].ToString();
                            LTafsili2.Text = tblTafsili.Rows[0]["name"].ToString();
                        }
                    }
                    else
                    {
                        LTafsili2.Text = string.Empty;
                    }
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Level three takes its parent from nTextBox4.Tag, and a "0" pushes a zero only into level
        /// four.
        /// </summary>
        private void nTextBox5_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (nTextBox5.Text == "0")
                {
                    nTextBox5.Tag = "0";
                    LTafsili3.Text = string.Empty;
                    nTextBox6.Text = "0";
                    nTextBox6.Tag = "0";
                }
                else
                {
                    if (nTextBox5.Text != string.Empty)
                    {
                        DataTable tblTafsili = new DataTable();
                        // The join goes through tafsili3Related, and tpk again picks out
                        // tafsili3.pk from the combined columns.
                        tblTafsili = Public.DBManagement.MainAction.PublicSelect("select tafsili3.pk as tpk,*  from tafsili3Related inner join tafsili3 on tafsili3Related.tafsili3Pk = tafsili3.pk where tafsili3Related.tafsili2Pk = " + nTextBox4.Tag + " and code = " + nTextBox5.Text.Trim() + " and tafsili3.fpcode = "+Public.PublicVars.fpCode);
                        if (tblTafsili.Rows.Count < 1)
                        {
                            nTextBox5.Tag = "0";
                            LTafsili3.Text = string.Empty;
                        }
                        else
                        {
                            nTextBox5.Tag = tblTafsili.Rows[0]["tpk"].ToString();
                            LTafsili3.Text = tblTafsili.Rows[0]["name"].ToString();
                        }
                    }
                    else
                    {
                        LTafsili3.Text = string.Empty;
                    }
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// The last level has no "0" branch, so "0" is looked up as code 0 like any other value and
        /// nothing is cascaded.
        /// </summary>
        private void nTextBox6_TextChanged(object sender, EventArgs e)
        {

            try
            {
                if (nTextBox6.Text != string.Empty)
                {
                    DataTable tblTafsili = new DataTable();
                    // Concatenating a null Tag into the string would insert nothing at all for the
                    // key, so the Tag is set to "0" first to keep the where clause complete.
                    if (nTextBox5.Tag == null)
                    {
                        nTextBox5.Tag = "0";
                    }
                    tblTafsili = Public.DBManagement.MainAction.PublicSelect("select tafsili4.pk as tpk ,* from tafsili4Related inner join tafsili4 on tafsili4Related.tafsili4pk = tafsili4.pk where tafsili4Related.tafsili3PK = " + nTextBox5.Tag + " and code = " + nTextBox6.Text.Trim() + " and tafsili4.fpcode = " + Public.PublicVars.fpCode);
                    if (tblTafsili.Rows.Count < 1)
                    {
                        nTextBox6.Tag = "0";
                        LTafsili4.Text = string.Empty;
                    }
                    else
                    {
                        nTextBox6.Tag = tblTafsili.Rows[0]["tpk"].ToString();
                        LTafsili4.Text = tblTafsili.Rows[0]["name"].ToString();
                    }
                }
                else
                {
                    LTafsili4.Text = string.Empty;
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Each box turns yellow on Enter, and the matching Leave handler sets it back to white.
        /// </summary>
        private void nTextBox1_Enter(object sender, EventArgs e)
        {
            nTextBox1.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox2_Enter(object sender, EventArgs e)
        {
            nTextBox2.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox3_Enter(object sender, EventArgs e)
        {
            nTextBox3.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox4_Enter(object sender, EventArgs e)
        {
            nTextBox4.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox5_Enter(object sender, EventArgs e)
        {
            nTextBox5.BackColor = System.Drawing.Color.Yellow;
        }

        private void nTextBox6_Enter(object sender, EventArgs e)
        {
            nTextBox6.BackColor = System.Drawing.Color.Yellow;
        }

        /// <summary>
        /// The last box only restores its colour on Leave; no picker is offered for level four.
        /// </summary>
        private void nTextBox6_Leave(object sender, EventArgs e)
        {
            nTextBox6.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Leaving level three: a "0" zeros level four, an empty level two clears this box, and a
        /// code that did not resolve opens the level-three picker scoped to the level-two pk.
        /// </summary>
        private void nTextBox5_Leave(object sender, EventArgs e)
        {
            try
            {
                nTextBox5.BackColor = System.Drawing.Color.White;
                if (nTextBox5.Text == "0")
                {
                    nTextBox6.Text = "0";
                    nTextBox6.Tag = "0";
                }
                else
                {
                    // A level-three code cannot stand without level two, so the box and its label
                    // are cleared when nTextBox4 is empty.
                    if (nTextBox4.Text == string.Empty)
                    {
                        nTextBox5.Text = string.Empty;
                        LTafsili3.Text = string.Empty;
                    }
                    else
                    {
                        // An empty label means the TextChanged lookup found nothing for the
                        // current parent. Convert.ToInt64 accepts the Tag whether it holds a
                        // string pk or a boxed number.
                        if (LTafsili3.Text == string.Empty)
                        {
                            wichCode = "tafsili3";
                            Tafsili3Select frm = new Tafsili3Select("CodesSelect", Convert.ToInt64(nTextBox4.Tag));
                            frm.ShowDialog();
                          
                        }
                    }
                }
            }
            catch
            {
                return;
            }
          
        }

        /// <summary>
        /// Leaving level two checks whether the level-one pk has any linked level-two rows in the
        /// period before it offers a picker.
        /// </summary>
        private void nTextBox4_Leave(object sender, EventArgs e)
        {
            try
            {
                nTextBox4.BackColor = System.Drawing.Color.White;
                if (nTextBox4.Text == "0")
                {
                    nTextBox5.Text = "0";
                    nTextBox5.Tag = "0";
                    nTextBox6.Text = "0";
                    nTextBox6.Tag = "0";
                }
                else
                {
                    if (nTextBox3.Text == string.Empty)
                    {
                        nTextBox4.Text = string.Empty;
                        LTafsili2.Text = string.Empty;
                    }
                    else
                    {
                        if (LTafsili2.Text == string.Empty)
                        {
                            DataTable tblTafsili = new DataTable();
                            // This query has no code filter; it only checks whether at least one
                            // tafsili2 row is linked to the level-one pk.
                            tblTafsili = Public.DBManagement.MainAction.PublicSelect("select * from tafsili2Related inner join tafsili2 on tafsili2Related.tafsili2Pk = tafsili2.pk  where tafsili2Related.tafsili1Pk = " + nTextBox3.Tag + " and tafsili2.fpCode = " + Public.PublicVars.fpCode);
                            if (tblTafsili.Rows.Count < 1)
                            {
                                // With nothing to choose from, this level and all levels below are
                                // set to "0". Each Text assignment also runs that box's
                                // TextChanged handler.
                                nTextBox4.Text = "0";
                                nTextBox4.Tag = "0";
                                nTextBox5.Text = "0";
                                nTextBox5.Tag = "0";
                                nTextBox6.Text = "0";
                                nTextBox6.Tag = "0";
                            }
                            else
                            {
                                // There are candidates, so the picker opens modally and is given
                                // the level-one pk as the parent.
                                wichCode = "tafsili2";
                                Tafsili2Select frm = new Tafsili2Select("CodesSelect", Convert.ToInt64(nTextBox3.Tag));
                                frm.ShowDialog();
                            }
                        }
                    }
                }
            }
            catch
            {
                return;
            }
         
        }

        /// <summary>
        /// Leaving level one follows the same steps as level two, but uses the Moeen pk in
        /// nTextBox2.Tag as the parent, and it zeros all four Tafsili levels when no link exists.
        /// </summary>
        private void nTextBox3_Leave(object sender, EventArgs e)
        {
            try
            {
                nTextBox3.BackColor = System.Drawing.Color.White;
                if (nTextBox3.Text == "0")
                {
                    nTextBox4.Text = "0";
                    nTextBox4.Tag = "0";
                    nTextBox5.Text = "0";
                    nTextBox5.Tag = "0";
                    nTextBox6.Text = "0";
                    nTextBox6.Tag = "0";
                }
                else
                {
                    if (LTafsili1.Text == string.Empty)
                    {
                        DataTable tblTafsili = new DataTable();
                        // This is an existence check only: any tafsili1 row linked to the Moeen pk
                        // in the period counts.
                        tblTafsili = Public.DBManagement.MainAction.PublicSelect("select * from tafsili1Related inner join tafsili1 on tafsili1Related.tafsili1Pk = tafsili1.pk  where tafsili1Related.moeenPk = " + nTextBox2.Tag + " and tafsili1.fpCode = "+Public.PublicVars.fpCode);
                        if (tblTafsili.Rows.Count < 1)
                        {
                            nTextBox3.Text = "0";
                            nTextBox3.Tag = "0";
                            nTextBox4.Text = "0";
                            nTextBox4.Tag = "0";
                            nTextBox5.Text = "0";
                            nTextBox5.Tag = "0";
                            nTextBox6.Text = "0";
                            nTextBox6.Tag = "0";
                        }
                        else
                        {
                            wichCode = "tafsili1";
                            Tafsili1Select frm = new Tafsili1Select("CodesSelect", Convert.ToInt64(nTextBox2.Tag));
                            frm.ShowDialog();
                        }
                    }
                }
            }
            catch
            {
                return;
            }
            
            
          
        }

        /// <summary>
        /// Leaving the Moeen box runs in two stages. An empty or zero code first opens the Moeen
        /// picker for the current Kol pk; after that dialog closes, the checks in the try block
        /// look at the box as it is then.
        /// </summary>
        private void nTextBox2_Leave(object sender, EventArgs e)
        {
            // This block sits outside the try, and its picker is opened with the caller string
            // "HesabdariCodes", while the later pickers use "CodesSelect".
            if (nTextBox2.Text == string.Empty || Convert.ToInt64(nTextBox2.Text) == 0)
            {   
                    MoeenSelect frmm = new MoeenSelect("HesabdariCodes", Convert.ToInt64(nTextBox1.Tag));
                    frmm.ShowDialog();
               
            }


            try
            {
                nTextBox2.BackColor = System.Drawing.Color.White;
                // If the box still reads "0" after the picker, the Tafsili levels are zeroed
                // directly, in addition to what TextChanged already pushed down.
                if (nTextBox2.Text == "0")
                {
                    nTextBox3.Text = "0";
                    nTextBox3.Tag = "0";
                    nTextBox4.Text = "0";
                    nTextBox4.Tag = "0";
                    nTextBox5.Text = "0";
                    nTextBox5.Tag = "0";
                    nTextBox6.Text = "0";
                    nTextBox6.Tag = "0";
                }
                else
                {
                    if (nTextBox1.Text == string.Empty)
                    {
                        nTextBox2.Text = string.Empty;
                        LMoeen.Text = string.Empty;
                    }
                    else
                    {
                        // An empty label means the code did not resolve under the current Kol, so
                        // the picker opens scoped to nTextBox1.Tag.
                        if (LMoeen.Text == string.Empty)
                        {

                            wichCode = "moeen";
                            MoeenSelect frm = new MoeenSelect("CodesSelect", Convert.ToInt64(nTextBox1.Tag));
                            frm.ShowDialog();
                        }
                        else
                        {
                            // The label can be stale. For example, type Kol 1 and Moeen 10 so a
                            // name shows, then change Kol to 2: nTextBox2_TextChanged does not run
                            // again and the old name stays. This query checks code 10 against the
                            // new Kol pk and opens the picker if no row matches.
                            DataTable tblMoeen = new DataTable();
                            tblMoeen = Public.DBManagement.MainAction.PublicSelect("select * from moeen where code = " + nTextBox2.Text + " and  kolpk = " + nTextBox1.Tag + " and fpCode = " + Public.PublicVars.fpCode);
                            if (tblMoeen.Rows.Count < 1)
                            {
                                wichCode = "moeen";
                                MoeenSelect frm = new MoeenSelect("CodesSelect", Convert.ToInt64(nTextBox1.Tag));
                                frm.ShowDialog();
                            }
                        }
                    }
                }
            }
            catch
            {
                return;
            }
          
        }

        /// <summary>
        /// Leaving the Kol box with an empty or zero code, or with a code not found in the period,
        /// opens the Kol picker; a valid code moves focus to the Moeen box.
        /// </summary>
        private void nTextBox1_Leave(object sender, EventArgs e)
        {
            if (nTextBox1.Text == string.Empty)
            {

                    KolSelect frm = new KolSelect("HesabdariCodes");
                    frm.ShowDialog();
            }
            else
            {
                // Convert.ToInt64 treats "0" and "00000000" alike, so any all-zero code opens the
                // picker.
                if (Convert.ToInt64(nTextBox1.Text) == 0)
                {
                    
                    KolSelect frm = new KolSelect("HesabdariCodes");
                    frm.ShowDialog();
                }
                else
                {
                    // When the Moeen box is disabled, every nonzero code still ends in the picker,
                    // and the existence check is skipped.
                    if (nTextBox2.Enabled)
                    {
                        DataTable tblKol = new DataTable();
                        // The code is checked by value rather than through nTextBox1.Tag, so this
                        // works even if TextChanged failed to set the Tag.
                        tblKol = Public.DBManagement.MainAction.PublicSelect("select code from kol where code = " + nTextBox1.Text.Trim() + " and fpCode = " + Public.PublicVars.fpCode);
                        if (tblKol.Rows.Count < 1)
                        {
                            KolSelect frm = new KolSelect("HesabdariCodes");
                            frm.ShowDialog();
                        }
                        else
                        {
                            nTextBox2.Focus();
                        }
                    }
                    else
                    {
                        KolSelect frm = new KolSelect("HesabdariCodes");
                        frm.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Down or Return moves to the next box. Moving focus raises this box's Leave, so it can
        /// open a picker before the next box receives focus.
        /// </summary>
        private void nTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Return)
            {
                nTextBox2.Focus();
            }
        }

        private void nTextBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Return)
            {
                nTextBox3.Focus();
            }
        }

        private void nTextBox3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Return)
            {
                nTextBox4.Focus();
            }
        }

        private void nTextBox4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Return)
            {
                nTextBox5.Focus();
            }
        }

        private void nTextBox5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Return)
            {
                nTextBox6.Focus();
            }
        }

        /// <summary>
        /// Resets all six levels to "0". Each Text assignment runs that box's TextChanged handler
        /// first (box one queries Kol code 0, box two cascades zeros downward), and the Tag
        /// assignment after it overwrites whatever Tag the handler set.
        /// </summary>
        public void ClearCodes()
        {
            nTextBox1.Text = "0";
            // The Tag is stored as a boxed int here, not a string; Convert.ToInt64 in the getters
            // reads either form.
            nTextBox1.Tag= 0;

            nTextBox2.Text = "0";
            nTextBox2.Tag = 0;

            nTextBox3.Text = "0";
            nTextBox3.Tag = 0;

            nTextBox4.Text = "0";
            nTextBox4.Tag = 0;

            nTextBox5.Text = "0";
            nTextBox5.Tag = 0;

            nTextBox6.Text = "0";
            nTextBox6.Tag = 0;

        }

        /// <summary>
        /// Static, so the value is shared by every instance of this control: the most recent
        /// SetKolCode call from anywhere is what SetKolCode1 copies in.
        /// </summary>
        static long kolCode=0;
        /// <summary>
        /// Stores the code for a later SetKolCode1 call and returns 0 in every case.
        /// </summary>
        public static long SetKolCode(long code)
        {
            kolCode = code;
            return 0;
        }

        /// <summary>
        /// Fills the Moeen box with the first Moeen row under the Kol pk in nTextBox1.Tag in the
        /// period, or with 0 if there is none.
        /// </summary>
        public void SetMoeen(long pk)
        {
            DataTable tblMoeen = new DataTable();
            tblMoeen = Public.DBManagement.MainAction.PublicSelect("select * from moeen where kolpk = " + nTextBox1.Tag+" and fpCode = "+Public.PublicVars.fpCode);
            if (tblMoeen.Rows.Count < 1)
            {
                nTextBox2.Tag = 0;
                nTextBox2.Text = "0";
            }
            else
            {
                // Text is set before Tag: the Text change runs the lookup, which stores the pk as
                // a string, and the next line replaces it with the row's raw pk value.
                nTextBox2.Text = tblMoeen.Rows[0]["code"].ToString();
                nTextBox2.Tag = tblMoeen.Rows[0]["pk"];
            }
        }
        /// <summary>
        /// Fills level one with the first tafsili1 row linked to the Moeen pk in nTextBox2.Tag, or
        /// with 0 when there is no link.
        /// </summary>
        public void SetTafsili1(long pk)
        {
            DataTable tbl1 = new DataTable();
            // Setting the Text below runs nTextBox3_TextChanged, which repeats this lookup by code
            // and can cascade into the lower boxes.
            tbl1 = Public.DBManagement.MainAction.PublicSelect("select * from tafsili1 inner join tafsili1Related on tafsili1.pk = tafsili1Related.tafsili1PK where moeenpk = " + nTextBox2.Tag + " and fpCode = " + Public.PublicVars.fpCode);
            if (tbl1.Rows.Count < 1)
            {
                nTextBox3.Tag = 0;
                nTextBox3.Text = "0";
            }
            else
            {
                nTextBox3.Text = tbl1.Rows[0]["code"].ToString();
                nTextBox3.Tag = tbl1.Rows[0]["pk"];
            }
        }
        /// <summary>
        /// The filter matches tafsili1pk against the level-one Tag. It takes the first matching
        /// row, or falls back to 0.
        /// </summary>
        public void SetTafsili2(long pk)
        {
            DataTable tbl1 = new DataTable();
            tbl1 = Public.DBManagement.MainAction.PublicSelect("select * from tafsili2 inner join tafsili2Related on tafsili2.pk = tafsili2Related.tafsili2PK where tafsili1pk = " + nTextBox3.Tag + " and fpCode = "+Public.PublicVars.fpCode);
            if (tbl1.Rows.Count < 1)
            {
                nTextBox4.Tag = 0;
                nTextBox4.Text = "0";
            }
            else
            {
                nTextBox4.Text = tbl1.Rows[0]["code"].ToString();
                nTextBox4.Tag = tbl1.Rows[0]["pk"];
            }
        }
        /// <summary>
        /// Takes the first row whose tafsili2pk equals the level-two Tag, or falls back to 0.
        /// </summary>
        public void SetTafsili3(long pk)
        {
            DataTable tbl1 = new DataTable();
            tbl1 = Public.DBManagement.MainAction.PublicSelect("select * from tafsili3 inner join tafsili3Related on tafsili3.pk = tafsili3Related.tafsili3PK where tafsili2pk = " + nTextBox4.Tag + " and fpCode = " + Public.PublicVars.fpCode);
            if (tbl1.Rows.Count < 1)
            {
                nTextBox5.Tag = 0;
                nTextBox5.Text = "0";
            }
            else
            {
                nTextBox5.Text = tbl1.Rows[0]["code"].ToString();
                nTextBox5.Tag = tbl1.Rows[0]["pk"];
            }
        }
        /// <summary>
        /// Takes the first row whose tafsili3pk equals the level-three Tag, or falls back to 0.
        /// </summary>
        public void SetTafsili4(long pk)
        {
            DataTable tbl1 = new DataTable();
            tbl1 = Public.DBManagement.MainAction.PublicSelect("select * from tafsili4 inner join tafsili4Related on tafsili4.pk = tafsili4Related.tafsili4PK where tafsili3pk = " + nTextBox5.Tag + " and fpCode = " + Public.PublicVars.fpCode);
            if (tbl1.Rows.Count < 1)
            {
                nTextBox6.Tag = 0;
                nTextBox6.Text = "0";
            }
            else
            {
                nTextBox6.Text = tbl1.Rows[0]["code"].ToString();
                nTextBox6.Tag = tbl1.Rows[0]["pk"];
            }
        }

        /// <summary>
        /// Returns 0 for an empty box. Otherwise it returns the Tag, which is 0 when the current
        /// text found nothing.
        /// </summary>
        public long GetKolPK()
        {
            if (nTextBox1.Text == string.Empty)
            {
                return 0;
            }
            else
            {
                // Convert.ToInt64 accepts a string Tag from TextChanged or a boxed number from
                // ClearCodes and the Set methods; a Tag that was never set (null) converts to 0.
                return Convert.ToInt64(nTextBox1.Tag);
            }
        }
        /// <summary>
        /// The five PK getters below work like GetKolPK, each one reading its own box's text and
        /// Tag.
        /// </summary>
        public long GetMoeenPK()
        {
            if (nTextBox2.Text == string.Empty)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt64(nTextBox2.Tag);
            }
        }
        public long GetTafsili1PK()
        {
            if (nTextBox3.Text == string.Empty)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt64(nTextBox3.Tag);
            }
        }
        public long GetTafsili2PK()
        {
            if (nTextBox4.Text == string.Empty)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt64(nTextBox4.Tag);
            }
        }
        public long GetTafsili3PK()
        {
            if (nTextBox5.Text == string.Empty)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt64(nTextBox5.Tag);
            }
        }
        public long GetTafsili4PK()
        {
            if (nTextBox6.Text == string.Empty)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt64(nTextBox6.Tag);
            }
        }

        /// <summary>
        /// Returns the typed digits as a number, without the lookup: text "00123" gives 123, so
        /// codes that differ only in leading zeros give the same value. The eight-digit mask keeps
        /// the value well inside a long.
        /// </summary>
        public long GetKolCode()
        {
            if (nTextBox1.Text == string.Empty)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt64(nTextBox1.Text.Trim());
            }
        }
        /// <summary>
        /// The remaining Code getters follow the same pattern for their own boxes and return 0 when
        /// the box is empty.
        /// </summary>
        public long GetMoeenCode()
        {
            if (nTextBox2.Text == string.Empty)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt64(nTextBox2.Text.Trim());
            }
        }
        public long GetTafsili1Code()
        {
            if (nTextBox3.Text == string.Empty)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt64(nTextBox3.Text.Trim());
            }
        }
        public long GetTafsili2Code()
        {
            if (nTextBox4.Text == string.Empty)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt64(nTextBox4.Text.Trim());
            }
        }
        public long GetTafsili3Code()
        {
            if (nTextBox5.Text == string.Empty)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt64(nTextBox5.Text.Trim());
            }
        }
        public long GetTafsili4Code()
        {
            if (nTextBox6.Text == string.Empty)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt64(nTextBox6.Text.Trim());
            }
        }

       

        /// <summary>
        /// Puts the cursor in the Kol box when the control loads, so entry starts at the top of the
        /// chain.
        /// </summary>
        private void HesabdariCodes_Load(object sender, EventArgs e)
        {
            nTextBox1.Focus();
        }

        /// <summary>
        /// Copies the shared static kolCode into the Kol box; that assignment runs
        /// nTextBox1_TextChanged, which looks up the name and pk for it.
        /// </summary>
        public void SetKolCode1()
        {
            nTextBox1.Text = kolCode.ToString();
        }

        private void nTextBox1_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {

        }
    }
}
