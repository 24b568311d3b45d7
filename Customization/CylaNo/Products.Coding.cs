/*
 * Saves one product's account coding: twelve slots, each a chain of six keys (kol, moeen and
 * tafsili1 to tafsili4), are resolved and written as one shCoding record. Blank code boxes in
 * twelve rows of text boxes are first set to "0". Then, for every slot whose selector holds 1 to
 * 6, the primary key of the code in nTextBox1 is looked up in the table for that level, and the
 * keys above it are copied from the Tag values of that slot's row. Keys below the chosen level
 * become zero. Last, the product's shCoding rows for the current fpCode are deleted and one record
 * holding all 72 keys is inserted through the shared MainDB.SHCoding object.
 */
using MainDB = Public.DBManagement.MainDB;
using System;
using System.Windows.Forms;
using System.Data;
using Public;
using Public.DBManagement;

namespace Customization.CylaNo
{
    public partial class Products : Form
    {
        /// <summary>
        /// Takes the key of the product whose coding is stored. productPK goes into both the delete
        /// filter and the new record, so calling this again for the same product and fpCode
        /// replaces the row instead of adding a second one. The selector fields and the row Tags
        /// must be set before the call. A slot whose selector is outside 1 to 6 is not touched
        /// here, so its six key fields keep whatever they held before and are written as they are.
        /// </summary>
        private void submitSHCoding(long productPK)
        {
            // Row 1 (txtkol1 to txtTafsili4_1) supplies the parent keys when pendingCount picks a
            // level. Only a box whose Text is exactly empty is changed; a box holding spaces keeps
            // them. These assignments set Text, while the lookups further down read each box's
            // Tag.
            if (txtkol1.Text == string.Empty)
                txtkol1.Text = "0";

            if (txtMoeen1.Text == string.Empty)
                txtMoeen1.Text = "0";

            if (txtTafsili1_1.Text == string.Empty)
                txtTafsili1_1.Text = "0";

            if (txtTafsili2_1.Text == string.Empty)
                txtTafsili2_1.Text = "0";

            if (txtTafsili3_1.Text == string.Empty)
                txtTafsili3_1.Text = "0";

            if (txtTafsili4_1.Text == string.Empty)
                txtTafsili4_1.Text = "0";


            // Row 2 belongs to the bf slot, whose keys are written to the bForoosh columns. Same
            // rule as row 1: only an exactly empty Text becomes "0".
            if (txtkol2.Text == string.Empty)
                txtkol2.Text = "0";

            if (txtMoeen2.Text == string.Empty)
                txtMoeen2.Text = "0";

            if (txtTafsili1_2.Text == string.Empty)
                txtTafsili1_2.Text = "0";

            if (txtTafsili2_2.Text == string.Empty)
                txtTafsili2_2.Text = "0";

            if (txtTafsili3_2.Text == string.Empty)
                txtTafsili3_2.Text = "0";

            if (txtTafsili4_2.Text == string.Empty)
                txtTafsili4_2.Text = "0";




            // Row 3 belongs to the k slot, written to the kharid columns. The row numbers follow
            // the box layout, not the order in which the slots are resolved below, where k comes
            // before bf.
            if (txtkol3.Text == string.Empty)
                txtkol3.Text = "0";

            if (txtMoeen3.Text == string.Empty)
                txtMoeen3.Text = "0";

            if (txtTafsili1_3.Text == string.Empty)
                txtTafsili1_3.Text = "0";

            if (txtTafsili2_3.Text == string.Empty)
                txtTafsili2_3.Text = "0";

            if (txtTafsili3_3.Text == string.Empty)
                txtTafsili3_3.Text = "0";

            if (txtTafsili4_3.Text == string.Empty)
                txtTafsili4_3.Text = "0";

            // Row 4 belongs to the bk slot and the bkharid columns.
            if (txtkol4.Text == string.Empty)
                txtkol4.Text = "0";

            if (txtMoeen4.Text == string.Empty)
                txtMoeen4.Text = "0";

            if (txtTafsili1_4.Text == string.Empty)
                txtTafsili1_4.Text = "0";

            if (txtTafsili2_4.Text == string.Empty)
                txtTafsili2_4.Text = "0";

            if (txtTafsili3_4.Text == string.Empty)
                txtTafsili3_4.Text = "0";

            if (txtTafsili4_4.Text == string.Empty)
                txtTafsili4_4.Text = "0";



            // Row 5 belongs to the tf slot and the tForoosh columns.
            if (txtkol5.Text == string.Empty)
                txtkol5.Text = "0";

            if (txtMoeen5.Text == string.Empty)
                txtMoeen5.Text = "0";

            if (txtTafsili1_5.Text == string.Empty)
                txtTafsili1_5.Text = "0";

            if (txtTafsili2_5.Text == string.Empty)
                txtTafsili2_5.Text = "0";

            if (txtTafsili3_5.Text == string.Empty)
                txtTafsili3_5.Text = "0";

            if (txtTafsili4_5.Text == string.Empty)
                txtTafsili4_5.Text = "0";




            // Row 6 belongs to the tbf slot and the tbForoosh columns.
            if (txtkol6.Text == string.Empty)
                txtkol6.Text = "0";

            if (txtMoeen6.Text == string.Empty)
                txtMoeen6.Text = "0";

            if (txtTafsili1_6.Text == string.Empty)
                txtTafsili1_6.Text = "0";

            if (txtTafsili2_6.Text == string.Empty)
                txtTafsili2_6.Text = "0";

            if (txtTafsili3_6.Text == string.Empty)
                txtTafsili3_6.Text = "0";

            if (txtTafsili4_6.Text == string.Empty)
                txtTafsili4_6.Text = "0";



            // Row 7 belongs to the tk slot and the tKharid columns.
            if (txtkol7.Text == string.Empty)
                txtkol7.Text = "0";

            if (txtMoeen7.Text == string.Empty)
                txtMoeen7.Text = "0";

            if (txtTafsili1_7.Text == string.Empty)
                txtTafsili1_7.Text = "0";

            if (txtTafsili2_7.Text == string.Empty)
                txtTafsili2_7.Text = "0";

            if (txtTafsili3_7.Text == string.Empty)
                txtTafsili3_7.Text = "0";

            if (txtTafsili4_7.Text == string.Empty)
                txtTafsili4_7.Text = "0";



            // Row 8 belongs to the tbk slot and the tbKharid columns; it is the last row of the
            // first eight, which are read by the slots that have no af prefix.
            if (txtkol8.Text == string.Empty)
                txtkol8.Text = "0";

            if (txtMoeen8.Text == string.Empty)
                txtMoeen8.Text = "0";

            if (txtTafsili1_8.Text == string.Empty)
                txtTafsili1_8.Text = "0";

            if (txtTafsili2_8.Text == string.Empty)
                txtTafsili2_8.Text = "0";

            if (txtTafsili3_8.Text == string.Empty)
                txtTafsili3_8.Text = "0";

            if (txtTafsili4_8.Text == string.Empty)
                txtTafsili4_8.Text = "0";



            // Rows 9 to 12 hold the parents of the af- slots, aff, afbf, afk and afbk. They are read
            // when those slots are 2 to 6.
            if (txtkol9.Text == string.Empty)
                txtkol9.Text = "0";

            if (txtMoeen9.Text == string.Empty)
                txtMoeen9.Text = "0";

            if (txtTafsili1_9.Text == string.Empty)
                txtTafsili1_9.Text = "0";

            if (txtTafsili2_9.Text == string.Empty)
                txtTafsili2_9.Text = "0";

            if (txtTafsili3_9.Text == string.Empty)
                txtTafsili3_9.Text = "0";

            if (txtTafsili4_9.Text == string.Empty)
                txtTafsili4_9.Text = "0";





            if (txtkol10.Text == string.Empty)
                txtkol10.Text = "0";

            if (txtMoeen10.Text == string.Empty)
                txtMoeen10.Text = "0";

            if (txtTafsili1_10.Text == string.Empty)
                txtTafsili1_10.Text = "0";

            if (txtTafsili2_10.Text == string.Empty)
                txtTafsili2_10.Text = "0";

            if (txtTafsili3_10.Text == string.Empty)
                txtTafsili3_10.Text = "0";

            if (txtTafsili4_10.Text == string.Empty)
                txtTafsili4_10.Text = "0";



            if (txtkol11.Text == string.Empty)
                txtkol11.Text = "0";

            if (txtMoeen11.Text == string.Empty)
                txtMoeen11.Text = "0";

            if (txtTafsili1_11.Text == string.Empty)
                txtTafsili1_11.Text = "0";

            if (txtTafsili2_11.Text == string.Empty)
                txtTafsili2_11.Text = "0";

            if (txtTafsili3_11.Text == string.Empty)
                txtTafsili3_11.Text = "0";

            if (txtTafsili4_11.Text == string.Empty)
                txtTafsili4_11.Text = "0";



            if (txtkol12.Text == string.Empty)
                txtkol12.Text = "0";

            if (txtMoeen12.Text == string.Empty)
                txtMoeen12.Text = "0";

            if (txtTafsili1_12.Text == string.Empty)
                txtTafsili1_12.Text = "0";

            if (txtTafsili2_12.Text == string.Empty)
                txtTafsili2_12.Text = "0";

            if (txtTafsili3_12.Text == string.Empty)
                txtTafsili3_12.Text = "0";

            if (txtTafsili4_12.Text == string.Empty)
                txtTafsili4_12.Text = "0";





            // temptable is reused by every lookup below. Each branch replaces it with a fresh
            // query result before reading Rows[0], so a result from one slot is never read by
            // another. The empty table created here is replaced by the first branch that runs.
            System.Data.DataTable temptable = new System.Data.DataTable();
            // pendingCount picks how deep the f chain goes: 1 kol, 2 moeen, 3 tafsili1, 4
            // tafsili2, 5 tafsili3, 6 tafsili4. The six checks are separate ifs, but none of them
            // changes pendingCount, so at most one runs. Any other value, 0 included, runs none,
            // and fKol to fTafsili4 keep their current values.
            if (pendingCount == 1)
            {
                // A kol needs no parent, so it is searched by code and fpCode alone. Rows[0] needs
                // at least one match; with none, indexing the empty result throws before anything
                // has been deleted. With several matches only the first row's pk is kept. The code
                // is converted to long before it is placed in the SQL text, so a value
                // Convert.ToInt64 cannot read throws before the query is sent.
                temptable = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                fKol = Convert.ToInt64(temptable.Rows[0]["pk"]);

                // The levels under the chosen one are set to zero so the stored chain ends at kol;
                // without this, deeper keys from an earlier call would stay in these fields and be
                // written with the new kol.
                fMoeen = 0;
                fTafsili1 = 0;
                fTafsili2 = 0;
                fTafsili3 = 0;
                fTafsili4 = 0;
            }
            if (pendingCount == 2)
            {
                // The moeen search is limited to the kolpk taken from txtkol1.Tag, and that same
                // Tag becomes fKol, so the stored kol is the one the moeen was found under. A null
                // Tag converts to 0 through Convert.ToInt64(object), which then filters on kolpk =
                // 0.
                temptable = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol1.Tag) + " and fpCode = " + PublicVars.fpCode);
                fKol = Convert.ToInt64(txtkol1.Tag);
                fMoeen = Convert.ToInt64(temptable.Rows[0]["pk"]);

                fTafsili1 = 0;
                fTafsili2 = 0;
                fTafsili3 = 0;
                fTafsili4 = 0;
            }

            if (pendingCount == 3)
            {
                // tafsili1 is searched by code and fpCode only, with no parent filter, unlike
                // moeen and the deeper tafsili levels. fKol and fMoeen are copied from the row 1
                // Tags as they stand and are not checked against the tafsili1 that was found.
                temptable = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                fKol = Convert.ToInt64(txtkol1.Tag);
                fMoeen = Convert.ToInt64(txtMoeen1.Tag);
                fTafsili1 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                fTafsili2 = 0;
                fTafsili3 = 0;
                fTafsili4 = 0;
            }

            if (pendingCount == 4)
            {
                // Example: nTextBox1 holds 12 and txtTafsili1_1.Tag is 40. The query becomes
                // select pk from tafsili2 where code = 12 and tafsili1pk =  40 and fpCode =
                // followed by the current fpCode. If it returns pk 705, the f chain is kol and
                // moeen from the row 1 Tags, fTafsili1 = 40, fTafsili2 = 705, and fTafsili3 and
                // fTafsili4 = 0.
                temptable = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_1.Tag) + " and fpCode = " + PublicVars.fpCode);
                fKol = Convert.ToInt64(txtkol1.Tag);
                fMoeen = Convert.ToInt64(txtMoeen1.Tag);
                fTafsili1 = Convert.ToInt64(txtTafsili1_1.Tag);
                fTafsili2 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                fTafsili3 = 0;
                fTafsili4 = 0;
            }

            if (pendingCount == 5)
            {
                // Level 5 searches tafsili3 under txtTafsili2_1.Tag; the four keys above it are
                // copied from the row 1 Tags and only fTafsili4 is cleared.
                temptable = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_1.Tag) + " and fpCode = " + PublicVars.fpCode);
                fKol = Convert.ToInt64(txtkol1.Tag);
                fMoeen = Convert.ToInt64(txtMoeen1.Tag);
                fTafsili1 = Convert.ToInt64(txtTafsili1_1.Tag);
                fTafsili2 = Convert.ToInt64(txtTafsili2_1.Tag);
                fTafsili3 = Convert.ToInt64(temptable.Rows[0]["pk"]);
                fTafsili4 = 0;
            }

            if (pendingCount == 6)
            {
                // At level 6 no key is zeroed: the first five come from the row 1 Tags and the
                // tafsili4 key comes from the query under txtTafsili3_1.Tag, so each of those five
                // Tags must hold the right key for the chain to be consistent.
                temptable = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_1.Tag) + " and fpCode = " + PublicVars.fpCode);
                fKol = Convert.ToInt64(txtkol1.Tag);
                fMoeen = Convert.ToInt64(txtMoeen1.Tag);
                fTafsili1 = Convert.ToInt64(txtTafsili1_1.Tag);
                fTafsili2 = Convert.ToInt64(txtTafsili2_1.Tag);
                fTafsili3 = Convert.ToInt64(txtTafsili3_1.Tag);
                fTafsili4 = Convert.ToInt64(temptable.Rows[0]["pk"]);
            }
            // k follows the same 1 to 6 pattern as pendingCount but reads row 3, and its keys go
            // to the kharid columns. It is checked independently of pendingCount, so several slots
            // can be resolved in one call, each looking up the same nTextBox1 code in its own
            // table.
            if (k == 1)
            {
                temptable = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                kKol = Convert.ToInt64(temptable.Rows[0]["pk"]);

                kMoeen = 0;
                kTafsili1 = 0;
                kTafsili2 = 0;
                kTafsili3 = 0;
                kTafsili4 = 0;
            }
            if (k == 2)
            {
                // The moeen search for this slot is bounded by txtkol3.Tag, the same key stored as
                // kKol; reading another row's kol here would pair the moeen with a kol the k chain
                // does not store.
                temptable = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol3.Tag) + " and fpCode = " + PublicVars.fpCode);
                kKol = Convert.ToInt64(txtkol3.Tag);
                kMoeen = Convert.ToInt64(temptable.Rows[0]["pk"]);

                kTafsili1 = 0;
                kTafsili2 = 0;
                kTafsili3 = 0;
                kTafsili4 = 0;
            }

            if (k == 3)
            {
                // As in every slot, the tafsili1 search has no parent filter; kKol and kMoeen come
                // from the row 3 Tags.
                temptable = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                kKol = Convert.ToInt64(txtkol3.Tag);
                kMoeen = Convert.ToInt64(txtMoeen3.Tag);
                kTafsili1 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                kTafsili2 = 0;
                kTafsili3 = 0;
                kTafsili4 = 0;
            }



            if (k == 4)
            {
                // The tafsili2 search is bounded by txtTafsili1_3.Tag, which is also stored as
                // kTafsili1, so the two saved keys always form a parent and child pair from the
                // query's point of view.
                temptable = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_3.Tag) + " and fpCode = " + PublicVars.fpCode);
                kKol = Convert.ToInt64(txtkol3.Tag);
                kMoeen = Convert.ToInt64(txtMoeen3.Tag);
                kTafsili1 = Convert.ToInt64(txtTafsili1_3.Tag);
                kTafsili2 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                kTafsili3 = 0;
                kTafsili4 = 0;
            }
            if (k == 5)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_3.Tag) + " and fpCode = " + PublicVars.fpCode);
                kKol = Convert.ToInt64(txtkol3.Tag);
                kMoeen = Convert.ToInt64(txtMoeen3.Tag);
                kTafsili1 = Convert.ToInt64(txtTafsili1_3.Tag);
                kTafsili2 = Convert.ToInt64(txtTafsili2_3.Tag);
                kTafsili3 = Convert.ToInt64(temptable.Rows[0]["pk"]);
                kTafsili4 = 0;
            }

            if (k == 6)
            {
                // Level 6 for k reads five row 3 Tags and one query result; nothing is zeroed.
                temptable = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_3.Tag) + " and fpCode = " + PublicVars.fpCode);
                kKol = Convert.ToInt64(txtkol3.Tag);
                kMoeen = Convert.ToInt64(txtMoeen3.Tag);
                kTafsili1 = Convert.ToInt64(txtTafsili1_3.Tag);
                kTafsili2 = Convert.ToInt64(txtTafsili2_3.Tag);
                kTafsili3 = Convert.ToInt64(txtTafsili3_3.Tag);
                kTafsili4 = Convert.ToInt64(temptable.Rows[0]["pk"]);
            }




            // bf reads row 2 and writes the bForoosh columns, although it is resolved after k,
            // which reads row 3. The order among slots does not change the result, since each slot
            // writes only its own six fields and every branch queries afresh.
            if (bf == 1)
            {
                temptable = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                // With bf equal to 1 only bfKol comes from the database; no row 2 Tag is read.
                bfKol = Convert.ToInt64(temptable.Rows[0]["pk"]);

                bfMoeen = 0;
                bfTafsili1 = 0;
                bfTafsili2 = 0;
                bfTafsili3 = 0;
                bfTafsili4 = 0;
            }
            if (bf == 2)
            {
                // The moeen search is bounded by txtkol2.Tag, which also becomes bfKol.
                temptable = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol2.Tag) + " and fpCode = " + PublicVars.fpCode);
                bfKol = Convert.ToInt64(txtkol2.Tag);
                bfMoeen = Convert.ToInt64(temptable.Rows[0]["pk"]);

                bfTafsili1 = 0;
                bfTafsili2 = 0;
                bfTafsili3 = 0;
                bfTafsili4 = 0;
            }

            if (bf == 3)
            {
                // tafsili1 has no parent filter; bfKol and bfMoeen are copied from the row 2 Tags.
                temptable = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                bfKol = Convert.ToInt64(txtkol2.Tag);
                bfMoeen = Convert.ToInt64(txtMoeen2.Tag);
                bfTafsili1 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                bfTafsili2 = 0;
                bfTafsili3 = 0;
                bfTafsili4 = 0;
            }



            if (bf == 4)
            {
                // The tafsili2 search is bounded by txtTafsili1_2.Tag, stored as bfTafsili1;
                // bfTafsili3 and bfTafsili4 are cleared.
                temptable = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_2.Tag) + " and fpCode = " + PublicVars.fpCode);
                bfKol = Convert.ToInt64(txtkol2.Tag);
                bfMoeen = Convert.ToInt64(txtMoeen2.Tag);
                bfTafsili1 = Convert.ToInt64(txtTafsili1_2.Tag);
                bfTafsili2 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                bfTafsili3 = 0;
                bfTafsili4 = 0;
            }
            if (bf == 5)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_2.Tag) + " and fpCode = " + PublicVars.fpCode);
                bfKol = Convert.ToInt64(txtkol2.Tag);
                bfMoeen = Convert.ToInt64(txtMoeen2.Tag);
                bfTafsili1 = Convert.ToInt64(txtTafsili1_2.Tag);
                bfTafsili2 = Convert.ToInt64(txtTafsili2_2.Tag);
                bfTafsili3 = Convert.ToInt64(temptable.Rows[0]["pk"]);
                bfTafsili4 = 0;
            }

            if (bf == 6)
            {
                // Level 6 for bf: five keys from the row 2 Tags and the tafsili4 key from the
                // query under txtTafsili3_2.Tag.
                temptable = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_2.Tag) + " and fpCode = " + PublicVars.fpCode);
                bfKol = Convert.ToInt64(txtkol2.Tag);
                bfMoeen = Convert.ToInt64(txtMoeen2.Tag);
                bfTafsili1 = Convert.ToInt64(txtTafsili1_2.Tag);
                bfTafsili2 = Convert.ToInt64(txtTafsili2_2.Tag);
                bfTafsili3 = Convert.ToInt64(txtTafsili3_2.Tag);
                bfTafsili4 = Convert.ToInt64(temptable.Rows[0]["pk"]);
            }



            // bk reads row 4 and writes the bkharid columns; values outside 1 to 6 leave bkKol to
            // bkTafsili4 unchanged.
            if (bk == 1)
            {
                temptable = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                bkKol = Convert.ToInt64(temptable.Rows[0]["pk"]);

                bkMoeen = 0;
                bkTafsili1 = 0;
                bkTafsili2 = 0;
                bkTafsili3 = 0;
                bkTafsili4 = 0;
            }
            if (bk == 2)
            {
                // The moeen search is bounded by txtkol4.Tag, which also becomes bkKol.
                temptable = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol4.Tag) + " and fpCode = " + PublicVars.fpCode);
                bkKol = Convert.ToInt64(txtkol4.Tag);
                bkMoeen = Convert.ToInt64(temptable.Rows[0]["pk"]);

                bkTafsili1 = 0;
                bkTafsili2 = 0;
                bkTafsili3 = 0;
                bkTafsili4 = 0;
            }

            if (bk == 3)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                bkKol = Convert.ToInt64(txtkol4.Tag);
                bkMoeen = Convert.ToInt64(txtMoeen4.Tag);
                bkTafsili1 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                bkTafsili2 = 0;
                bkTafsili3 = 0;
                bkTafsili4 = 0;
            }



            if (bk == 4)
            {
                // The tafsili2 search is bounded by txtTafsili1_4.Tag, stored as bkTafsili1.
                temptable = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_4.Tag) + " and fpCode = " + PublicVars.fpCode);
                bkKol = Convert.ToInt64(txtkol4.Tag);
                bkMoeen = Convert.ToInt64(txtMoeen4.Tag);
                bkTafsili1 = Convert.ToInt64(txtTafsili1_4.Tag);
                bkTafsili2 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                bkTafsili3 = 0;
                bkTafsili4 = 0;
            }
            if (bk == 5)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_4.Tag) + " and fpCode = " + PublicVars.fpCode);
                bkKol = Convert.ToInt64(txtkol4.Tag);
                bkMoeen = Convert.ToInt64(txtMoeen4.Tag);
                bkTafsili1 = Convert.ToInt64(txtTafsili1_4.Tag);
                bkTafsili2 = Convert.ToInt64(txtTafsili2_4.Tag);
                bkTafsili3 = Convert.ToInt64(temptable.Rows[0]["pk"]);
                bkTafsili4 = 0;
            }

            if (bk == 6)
            {
                // Level 6 for bk: five keys from the row 4 Tags and the tafsili4 key from the
                // query under txtTafsili3_4.Tag.
                temptable = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_4.Tag) + " and fpCode = " + PublicVars.fpCode);
                bkKol = Convert.ToInt64(txtkol4.Tag);
                bkMoeen = Convert.ToInt64(txtMoeen4.Tag);
                bkTafsili1 = Convert.ToInt64(txtTafsili1_4.Tag);
                bkTafsili2 = Convert.ToInt64(txtTafsili2_4.Tag);
                bkTafsili3 = Convert.ToInt64(txtTafsili3_4.Tag);
                bkTafsili4 = Convert.ToInt64(temptable.Rows[0]["pk"]);
            }




            // tf reads row 5 and writes the tForoosh columns.
            if (tf == 1)
            {
                temptable = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                tfKol = Convert.ToInt64(temptable.Rows[0]["pk"]);

                tfMoeen = 0;
                tfTafsili1 = 0;
                tfTafsili2 = 0;
                tfTafsili3 = 0;
                tfTafsili4 = 0;
            }
            if (tf == 2)
            {
                // The moeen search is bounded by txtkol5.Tag, which also becomes tfKol.
                temptable = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol5.Tag) + " and fpCode = " + PublicVars.fpCode);
                tfKol = Convert.ToInt64(txtkol5.Tag);
                tfMoeen = Convert.ToInt64(temptable.Rows[0]["pk"]);

                tfTafsili1 = 0;
                tfTafsili2 = 0;
                tfTafsili3 = 0;
                tfTafsili4 = 0;
            }

            if (tf == 3)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                tfKol = Convert.ToInt64(txtkol5.Tag);
                tfMoeen = Convert.ToInt64(txtMoeen5.Tag);
                tfTafsili1 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                tfTafsili2 = 0;
                tfTafsili3 = 0;
                tfTafsili4 = 0;
            }



            if (tf == 4)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_5.Tag) + " and fpCode = " + PublicVars.fpCode);
                tfKol = Convert.ToInt64(txtkol5.Tag);
                tfMoeen = Convert.ToInt64(txtMoeen5.Tag);
                tfTafsili1 = Convert.ToInt64(txtTafsili1_5.Tag);
                tfTafsili2 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                tfTafsili3 = 0;
                tfTafsili4 = 0;
            }
            if (tf == 5)
            {
                // Example: tf is 5, nTextBox1 holds 30 and the row 5 Tags hold kol 1, moeen 8,
                // tafsili1 40 and tafsili2 52. The query looks for tafsili3 code 30 under
                // tafsili2pk 52; if it finds pk 611, the tf chain becomes 1, 8, 40, 52, 611, 0.
                temptable = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_5.Tag) + " and fpCode = " + PublicVars.fpCode);
                tfKol = Convert.ToInt64(txtkol5.Tag);
                tfMoeen = Convert.ToInt64(txtMoeen5.Tag);
                tfTafsili1 = Convert.ToInt64(txtTafsili1_5.Tag);
                tfTafsili2 = Convert.ToInt64(txtTafsili2_5.Tag);
                tfTafsili3 = Convert.ToInt64(temptable.Rows[0]["pk"]);
                tfTafsili4 = 0;
            }

            if (tf == 6)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_5.Tag) + " and fpCode = " + PublicVars.fpCode);
                tfKol = Convert.ToInt64(txtkol5.Tag);
                tfMoeen = Convert.ToInt64(txtMoeen5.Tag);
                tfTafsili1 = Convert.ToInt64(txtTafsili1_5.Tag);
                tfTafsili2 = Convert.ToInt64(txtTafsili2_5.Tag);
                tfTafsili3 = Convert.ToInt64(txtTafsili3_5.Tag);
                tfTafsili4 = Convert.ToInt64(temptable.Rows[0]["pk"]);
            }



            // tbf reads row 6 and writes the tbForoosh columns.
            if (tbf == 1)
            {
                temptable = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                tbfKol = Convert.ToInt64(temptable.Rows[0]["pk"]);

                tbfMoeen = 0;
                tbfTafsili1 = 0;
                tbfTafsili2 = 0;
                tbfTafsili3 = 0;
                tbfTafsili4 = 0;
            }
            if (tbf == 2)
            {
                temptable = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol6.Tag) + " and fpCode = " + PublicVars.fpCode);
                tbfKol = Convert.ToInt64(txtkol6.Tag);
                tbfMoeen = Convert.ToInt64(temptable.Rows[0]["pk"]);

                tbfTafsili1 = 0;
                tbfTafsili2 = 0;
                tbfTafsili3 = 0;
                tbfTafsili4 = 0;
            }

            if (tbf == 3)
            {
                // tafsili1 has no parent filter; tbfKol and tbfMoeen are copied from the row 6
                // Tags.
                temptable = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                tbfKol = Convert.ToInt64(txtkol6.Tag);
                tbfMoeen = Convert.ToInt64(txtMoeen6.Tag);
                tbfTafsili1 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                tbfTafsili2 = 0;
                tbfTafsili3 = 0;
                tbfTafsili4 = 0;
            }



            if (tbf == 4)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_6.Tag) + " and fpCode = " + PublicVars.fpCode);
                tbfKol = Convert.ToInt64(txtkol6.Tag);
                tbfMoeen = Convert.ToInt64(txtMoeen6.Tag);
                tbfTafsili1 = Convert.ToInt64(txtTafsili1_6.Tag);
                tbfTafsili2 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                tbfTafsili3 = 0;
                tbfTafsili4 = 0;
            }
            if (tbf == 5)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_6.Tag) + " and fpCode = " + PublicVars.fpCode);
                tbfKol = Convert.ToInt64(txtkol6.Tag);
                tbfMoeen = Convert.ToInt64(txtMoeen6.Tag);
                tbfTafsili1 = Convert.ToInt64(txtTafsili1_6.Tag);
                tbfTafsili2 = Convert.ToInt64(txtTafsili2_6.Tag);
                tbfTafsili3 = Convert.ToInt64(temptable.Rows[0]["pk"]);
                tbfTafsili4 = 0;
            }

            if (tbf == 6)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_6.Tag) + " and fpCode = " + PublicVars.fpCode);
                tbfKol = Convert.ToInt64(txtkol6.Tag);
                tbfMoeen = Convert.ToInt64(txtMoeen6.Tag);
                tbfTafsili1 = Convert.ToInt64(txtTafsili1_6.Tag);
                tbfTafsili2 = Convert.ToInt64(txtTafsili2_6.Tag);
                tbfTafsili3 = Convert.ToInt64(txtTafsili3_6.Tag);
                tbfTafsili4 = Convert.ToInt64(temptable.Rows[0]["pk"]);
            }



            // tk reads row 7 and writes the tKharid columns.
            if (tk == 1)
            {
                temptable = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                tkKol = Convert.ToInt64(temptable.Rows[0]["pk"]);

                tkMoeen = 0;
                tkTafsili1 = 0;
                tkTafsili2 = 0;
                tkTafsili3 = 0;
                tkTafsili4 = 0;
            }
            if (tk == 2)
            {
                // The moeen search is bounded by txtkol7.Tag, which also becomes tkKol.
                temptable = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol7.Tag) + " and fpCode = " + PublicVars.fpCode);
                tkKol = Convert.ToInt64(txtkol7.Tag);
                tkMoeen = Convert.ToInt64(temptable.Rows[0]["pk"]);

                tkTafsili1 = 0;
                tkTafsili2 = 0;
                tkTafsili3 = 0;
                tkTafsili4 = 0;
            }

            if (tk == 3)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                tkKol = Convert.ToInt64(txtkol7.Tag);
                tkMoeen = Convert.ToInt64(txtMoeen7.Tag);
                tkTafsili1 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                tkTafsili2 = 0;
                tkTafsili3 = 0;
                tkTafsili4 = 0;
            }



            if (tk == 4)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_7.Tag) + " and fpCode = " + PublicVars.fpCode);
                tkKol = Convert.ToInt64(txtkol7.Tag);
                tkMoeen = Convert.ToInt64(txtMoeen7.Tag);
                tkTafsili1 = Convert.ToInt64(txtTafsili1_7.Tag);
                tkTafsili2 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                tkTafsili3 = 0;
                tkTafsili4 = 0;
            }
            if (tk == 5)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_7.Tag) + " and fpCode = " + PublicVars.fpCode);
                tkKol = Convert.ToInt64(txtkol7.Tag);
                tkMoeen = Convert.ToInt64(txtMoeen7.Tag);
                tkTafsili1 = Convert.ToInt64(txtTafsili1_7.Tag);
                tkTafsili2 = Convert.ToInt64(txtTafsili2_7.Tag);
                tkTafsili3 = Convert.ToInt64(temptable.Rows[0]["pk"]);
                tkTafsili4 = 0;
            }

            if (tk == 6)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_7.Tag) + " and fpCode = " + PublicVars.fpCode);
                tkKol = Convert.ToInt64(txtkol7.Tag);
                tkMoeen = Convert.ToInt64(txtMoeen7.Tag);
                tkTafsili1 = Convert.ToInt64(txtTafsili1_7.Tag);
                tkTafsili2 = Convert.ToInt64(txtTafsili2_7.Tag);
                tkTafsili3 = Convert.ToInt64(txtTafsili3_7.Tag);
                tkTafsili4 = Convert.ToInt64(temptable.Rows[0]["pk"]);
            }




            // tbk reads row 8 and writes the tbKharid columns.
            if (tbk == 1)
            {
                temptable = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                tbkKol = Convert.ToInt64(temptable.Rows[0]["pk"]);

                tbkMoeen = 0;
                tbkTafsili1 = 0;
                tbkTafsili2 = 0;
                tbkTafsili3 = 0;
                tbkTafsili4 = 0;
            }
            if (tbk == 2)
            {
                temptable = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol8.Tag) + " and fpCode = " + PublicVars.fpCode);
                tbkKol = Convert.ToInt64(txtkol8.Tag);
                tbkMoeen = Convert.ToInt64(temptable.Rows[0]["pk"]);

                tbkTafsili1 = 0;
                tbkTafsili2 = 0;
                tbkTafsili3 = 0;
                tbkTafsili4 = 0;
            }

            if (tbk == 3)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                tbkKol = Convert.ToInt64(txtkol8.Tag);
                tbkMoeen = Convert.ToInt64(txtMoeen8.Tag);
                tbkTafsili1 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                tbkTafsili2 = 0;
                tbkTafsili3 = 0;
                tbkTafsili4 = 0;
            }



            if (tbk == 4)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_8.Tag) + " and fpCode = " + PublicVars.fpCode);
                tbkKol = Convert.ToInt64(txtkol8.Tag);
                tbkMoeen = Convert.ToInt64(txtMoeen8.Tag);
                tbkTafsili1 = Convert.ToInt64(txtTafsili1_8.Tag);
                tbkTafsili2 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                tbkTafsili3 = 0;
                tbkTafsili4 = 0;
            }
            if (tbk == 5)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_8.Tag) + " and fpCode = " + PublicVars.fpCode);
                tbkKol = Convert.ToInt64(txtkol8.Tag);
                tbkMoeen = Convert.ToInt64(txtMoeen8.Tag);
                tbkTafsili1 = Convert.ToInt64(txtTafsili1_8.Tag);
                tbkTafsili2 = Convert.ToInt64(txtTafsili2_8.Tag);
                tbkTafsili3 = Convert.ToInt64(temptable.Rows[0]["pk"]);
                tbkTafsili4 = 0;
            }

            if (tbk == 6)
            {
                // Level 6 for tbk: five keys from the row 8 Tags and the tafsili4 key from the
                // query under txtTafsili3_8.Tag.
                temptable = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_8.Tag) + " and fpCode = " + PublicVars.fpCode);
                tbkKol = Convert.ToInt64(txtkol8.Tag);
                tbkMoeen = Convert.ToInt64(txtMoeen8.Tag);
                tbkTafsili1 = Convert.ToInt64(txtTafsili1_8.Tag);
                tbkTafsili2 = Convert.ToInt64(txtTafsili2_8.Tag);
                tbkTafsili3 = Convert.ToInt64(txtTafsili3_8.Tag);
                tbkTafsili4 = Convert.ToInt64(temptable.Rows[0]["pk"]);
            }





            // aff slot: the stored parent keys are read from row 9 Tags.
            if (aff == 1)
            {
                temptable = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                affKol = Convert.ToInt64(temptable.Rows[0]["pk"]);

                // Zeroing keeps an aff chain that ends at kol from carrying deeper keys left by an
                // earlier call.
                affMoeen = 0;
                affTafsili1 = 0;
                affTafsili2 = 0;
                affTafsili3 = 0;
                affTafsili4 = 0;
            }
            // The moeen lookup is limited to the kol in txtkol9.Tag.
            if (aff == 2)
            {
                temptable = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol9.Tag) + " and fpCode = " + PublicVars.fpCode);
                affKol = Convert.ToInt64(txtkol9.Tag);
                affMoeen = Convert.ToInt64(temptable.Rows[0]["pk"]);

                affTafsili1 = 0;
                affTafsili2 = 0;
                affTafsili3 = 0;
                affTafsili4 = 0;
            }

            // affKol and affMoeen come from txtkol9 and txtMoeen9.
            if (aff == 3)
            {
                // The tafsili1 search has no parent filter, as in the other slots, so the found
                // tafsili1 is not checked against the moeen stored from txtMoeen9.Tag.
                temptable = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                affKol = Convert.ToInt64(txtkol9.Tag);
                affMoeen = Convert.ToInt64(txtMoeen9.Tag);
                affTafsili1 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                affTafsili2 = 0;
                affTafsili3 = 0;
                affTafsili4 = 0;
            }



            // The query parent is txtTafsili1_9.Tag, the same key stored as affTafsili1.
            if (aff == 4)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_9.Tag) + " and fpCode = " + PublicVars.fpCode);
                affKol = Convert.ToInt64(txtkol9.Tag);
                affMoeen = Convert.ToInt64(txtMoeen9.Tag);
                affTafsili1 = Convert.ToInt64(txtTafsili1_9.Tag);
                affTafsili2 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                affTafsili3 = 0;
                affTafsili4 = 0;
            }
            // The query parent and the stored tafsili1 and tafsili2 keys come from row 9.
            if (aff == 5)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_9.Tag) + " and fpCode = " + PublicVars.fpCode);
                affKol = Convert.ToInt64(txtkol9.Tag);
                affMoeen = Convert.ToInt64(txtMoeen9.Tag);
                affTafsili1 = Convert.ToInt64(txtTafsili1_9.Tag);
                affTafsili2 = Convert.ToInt64(txtTafsili2_9.Tag);
                affTafsili3 = Convert.ToInt64(temptable.Rows[0]["pk"]);
                affTafsili4 = 0;
            }

            // The query parent is txtTafsili3_9.Tag. All stored parents come from row 9.
            if (aff == 6)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_9.Tag) + " and fpCode = " + PublicVars.fpCode);
                affKol = Convert.ToInt64(txtkol9.Tag);
                affMoeen = Convert.ToInt64(txtMoeen9.Tag);
                affTafsili1 = Convert.ToInt64(txtTafsili1_9.Tag);
                affTafsili2 = Convert.ToInt64(txtTafsili2_9.Tag);
                affTafsili3 = Convert.ToInt64(txtTafsili3_9.Tag);
                affTafsili4 = Convert.ToInt64(temptable.Rows[0]["pk"]);
            }




            // afbf slot: same layout as aff. Query parents and stored parents come from row 10.
            if (afbf == 1)
            {
                temptable = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                // With afbf equal to 1 only the kol key is looked up; the row 10 Tags are not
                // read.
                afbfKol = Convert.ToInt64(temptable.Rows[0]["pk"]);

                afbfMoeen = 0;
                afbfTafsili1 = 0;
                afbfTafsili2 = 0;
                afbfTafsili3 = 0;
                afbfTafsili4 = 0;
            }
            // The moeen lookup is limited to the kol in txtkol10.Tag.
            if (afbf == 2)
            {
                temptable = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol10.Tag) + " and fpCode = " + PublicVars.fpCode);
                afbfKol = Convert.ToInt64(txtkol10.Tag);
                afbfMoeen = Convert.ToInt64(temptable.Rows[0]["pk"]);

                afbfTafsili1 = 0;
                afbfTafsili2 = 0;
                afbfTafsili3 = 0;
                afbfTafsili4 = 0;
            }

            // Kol and moeen come from row 10 Tags.
            if (afbf == 3)
            {
                // The tafsili1 search has no parent filter; only the kol and moeen are taken from
                // row 10.
                temptable = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                afbfKol = Convert.ToInt64(txtkol10.Tag);
                afbfMoeen = Convert.ToInt64(txtMoeen10.Tag);
                afbfTafsili1 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                afbfTafsili2 = 0;
                afbfTafsili3 = 0;
                afbfTafsili4 = 0;
            }



            // This queries under txtTafsili1_10.Tag and stores it as tafsili1.
            if (afbf == 4)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_10.Tag) + " and fpCode = " + PublicVars.fpCode);
                afbfKol = Convert.ToInt64(txtkol10.Tag);
                afbfMoeen = Convert.ToInt64(txtMoeen10.Tag);
                afbfTafsili1 = Convert.ToInt64(txtTafsili1_10.Tag);
                afbfTafsili2 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                afbfTafsili3 = 0;
                afbfTafsili4 = 0;
            }
            // This queries under txtTafsili2_10.Tag. Stored parents come from row 10.
            if (afbf == 5)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_10.Tag) + " and fpCode = " + PublicVars.fpCode);
                afbfKol = Convert.ToInt64(txtkol10.Tag);
                afbfMoeen = Convert.ToInt64(txtMoeen10.Tag);
                afbfTafsili1 = Convert.ToInt64(txtTafsili1_10.Tag);
                afbfTafsili2 = Convert.ToInt64(txtTafsili2_10.Tag);
                afbfTafsili3 = Convert.ToInt64(temptable.Rows[0]["pk"]);
                afbfTafsili4 = 0;
            }

            // This queries under txtTafsili3_10.Tag. Stored parents come from row 10.
            if (afbf == 6)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_10.Tag) + " and fpCode = " + PublicVars.fpCode);
                afbfKol = Convert.ToInt64(txtkol10.Tag);
                afbfMoeen = Convert.ToInt64(txtMoeen10.Tag);
                afbfTafsili1 = Convert.ToInt64(txtTafsili1_10.Tag);
                afbfTafsili2 = Convert.ToInt64(txtTafsili2_10.Tag);
                afbfTafsili3 = Convert.ToInt64(txtTafsili3_10.Tag);
                afbfTafsili4 = Convert.ToInt64(temptable.Rows[0]["pk"]);
            }




            // afk slot: query parents and stored parents come from row 11.
            if (afk == 1)
            {
                temptable = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                // With afk equal to 1 only the kol key is looked up; the row 11 Tags are not read.
                afkKol = Convert.ToInt64(temptable.Rows[0]["pk"]);

                afkMoeen = 0;
                afkTafsili1 = 0;
                afkTafsili2 = 0;
                afkTafsili3 = 0;
                afkTafsili4 = 0;
            }
            // The moeen lookup is limited to the kol in txtkol11.Tag.
            if (afk == 2)
            {
                temptable = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol11.Tag) + " and fpCode = " + PublicVars.fpCode);
                afkKol = Convert.ToInt64(txtkol11.Tag);
                afkMoeen = Convert.ToInt64(temptable.Rows[0]["pk"]);

                afkTafsili1 = 0;
                afkTafsili2 = 0;
                afkTafsili3 = 0;
                afkTafsili4 = 0;
            }

            // Kol and moeen come from row 11 Tags.
            if (afk == 3)
            {
                // The tafsili1 search has no parent filter; only the kol and moeen are taken from
                // row 11.
                temptable = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                afkKol = Convert.ToInt64(txtkol11.Tag);
                afkMoeen = Convert.ToInt64(txtMoeen11.Tag);
                afkTafsili1 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                afkTafsili2 = 0;
                afkTafsili3 = 0;
                afkTafsili4 = 0;
            }



            // This queries under txtTafsili1_11.Tag and stores it.
            if (afk == 4)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_11.Tag) + " and fpCode = " + PublicVars.fpCode);
                afkKol = Convert.ToInt64(txtkol11.Tag);
                afkMoeen = Convert.ToInt64(txtMoeen11.Tag);
                afkTafsili1 = Convert.ToInt64(txtTafsili1_11.Tag);
                afkTafsili2 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                afkTafsili3 = 0;
                afkTafsili4 = 0;
            }
            // This queries under txtTafsili2_11.Tag. Stored parents come from row 11.
            if (afk == 5)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_11.Tag) + " and fpCode = " + PublicVars.fpCode);
                afkKol = Convert.ToInt64(txtkol11.Tag);
                afkMoeen = Convert.ToInt64(txtMoeen11.Tag);
                afkTafsili1 = Convert.ToInt64(txtTafsili1_11.Tag);
                afkTafsili2 = Convert.ToInt64(txtTafsili2_11.Tag);
                afkTafsili3 = Convert.ToInt64(temptable.Rows[0]["pk"]);
                afkTafsili4 = 0;
            }

            // This queries under txtTafsili3_11.Tag. Stored parents come from row 11.
            if (afk == 6)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_11.Tag) + " and fpCode = " + PublicVars.fpCode);
                afkKol = Convert.ToInt64(txtkol11.Tag);
                afkMoeen = Convert.ToInt64(txtMoeen11.Tag);
                afkTafsili1 = Convert.ToInt64(txtTafsili1_11.Tag);
                afkTafsili2 = Convert.ToInt64(txtTafsili2_11.Tag);
                afkTafsili3 = Convert.ToInt64(txtTafsili3_11.Tag);
                afkTafsili4 = Convert.ToInt64(temptable.Rows[0]["pk"]);
            }




            // afbk slot: query parents and stored parents come from row 12.
            if (afbk == 1)
            {
                temptable = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                // With afbk equal to 1 only the kol key is looked up; the row 12 Tags are not
                // read.
                afbkKol = Convert.ToInt64(temptable.Rows[0]["pk"]);

                afbkMoeen = 0;
                afbkTafsili1 = 0;
                afbkTafsili2 = 0;
                afbkTafsili3 = 0;
                afbkTafsili4 = 0;
            }
            // The moeen lookup is limited to the kol in txtkol12.Tag.
            if (afbk == 2)
            {
                temptable = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol12.Tag) + " and fpCode = " + PublicVars.fpCode);
                afbkKol = Convert.ToInt64(txtkol12.Tag);
                afbkMoeen = Convert.ToInt64(temptable.Rows[0]["pk"]);

                afbkTafsili1 = 0;
                afbkTafsili2 = 0;
                afbkTafsili3 = 0;
                afbkTafsili4 = 0;
            }

            // Kol and moeen come from row 12 Tags.
            if (afbk == 3)
            {
                // The tafsili1 search has no parent filter; only the kol and moeen are taken from
                // row 12.
                temptable = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + PublicVars.fpCode);
                afbkKol = Convert.ToInt64(txtkol12.Tag);
                afbkMoeen = Convert.ToInt64(txtMoeen12.Tag);
                afbkTafsili1 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                afbkTafsili2 = 0;
                afbkTafsili3 = 0;
                afbkTafsili4 = 0;
            }



            // This queries under txtTafsili1_12.Tag and stores it.
            if (afbk == 4)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_12.Tag) + " and fpCode = " + PublicVars.fpCode);
                afbkKol = Convert.ToInt64(txtkol12.Tag);
                afbkMoeen = Convert.ToInt64(txtMoeen12.Tag);
                afbkTafsili1 = Convert.ToInt64(txtTafsili1_12.Tag);
                afbkTafsili2 = Convert.ToInt64(temptable.Rows[0]["pk"]);

                afbkTafsili3 = 0;
                afbkTafsili4 = 0;
            }
            // This queries under txtTafsili2_12.Tag. Stored parents come from row 12.
            if (afbk == 5)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_12.Tag) + " and fpCode = " + PublicVars.fpCode);
                afbkKol = Convert.ToInt64(txtkol12.Tag);
                afbkMoeen = Convert.ToInt64(txtMoeen12.Tag);
                afbkTafsili1 = Convert.ToInt64(txtTafsili1_12.Tag);
                afbkTafsili2 = Convert.ToInt64(txtTafsili2_12.Tag);
                afbkTafsili3 = Convert.ToInt64(temptable.Rows[0]["pk"]);
                afbkTafsili4 = 0;
            }

            // This queries under txtTafsili3_12.Tag. Stored parents come from row 12.
            if (afbk == 6)
            {
                temptable = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_12.Tag) + " and fpCode = " + PublicVars.fpCode);
                afbkKol = Convert.ToInt64(txtkol12.Tag);
                afbkMoeen = Convert.ToInt64(txtMoeen12.Tag);
                afbkTafsili1 = Convert.ToInt64(txtTafsili1_12.Tag);
                afbkTafsili2 = Convert.ToInt64(txtTafsili2_12.Tag);
                afbkTafsili3 = Convert.ToInt64(txtTafsili3_12.Tag);
                afbkTafsili4 = Convert.ToInt64(temptable.Rows[0]["pk"]);
            }






            // The old coding is deleted only now, after every lookup above has succeeded, so a
            // code with no match throws before the product's stored row is touched. The filter
            // matches productPK and fpCode, so rows for the same product under another fpCode
            // stay.
            MainAction.PublicIUD("delete from shCoding where productPK = " + productPK + " and fpCode = " + PublicVars.fpCode);
            // MainDB.SHCoding is a single shared object: it is reset, filled field by field and
            // then written by Insert, so all its fields must be assigned between Reset and Insert.
            MainDB.SHCoding.Reset();
            // The key pair matches the delete filter above, so the new record takes the place of
            // the deleted one.
            MainDB.SHCoding.SHCoding_productPK = productPK;
            MainDB.SHCoding.SHCoding_fpCode = PublicVars.fpCode;
            // The f chain, resolved from pendingCount and row 1, fills the foroosh columns.
            MainDB.SHCoding.SHCoding_forooshKol = fKol;
            MainDB.SHCoding.SHCoding_forooshMoeen = fMoeen;
            MainDB.SHCoding.SHCoding_forooshTafsili1 = fTafsili1;
            MainDB.SHCoding.SHCoding_forooshTafsili2 = fTafsili2;
            MainDB.SHCoding.SHCoding_forooshTafsili3 = fTafsili3;
            MainDB.SHCoding.SHCoding_forooshTafsili4 = fTafsili4;
            // The bf chain (row 2) fills the bForoosh columns; the record lists bForoosh before
            // kharid, the reverse of the order in which k and bf were resolved.
            MainDB.SHCoding.SHCoding_bForooshKol = bfKol;
            MainDB.SHCoding.SHCoding_bForooshMoeen = bfMoeen;
            MainDB.SHCoding.SHCoding_bForooshTafsili1 = bfTafsili1;
            MainDB.SHCoding.SHCoding_bForooshTafsili2 = bfTafsili2;
            MainDB.SHCoding.SHCoding_bForooshTafsili3 = bfTafsili3;
            MainDB.SHCoding.SHCoding_bForooshTafsili4 = bfTafsili4;
            // The k chain (row 3) fills the kharid columns.
            MainDB.SHCoding.SHCoding_kharidKol = kKol;
            MainDB.SHCoding.SHCoding_kharidMoeen = kMoeen;
            MainDB.SHCoding.SHCoding_kharidTafsili1 = kTafsili1;
            MainDB.SHCoding.SHCoding_kharidTafsili2 = kTafsili2;
            MainDB.SHCoding.SHCoding_kharidTafsili3 = kTafsili3;
            MainDB.SHCoding.SHCoding_kharidTafsili4 = kTafsili4;
            // The bk chain (row 4) fills the bkharid columns.
            MainDB.SHCoding.SHCoding_bkharidKol = bkKol;
            MainDB.SHCoding.SHCoding_bkharidMoeen = bkMoeen;
            MainDB.SHCoding.SHCoding_bkharidTafsili1 = bkTafsili1;
            MainDB.SHCoding.SHCoding_bkharidTafsili2 = bkTafsili2;
            MainDB.SHCoding.SHCoding_bkharidTafsili3 = bkTafsili3;
            MainDB.SHCoding.SHCoding_bkharidTafsili4 = bkTafsili4;
            // The tf chain (row 5) fills the tForoosh columns.
            MainDB.SHCoding.SHCoding_tForooshKol = tfKol;
            MainDB.SHCoding.SHCoding_tForooshMoeen = tfMoeen;
            MainDB.SHCoding.SHCoding_tForooshTafsili1 = tfTafsili1;
            MainDB.SHCoding.SHCoding_tForooshTafsili2 = tfTafsili2;
            MainDB.SHCoding.SHCoding_tForooshTafsili3 = tfTafsili3;
            MainDB.SHCoding.SHCoding_tForooshTafsili4 = tfTafsili4;
            // The tbf chain (row 6) fills the tbForoosh columns.
            MainDB.SHCoding.SHCoding_tbForooshKol = tbfKol;
            MainDB.SHCoding.SHCoding_tbForooshMoeen = tbfMoeen;
            MainDB.SHCoding.SHCoding_tbForooshTafsili1 = tbfTafsili1;
            MainDB.SHCoding.SHCoding_tbForooshTafsili2 = tbfTafsili2;
            MainDB.SHCoding.SHCoding_tbForooshTafsili3 = tbfTafsili3;
            MainDB.SHCoding.SHCoding_tbForooshTafsili4 = tbfTafsili4;
            // The tk chain (row 7) fills the tKharid columns.
            MainDB.SHCoding.SHCoding_tKharidKol = tkKol;
            MainDB.SHCoding.SHCoding_tKharidMoeen = tkMoeen;
            MainDB.SHCoding.SHCoding_tKharidTafsili1 = tkTafsili1;
            MainDB.SHCoding.SHCoding_tKharidTafsili2 = tkTafsili2;
            MainDB.SHCoding.SHCoding_tKharidTafsili3 = tkTafsili3;
            MainDB.SHCoding.SHCoding_tKharidTafsili4 = tkTafsili4;
            // The tbk chain (row 8) fills the tbKharid columns.
            MainDB.SHCoding.SHCoding_tbKharidKol = tbkKol;
            MainDB.SHCoding.SHCoding_tbKharidMoeen = tbkMoeen;
            MainDB.SHCoding.SHCoding_tbKharidTafsili1 = tbkTafsili1;
            MainDB.SHCoding.SHCoding_tbKharidTafsili2 = tbkTafsili2;
            MainDB.SHCoding.SHCoding_tbKharidTafsili3 = tbkTafsili3;
            MainDB.SHCoding.SHCoding_tbKharidTafsili4 = tbkTafsili4;
            // The aff chain (row 9) fills the columns named after the slot itself, as do the three
            // af chains after it.
            MainDB.SHCoding.SHCoding_affKol = affKol;
            MainDB.SHCoding.SHCoding_affMoeen = affMoeen;
            MainDB.SHCoding.SHCoding_affTafsili1 = affTafsili1;
            MainDB.SHCoding.SHCoding_affTafsili2 = affTafsili2;
            MainDB.SHCoding.SHCoding_affTafsili3 = affTafsili3;
            MainDB.SHCoding.SHCoding_affTafsili4 = affTafsili4;
            // The afbf chain (row 10) fills the afbf columns.
            MainDB.SHCoding.SHCoding_afbfKol = afbfKol;
            MainDB.SHCoding.SHCoding_afbfMoeen = afbfMoeen;
            MainDB.SHCoding.SHCoding_afbfTafsili1 = afbfTafsili1;
            MainDB.SHCoding.SHCoding_afbfTafsili2 = afbfTafsili2;
            MainDB.SHCoding.SHCoding_afbfTafsili3 = afbfTafsili3;
            MainDB.SHCoding.SHCoding_afbfTafsili4 = afbfTafsili4;
            // The afk chain (row 11) fills the afk columns.
            MainDB.SHCoding.SHCoding_afkKol = afkKol;
            MainDB.SHCoding.SHCoding_afkMoeen = afkMoeen;
            MainDB.SHCoding.SHCoding_afkTafsili1 = afkTafsili1;
            MainDB.SHCoding.SHCoding_afkTafsili2 = afkTafsili2;
            MainDB.SHCoding.SHCoding_afkTafsili3 = afkTafsili3;
            MainDB.SHCoding.SHCoding_afkTafsili4 = afkTafsili4;
            // The afbk chain (row 12) fills the afbk columns.
            MainDB.SHCoding.SHCoding_afbkKol = afbkKol;
            MainDB.SHCoding.SHCoding_afbkMoeen = afbkMoeen;
            MainDB.SHCoding.SHCoding_afbkTafsili1 = afbkTafsili1;
            MainDB.SHCoding.SHCoding_afbkTafsili2 = afbkTafsili2;
            MainDB.SHCoding.SHCoding_afbkTafsili3 = afbkTafsili3;
            MainDB.SHCoding.SHCoding_afbkTafsili4 = afbkTafsili4;
            // Insert writes the assembled record through PublicVars.publicConString. Levels below
            // each chosen one are stored as 0, and a slot whose selector was outside 1 to 6
            // contributes whatever its fields held before this call.
            MainDB.SHCoding.Insert(PublicVars.publicConString);
        }
    }
}
