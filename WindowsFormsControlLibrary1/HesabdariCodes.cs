/*
 * Enters a six-level accounting code (general, subsidiary and four detail levels) in a column of
 * masked boxes, each with the matching account name shown beside it. Typing fires the box's
 * TextChanged handler, which looks the code up in the current fiscal period under the parent pk
 * held in the Tag of the box above, then stores the found pk in this box's Tag and the name in its
 * label. Leaving a box whose name is still empty opens a picker; wichCode records the level, and
 * SetPicked hands the chosen pk to the matching SetX method, which rewrites Text and Tag. A zero
 * at any level writes zero into every level below it, and levels must be resolved top-down because
 * each lookup reads the Tag of the level above.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Public;

namespace WindowsFormsControlLibrary1
{
    /// <summary>
    /// Boxes and captions are anchored top-right and the name labels stretch left and right, so
    /// widening the control only widens the name column.
    /// </summary>
    public class HesabdariCodes : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// One box per level, nTextBox1 (general) down to nTextBox6 (fourth detail). Each Tag holds
        /// the resolved pk: a string from the lookups, an int 0 from the resets, or the raw row
        /// value from the setters.
        /// </summary>
        System.Windows.Forms.MaskedTextBox nTextBox1;
        System.Windows.Forms.MaskedTextBox nTextBox2;
        System.Windows.Forms.MaskedTextBox nTextBox3;
        System.Windows.Forms.MaskedTextBox nTextBox4;
        System.Windows.Forms.MaskedTextBox nTextBox6;
        System.Windows.Forms.MaskedTextBox nTextBox5;
        /// <summary>
        /// Name labels. An empty label is the signal the Leave handlers read as "code not
        /// resolved".
        /// </summary>
        System.Windows.Forms.Label LTafsili4;
        System.Windows.Forms.Label LTafsili3;
        System.Windows.Forms.Label LTafsili2;
        System.Windows.Forms.Label LTafsili1;
        System.Windows.Forms.Label LMoeen;
        System.Windows.Forms.Label LKol;
        /// <summary>
        /// Fixed captions for the six levels, set once in InitializeComponent.
        /// </summary>
        System.Windows.Forms.Label label7;
        System.Windows.Forms.Label label2;
        System.Windows.Forms.Label label6;
        System.Windows.Forms.Label label3;
        System.Windows.Forms.Label label5;
        System.Windows.Forms.Label label4;

        /// <summary>
        /// Set only to "moeen", "tafsili1", "tafsili2" or "tafsili3" before a picker opens, and not
        /// cleared afterwards. SetPicked has no branch for the general or fourth detail level.
        /// </summary>
        private string wichCode;

        /// <summary>
        /// Static, so a value written through SetKolCode is seen by SetKolCode1 on any instance of
        /// this control.
        /// </summary>
        private static long kolCode = 0;
        

        /// <summary>
        /// Designer container. Nothing is added to it in InitializeComponent, so Dispose finds it
        /// null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public HesabdariCodes()
        {            
            // Must run first: it creates the boxes and adds them to Controls, which the loop below
            // walks.
            InitializeComponent();            
            // Mono's MaskedTextBox shows its prompt characters in Text while typing; a blank prompt keeps the typed code numeric.
            foreach (Control c in Controls)
                if (c is MaskedTextBox)
                    ((MaskedTextBox)c).PromptChar = ' ';
        }

        /// <summary>
        /// Looks up the typed general code in the current fiscal period. On a match, Tag takes that
        /// row's pk, and the lower-level queries filter by it. On no match the name label is
        /// cleared, and Tag is reset to "0".
        /// </summary>
        private void nTextBox1_TextChanged(object sender, System.EventArgs e)
        {
            // Any failed query or conversion is swallowed, and Tag and the label keep whatever
            // they held before.
            try
            {
                // An empty box clears only the name and keeps its old Tag. GetKolPK still returns
                // 0, because it checks Text before reading Tag.
                if (nTextBox1.Text != string.Empty)
                {                                                         
                        System.Data.DataTable Dt = new System.Data.DataTable();
                        // The code is placed into the query as a bare number, so a typed "00012"
                        // matches code 12. Trim drops surrounding blanks first.
                        Dt = Public.DBManagement.MainAction.PublicSelect("select pk,code,name from kol " +
                        "where code = " + nTextBox1.Text.Trim() + " and fpcode = " + Public.PublicVars.fpCode);
                        // With Tag "0", the subsidiary lookups that follow filter by kolPK = 0.
                        if (Dt.Rows.Count < 1)
                        {
                            nTextBox1.Tag = "0";
                            LKol.Text = string.Empty;
                        }
                        else
                        {
                            // If several rows share the code, the first returned row wins.
                            nTextBox1.Tag = Dt.Rows[0]["pk"].ToString();
                            LKol.Text = Dt.Rows[0]["name"].ToString();
                        }                    
                }
                else
                {
                    // Same as above: the name is cleared and Tag is left as it was.
                    LKol.Text = string.Empty;
                }                
            }
            catch { }                     
        }

        /// <summary>
        /// Subsidiary-level lookup. It is scoped by the general pk in nTextBox1.Tag, so the general
        /// level must be resolved first.
        /// </summary>
        private void nTextBox2_TextChanged(object sender, System.EventArgs e)
        {
            // As in the general box, a failure leaves Tag and the name unchanged.
            try
            {
                // A zero subsidiary means the entry stops at this level. This box and all four
                // detail boxes get Tag "0", so their getters return 0 and not a stale pk.
                if (nTextBox2.Text == "0")
                {
                    // Setting nTextBox3.Text to "0" on the next line fires nTextBox3_TextChanged,
                    // which zeroes boxes 4 to 6 itself. The lines after it then write the same
                    // zeros again.
                    nTextBox2.Tag = "0"; LMoeen.Text = string.Empty;
                    nTextBox3.Text = "0"; nTextBox3.Tag = "0";
                    nTextBox4.Text = "0"; nTextBox4.Tag = "0";
                    nTextBox5.Text = "0"; nTextBox5.Tag = "0";
                    nTextBox6.Text = "0"; nTextBox6.Tag = "0";
                }
                else
                {
                    // Only non-empty, non-zero text reaches the query.
                    if (nTextBox2.Text != string.Empty)
                    {                        
                            System.Data.DataTable Dt = new System.Data.DataTable();
                            // The kolPK filter keeps a subsidiary code that exists under another
                            // general account from matching here.
                            Dt = Public.DBManagement.MainAction.PublicSelect("select pk,code,name from moeen " +
                            "where code = " + nTextBox2.Text.Trim() + " and kolPK = " + nTextBox1.Tag + " and fpcode = " + Public.PublicVars.fpCode);
                            // No match under this general pk gives Tag "0", so first-detail
                            // lookups then filter by moeenPk = 0.
                            if (Dt.Rows.Count < 1)
                            {
                                nTextBox2.Tag = "0";
                                LMoeen.Text = string.Empty;
                            }
                            else
                            {
                                // The name shown is the row's own, so an empty LMoeen on Leave
                                // means no row matched.
                                nTextBox2.Tag = Dt.Rows[0]["pk"].ToString();
                                LMoeen.Text = Dt.Rows[0]["name"].ToString();
                            }                        
                        }
                        else
                        {
                            // The empty name makes nTextBox2_Leave open the picker when focus
                            // leaves.
                            LMoeen.Text = string.Empty;
                        }
                 }
            }
            catch { }          
        }

        /// <summary>
        /// First detail level. It is found through tafsili1Related, the table that links it to the
        /// subsidiary pk held in nTextBox2.Tag.
        /// </summary>
        private void nTextBox3_TextChanged(object sender, System.EventArgs e)
        {       
            // Failures are swallowed here too, leaving the previous pk in Tag.
            try
            {
                // Zero here cascades zeros to the three levels below, in the same way as the
                // subsidiary box.
                if (nTextBox3.Text == "0")
                {                    
                    // Tag and the name are reset before the lower boxes, whose own TextChanged
                    // handlers repeat the cascade further down.
                    nTextBox3.Tag = "0"; LTafsili1.Text = string.Empty;
                    nTextBox4.Text = "0"; nTextBox4.Tag = "0";
                    nTextBox5.Text = "0"; nTextBox5.Tag = "0";
                    nTextBox6.Text = "0"; nTextBox6.Tag = "0";
                }
                else
                {
                    // Empty text clears only the name, and GetTafsili1PK returns 0 through its
                    // Text check.
                    if (nTextBox3.Text != string.Empty)
                    {                        
                            System.Data.DataTable Dt = new System.Data.DataTable();
                            // Both joined tables carry a pk column, so the detail pk is aliased as
                            // tpk and read under that name.
                            Dt = Public.DBManagement.MainAction.PublicSelect("select tafsili1.pk as tpk,* from tafsili1Related inner join tafsili1 on tafsili1Related.tafsili1PK = tafsili1.pk " +
                            "where tafsili1Related.moeenPk = " + nTextBox2.Tag + " and code = " + nTextBox3.Text.Trim() + " and tafsili1.fpcode = " + Public.PublicVars.fpCode);
                            // A code that exists in tafsili1 but is not linked to this subsidiary
                            // also lands here.
                            if (Dt.Rows.Count < 1)
                            {
                                nTextBox3.Tag = "0";
                                LTafsili1.Text = string.Empty;
                            }
                            else
                            {
                                // Reads the aliased detail pk, not the link table's pk.
                                nTextBox3.Tag = Dt.Rows[0]["tpk"].ToString();
                                LTafsili1.Text = Dt.Rows[0]["name"].ToString();
                            }                        
                    }
                    else
                    {
                        // Leaves Tag untouched; the empty name later triggers the picker in
                        // nTextBox3_Leave.
                        LTafsili1.Text = string.Empty;
                    }
                }                
            }
            catch { }            
        }

        /// <summary>
        /// Second detail level, linked through tafsili2Related to the first detail pk in
        /// nTextBox3.Tag.
        /// </summary>
        private void nTextBox4_TextChanged(object sender, System.EventArgs e)
        {
            // A failure keeps the prior Tag and name.
            try
            {
                // Zero here zeroes only the third and fourth detail levels.
                if (nTextBox4.Text == "0")
                {                    
                    nTextBox4.Tag = "0"; LTafsili2.Text = string.Empty;
                    nTextBox5.Text = "0"; nTextBox5.Tag = "0";
                    nTextBox6.Text = "0"; nTextBox6.Tag = "0";
                }
                else
                {
                    // Empty text skips the query and only clears the name.
                    if (nTextBox4.Text != string.Empty)
                    {
                        
                            System.Data.DataTable Dt = new System.Data.DataTable();
                            // tPK and "tpk" differ only in case. DataTable column lookup by name
                            // is case-insensitive when there is no exact match, so the read below
                            // still finds it.
                            Dt = Public.DBManagement.MainAction.PublicSelect("select tafsili2.pk as tPK,* from tafsili2Related inner join tafsili2 on tafsili2Related.tafsili2PK = tafsili2.pk " +
                            "where tafsili2Related.tafsili1Pk = " + nTextBox3.Tag + " and code = " + nTextBox4.Text.Trim() + " and tafsili2.fpcode = " + Public.PublicVars.fpCode);
                            // No link row under the first-detail pk in nTextBox3.Tag means no
                            // match, even if the code exists.
                            if (Dt.Rows.Count < 1)
                            {
                                nTextBox4.Tag = "0";
                                LTafsili2.Text = string.Empty;
                            }
                            else
                            {
                                // Reads the column aliased as tPK in the query.
                                nTextBox4.Tag = Dt.Rows[0]["tpk"].ToString();
                                LTafsili2.Text = Dt.Rows[0]["name"].ToString();
                            }
                        
                    }
                    else
                    {
                        // Tag is left stale, and GetTafsili2PK hides it while the box is empty.
                        LTafsili2.Text = string.Empty;
                    }
                }                
            }
            catch { }
        }

        /// <summary>
        /// Third detail level, linked to the second detail pk in nTextBox4.Tag.
        /// </summary>
        private void nTextBox5_TextChanged(object sender, System.EventArgs e)
        {            
            // Failures keep the previous state of this level.
            try
            {
                // Zero here passes zero only to the fourth detail box.
                if (nTextBox5.Text == "0")
                {                    
                    nTextBox5.Tag = "0"; LTafsili3.Text = string.Empty;
                    nTextBox6.Text = "0"; nTextBox6.Tag = "0";
                }
                else
                {
                    // Empty text clears only the name.
                    if (nTextBox5.Text != string.Empty)
                    {                        
                            System.Data.DataTable Dt = new System.Data.DataTable();
                            // Scoped by the second-detail pk in nTextBox4.Tag through
                            // tafsili3Related.
                            Dt = Public.DBManagement.MainAction.PublicSelect("select tafsili3.pk as tpk,*  from tafsili3Related inner join tafsili3 on tafsili3Related.tafsili3Pk = tafsili3.pk " +
                            "where tafsili3Related.tafsili2Pk = " + nTextBox4.Tag + " and code = " + nTextBox5.Text.Trim() + " and tafsili3.fpcode = " + Public.PublicVars.fpCode);
                            // An unlinked or unknown code gives Tag "0".
                            if (Dt.Rows.Count < 1)
                            {
                                nTextBox5.Tag = "0";
                                LTafsili3.Text = string.Empty;
                            }
                            else
                            {
                                // The first matching link row supplies the pk and the name.
                                nTextBox5.Tag = Dt.Rows[0]["tpk"].ToString();
                                LTafsili3.Text = Dt.Rows[0]["name"].ToString();
                            }                       
                    }
                    else
                    {
                        // With the name empty, nTextBox5_Leave opens the picker.
                        LTafsili3.Text = string.Empty;
                    }
                }                
            }
            catch { }          
        }

        /// <summary>
        /// Last level. It has no zero cascade because nothing lies below it.
        /// </summary>
        private void nTextBox6_TextChanged(object sender, System.EventArgs e)
        {
            // Failures keep the previous pk and name of the last level.
            try
            {
                // The last level has no zero cascade, so "0" is looked up like any other code.
                if (nTextBox6.Text != string.Empty)
                {                                        
                        System.Data.DataTable Dt = new System.Data.DataTable();
                        // A null Tag would add nothing to the query text. "0" gives the filter a
                        // value, and that value matches no parent row.
                        if (nTextBox5.Tag == null)
                            nTextBox5.Tag = "0";
                        // Scoped by the third-detail pk in nTextBox5.Tag through tafsili4Related.
                        Dt = Public.DBManagement.MainAction.PublicSelect("select tafsili4.pk as tpk ,* from tafsili4Related inner join tafsili4 on tafsili4Related.tafsili4pk = tafsili4.pk " +
                        "where tafsili4Related.tafsili3PK = " + nTextBox5.Tag + " and code = " + nTextBox6.Text.Trim() + " and tafsili4.fpcode = " + Public.PublicVars.fpCode);
                        // No match gives Tag "0".
                        if (Dt.Rows.Count < 1)
                        {
                            nTextBox6.Tag = "0";
                            LTafsili4.Text = string.Empty;
                        }
                        else
                        {
                            // The pk comes from the tpk alias, the same as at the other detail
                            // levels.
                            nTextBox6.Tag = Dt.Rows[0]["tpk"].ToString();
                            LTafsili4.Text = Dt.Rows[0]["name"].ToString();
                        }                    
                }
                else
                {
                    // Only the name is cleared; GetTafsili4PK returns 0 while the box is empty.
                    LTafsili4.Text = string.Empty;
                }
            }
            catch { }
        }

        /// <summary>
        /// Marks the box being edited. The Leave handlers of the lower boxes set their color back
        /// to white.
        /// </summary>
        private void nTextBox1_Enter(object sender, System.EventArgs e)
        {
            nTextBox1.BackColor = System.Drawing.Color.Yellow;
        }

        /// <summary>
        /// Same highlight for the subsidiary box.
        /// </summary>
        private void nTextBox2_Enter(object sender, System.EventArgs e)
        {
            nTextBox2.BackColor = System.Drawing.Color.Yellow;
        }

        /// <summary>
        /// Same highlight for the first detail box.
        /// </summary>
        private void nTextBox3_Enter(object sender, System.EventArgs e)
        {
            nTextBox3.BackColor = System.Drawing.Color.Yellow;
        }

        /// <summary>
        /// Same highlight for the second detail box.
        /// </summary>
        private void nTextBox4_Enter(object sender, System.EventArgs e)
        {
            nTextBox4.BackColor = System.Drawing.Color.Yellow;
        }

        /// <summary>
        /// Same highlight for the third detail box.
        /// </summary>
        private void nTextBox5_Enter(object sender, System.EventArgs e)
        {
            nTextBox5.BackColor = System.Drawing.Color.Yellow;
        }

        /// <summary>
        /// Same highlight for the fourth detail box.
        /// </summary>
        private void nTextBox6_Enter(object sender, System.EventArgs e)
        {
            nTextBox6.BackColor = System.Drawing.Color.Yellow;
        }

        /// <summary>
        /// Only the highlight is reset. The last level opens no picker when its name is missing.
        /// </summary>
        private void nTextBox6_Leave(object sender, System.EventArgs e)
        {
            // Nothing else runs here: no lookup check and no picker.
            nTextBox6.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Runs when focus leaves the third detail box. Zero cascades to the fourth level. A third
        /// detail code with no second detail is cleared. An unresolved code opens the picker for
        /// children of nTextBox4.Tag.
        /// </summary>
        private void nTextBox5_Leave(object sender, System.EventArgs e)
        {
            // The try also covers the picker, so an exception from the dialog or from Convert is
            // swallowed.
            try
            {
                nTextBox5.BackColor = System.Drawing.Color.White;
                // Repeats the zero that nTextBox5_TextChanged already pushed down, in case box 6
                // changed since.
                if (nTextBox5.Text == "0")
                {                    
                    nTextBox6.Text = "0"; nTextBox6.Tag = "0";
                }
                else
                {
                    // A third detail means nothing without a second, so the entry is wiped.
                    if (nTextBox4.Text == string.Empty)
                    {
                        nTextBox5.Text = string.Empty;
                        LTafsili3.Text = string.Empty;
                    }
                    else
                    {
                        // The name is empty both when the lookup failed and when the box was left
                        // empty, so leaving an empty box also opens the picker.
                        if (LTafsili3.Text == string.Empty)
                        {
                            // wichCode records which level the open picker is filling.
                            wichCode = "tafsili3";
                            // The picker is limited to children of the second-detail pk; a null
                            // Tag converts to 0.
                            Tafsili3Select Fr = new Tafsili3Select("CodesSelect", Convert.ToInt64(nTextBox4.Tag));
                            // ShowDialog blocks until the picker closes, and only OK writes the
                            // choice back through SetPicked.
                            if (Fr.ShowDialog() == DialogResult.OK)
                                SetPicked();
                        }
                    }
                }                
            }
            catch { }
        }

        /// <summary>
        /// Same flow one level up. Before the picker opens, the parent is checked for any linked
        /// second details in this period. If there are none, this level and all below are set to
        /// zero, and no empty dialog appears.
        /// </summary>
        private void nTextBox4_Leave(object sender, System.EventArgs e)
        {
            // The dialog and the child-count query run inside the try, so their failures are
            // swallowed.
            try
            {
                nTextBox4.BackColor = System.Drawing.Color.White;
                // Zero entered here forces zeros onto the third and fourth detail levels.
                if (nTextBox4.Text == "0")
                {
                    nTextBox5.Text = "0"; nTextBox5.Tag = "0";
                    nTextBox6.Text = "0"; nTextBox6.Tag = "0";
                }
                else
                {
                    // Without a first detail this level cannot be scoped, so it is cleared.
                    if (nTextBox3.Text == string.Empty)
                    {
                        nTextBox4.Text = string.Empty;
                        LTafsili2.Text = string.Empty;
                    }
                    else
                    {
                        // Only an unresolved code reaches the child check and picker.
                        if (LTafsili2.Text == string.Empty)
                        {
                            System.Data.DataTable Dt = new System.Data.DataTable();
                            // Counts every second detail linked to the first-detail pk in this
                            // period, whatever its code.
                            Dt = Public.DBManagement.MainAction.PublicSelect("select * from tafsili2Related inner join tafsili2 on tafsili2Related.tafsili2Pk = tafsili2.pk " +
                            " where tafsili2Related.tafsili1Pk = " + nTextBox3.Tag + " and tafsili2.fpCode = " + Public.PublicVars.fpCode);
                            // The parent has no children at this level, so zero is the only valid
                            // entry.
                            if (Dt.Rows.Count < 1)
                            {
                                // Writing "0" into nTextBox4 also fires its TextChanged zero
                                // branch, so the lower levels get zero twice.
                                nTextBox4.Text = "0"; nTextBox4.Tag = "0";
                                nTextBox5.Text = "0"; nTextBox5.Tag = "0";
                                nTextBox6.Text = "0"; nTextBox6.Tag = "0";
                            }
                            else
                            {
                                // Set before the dialog opens so that SetPicked fills the
                                // second-detail box.
                                wichCode = "tafsili2";
                                Tafsili2Select Fr = new Tafsili2Select("CodesSelect", Convert.ToInt64(nTextBox3.Tag));
                                // On OK, SetTafsili2 writes the picked code and pk into nTextBox4.
                                if (Fr.ShowDialog() == DialogResult.OK)
                                    SetPicked();
                            }                            
                        }
                    }
                }                 
            }
            catch { }
        }

        /// <summary>
        /// The first detail box works like the level below it. The difference: there is no
        /// empty-parent check, and the child count comes from the subsidiary pk in nTextBox2.Tag.
        /// </summary>
        private void nTextBox3_Leave(object sender, System.EventArgs e)
        {
            // Failures in the query or the dialog are swallowed.
            try
            {
                nTextBox3.BackColor = System.Drawing.Color.White;
                // A zero first detail zeroes all three levels below.
                if (nTextBox3.Text == "0")
                {                    
                    nTextBox4.Text = "0"; nTextBox4.Tag = "0";
                    nTextBox5.Text = "0"; nTextBox5.Tag = "0";
                    nTextBox6.Text = "0"; nTextBox6.Tag = "0";
                }
                else
                {
                    // An empty name after TextChanged means this code did not resolve under the
                    // current subsidiary.
                    if (LTafsili1.Text == string.Empty)
                    {
                        System.Data.DataTable Dt = new System.Data.DataTable();
                        // Counts the first details linked to the subsidiary pk in nTextBox2.Tag
                        // for this period.
                        Dt = Public.DBManagement.MainAction.PublicSelect("select * from tafsili1Related inner join tafsili1 on tafsili1Related.tafsili1Pk = tafsili1.pk " +
                        " where tafsili1Related.moeenPk = " + nTextBox2.Tag + " and tafsili1.fpCode = " + Public.PublicVars.fpCode);
                        // The subsidiary has no linked first details, so the four detail levels
                        // are all set to zero.
                        if (Dt.Rows.Count < 1)
                        {
                            // Zero is written here even if the user typed another code, because no
                            // valid code exists at this level.
                            nTextBox3.Text = "0"; nTextBox3.Tag = "0";
                            nTextBox4.Text = "0"; nTextBox4.Tag = "0";
                            nTextBox5.Text = "0"; nTextBox5.Tag = "0";
                            nTextBox6.Text = "0"; nTextBox6.Tag = "0";
                        }
                        else
                        {
                            // Tells SetPicked to use slot 2 of CodesSelect.PK.
                            wichCode = "tafsili1";
                            Tafsili1Select Fr = new Tafsili1Select("CodesSelect", Convert.ToInt64(nTextBox2.Tag));
                            // SetTafsili1 runs only when the picker returns OK; otherwise the
                            // unresolved code stays in the box.
                            if (Fr.ShowDialog() == DialogResult.OK)
                                SetPicked();
                        }                        
                    }
                }                           
            }
            catch { }
        }

        /// <summary>
        /// An empty or zero subsidiary opens the picker first, with the "HesabdariCodes" caller
        /// name and not "CodesSelect". Only after that does the zero cascade and validation below
        /// run on whatever the picker left.
        /// </summary>
        private void nTextBox2_Leave(object sender, System.EventArgs e)
        {
            // This conversion sits outside the try below. The mask allows digits only, so the text
            // is either empty or numeric.
            if ((nTextBox2.Text == String.Empty) || (Convert.ToInt64(nTextBox2.Text) == 0))
            {
                // A zero or empty subsidiary always goes through the picker before the checks
                // below. Picking a real account replaces the zero, so the cascade below then does
                // not run.
                wichCode = "moeen";
                // The picker is scoped by the general pk; a Tag of "0" or int 0 converts to 0.
                MoeenSelect Fr = new MoeenSelect("HesabdariCodes", Convert.ToInt64(nTextBox1.Tag));
                // SetMoeen fills Text and Tag from the chosen pk, which fires the subsidiary
                // TextChanged lookup.
                if (Fr.ShowDialog() == DialogResult.OK)
                    SetPicked();
            } 
            // From here on, failures are swallowed.
            try
            {
                // Resets the yellow highlight set on Enter.
                nTextBox2.BackColor = System.Drawing.Color.White;
                // Reached when the user cancelled the picker on a zero or kept a zero. Every
                // detail level is then set to zero.
                if (nTextBox2.Text == "0")
                {                    
                    nTextBox3.Text = "0"; nTextBox3.Tag = "0";
                    nTextBox4.Text = "0"; nTextBox4.Tag = "0";
                    nTextBox5.Text = "0"; nTextBox5.Tag = "0";
                    nTextBox6.Text = "0"; nTextBox6.Tag = "0";
                }
                else
                {
                    // With no general code, a subsidiary cannot be scoped, so it is erased.
                    if (nTextBox1.Text == string.Empty)
                    {
                        nTextBox2.Text = string.Empty;
                        LMoeen.Text = string.Empty;
                    }
                    else
                    {
                        // An empty name means the TextChanged lookup found nothing, so the picker
                        // opens.
                        if (LMoeen.Text == string.Empty)
                        {
                            // This can open a second picker right after the one above, if the
                            // first was cancelled on an empty box.
                            wichCode = "moeen";
                            MoeenSelect Fr = new MoeenSelect("CodesSelect", Convert.ToInt64(nTextBox1.Tag));
                            if (Fr.ShowDialog() == DialogResult.OK)
                                SetPicked();
                        }
                        else
                        {
                            // The name is shown, but it may have come from an earlier match. The
                            // code is checked again against the current general pk before focus
                            // moves on.
                            System.Data.DataTable Dt = new System.Data.DataTable();
                            // Unlike the TextChanged lookup, the text is not trimmed here.
                            Dt = Public.DBManagement.MainAction.PublicSelect("select * from moeen where code = " + nTextBox2.Text + " and  kolpk = " + nTextBox1.Tag + " and fpCode = " + Public.PublicVars.fpCode);
                            // No row means the name is left over from an earlier general pk, so
                            // the user must pick again.
                            if (Dt.Rows.Count < 1)
                            {
                                wichCode = "moeen";
                                MoeenSelect m = new MoeenSelect("CodesSelect", Convert.ToInt64(nTextBox1.Tag));
                                if (m.ShowDialog() == DialogResult.OK)
                                    SetPicked();
                            }
                            else { }
                        }
                    }
                }               
            }
            catch{ }
        }

        /// <summary>
        /// The general code must be non-empty, non-zero and present in this fiscal period, and the
        /// subsidiary box must be enabled. In every other case the general picker opens. Focus
        /// moves to the subsidiary box only on success.
        /// </summary>
        private void nTextBox1_Leave(object sender, System.EventArgs e)
        {
            // Each picker here passes "HesabdariCodes" and, on OK, fills the box through
            // SetKolCode1 from the static kolCode.
            if (nTextBox1.Text == string.Empty)
            {
                KolSelect k = new KolSelect("HesabdariCodes");
                if (k.ShowDialog() == DialogResult.OK)
                    SetKolCode1();
            }
            else
            {
                // The mask admits digits only, so "00000000" converts to 0 and also opens the
                // picker.
                if (Convert.ToInt64(nTextBox1.Text) == 0)
                {
                    KolSelect k = new KolSelect("HesabdariCodes");
                    if (k.ShowDialog() == DialogResult.OK)
                        SetKolCode1();
                }
                else
                {
                    // A disabled subsidiary box sends focus to the picker in every case, even for
                    // a valid code.
                    if (nTextBox2.Enabled == true)
                    {
                        System.Data.DataTable Dt = new System.Data.DataTable();
                        // Only existence in this period is checked; the pk and name come from
                        // TextChanged.
                        Dt = Public.DBManagement.MainAction.PublicSelect("select code from kol where code = " + nTextBox1.Text.Trim() + " and fpCode = " + Public.PublicVars.fpCode);
                        if (Dt.Rows.Count < 1)
                        {
                            KolSelect k = new KolSelect("HesabdariCodes");
                            if (k.ShowDialog() == DialogResult.OK)
                                SetKolCode1();
                        }
                        else
                        {                            
                            // Moving focus on explicitly means that Leave of the subsidiary box
                            // runs its own checks next.
                            nTextBox2.Focus();
                        }
                    }
                    else
                    {
                        KolSelect k = new KolSelect("HesabdariCodes");
                        if (k.ShowDialog() == DialogResult.OK)
                            SetKolCode1();
                    }
                }                
            }                             
        }

        /// <summary>
        /// Down or Enter moves to the next level. The last box has no KeyDown handler, so these
        /// keys do nothing there.
        /// </summary>
        private void nTextBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
           // Moving focus fires nTextBox1_Leave, so Enter or Down can open the general picker.
           if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Return)
           {
               // Focus moves even when the code is unresolved; nTextBox1_Leave then decides
               // whether a picker opens.
               nTextBox2.Focus();
           }
        }

        /// <summary>
        /// Same key handling one level down; leaving fires nTextBox2_Leave.
        /// </summary>
        private void nTextBox2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter or Down also counts as confirming the subsidiary code.
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Return)
            {
                // Focusing box 3 triggers nTextBox2_Leave, which may open up to two subsidiary
                // pickers.
                nTextBox3.Focus();
            }
        }

        /// <summary>
        /// Same step for the first detail box.
        /// </summary>
        private void nTextBox3_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter or Down confirms the first detail code.
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Return)
            {
                // Triggers nTextBox3_Leave and its child-count check.
                nTextBox4.Focus();
            } 
        }

        /// <summary>
        /// Same step for the second detail box.
        /// </summary>
        private void nTextBox4_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter or Down confirms the second detail code.
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Return)
            {
                // Triggers nTextBox4_Leave.
                nTextBox5.Focus();
            } 
        }

        /// <summary>
        /// Same step for the third detail box; this is the last KeyDown handler.
        /// </summary>
        private void nTextBox5_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter or Down confirms the third detail code.
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Return)
            {
                // Triggers nTextBox5_Leave and perhaps its picker.
                nTextBox6.Focus();
            } 
        }       

        /// <summary>
        /// Resets all six levels to zero with an empty name. Tags here are int 0, while the
        /// handlers store strings. Convert.ToInt64 in the getters accepts both.
        /// </summary>
        public void ClearCodes()
        {
            // Text "0" fires TextChanged, which may store a string Tag or show a name if a general
            // code 0 exists; the Tag assignment on the same line then sets int 0.
            nTextBox1.Text = "0"; nTextBox1.Tag = 0;
            // The subsidiary zero branch cascades string zeros into boxes 3 to 6, and the lines
            // below replace them with int 0.
            nTextBox2.Text = "0"; nTextBox2.Tag = 0;
            nTextBox3.Text = "0"; nTextBox3.Tag = 0;
            nTextBox4.Text = "0"; nTextBox4.Tag = 0;
            nTextBox5.Text = "0"; nTextBox5.Tag = 0;
            nTextBox6.Text = "0"; nTextBox6.Tag = 0;
            // The names are cleared last, so any name that TextChanged found for code 0 is
            // removed.
            LKol.Text = string.Empty;
            LMoeen.Text = string.Empty;
            LTafsili1.Text = string.Empty;
            LTafsili2.Text = string.Empty;
            LTafsili3.Text = string.Empty;
            LTafsili4.Text = string.Empty;
        }

        /// <summary>
        /// Stores the code in a static field, so every instance of this control shares it.
        /// SetKolCode1 later copies it into the first box. The return value is always 0.
        /// </summary>
        public static long SetKolCode(long code)
        {
            // Only stores the value. The box changes when SetKolCode1 is called.
            kolCode = code;
            // The returned 0 carries no information.
            return 0;
        }
        /// <summary>
        /// Fills the general level from a pk, such as one returned by a picker. Text is set before
        /// Tag. Setting Text fires TextChanged, which may write Tag as a string, and the assignment
        /// after it makes this row's pk the final value.
        /// </summary>
        public void SetKol(long kolPK)
        {
            // Looks up by pk, not by code, within the current fiscal period.
            System.Data.DataTable Dt = new System.Data.DataTable();
            // The row supplies the code for Text and the pk for Tag.
            Dt = Public.DBManagement.MainAction.PublicSelect("select * from kol where pk = " + kolPK + " and fpCode = " + Public.PublicVars.fpCode);
            // The pk is not in the current fiscal period. The level falls back to zero.
            if (Dt.Rows.Count < 1)
            {
                // Here Tag is set before Text, so the TextChanged lookup of code 0 runs last and
                // its Tag ("0", or the pk of a code-0 row) is what remains.
                nTextBox1.Tag = (int)0;
                nTextBox1.Text = "0";
            }
            else
            {
                // Fires nTextBox1_TextChanged, which looks the code up and may set LKol to its
                // name.
                nTextBox1.Text = Dt.Rows[0]["code"].ToString();
                // Tag becomes the raw row value, not a string; the getters accept it through
                // Convert.ToInt64.
                nTextBox1.Tag = Dt.Rows[0]["pk"];
            }
		}
        /// <summary>
        /// The lookup is scoped by the general pk already in nTextBox1.Tag, so SetKol must run
        /// first.
        /// </summary>
        public void SetMoeen(long pk)
        {
            // Scoping by nTextBox1.Tag means a pk under another general account is treated as not
            // found.
            System.Data.DataTable Dt = new System.Data.DataTable();
            // With an int or string 0 in nTextBox1.Tag, this filters by kolpk = 0.
            Dt = Public.DBManagement.MainAction.PublicSelect("select * from moeen where kolpk = " + nTextBox1.Tag + " and pk = " + pk + " and fpCode = " + Public.PublicVars.fpCode);

            if (Dt.Rows.Count < 1)
            {
                // Text "0" after Tag runs the subsidiary zero branch, which leaves Tag "0" and
                // zeroes all four detail boxes.
                nTextBox2.Tag = 0;
                nTextBox2.Text = "0";
            }
            else
            {
                // The TextChanged lookup runs here, and the next line then makes the row pk final
                // in Tag.
                nTextBox2.Text = Dt.Rows[0]["code"].ToString();
                nTextBox2.Tag = Dt.Rows[0]["pk"];
            }
        }
        /// <summary>
        /// Unlike SetMoeen, the detail setters filter only by pk and fiscal period, not by the
        /// parent level. Text is again written before Tag, so the Tag set here is the final one.
        /// </summary>
        public void SetTafsili1(long pk)
        {
            System.Data.DataTable Dt = new System.Data.DataTable();
            // Because there is no parent filter, a pk linked to a different subsidiary is still
            // accepted.
            Dt = Public.DBManagement.MainAction.PublicSelect("select * from tafsili1 where tafsili1.pk = " + pk + " and tafsili1.fpCode = " + Public.PublicVars.fpCode);


            if (Dt.Rows.Count < 1)
            {
                // Text "0" fires nTextBox3_TextChanged, which zeroes boxes 4 to 6.
                nTextBox3.Tag = (int)0;
                nTextBox3.Text = "0";
            }
            else
            {
                // TextChanged looks the code up through tafsili1Related; if the pk is not linked
                // to the current subsidiary, LTafsili1 ends empty even though Tag gets the pk.
                nTextBox3.Text = Dt.Rows[0]["code"].ToString();
                nTextBox3.Tag = Dt.Rows[0]["pk"];
            }
        }
        /// <summary>
        /// Same pattern as SetTafsili1 for the second detail level.
        /// </summary>
        public void SetTafsili2(long pk)
        {
            System.Data.DataTable Dt = new System.Data.DataTable();
            // Filters by pk and period only.
            Dt = Public.DBManagement.MainAction.PublicSelect("select * from tafsili2 where tafsili2.pk = " + pk + " and tafsili2.fpCode = " + Public.PublicVars.fpCode);


            // The zero written below cascades to the third and fourth levels through TextChanged.
            if (Dt.Rows.Count < 1)
            {
                nTextBox4.Tag = (int)0;
                nTextBox4.Text = "0";
            }
            else
            {
                nTextBox4.Text = Dt.Rows[0]["code"].ToString();
                nTextBox4.Tag = Dt.Rows[0]["pk"];
            }
        }
        /// <summary>
        /// Same pattern for the third detail level.
        /// </summary>
        public void SetTafsili3(long pk)
        {
            System.Data.DataTable Dt = new System.Data.DataTable();
            // Filters by pk and period only.
            Dt = Public.DBManagement.MainAction.PublicSelect("select * from tafsili3 where tafsili3.pk = " + pk + " and tafsili3.fpCode = " + Public.PublicVars.fpCode);


            // Text "0" zeroes box 6 through nTextBox5_TextChanged.
            if (Dt.Rows.Count < 1)
            {
                nTextBox5.Tag = (int)0;
                nTextBox5.Text = "0";
            }
            else
            {
                nTextBox5.Text = Dt.Rows[0]["code"].ToString();
                nTextBox5.Tag = Dt.Rows[0]["pk"];
            }
        }
        /// <summary>
        /// Same pattern for the fourth detail level. No picker path in this file reaches it.
        /// </summary>
        public void SetTafsili4(long pk)
        {
            System.Data.DataTable Dt = new System.Data.DataTable();
            // Filters by pk and period only.
            Dt = Public.DBManagement.MainAction.PublicSelect("select * from tafsili4  where tafsili4.pk = " + pk + " and tafsili4.fpCode = " + Public.PublicVars.fpCode);
            if (Dt.Rows.Count < 1)
            {
                // Box 6 has no zero cascade, so "0" here is simply looked up as a code.
                nTextBox6.Tag = (int)0;
                nTextBox6.Text = "0";
            }
            else
            {
                // The code is written first, then the row pk is written over whatever Tag
                // TextChanged left.
                nTextBox6.Text = Dt.Rows[0]["code"].ToString();
                nTextBox6.Tag = Dt.Rows[0]["pk"];
            }
        }
        /// <summary>
        /// The PK getters return 0 for an empty box. Otherwise they return Tag as long. Tag may be
        /// a string pk, an int 0, or the raw database value.
        /// </summary>
        public long GetKolPK()
        {
            // The empty-text check hides a stale Tag left behind when the user cleared the box.
            if (nTextBox1.Text == string.Empty)
            {
                return 0;
            }
            else
            {
                // Example: Tag "123" gives 123, and int 0 or a null Tag gives 0.
                return Convert.ToInt64(nTextBox1.Tag);
            }
        }
        /// <summary>
        /// Same rule for the subsidiary level.
        /// </summary>
        public long GetMoeenPK()
        {
            if (nTextBox2.Text == string.Empty)
            {
                return 0;
            }
            else
            {
                // A zero subsidiary returns 0, because the zero cascade stores Tag "0".
                return Convert.ToInt64(nTextBox2.Tag);
            }
        }
        /// <summary>
        /// Same rule for the first detail level.
        /// </summary>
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
        /// <summary>
        /// Same rule for the second detail level.
        /// </summary>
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
        /// <summary>
        /// Same rule for the third detail level.
        /// </summary>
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
        /// <summary>
        /// Same rule for the fourth detail level.
        /// </summary>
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
        /// The code getters parse the visible text. The mask "00000000" allows at most eight
        /// digits, so Int64 cannot overflow. For example, 99999999 is the largest value.
        /// </summary>
        public long GetKolCode()
        {
            // An empty box reads as code 0, the same as a typed zero.
            if (nTextBox1.Text == string.Empty)
            {
                return 0;
            }
            else
            {
                // Leading zeros are dropped: "00012" gives 12.
                return Convert.ToInt64(nTextBox1.Text.Trim());
            }
        }
        /// <summary>
        /// Same parsing for the subsidiary code.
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
        /// <summary>
        /// Same parsing for the first detail code.
        /// </summary>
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
        /// <summary>
        /// Same parsing for the second detail code.
        /// </summary>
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
        /// <summary>
        /// Same parsing for the third detail code.
        /// </summary>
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
        /// <summary>
        /// Same parsing for the fourth detail code.
        /// </summary>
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
        /// Puts the cursor on the general code when the control first loads.
        /// </summary>
        private void HesabdariCodes_Load(object sender, EventArgs e)
        {
         
            // Focus lands on the general box, so leaving it first runs the general code check.
            nTextBox1.Focus();
        }

        /// <summary>
        /// Writing Text fires nTextBox1_TextChanged, which looks up the name and pk for the stored
        /// code.
        /// </summary>
        public void SetKolCode1()
        {
            // Example: kolCode 0 writes "0", which TextChanged resolves only if a general account
            // has code 0.
            nTextBox1.Text = kolCode.ToString();
        }

        /// <summary>
        /// Puts the account just picked for the level named by wichCode into its box; the pickers
        /// leave it in CodesSelect.
        /// </summary>
        private void SetPicked()
        {
            // The slots used are 1 to 4 for subsidiary to third detail; slot 0 is not read here.
            if (wichCode == "moeen")
                SetMoeen(CodesSelect.PK[1]);
            else if (wichCode == "tafsili1")
                SetTafsili1(CodesSelect.PK[2]);
            else if (wichCode == "tafsili2")
                SetTafsili2(CodesSelect.PK[3]);
            else if (wichCode == "tafsili3")
                SetTafsili3(CodesSelect.PK[4]);
        }

        /// <summary>
        /// Rejected keystrokes are dropped by the mask itself; this handler adds nothing.
        /// </summary>
        private void nTextBox1_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {

        }


        /// <summary>
        /// Standard designer disposal of the component container before the base control releases
        /// its handles.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// Only a managed dispose releases the container, and the base call follows in both
			// cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}		

		/// <summary>
		/// Stacks the six boxes at y 2, 51, 98, 146, 194 and 242 with the eight-digit mask
		/// "00000000". Their name labels sit to the left and the captions to the right. Every box
		/// gets TextChanged, Enter and Leave; all but nTextBox6 get KeyDown, and only nTextBox1
		/// gets MaskInputRejected. TabIndex 59 to 64 follows level order, even though nTextBox6 is
		/// added to Controls before nTextBox5.
		/// </summary>
		private void InitializeComponent()
		{
            this.nTextBox1 = new MaskedTextBox();
            this.nTextBox2 = new MaskedTextBox();
            this.nTextBox3 = new MaskedTextBox();
            this.nTextBox4 = new MaskedTextBox();
            this.nTextBox6 = new MaskedTextBox();
            this.nTextBox5 = new MaskedTextBox();
            this.LTafsili4 = new Label();
            this.LTafsili3 = new Label();
            this.LTafsili2 = new Label();
            this.LTafsili1 = new Label();
            this.LMoeen = new Label();
            this.LKol = new Label();
            this.label7 = new Label();
            this.label2 = new Label();
            this.label6 = new Label();
            this.label3 = new Label();
            this.label5 = new Label();
            this.label4 = new Label();
            this.SuspendLayout();
            // 
            // nTextBox1
            // 
            this.nTextBox1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.nTextBox1.Font = new Font("B Traffic", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
            this.nTextBox1.ForeColor = System.Drawing.Color.Navy;
            this.nTextBox1.Location = new System.Drawing.Point(127, 2);
            this.nTextBox1.Mask = "00000000";
            this.nTextBox1.Name = "nTextBox1";
            this.nTextBox1.Size = new System.Drawing.Size(109, 42);
            this.nTextBox1.TabIndex = 59;
            this.nTextBox1.TextAlign = HorizontalAlignment.Center;
            this.nTextBox1.MaskInputRejected += new MaskInputRejectedEventHandler(this.nTextBox1_MaskInputRejected);
            this.nTextBox1.TextChanged += new EventHandler(this.nTextBox1_TextChanged);
            this.nTextBox1.Enter += new EventHandler(this.nTextBox1_Enter);
            this.nTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nTextBox1_KeyDown);
            this.nTextBox1.Leave += new EventHandler(this.nTextBox1_Leave);
            // 
            // nTextBox2
            // 
            this.nTextBox2.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.nTextBox2.Font = new Font("B Traffic", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
            this.nTextBox2.ForeColor = System.Drawing.Color.Navy;
            this.nTextBox2.Location = new System.Drawing.Point(127, 51);
            this.nTextBox2.Mask = "00000000";
            this.nTextBox2.Name = "nTextBox2";
            this.nTextBox2.Size = new System.Drawing.Size(109, 42);
            this.nTextBox2.TabIndex = 60;
            this.nTextBox2.TextAlign = HorizontalAlignment.Center;
            this.nTextBox2.TextChanged += new EventHandler(this.nTextBox2_TextChanged);
            this.nTextBox2.Enter += new EventHandler(this.nTextBox2_Enter);
            this.nTextBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nTextBox2_KeyDown);
            this.nTextBox2.Leave += new EventHandler(this.nTextBox2_Leave);
            // 
            // nTextBox3
            // 
            this.nTextBox3.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.nTextBox3.Font = new Font("B Traffic", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
            this.nTextBox3.ForeColor = System.Drawing.Color.Navy;
            this.nTextBox3.Location = new System.Drawing.Point(127, 98);
            this.nTextBox3.Mask = "00000000";
            this.nTextBox3.Name = "nTextBox3";
            this.nTextBox3.Size = new System.Drawing.Size(109, 42);
            this.nTextBox3.TabIndex = 61;
            this.nTextBox3.TextAlign = HorizontalAlignment.Center;
            this.nTextBox3.TextChanged += new EventHandler(this.nTextBox3_TextChanged);
            this.nTextBox3.Enter += new EventHandler(this.nTextBox3_Enter);
            this.nTextBox3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nTextBox3_KeyDown);
            this.nTextBox3.Leave += new EventHandler(this.nTextBox3_Leave);
            // 
            // nTextBox4
            // 
            this.nTextBox4.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.nTextBox4.Font = new Font("B Traffic", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
            this.nTextBox4.ForeColor = System.Drawing.Color.Navy;
            this.nTextBox4.Location = new System.Drawing.Point(127, 146);
            this.nTextBox4.Mask = "00000000";
            this.nTextBox4.Name = "nTextBox4";
            this.nTextBox4.Size = new System.Drawing.Size(109, 42);
            this.nTextBox4.TabIndex = 62;
            this.nTextBox4.TextAlign = HorizontalAlignment.Center;
            this.nTextBox4.TextChanged += new EventHandler(this.nTextBox4_TextChanged);
            this.nTextBox4.Enter += new EventHandler(this.nTextBox4_Enter);
            this.nTextBox4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nTextBox4_KeyDown);
            this.nTextBox4.Leave += new EventHandler(this.nTextBox4_Leave);
            // 
            // nTextBox6
            // 
            this.nTextBox6.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.nTextBox6.Font = new Font("B Traffic", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
            this.nTextBox6.ForeColor = System.Drawing.Color.Navy;
            this.nTextBox6.Location = new System.Drawing.Point(127, 242);
            this.nTextBox6.Mask = "00000000";
            this.nTextBox6.Name = "nTextBox6";
            this.nTextBox6.Size = new System.Drawing.Size(109, 42);
            this.nTextBox6.TabIndex = 64;
            this.nTextBox6.TextAlign = HorizontalAlignment.Center;
            this.nTextBox6.TextChanged += new EventHandler(this.nTextBox6_TextChanged);
            this.nTextBox6.Enter += new EventHandler(this.nTextBox6_Enter);
            this.nTextBox6.Leave += new EventHandler(this.nTextBox6_Leave);
            // 
            // nTextBox5
            // 
            this.nTextBox5.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.nTextBox5.Font = new Font("B Traffic", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
            this.nTextBox5.ForeColor = System.Drawing.Color.Navy;
            this.nTextBox5.Location = new System.Drawing.Point(127, 194);
            this.nTextBox5.Mask = "00000000";
            this.nTextBox5.Name = "nTextBox5";
            this.nTextBox5.Size = new System.Drawing.Size(109, 42);
            this.nTextBox5.TabIndex = 63;
            this.nTextBox5.TextAlign = HorizontalAlignment.Center;
            this.nTextBox5.TextChanged += new EventHandler(this.nTextBox5_TextChanged);
            this.nTextBox5.Enter += new EventHandler(this.nTextBox5_Enter);
            this.nTextBox5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nTextBox5_KeyDown);
            this.nTextBox5.Leave += new EventHandler(this.nTextBox5_Leave);
            // 
            // LTafsili4
            // 
            this.LTafsili4.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
			        | AnchorStyles.Right)));
            this.LTafsili4.BackColor = System.Drawing.Color.Transparent;
            this.LTafsili4.BorderStyle = BorderStyle.FixedSingle;
            this.LTafsili4.Font = new Font("B Mitra", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
            this.LTafsili4.ForeColor = System.Drawing.Color.Navy;
            this.LTafsili4.Location = new System.Drawing.Point(3, 242);
            this.LTafsili4.Name = "LTafsili4";
            this.LTafsili4.RightToLeft = RightToLeft.Yes;
            this.LTafsili4.Size = new System.Drawing.Size(118, 42);
            this.LTafsili4.TabIndex = 76;
            this.LTafsili4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LTafsili3
            // 
            this.LTafsili3.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
			        | AnchorStyles.Right)));
            this.LTafsili3.BackColor = System.Drawing.Color.Transparent;
            this.LTafsili3.BorderStyle = BorderStyle.FixedSingle;
            this.LTafsili3.Font = new Font("B Mitra", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
            this.LTafsili3.ForeColor = System.Drawing.Color.Navy;
            this.LTafsili3.Location = new System.Drawing.Point(3, 194);
            this.LTafsili3.Name = "LTafsili3";
            this.LTafsili3.RightToLeft = RightToLeft.Yes;
            this.LTafsili3.Size = new System.Drawing.Size(118, 42);
            this.LTafsili3.TabIndex = 75;
            this.LTafsili3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LTafsili2
            // 
            this.LTafsili2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
			        | AnchorStyles.Right)));
            this.LTafsili2.BackColor = System.Drawing.Color.Transparent;
            this.LTafsili2.BorderStyle = BorderStyle.FixedSingle;
            this.LTafsili2.Font = new Font("B Mitra", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
            this.LTafsili2.ForeColor = System.Drawing.Color.Navy;
            this.LTafsili2.Location = new System.Drawing.Point(3, 146);
            this.LTafsili2.Name = "LTafsili2";
            this.LTafsili2.RightToLeft = RightToLeft.Yes;
            this.LTafsili2.Size = new System.Drawing.Size(118, 42);
            this.LTafsili2.TabIndex = 74;
            this.LTafsili2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LTafsili1
            // 
            this.LTafsili1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
			        | AnchorStyles.Right)));
            this.LTafsili1.BackColor = System.Drawing.Color.Transparent;
            this.LTafsili1.BorderStyle = BorderStyle.FixedSingle;
            this.LTafsili1.Font = new Font("B Mitra", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
            this.LTafsili1.ForeColor = System.Drawing.Color.Navy;
            this.LTafsili1.Location = new System.Drawing.Point(3, 98);
            this.LTafsili1.Name = "LTafsili1";
            this.LTafsili1.RightToLeft = RightToLeft.Yes;
            this.LTafsili1.Size = new System.Drawing.Size(118, 42);
            this.LTafsili1.TabIndex = 73;
            this.LTafsili1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LMoeen
            // 
            this.LMoeen.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
			        | AnchorStyles.Right)));
            this.LMoeen.BackColor = System.Drawing.Color.Transparent;
            this.LMoeen.BorderStyle = BorderStyle.FixedSingle;
            this.LMoeen.Font = new Font("B Mitra", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
            this.LMoeen.ForeColor = System.Drawing.Color.Navy;
            this.LMoeen.Location = new System.Drawing.Point(3, 50);
            this.LMoeen.Name = "LMoeen";
            this.LMoeen.RightToLeft = RightToLeft.Yes;
            this.LMoeen.Size = new System.Drawing.Size(118, 42);
            this.LMoeen.TabIndex = 72;
            this.LMoeen.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LKol
            // 
            this.LKol.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
			        | AnchorStyles.Right)));
            this.LKol.BackColor = System.Drawing.Color.Transparent;
            this.LKol.BorderStyle = BorderStyle.FixedSingle;
            this.LKol.Font = new Font("B Mitra", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
            this.LKol.ForeColor = System.Drawing.Color.Navy;
            this.LKol.Location = new System.Drawing.Point(3, 2);
            this.LKol.Name = "LKol";
            this.LKol.RightToLeft = RightToLeft.Yes;
            this.LKol.Size = new System.Drawing.Size(118, 42);
            this.LKol.TabIndex = 71;
            this.LKol.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new Font("B Traffic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
            this.label7.Location = new System.Drawing.Point(243, 248);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(69, 29);
            this.label7.TabIndex = 70;
            this.label7.Text = "تفصیلی 4";
            // 
            // label2
            // 
            this.label2.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new Font("B Traffic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
            this.label2.Location = new System.Drawing.Point(243, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 29);
            this.label2.TabIndex = 65;
            this.label2.Text = "کل";
            // 
            // label6
            // 
            this.label6.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new Font("B Traffic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
            this.label6.Location = new System.Drawing.Point(243, 200);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 29);
            this.label6.TabIndex = 69;
            this.label6.Text = "تفصیلی 3";
            // 
            // label3
            // 
            this.label3.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new Font("B Traffic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
            this.label3.Location = new System.Drawing.Point(243, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 29);
            this.label3.TabIndex = 66;
            this.label3.Text = "معین";
            // 
            // label5
            // 
            this.label5.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new Font("B Traffic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
            this.label5.Location = new System.Drawing.Point(243, 152);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(71, 29);
            this.label5.TabIndex = 68;
            this.label5.Text = "تفصیلی 2";
            // 
            // label4
            // 
            this.label4.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new Font("B Traffic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
            this.label4.Location = new System.Drawing.Point(243, 104);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 29);
            this.label4.TabIndex = 67;
            this.label4.Text = "تفصیلی 1";
            // 
            // HesabdariCodes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.nTextBox1);
            this.Controls.Add(this.nTextBox2);
            this.Controls.Add(this.nTextBox3);
            this.Controls.Add(this.nTextBox4);
            this.Controls.Add(this.nTextBox6);
            this.Controls.Add(this.nTextBox5);
            this.Controls.Add(this.LTafsili4);
            this.Controls.Add(this.LTafsili3);
            this.Controls.Add(this.LTafsili2);
            this.Controls.Add(this.LTafsili1);
            this.Controls.Add(this.LMoeen);
            this.Controls.Add(this.LKol);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Name = "HesabdariCodes";
            this.Size = new System.Drawing.Size(312, 286);
            this.Load += new EventHandler(this.HesabdariCodes_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}		
	}
}
