/*
 * Resolves and saves the account keys for one product and one fpCode from a grid of twelve rows,
 * each with a kol, a moeen and four tafsili text boxes. For every row it works out how deep the
 * filled-in levels go and calls Class1.CreateMaliCodes2 with that row's Tag keys, nTextBox1's code
 * and textBox1's trimmed text. It then selects the pk of the record holding nTextBox1's code at
 * that depth and builds six keys: Tags above that depth, the found pk at it, and zeros below. The
 * twelve depth counters and the 72 resulting keys are form members, not locals, and a completed
 * call assigns every one of them. Last, the product's existing shCoding rows for fpCode are
 * deleted, and MainDB.SHCoding is reset, filled with the 72 keys and inserted.
 */
#pragma warning disable
using System;

using System.Data;
using System.Windows.Forms;

using Public;
using Public.DBManagement;
using MainDB = Public.DBManagement.MainDB;


namespace CarFix.CarDossiers
{
    public partial class Khadamat : Form
    {
        #region Event


        #region CodingSHCoding


        /// <summary>
        /// Control runs in three phases whose order matters. First the twelve rows are normalised,
        /// classified and each passed once to Class1.CreateMaliCodes2. Then each row's keys are
        /// looked up, and only after that is the old shCoding data deleted and the new record
        /// inserted. Every lookup reads Rows[0] and the delete comes after all of them, so a lookup
        /// that finds nothing throws before the delete and leaves stored shCoding data as it was;
        /// by then all twelve CreateMaliCodes2 calls have already been made. productPK and fpCode
        /// pass unchanged into every call, every query, the delete and the new record.
        /// </summary>
        private void submitSHCoding(long productPK, long fpCode)
        {
            #region Cheking Input Value

            // Every one of the 72 boxes is normalised first, and because this writes to the
            // controls, the user sees the "0" afterwards. The test is an exact comparison with no
            // Trim, so a box holding only spaces is left alone and later counts as filled: "  " is
            // not empty here, and its Trim() is "", not "0". From this point on, an unset level
            // means a Text that trims to exactly "0".
            if (txtkol1.Text == string.Empty) { txtkol1.Text = "0"; }
            if (txtMoeen1.Text == string.Empty) { txtMoeen1.Text = "0"; }
            if (txtTafsili1_1.Text == string.Empty) { txtTafsili1_1.Text = "0"; }
            if (txtTafsili2_1.Text == string.Empty) { txtTafsili2_1.Text = "0"; }
            if (txtTafsili3_1.Text == string.Empty) { txtTafsili3_1.Text = "0"; }
            if (txtTafsili4_1.Text == string.Empty) { txtTafsili4_1.Text = "0"; }

            // Row 2 gets the same treatment. Its six boxes later decide bf, and the keys built
            // from them are written to the bForoosh fields of MainDB.SHCoding.
            if (txtkol2.Text == string.Empty) { txtkol2.Text = "0"; }
            if (txtMoeen2.Text == string.Empty) { txtMoeen2.Text = "0"; }
            if (txtTafsili1_2.Text == string.Empty) { txtTafsili1_2.Text = "0"; }
            if (txtTafsili2_2.Text == string.Empty) { txtTafsili2_2.Text = "0"; }
            if (txtTafsili3_2.Text == string.Empty) { txtTafsili3_2.Text = "0"; }
            if (txtTafsili4_2.Text == string.Empty) { txtTafsili4_2.Text = "0"; }

            // Row 3's boxes decide k and feed the kharid fields. In the lookup phase, row 3's
            // block runs second, ahead of row 2's.
            if (txtkol3.Text == string.Empty) { txtkol3.Text = "0"; }
            if (txtMoeen3.Text == string.Empty) { txtMoeen3.Text = "0"; }
            if (txtTafsili1_3.Text == string.Empty) { txtTafsili1_3.Text = "0"; }
            if (txtTafsili2_3.Text == string.Empty) { txtTafsili2_3.Text = "0"; }
            if (txtTafsili3_3.Text == string.Empty) { txtTafsili3_3.Text = "0"; }
            if (txtTafsili4_3.Text == string.Empty) { txtTafsili4_3.Text = "0"; }

            // Row 4's boxes decide bk and feed the bkharid fields.
            if (txtkol4.Text == string.Empty) { txtkol4.Text = "0"; }
            if (txtMoeen4.Text == string.Empty) { txtMoeen4.Text = "0"; }
            if (txtTafsili1_4.Text == string.Empty) { txtTafsili1_4.Text = "0"; }
            if (txtTafsili2_4.Text == string.Empty) { txtTafsili2_4.Text = "0"; }
            if (txtTafsili3_4.Text == string.Empty) { txtTafsili3_4.Text = "0"; }
            if (txtTafsili4_4.Text == string.Empty) { txtTafsili4_4.Text = "0"; }

            // Row 5's boxes decide tf and feed the tForoosh fields.
            if (txtkol5.Text == string.Empty) { txtkol5.Text = "0"; }
            if (txtMoeen5.Text == string.Empty) { txtMoeen5.Text = "0"; }
            if (txtTafsili1_5.Text == string.Empty) { txtTafsili1_5.Text = "0"; }
            if (txtTafsili2_5.Text == string.Empty) { txtTafsili2_5.Text = "0"; }
            if (txtTafsili3_5.Text == string.Empty) { txtTafsili3_5.Text = "0"; }
            if (txtTafsili4_5.Text == string.Empty) { txtTafsili4_5.Text = "0"; }

            // Row 6's boxes decide tbf and feed the tbForoosh fields.
            if (txtkol6.Text == string.Empty) { txtkol6.Text = "0"; }
            if (txtMoeen6.Text == string.Empty) { txtMoeen6.Text = "0"; }
            if (txtTafsili1_6.Text == string.Empty) { txtTafsili1_6.Text = "0"; }
            if (txtTafsili2_6.Text == string.Empty) { txtTafsili2_6.Text = "0"; }
            if (txtTafsili3_6.Text == string.Empty) { txtTafsili3_6.Text = "0"; }
            if (txtTafsili4_6.Text == string.Empty) { txtTafsili4_6.Text = "0"; }

            // Row 7's boxes decide tk and feed the tKharid fields.
            if (txtkol7.Text == string.Empty) { txtkol7.Text = "0"; }
            if (txtMoeen7.Text == string.Empty) { txtMoeen7.Text = "0"; }
            if (txtTafsili1_7.Text == string.Empty) { txtTafsili1_7.Text = "0"; }
            if (txtTafsili2_7.Text == string.Empty) { txtTafsili2_7.Text = "0"; }
            if (txtTafsili3_7.Text == string.Empty) { txtTafsili3_7.Text = "0"; }
            if (txtTafsili4_7.Text == string.Empty) { txtTafsili4_7.Text = "0"; }

            // Row 8's boxes decide tbk and feed the tbKharid fields.
            if (txtkol8.Text == string.Empty) { txtkol8.Text = "0"; }
            if (txtMoeen8.Text == string.Empty) { txtMoeen8.Text = "0"; }
            if (txtTafsili1_8.Text == string.Empty) { txtTafsili1_8.Text = "0"; }
            if (txtTafsili2_8.Text == string.Empty) { txtTafsili2_8.Text = "0"; }
            if (txtTafsili3_8.Text == string.Empty) { txtTafsili3_8.Text = "0"; }
            if (txtTafsili4_8.Text == string.Empty) { txtTafsili4_8.Text = "0"; }

            // Row 9's boxes decide aff and feed the aff fields.
            if (txtkol9.Text == string.Empty) { txtkol9.Text = "0"; }
            if (txtMoeen9.Text == string.Empty) { txtMoeen9.Text = "0"; }
            if (txtTafsili1_9.Text == string.Empty) { txtTafsili1_9.Text = "0"; }
            if (txtTafsili2_9.Text == string.Empty) { txtTafsili2_9.Text = "0"; }
            if (txtTafsili3_9.Text == string.Empty) { txtTafsili3_9.Text = "0"; }
            if (txtTafsili4_9.Text == string.Empty) { txtTafsili4_9.Text = "0"; }

            // Row 10's boxes decide afbf and feed the afbf fields.
            if (txtkol10.Text == string.Empty) { txtkol10.Text = "0"; }
            if (txtMoeen10.Text == string.Empty) { txtMoeen10.Text = "0"; }
            if (txtTafsili1_10.Text == string.Empty) { txtTafsili1_10.Text = "0"; }
            if (txtTafsili2_10.Text == string.Empty) { txtTafsili2_10.Text = "0"; }
            if (txtTafsili3_10.Text == string.Empty) { txtTafsili3_10.Text = "0"; }
            if (txtTafsili4_10.Text == string.Empty) { txtTafsili4_10.Text = "0"; }

            // Row 11's boxes decide afk and feed the afk fields.
            if (txtkol11.Text == string.Empty) { txtkol11.Text = "0"; }
            if (txtMoeen11.Text == string.Empty) { txtMoeen11.Text = "0"; }
            if (txtTafsili1_11.Text == string.Empty) { txtTafsili1_11.Text = "0"; }
            if (txtTafsili2_11.Text == string.Empty) { txtTafsili2_11.Text = "0"; }
            if (txtTafsili3_11.Text == string.Empty) { txtTafsili3_11.Text = "0"; }
            if (txtTafsili4_11.Text == string.Empty) { txtTafsili4_11.Text = "0"; }

            // Row 12, the last of the twelve, decides afbk and feeds the afbk fields. Each row
            // pairs with exactly one counter and one group of six fields, and no row shares them
            // with another.
            if (txtkol12.Text == string.Empty) { txtkol12.Text = "0"; }
            if (txtMoeen12.Text == string.Empty) { txtMoeen12.Text = "0"; }
            if (txtTafsili1_12.Text == string.Empty) { txtTafsili1_12.Text = "0"; }
            if (txtTafsili2_12.Text == string.Empty) { txtTafsili2_12.Text = "0"; }
            if (txtTafsili3_12.Text == string.Empty) { txtTafsili3_12.Text = "0"; }
            if (txtTafsili4_12.Text == string.Empty) { txtTafsili4_12.Text = "0"; }
            #endregion

            // dt only ever holds the result of the latest lookup. Each branch in the lookup phase
            // replaces it and reads Rows[0]["pk"] at once, so no result is kept past the branch
            // that fetched it, and the order of the blocks does not change what any block reads.
            DataTable dt = new DataTable();


            #region Forosh

            #region 1
            // Row 1's depth counter starts here. This test and the next are exact opposites, so
            // between them f is set to 6 whatever txtTafsili4_1 holds, and the later tests can
            // only lower it.
            if (txtTafsili4_1.Text != string.Empty && txtTafsili4_1.Text.Trim() != "0") f = 6;
            // f is a form member, not a local. This unconditional start is what stops a depth left
            // over from an earlier call from surviving when no later test fires. Afterwards f is
            // certain to lie between 1 and 6, which the six-way branches below need in order to
            // make exactly one call.
            if (txtTafsili4_1.Text == string.Empty || txtTafsili4_1.Text.Trim() == "0") f = 6;
            // The checks run from the deepest level up to kol, and each later line overwrites the
            // one before. f therefore ends as the shallowest empty level. For example, kol=12,
            // moeen=3 and an empty tafsili1 give f=3, because the moeen and kol checks do not fire. When
            // every level is filled, f stays 6.
            if (txtTafsili3_1.Text == string.Empty || txtTafsili3_1.Text.Trim() == "0") f = 5;
            // Only an exact "0" after trimming marks a level as unset. Other spellings of zero,
            // such as "00" or "0.0", count as filled, and the Tag at that level is then used.
            if (txtTafsili2_1.Text == string.Empty || txtTafsili2_1.Text.Trim() == "0") f = 4;
            // A filled level below an unset one is still dropped. With kol 2, moeen 5, tafsili1
            // "0" and tafsili2 8, f ends at 3, so txtTafsili2_1.Tag never reaches the stored keys,
            // though it is still passed to CreateMaliCodes2.
            if (txtTafsili1_1.Text == string.Empty || txtTafsili1_1.Text.Trim() == "0") f = 3;
            // An unset moeen outranks every tafsili result for the row, leaving f at 2 unless kol
            // is unset too.
            if (txtMoeen1.Text == string.Empty || txtMoeen1.Text.Trim() == "0") f = 2;
            // kol is tested last, so an unset kol gives f = 1 whatever else is filled. Row 1's
            // stored keys are then the looked-up kol pk followed by five zeros.
            if ((txtkol1.Text == string.Empty || txtkol1.Text.Trim() == "0")) f = 1;

            // All six branches make the same call with the same arguments, and f always ends
            // between 1 and 6, so row 1 produces exactly one CreateMaliCodes2 call whatever its
            // depth; the depth itself is not an argument. Keys come from each box's Tag, not its
            // Text, and Convert.ToInt64 turns a null Tag into 0.
            if (f == 1) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol1.Tag), Convert.ToInt64(txtMoeen1.Tag), Convert.ToInt64(txtTafsili1_1.Tag), Convert.ToInt64(txtTafsili2_1.Tag), Convert.ToInt64(txtTafsili3_1.Tag), Convert.ToInt64(txtTafsili4_1.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            // nTextBox1.SimpleText is converted again on each use, in all twelve calls and in
            // every lookup. If Convert.ToInt64 rejects it, the first conversion throws in row 1's
            // call, before this method has started any database work.
            if (f == 2) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol1.Tag), Convert.ToInt64(txtMoeen1.Tag), Convert.ToInt64(txtTafsili1_1.Tag), Convert.ToInt64(txtTafsili2_1.Tag), Convert.ToInt64(txtTafsili3_1.Tag), Convert.ToInt64(txtTafsili4_1.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            // The literal "products", the trimmed textBox1 text, productPK and fpCode are
            // identical in all twelve calls, so the calls differ only in their six Tag values.
            if (f == 3) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol1.Tag), Convert.ToInt64(txtMoeen1.Tag), Convert.ToInt64(txtTafsili1_1.Tag), Convert.ToInt64(txtTafsili2_1.Tag), Convert.ToInt64(txtTafsili3_1.Tag), Convert.ToInt64(txtTafsili4_1.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (f == 4) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol1.Tag), Convert.ToInt64(txtMoeen1.Tag), Convert.ToInt64(txtTafsili1_1.Tag), Convert.ToInt64(txtTafsili2_1.Tag), Convert.ToInt64(txtTafsili3_1.Tag), Convert.ToInt64(txtTafsili4_1.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (f == 5) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol1.Tag), Convert.ToInt64(txtMoeen1.Tag), Convert.ToInt64(txtTafsili1_1.Tag), Convert.ToInt64(txtTafsili2_1.Tag), Convert.ToInt64(txtTafsili3_1.Tag), Convert.ToInt64(txtTafsili4_1.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (f == 6) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol1.Tag), Convert.ToInt64(txtMoeen1.Tag), Convert.ToInt64(txtTafsili1_1.Tag), Convert.ToInt64(txtTafsili2_1.Tag), Convert.ToInt64(txtTafsili3_1.Tag), Convert.ToInt64(txtTafsili4_1.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            #endregion
            #region 2
            // Example for row 2: every box is filled except tafsili3, which holds "0". The start
            // lines set bf to 6, the tafsili3 test lowers it to 5, and no shallower test fires, so
            // bf is 5. The bf = 5 lookup then searches tafsili3 under tafsili2pk =
            // txtTafsili2_2.Tag, and bfTafsili4 is stored as 0 even though txtTafsili4_2 was
            // filled.
            if (txtTafsili4_2.Text != string.Empty && txtTafsili4_2.Text.Trim() != "0") bf = 6;
            if (txtTafsili4_2.Text == string.Empty || txtTafsili4_2.Text.Trim() == "0") bf = 6;
            if (txtTafsili3_2.Text == string.Empty || txtTafsili3_2.Text.Trim() == "0") bf = 5;
            if (txtTafsili2_2.Text == string.Empty || txtTafsili2_2.Text.Trim() == "0") bf = 4;
            if (txtTafsili1_2.Text == string.Empty || txtTafsili1_2.Text.Trim() == "0") bf = 3;
            if (txtMoeen2.Text == string.Empty || txtMoeen2.Text.Trim() == "0") bf = 2;
            if ((txtkol2.Text == string.Empty || txtkol2.Text.Trim() == "0")) bf = 1;

            // Row 2's single call is built like row 1's, but from the row-2 Tags in
            // kol-to-tafsili4 order. bf decides the stored keys, not this call.
            if (bf == 1) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol2.Tag), Convert.ToInt64(txtMoeen2.Tag), Convert.ToInt64(txtTafsili1_2.Tag), Convert.ToInt64(txtTafsili2_2.Tag), Convert.ToInt64(txtTafsili3_2.Tag), Convert.ToInt64(txtTafsili4_2.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (bf == 2) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol2.Tag), Convert.ToInt64(txtMoeen2.Tag), Convert.ToInt64(txtTafsili1_2.Tag), Convert.ToInt64(txtTafsili2_2.Tag), Convert.ToInt64(txtTafsili3_2.Tag), Convert.ToInt64(txtTafsili4_2.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (bf == 3) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol2.Tag), Convert.ToInt64(txtMoeen2.Tag), Convert.ToInt64(txtTafsili1_2.Tag), Convert.ToInt64(txtTafsili2_2.Tag), Convert.ToInt64(txtTafsili3_2.Tag), Convert.ToInt64(txtTafsili4_2.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (bf == 4) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol2.Tag), Convert.ToInt64(txtMoeen2.Tag), Convert.ToInt64(txtTafsili1_2.Tag), Convert.ToInt64(txtTafsili2_2.Tag), Convert.ToInt64(txtTafsili3_2.Tag), Convert.ToInt64(txtTafsili4_2.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (bf == 5) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol2.Tag), Convert.ToInt64(txtMoeen2.Tag), Convert.ToInt64(txtTafsili1_2.Tag), Convert.ToInt64(txtTafsili2_2.Tag), Convert.ToInt64(txtTafsili3_2.Tag), Convert.ToInt64(txtTafsili4_2.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (bf == 6) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol2.Tag), Convert.ToInt64(txtMoeen2.Tag), Convert.ToInt64(txtTafsili1_2.Tag), Convert.ToInt64(txtTafsili2_2.Tag), Convert.ToInt64(txtTafsili3_2.Tag), Convert.ToInt64(txtTafsili4_2.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            #endregion
            #region 3
            // Example for row 3 with only kol filled (say its Text is 4) and the rest "0": k goes
            // 6, 5, 4, 3, then 2 at the moeen test, and the kol test does not fire, so k is 2. Its
            // lookup later finds a moeen record by nTextBox1's code under kolpk = txtkol3.Tag.
            if (txtTafsili4_3.Text != string.Empty && txtTafsili4_3.Text.Trim() != "0") k = 6;
            if (txtTafsili4_3.Text == string.Empty || txtTafsili4_3.Text.Trim() == "0") k = 6;
            if (txtTafsili3_3.Text == string.Empty || txtTafsili3_3.Text.Trim() == "0") k = 5;
            if (txtTafsili2_3.Text == string.Empty || txtTafsili2_3.Text.Trim() == "0") k = 4;
            if (txtTafsili1_3.Text == string.Empty || txtTafsili1_3.Text.Trim() == "0") k = 3;
            if (txtMoeen3.Text == string.Empty || txtMoeen3.Text.Trim() == "0") k = 2;
            if ((txtkol3.Text == string.Empty || txtkol3.Text.Trim() == "0")) k = 1;

            // This is row 3's call. k itself is not read again until row 3's block in the lookup
            // phase, after all twelve calls.
            if (k == 1) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol3.Tag), Convert.ToInt64(txtMoeen3.Tag), Convert.ToInt64(txtTafsili1_3.Tag), Convert.ToInt64(txtTafsili2_3.Tag), Convert.ToInt64(txtTafsili3_3.Tag), Convert.ToInt64(txtTafsili4_3.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (k == 2) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol3.Tag), Convert.ToInt64(txtMoeen3.Tag), Convert.ToInt64(txtTafsili1_3.Tag), Convert.ToInt64(txtTafsili2_3.Tag), Convert.ToInt64(txtTafsili3_3.Tag), Convert.ToInt64(txtTafsili4_3.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (k == 3) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol3.Tag), Convert.ToInt64(txtMoeen3.Tag), Convert.ToInt64(txtTafsili1_3.Tag), Convert.ToInt64(txtTafsili2_3.Tag), Convert.ToInt64(txtTafsili3_3.Tag), Convert.ToInt64(txtTafsili4_3.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (k == 4) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol3.Tag), Convert.ToInt64(txtMoeen3.Tag), Convert.ToInt64(txtTafsili1_3.Tag), Convert.ToInt64(txtTafsili2_3.Tag), Convert.ToInt64(txtTafsili3_3.Tag), Convert.ToInt64(txtTafsili4_3.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (k == 5) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol3.Tag), Convert.ToInt64(txtMoeen3.Tag), Convert.ToInt64(txtTafsili1_3.Tag), Convert.ToInt64(txtTafsili2_3.Tag), Convert.ToInt64(txtTafsili3_3.Tag), Convert.ToInt64(txtTafsili4_3.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (k == 6) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol3.Tag), Convert.ToInt64(txtMoeen3.Tag), Convert.ToInt64(txtTafsili1_3.Tag), Convert.ToInt64(txtTafsili2_3.Tag), Convert.ToInt64(txtTafsili3_3.Tag), Convert.ToInt64(txtTafsili4_3.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            #endregion
            #region 4
            // Rows 4 to 12 open with || where rows 1 to 3 use &&. The left part is true for any
            // non-empty Text, and an empty Text makes the right part true, so this test alone sets
            // bk to 6 in every case. That gives the same start as rows 1 to 3.
            if (txtTafsili4_4.Text != string.Empty || txtTafsili4_4.Text.Trim() != "0") bk = 6;
            if (txtTafsili4_4.Text == string.Empty || txtTafsili4_4.Text.Trim() == "0") bk = 6;
            if (txtTafsili3_4.Text == string.Empty || txtTafsili3_4.Text.Trim() == "0") bk = 5;
            if (txtTafsili2_4.Text == string.Empty || txtTafsili2_4.Text.Trim() == "0") bk = 4;
            if (txtTafsili1_4.Text == string.Empty || txtTafsili1_4.Text.Trim() == "0") bk = 3;
            if (txtMoeen4.Text == string.Empty || txtMoeen4.Text.Trim() == "0") bk = 2;
            // Row 4 left untouched: normalisation turned all six boxes into "0", so bk falls
            // through 5, 4, 3 and 2 to 1. The bk = 1 lookup then matches a kol record by code and
            // fpCode alone, and none of row 4's Tags reach the stored keys.
            if ((txtkol4.Text == string.Empty || txtkol4.Text.Trim() == "0")) bk = 1;

            // This is row 4's call. Convert.ToInt64 parses a Tag holding a digit string and turns
            // a null Tag into 0. A Tag it cannot convert throws here, stopping the method before
            // any lookup or the delete.
            if (bk == 1) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol4.Tag), Convert.ToInt64(txtMoeen4.Tag), Convert.ToInt64(txtTafsili1_4.Tag), Convert.ToInt64(txtTafsili2_4.Tag), Convert.ToInt64(txtTafsili3_4.Tag), Convert.ToInt64(txtTafsili4_4.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (bk == 2) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol4.Tag), Convert.ToInt64(txtMoeen4.Tag), Convert.ToInt64(txtTafsili1_4.Tag), Convert.ToInt64(txtTafsili2_4.Tag), Convert.ToInt64(txtTafsili3_4.Tag), Convert.ToInt64(txtTafsili4_4.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (bk == 3) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol4.Tag), Convert.ToInt64(txtMoeen4.Tag), Convert.ToInt64(txtTafsili1_4.Tag), Convert.ToInt64(txtTafsili2_4.Tag), Convert.ToInt64(txtTafsili3_4.Tag), Convert.ToInt64(txtTafsili4_4.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (bk == 4) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol4.Tag), Convert.ToInt64(txtMoeen4.Tag), Convert.ToInt64(txtTafsili1_4.Tag), Convert.ToInt64(txtTafsili2_4.Tag), Convert.ToInt64(txtTafsili3_4.Tag), Convert.ToInt64(txtTafsili4_4.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (bk == 5) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol4.Tag), Convert.ToInt64(txtMoeen4.Tag), Convert.ToInt64(txtTafsili1_4.Tag), Convert.ToInt64(txtTafsili2_4.Tag), Convert.ToInt64(txtTafsili3_4.Tag), Convert.ToInt64(txtTafsili4_4.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (bk == 6) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol4.Tag), Convert.ToInt64(txtMoeen4.Tag), Convert.ToInt64(txtTafsili1_4.Tag), Convert.ToInt64(txtTafsili2_4.Tag), Convert.ToInt64(txtTafsili3_4.Tag), Convert.ToInt64(txtTafsili4_4.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            #endregion
            #region 5
            // Example for row 5, where txtMoeen5 holds two spaces and tafsili1 to tafsili4 hold
            // "0": tf goes 6, 5, 4, 3. The moeen test does not fire because "  " trims to "", not
            // "0". kol is filled, so tf ends at 3, and the moeen slot is later taken from
            // txtMoeen5.Tag.
            if (txtTafsili4_5.Text != string.Empty || txtTafsili4_5.Text.Trim() != "0") tf = 6;
            if (txtTafsili4_5.Text == string.Empty || txtTafsili4_5.Text.Trim() == "0") tf = 6;
            if (txtTafsili3_5.Text == string.Empty || txtTafsili3_5.Text.Trim() == "0") tf = 5;
            if (txtTafsili2_5.Text == string.Empty || txtTafsili2_5.Text.Trim() == "0") tf = 4;
            if (txtTafsili1_5.Text == string.Empty || txtTafsili1_5.Text.Trim() == "0") tf = 3;
            if (txtMoeen5.Text == string.Empty || txtMoeen5.Text.Trim() == "0") tf = 2;
            if ((txtkol5.Text == string.Empty || txtkol5.Text.Trim() == "0")) tf = 1;

            // This is row 5's call. textBox1's text is trimmed on every read, so spaces around it
            // never reach any of the twelve calls.
            if (tf == 1) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol5.Tag), Convert.ToInt64(txtMoeen5.Tag), Convert.ToInt64(txtTafsili1_5.Tag), Convert.ToInt64(txtTafsili2_5.Tag), Convert.ToInt64(txtTafsili3_5.Tag), Convert.ToInt64(txtTafsili4_5.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (tf == 2) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol5.Tag), Convert.ToInt64(txtMoeen5.Tag), Convert.ToInt64(txtTafsili1_5.Tag), Convert.ToInt64(txtTafsili2_5.Tag), Convert.ToInt64(txtTafsili3_5.Tag), Convert.ToInt64(txtTafsili4_5.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (tf == 3) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol5.Tag), Convert.ToInt64(txtMoeen5.Tag), Convert.ToInt64(txtTafsili1_5.Tag), Convert.ToInt64(txtTafsili2_5.Tag), Convert.ToInt64(txtTafsili3_5.Tag), Convert.ToInt64(txtTafsili4_5.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (tf == 4) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol5.Tag), Convert.ToInt64(txtMoeen5.Tag), Convert.ToInt64(txtTafsili1_5.Tag), Convert.ToInt64(txtTafsili2_5.Tag), Convert.ToInt64(txtTafsili3_5.Tag), Convert.ToInt64(txtTafsili4_5.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (tf == 5) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol5.Tag), Convert.ToInt64(txtMoeen5.Tag), Convert.ToInt64(txtTafsili1_5.Tag), Convert.ToInt64(txtTafsili2_5.Tag), Convert.ToInt64(txtTafsili3_5.Tag), Convert.ToInt64(txtTafsili4_5.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (tf == 6) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol5.Tag), Convert.ToInt64(txtMoeen5.Tag), Convert.ToInt64(txtTafsili1_5.Tag), Convert.ToInt64(txtTafsili2_5.Tag), Convert.ToInt64(txtTafsili3_5.Tag), Convert.ToInt64(txtTafsili4_5.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            #endregion
            #region 6
            // Row 6 with every box filled keeps tbf at 6 through all six tests. Its later lookup
            // then needs a tafsili4 record with nTextBox1's code under tafsili3pk =
            // txtTafsili3_6.Tag; otherwise Rows[0] throws.
            if (txtTafsili4_6.Text != string.Empty || txtTafsili4_6.Text.Trim() != "0") tbf = 6;
            if (txtTafsili4_6.Text == string.Empty || txtTafsili4_6.Text.Trim() == "0") tbf = 6;
            if (txtTafsili3_6.Text == string.Empty || txtTafsili3_6.Text.Trim() == "0") tbf = 5;
            if (txtTafsili2_6.Text == string.Empty || txtTafsili2_6.Text.Trim() == "0") tbf = 4;
            if (txtTafsili1_6.Text == string.Empty || txtTafsili1_6.Text.Trim() == "0") tbf = 3;
            if (txtMoeen6.Text == string.Empty || txtMoeen6.Text.Trim() == "0") tbf = 2;
            if ((txtkol6.Text == string.Empty || txtkol6.Text.Trim() == "0")) tbf = 1;

            // Row 6's call is made whatever tbf is. An exception from it is not caught here, so it
            // stops the method before rows 7 to 12 are classified.
            if (tbf == 1) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol6.Tag), Convert.ToInt64(txtMoeen6.Tag), Convert.ToInt64(txtTafsili1_6.Tag), Convert.ToInt64(txtTafsili2_6.Tag), Convert.ToInt64(txtTafsili3_6.Tag), Convert.ToInt64(txtTafsili4_6.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (tbf == 2) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol6.Tag), Convert.ToInt64(txtMoeen6.Tag), Convert.ToInt64(txtTafsili1_6.Tag), Convert.ToInt64(txtTafsili2_6.Tag), Convert.ToInt64(txtTafsili3_6.Tag), Convert.ToInt64(txtTafsili4_6.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (tbf == 3) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol6.Tag), Convert.ToInt64(txtMoeen6.Tag), Convert.ToInt64(txtTafsili1_6.Tag), Convert.ToInt64(txtTafsili2_6.Tag), Convert.ToInt64(txtTafsili3_6.Tag), Convert.ToInt64(txtTafsili4_6.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (tbf == 4) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol6.Tag), Convert.ToInt64(txtMoeen6.Tag), Convert.ToInt64(txtTafsili1_6.Tag), Convert.ToInt64(txtTafsili2_6.Tag), Convert.ToInt64(txtTafsili3_6.Tag), Convert.ToInt64(txtTafsili4_6.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (tbf == 5) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol6.Tag), Convert.ToInt64(txtMoeen6.Tag), Convert.ToInt64(txtTafsili1_6.Tag), Convert.ToInt64(txtTafsili2_6.Tag), Convert.ToInt64(txtTafsili3_6.Tag), Convert.ToInt64(txtTafsili4_6.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (tbf == 6) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol6.Tag), Convert.ToInt64(txtMoeen6.Tag), Convert.ToInt64(txtTafsili1_6.Tag), Convert.ToInt64(txtTafsili2_6.Tag), Convert.ToInt64(txtTafsili3_6.Tag), Convert.ToInt64(txtTafsili4_6.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            #endregion
            #region 7
            // Text decides the depth but Tag supplies the key, and the two are never compared. For
            // row 7, suppose every box shows a value but txtMoeen7.Tag is null. tk stays 6, and
            // the stored tkMoeen becomes Convert.ToInt64(null) = 0, while the tafsili slots still
            // come from their Tags and the lookup.
            if (txtTafsili4_7.Text != string.Empty || txtTafsili4_7.Text.Trim() != "0") tk = 6;
            if (txtTafsili4_7.Text == string.Empty || txtTafsili4_7.Text.Trim() == "0") tk = 6;
            if (txtTafsili3_7.Text == string.Empty || txtTafsili3_7.Text.Trim() == "0") tk = 5;
            if (txtTafsili2_7.Text == string.Empty || txtTafsili2_7.Text.Trim() == "0") tk = 4;
            if (txtTafsili1_7.Text == string.Empty || txtTafsili1_7.Text.Trim() == "0") tk = 3;
            if (txtMoeen7.Text == string.Empty || txtMoeen7.Text.Trim() == "0") tk = 2;
            if ((txtkol7.Text == string.Empty || txtkol7.Text.Trim() == "0")) tk = 1;

            // Row 7's call passes the same Tags that the tk block later reuses for the slots above
            // tk.
            if (tk == 1) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol7.Tag), Convert.ToInt64(txtMoeen7.Tag), Convert.ToInt64(txtTafsili1_7.Tag), Convert.ToInt64(txtTafsili2_7.Tag), Convert.ToInt64(txtTafsili3_7.Tag), Convert.ToInt64(txtTafsili4_7.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (tk == 2) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol7.Tag), Convert.ToInt64(txtMoeen7.Tag), Convert.ToInt64(txtTafsili1_7.Tag), Convert.ToInt64(txtTafsili2_7.Tag), Convert.ToInt64(txtTafsili3_7.Tag), Convert.ToInt64(txtTafsili4_7.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (tk == 3) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol7.Tag), Convert.ToInt64(txtMoeen7.Tag), Convert.ToInt64(txtTafsili1_7.Tag), Convert.ToInt64(txtTafsili2_7.Tag), Convert.ToInt64(txtTafsili3_7.Tag), Convert.ToInt64(txtTafsili4_7.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (tk == 4) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol7.Tag), Convert.ToInt64(txtMoeen7.Tag), Convert.ToInt64(txtTafsili1_7.Tag), Convert.ToInt64(txtTafsili2_7.Tag), Convert.ToInt64(txtTafsili3_7.Tag), Convert.ToInt64(txtTafsili4_7.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (tk == 5) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol7.Tag), Convert.ToInt64(txtMoeen7.Tag), Convert.ToInt64(txtTafsili1_7.Tag), Convert.ToInt64(txtTafsili2_7.Tag), Convert.ToInt64(txtTafsili3_7.Tag), Convert.ToInt64(txtTafsili4_7.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (tk == 6) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol7.Tag), Convert.ToInt64(txtMoeen7.Tag), Convert.ToInt64(txtTafsili1_7.Tag), Convert.ToInt64(txtTafsili2_7.Tag), Convert.ToInt64(txtTafsili3_7.Tag), Convert.ToInt64(txtTafsili4_7.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            #endregion
            #region 8
            // Example for row 8, where tafsili1 shows "00" and tafsili2 to tafsili4 show "0": tbk
            // goes 6, 5, 4, then stays at 4 because "00" is not "0", and moeen and kol are filled.
            // The tbk = 4 lookup then searches tafsili2 under tafsili1pk = txtTafsili1_8.Tag.
            if (txtTafsili4_8.Text != string.Empty || txtTafsili4_8.Text.Trim() != "0") tbk = 6;
            if (txtTafsili4_8.Text == string.Empty || txtTafsili4_8.Text.Trim() == "0") tbk = 6;
            if (txtTafsili3_8.Text == string.Empty || txtTafsili3_8.Text.Trim() == "0") tbk = 5;
            if (txtTafsili2_8.Text == string.Empty || txtTafsili2_8.Text.Trim() == "0") tbk = 4;
            if (txtTafsili1_8.Text == string.Empty || txtTafsili1_8.Text.Trim() == "0") tbk = 3;
            if (txtMoeen8.Text == string.Empty || txtMoeen8.Text.Trim() == "0") tbk = 2;
            if ((txtkol8.Text == string.Empty || txtkol8.Text.Trim() == "0")) tbk = 1;

            // Row 8's call receives txtTafsili1_8.Tag even when that box shows "00"; nothing in
            // the call reads any Text except textBox1's.
            if (tbk == 1) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol8.Tag), Convert.ToInt64(txtMoeen8.Tag), Convert.ToInt64(txtTafsili1_8.Tag), Convert.ToInt64(txtTafsili2_8.Tag), Convert.ToInt64(txtTafsili3_8.Tag), Convert.ToInt64(txtTafsili4_8.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (tbk == 2) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol8.Tag), Convert.ToInt64(txtMoeen8.Tag), Convert.ToInt64(txtTafsili1_8.Tag), Convert.ToInt64(txtTafsili2_8.Tag), Convert.ToInt64(txtTafsili3_8.Tag), Convert.ToInt64(txtTafsili4_8.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (tbk == 3) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol8.Tag), Convert.ToInt64(txtMoeen8.Tag), Convert.ToInt64(txtTafsili1_8.Tag), Convert.ToInt64(txtTafsili2_8.Tag), Convert.ToInt64(txtTafsili3_8.Tag), Convert.ToInt64(txtTafsili4_8.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (tbk == 4) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol8.Tag), Convert.ToInt64(txtMoeen8.Tag), Convert.ToInt64(txtTafsili1_8.Tag), Convert.ToInt64(txtTafsili2_8.Tag), Convert.ToInt64(txtTafsili3_8.Tag), Convert.ToInt64(txtTafsili4_8.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (tbk == 5) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol8.Tag), Convert.ToInt64(txtMoeen8.Tag), Convert.ToInt64(txtTafsili1_8.Tag), Convert.ToInt64(txtTafsili2_8.Tag), Convert.ToInt64(txtTafsili3_8.Tag), Convert.ToInt64(txtTafsili4_8.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (tbk == 6) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol8.Tag), Convert.ToInt64(txtMoeen8.Tag), Convert.ToInt64(txtTafsili1_8.Tag), Convert.ToInt64(txtTafsili2_8.Tag), Convert.ToInt64(txtTafsili3_8.Tag), Convert.ToInt64(txtTafsili4_8.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            #endregion
            #region 9
            // Example for row 9 with kol "0", moeen and tafsili1 filled, and the rest "0": aff
            // goes 6, 5, 4, stays at 4 through the filled tafsili1 and moeen tests, then becomes 1
            // at the kol test. The moeen and tafsili1 Tags reach CreateMaliCodes2 but not the
            // stored aff keys.
            if (txtTafsili4_9.Text != string.Empty || txtTafsili4_9.Text.Trim() != "0") aff = 6;
            if (txtTafsili4_9.Text == string.Empty || txtTafsili4_9.Text.Trim() == "0") aff = 6;
            if (txtTafsili3_9.Text == string.Empty || txtTafsili3_9.Text.Trim() == "0") aff = 5;
            if (txtTafsili2_9.Text == string.Empty || txtTafsili2_9.Text.Trim() == "0") aff = 4;
            if (txtTafsili1_9.Text == string.Empty || txtTafsili1_9.Text.Trim() == "0") aff = 3;
            if (txtMoeen9.Text == string.Empty || txtMoeen9.Text.Trim() == "0") aff = 2;
            if ((txtkol9.Text == string.Empty || txtkol9.Text.Trim() == "0")) aff = 1;

            // Row 9's call comes before its depth is used anywhere. CreateMaliCodes2 therefore
            // sees the Tags of levels that the stored keys will later drop, as in the kol "0"
            // example above.
            if (aff == 1) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol9.Tag), Convert.ToInt64(txtMoeen9.Tag), Convert.ToInt64(txtTafsili1_9.Tag), Convert.ToInt64(txtTafsili2_9.Tag), Convert.ToInt64(txtTafsili3_9.Tag), Convert.ToInt64(txtTafsili4_9.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (aff == 2) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol9.Tag), Convert.ToInt64(txtMoeen9.Tag), Convert.ToInt64(txtTafsili1_9.Tag), Convert.ToInt64(txtTafsili2_9.Tag), Convert.ToInt64(txtTafsili3_9.Tag), Convert.ToInt64(txtTafsili4_9.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (aff == 3) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol9.Tag), Convert.ToInt64(txtMoeen9.Tag), Convert.ToInt64(txtTafsili1_9.Tag), Convert.ToInt64(txtTafsili2_9.Tag), Convert.ToInt64(txtTafsili3_9.Tag), Convert.ToInt64(txtTafsili4_9.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (aff == 4) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol9.Tag), Convert.ToInt64(txtMoeen9.Tag), Convert.ToInt64(txtTafsili1_9.Tag), Convert.ToInt64(txtTafsili2_9.Tag), Convert.ToInt64(txtTafsili3_9.Tag), Convert.ToInt64(txtTafsili4_9.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (aff == 5) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol9.Tag), Convert.ToInt64(txtMoeen9.Tag), Convert.ToInt64(txtTafsili1_9.Tag), Convert.ToInt64(txtTafsili2_9.Tag), Convert.ToInt64(txtTafsili3_9.Tag), Convert.ToInt64(txtTafsili4_9.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (aff == 6) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol9.Tag), Convert.ToInt64(txtMoeen9.Tag), Convert.ToInt64(txtTafsili1_9.Tag), Convert.ToInt64(txtTafsili2_9.Tag), Convert.ToInt64(txtTafsili3_9.Tag), Convert.ToInt64(txtTafsili4_9.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            #endregion
            #region 10
            // Example for row 10 with tafsili2 "0", tafsili3 and tafsili4 filled, and kol, moeen
            // and tafsili1 filled: afbf goes 6, stays at the tafsili3 test, drops to 4 at
            // tafsili2, and stays there. afbfTafsili3 and afbfTafsili4 are then stored as 0.
            if (txtTafsili4_10.Text != string.Empty || txtTafsili4_10.Text.Trim() != "0") afbf = 6;
            if (txtTafsili4_10.Text == string.Empty || txtTafsili4_10.Text.Trim() == "0") afbf = 6;
            if (txtTafsili3_10.Text == string.Empty || txtTafsili3_10.Text.Trim() == "0") afbf = 5;
            if (txtTafsili2_10.Text == string.Empty || txtTafsili2_10.Text.Trim() == "0") afbf = 4;
            if (txtTafsili1_10.Text == string.Empty || txtTafsili1_10.Text.Trim() == "0") afbf = 3;
            if (txtMoeen10.Text == string.Empty || txtMoeen10.Text.Trim() == "0") afbf = 2;
            if ((txtkol10.Text == string.Empty || txtkol10.Text.Trim() == "0")) afbf = 1;

            // Row 10's call receives the filled tafsili3 and tafsili4 Tags from the example above,
            // even though the stored keys drop them.
            if (afbf == 1) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol10.Tag), Convert.ToInt64(txtMoeen10.Tag), Convert.ToInt64(txtTafsili1_10.Tag), Convert.ToInt64(txtTafsili2_10.Tag), Convert.ToInt64(txtTafsili3_10.Tag), Convert.ToInt64(txtTafsili4_10.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (afbf == 2) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol10.Tag), Convert.ToInt64(txtMoeen10.Tag), Convert.ToInt64(txtTafsili1_10.Tag), Convert.ToInt64(txtTafsili2_10.Tag), Convert.ToInt64(txtTafsili3_10.Tag), Convert.ToInt64(txtTafsili4_10.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (afbf == 3) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol10.Tag), Convert.ToInt64(txtMoeen10.Tag), Convert.ToInt64(txtTafsili1_10.Tag), Convert.ToInt64(txtTafsili2_10.Tag), Convert.ToInt64(txtTafsili3_10.Tag), Convert.ToInt64(txtTafsili4_10.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (afbf == 4) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol10.Tag), Convert.ToInt64(txtMoeen10.Tag), Convert.ToInt64(txtTafsili1_10.Tag), Convert.ToInt64(txtTafsili2_10.Tag), Convert.ToInt64(txtTafsili3_10.Tag), Convert.ToInt64(txtTafsili4_10.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (afbf == 5) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol10.Tag), Convert.ToInt64(txtMoeen10.Tag), Convert.ToInt64(txtTafsili1_10.Tag), Convert.ToInt64(txtTafsili2_10.Tag), Convert.ToInt64(txtTafsili3_10.Tag), Convert.ToInt64(txtTafsili4_10.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (afbf == 6) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol10.Tag), Convert.ToInt64(txtMoeen10.Tag), Convert.ToInt64(txtTafsili1_10.Tag), Convert.ToInt64(txtTafsili2_10.Tag), Convert.ToInt64(txtTafsili3_10.Tag), Convert.ToInt64(txtTafsili4_10.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            #endregion
            #region 11
            // An unset tafsili4 never lowers the depth. For row 11 with every level filled except
            // tafsili4 "0", the first test gives 6, the second gives 6 again, and no other test
            // fires. afk is therefore 6, exactly as for a fully filled row, and the tafsili4
            // lookup runs in both cases.
            if (txtTafsili4_11.Text != string.Empty || txtTafsili4_11.Text.Trim() != "0") afk = 6;
            if (txtTafsili4_11.Text == string.Empty || txtTafsili4_11.Text.Trim() == "0") afk = 6;
            if (txtTafsili3_11.Text == string.Empty || txtTafsili3_11.Text.Trim() == "0") afk = 5;
            if (txtTafsili2_11.Text == string.Empty || txtTafsili2_11.Text.Trim() == "0") afk = 4;
            if (txtTafsili1_11.Text == string.Empty || txtTafsili1_11.Text.Trim() == "0") afk = 3;
            if (txtMoeen11.Text == string.Empty || txtMoeen11.Text.Trim() == "0") afk = 2;
            if ((txtkol11.Text == string.Empty || txtkol11.Text.Trim() == "0")) afk = 1;

            // Row 11's call is made with txtTafsili4_11.Tag even in the unset case, since every
            // row's call passes all six Tags.
            if (afk == 1) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol11.Tag), Convert.ToInt64(txtMoeen11.Tag), Convert.ToInt64(txtTafsili1_11.Tag), Convert.ToInt64(txtTafsili2_11.Tag), Convert.ToInt64(txtTafsili3_11.Tag), Convert.ToInt64(txtTafsili4_11.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (afk == 2) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol11.Tag), Convert.ToInt64(txtMoeen11.Tag), Convert.ToInt64(txtTafsili1_11.Tag), Convert.ToInt64(txtTafsili2_11.Tag), Convert.ToInt64(txtTafsili3_11.Tag), Convert.ToInt64(txtTafsili4_11.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (afk == 3) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol11.Tag), Convert.ToInt64(txtMoeen11.Tag), Convert.ToInt64(txtTafsili1_11.Tag), Convert.ToInt64(txtTafsili2_11.Tag), Convert.ToInt64(txtTafsili3_11.Tag), Convert.ToInt64(txtTafsili4_11.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (afk == 4) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol11.Tag), Convert.ToInt64(txtMoeen11.Tag), Convert.ToInt64(txtTafsili1_11.Tag), Convert.ToInt64(txtTafsili2_11.Tag), Convert.ToInt64(txtTafsili3_11.Tag), Convert.ToInt64(txtTafsili4_11.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (afk == 5) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol11.Tag), Convert.ToInt64(txtMoeen11.Tag), Convert.ToInt64(txtTafsili1_11.Tag), Convert.ToInt64(txtTafsili2_11.Tag), Convert.ToInt64(txtTafsili3_11.Tag), Convert.ToInt64(txtTafsili4_11.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (afk == 6) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol11.Tag), Convert.ToInt64(txtMoeen11.Tag), Convert.ToInt64(txtTafsili1_11.Tag), Convert.ToInt64(txtTafsili2_11.Tag), Convert.ToInt64(txtTafsili3_11.Tag), Convert.ToInt64(txtTafsili4_11.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            #endregion
            #region 12
            // Example for row 12 with kol filled and every other box "0": afbk goes 6, 5, 4, 3,
            // then 2 at the moeen test, and kol keeps it there. The afbk = 2 lookup then finds a
            // moeen record by code under kolpk = txtkol12.Tag.
            if (txtTafsili4_12.Text != string.Empty || txtTafsili4_12.Text.Trim() != "0") afbk = 6;
            if (txtTafsili4_12.Text == string.Empty || txtTafsili4_12.Text.Trim() == "0") afbk = 6;
            if (txtTafsili3_12.Text == string.Empty || txtTafsili3_12.Text.Trim() == "0") afbk = 5;
            if (txtTafsili2_12.Text == string.Empty || txtTafsili2_12.Text.Trim() == "0") afbk = 4;
            if (txtTafsili1_12.Text == string.Empty || txtTafsili1_12.Text.Trim() == "0") afbk = 3;
            if (txtMoeen12.Text == string.Empty || txtMoeen12.Text.Trim() == "0") afbk = 2;
            if ((txtkol12.Text == string.Empty || txtkol12.Text.Trim() == "0")) afbk = 1;

            // Row 12's call is the last. Every database lookup below runs after all twelve calls,
            // and none of them runs if any call throws.
            if (afbk == 1) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol12.Tag), Convert.ToInt64(txtMoeen12.Tag), Convert.ToInt64(txtTafsili1_12.Tag), Convert.ToInt64(txtTafsili2_12.Tag), Convert.ToInt64(txtTafsili3_12.Tag), Convert.ToInt64(txtTafsili4_12.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (afbk == 2) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol12.Tag), Convert.ToInt64(txtMoeen12.Tag), Convert.ToInt64(txtTafsili1_12.Tag), Convert.ToInt64(txtTafsili2_12.Tag), Convert.ToInt64(txtTafsili3_12.Tag), Convert.ToInt64(txtTafsili4_12.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (afbk == 3) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol12.Tag), Convert.ToInt64(txtMoeen12.Tag), Convert.ToInt64(txtTafsili1_12.Tag), Convert.ToInt64(txtTafsili2_12.Tag), Convert.ToInt64(txtTafsili3_12.Tag), Convert.ToInt64(txtTafsili4_12.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (afbk == 4) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol12.Tag), Convert.ToInt64(txtMoeen12.Tag), Convert.ToInt64(txtTafsili1_12.Tag), Convert.ToInt64(txtTafsili2_12.Tag), Convert.ToInt64(txtTafsili3_12.Tag), Convert.ToInt64(txtTafsili4_12.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (afbk == 5) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol12.Tag), Convert.ToInt64(txtMoeen12.Tag), Convert.ToInt64(txtTafsili1_12.Tag), Convert.ToInt64(txtTafsili2_12.Tag), Convert.ToInt64(txtTafsili3_12.Tag), Convert.ToInt64(txtTafsili4_12.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            if (afbk == 6) Class1.CreateMaliCodes2(Convert.ToInt64(txtkol12.Tag), Convert.ToInt64(txtMoeen12.Tag), Convert.ToInt64(txtTafsili1_12.Tag), Convert.ToInt64(txtTafsili2_12.Tag), Convert.ToInt64(txtTafsili3_12.Tag), Convert.ToInt64(txtTafsili4_12.Tag), Convert.ToInt64(nTextBox1.SimpleText), textBox1.Text.Trim(), "products", productPK, fpCode);
            #endregion

            // The lookup phase starts with row 1. For f = 1 the kol record is matched on
            // nTextBox1's code and fpCode alone, and Rows[0] is read with no row-count check. No
            // match throws IndexOutOfRangeException, and several matches take whichever row the
            // query returns first.
            if (f == 1) { dt = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode); 
                // Convert.ToInt64 throws on a DBNull pk. The five deeper slots are set to 0, so
                // none of row 1's other Tags are kept.
                fKol = Convert.ToInt64(dt.Rows[0]["pk"]); 
                fMoeen = 0; 
                fTafsili1 = 0; 
                fTafsili2 = 0; 
                fTafsili3 = 0; 
                fTafsili4 = 0; 
            }
            // For f = 2 the moeen search is narrowed by kolpk = txtkol1.Tag, so a moeen with the
            // same code under another kol is not matched.
            if (f == 2) { dt = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol1.Tag) + " and fpCode = " + fpCode);
                // The kol slot is copied from the same Tag used as the filter above, so the stored
                // kol key and the moeen's parent filter always agree.
                fKol = Convert.ToInt64(txtkol1.Tag); 
                fMoeen = Convert.ToInt64(dt.Rows[0]["pk"]); 
                fTafsili1 = 0; 
                fTafsili2 = 0; 
                fTafsili3 = 0; 
                fTafsili4 = 0; 
            }
            // For f = 3 the tafsili1 search matches code and fpCode only. Unlike the moeen search
            // and the deeper tafsili searches, it has no parent column, so neither txtkol1.Tag nor
            // txtMoeen1.Tag narrows it.
            if (f == 3) { dt = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                fKol = Convert.ToInt64(txtkol1.Tag); 
                fMoeen = Convert.ToInt64(txtMoeen1.Tag); 
                fTafsili1 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                fTafsili2 = 0; 
                fTafsili3 = 0; 
                fTafsili4 = 0; 
            }
            // Example for f = 4: Tags kol 10, moeen 20 and tafsili1 30, plus a tafsili2 with pk 40
            // found under tafsili1pk 30, give fKol to fTafsili4 = 10, 20, 30, 40, 0, 0.
            if (f == 4) { dt = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_1.Tag) + " and fpCode = " + fpCode);
                fKol = Convert.ToInt64(txtkol1.Tag); 
                fMoeen = Convert.ToInt64(txtMoeen1.Tag); 
                fTafsili1 = Convert.ToInt64(txtTafsili1_1.Tag); 
                fTafsili2 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                fTafsili3 = 0; 
                fTafsili4 = 0; 
            }
            // For f = 5 the parent is txtTafsili2_1.Tag. The slots above come straight from row
            // 1's Tags, and only tafsili4 is zeroed.
            if (f == 5){ dt = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_1.Tag) + " and fpCode = " + fpCode);
                fKol = Convert.ToInt64(txtkol1.Tag); 
                fMoeen = Convert.ToInt64(txtMoeen1.Tag); 
                fTafsili1 = Convert.ToInt64(txtTafsili1_1.Tag); 
                fTafsili2 = Convert.ToInt64(txtTafsili2_1.Tag); 
                fTafsili3 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                fTafsili4 = 0; 
            }
            // f = 6 is the only depth at which all six slots can be non-zero: five come from Tags
            // and the deepest from the lookup under tafsili3pk. txtTafsili4_1 never affects the
            // stored keys, because its Text cannot change f and its Tag is never stored.
            if (f == 6) { dt = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_1.Tag) + " and fpCode = " + fpCode);
                fKol = Convert.ToInt64(txtkol1.Tag);
                fMoeen = Convert.ToInt64(txtMoeen1.Tag);
                fTafsili1 = Convert.ToInt64(txtTafsili1_1.Tag);
                fTafsili2 = Convert.ToInt64(txtTafsili2_1.Tag);
                fTafsili3 = Convert.ToInt64(txtTafsili3_1.Tag);
                fTafsili4 = Convert.ToInt64(dt.Rows[0]["pk"]); 
            }

            // Row 3's block runs second, before row 2's. Each block writes only its own six
            // members and reads dt straight after its own select. The order between blocks
            // therefore changes only which failing lookup throws first.
            if (k == 1) { dt = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                kKol = Convert.ToInt64(dt.Rows[0]["pk"]);
                kMoeen = 0;
                kTafsili1 = 0;
                kTafsili2 = 0;
                kTafsili3 = 0;
                kTafsili4 = 0;
            }
            // This is the branch taken in the row-3 example with only kol filled. The moeen is
            // found under kolpk = txtkol3.Tag, which is also what kKol stores.
            if (k == 2) { dt = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol3.Tag) + " and fpCode = " + fpCode);
                kKol = Convert.ToInt64(txtkol3.Tag); 
                kMoeen = Convert.ToInt64(dt.Rows[0]["pk"]); 
                kTafsili1 = 0; 
                kTafsili2 = 0; 
                kTafsili3 = 0; 
                kTafsili4 = 0; 
            }
            // The tafsili1 search for row 3 has the same shape as row 1's, with no parent filter.
            // kMoeen from txtMoeen3.Tag is therefore stored beside a tafsili1 pk chosen without
            // reference to it.
            if (k == 3) { dt = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                kKol = Convert.ToInt64(txtkol3.Tag); 
                kMoeen = Convert.ToInt64(txtMoeen3.Tag); 
                kTafsili1 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                kTafsili2 = 0; 
                kTafsili3 = 0; 
                kTafsili4 =0;
            }
            // For k = 4 the tafsili2 search is filtered by tafsili1pk = txtTafsili1_3.Tag, and
            // that same Tag becomes kTafsili1.
            if (k == 4) { dt = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_3.Tag) + " and fpCode = " + fpCode);
                kKol = Convert.ToInt64(txtkol3.Tag); 
                kMoeen = Convert.ToInt64(txtMoeen3.Tag);
                kTafsili1 = Convert.ToInt64(txtTafsili1_3.Tag); 
                kTafsili2 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                kTafsili3 = 0; 
                kTafsili4 = 0; 
            }
            // Example for k = 5: Tags kol 7, moeen 15, tafsili1 22 and tafsili2 31, plus a
            // tafsili3 with pk 90 found under tafsili2pk 31, give kKol to kTafsili4 = 7, 15, 22,
            // 31, 90, 0.
            if (k == 5){ dt = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_3.Tag) + " and fpCode = " + fpCode);
                kKol = Convert.ToInt64(txtkol3.Tag); 
                kMoeen = Convert.ToInt64(txtMoeen3.Tag); 
                kTafsili1 = Convert.ToInt64(txtTafsili1_3.Tag); 
                kTafsili2 = Convert.ToInt64(txtTafsili2_3.Tag); 
                kTafsili3 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                kTafsili4 = 0; 
            }
            // At k = 6 the tafsili4 search uses txtTafsili3_3.Tag as its parent, and that same Tag
            // is stored as kTafsili3.
            if (k == 6) { dt = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_3.Tag) + " and fpCode = " + fpCode);
                kKol = Convert.ToInt64(txtkol3.Tag);
                kMoeen = Convert.ToInt64(txtMoeen3.Tag);
                kTafsili1 = Convert.ToInt64(txtTafsili1_3.Tag);
                kTafsili2 = Convert.ToInt64(txtTafsili2_3.Tag);
                kTafsili3 = Convert.ToInt64(txtTafsili3_3.Tag);
                kTafsili4 = Convert.ToInt64(dt.Rows[0]["pk"]);
            }

            // Row 2's block runs third. Its bf = 1 branch ignores every row-2 Tag and stores only
            // the kol pk found by code.
            if (bf == 1) { dt = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                bfKol = Convert.ToInt64(dt.Rows[0]["pk"]); 
                bfMoeen = 0; 
                bfTafsili1 = 0; 
                bfTafsili2 = 0; 
                bfTafsili3 = 0; 
                bfTafsili4 = 0; 
            }
            // For bf = 2, kolpk comes from txtkol2.Tag, and bfKol stores the same Tag.
            if (bf == 2) { dt = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol2.Tag) + " and fpCode = " + fpCode);
                bfKol = Convert.ToInt64(txtkol2.Tag); 
                bfMoeen = Convert.ToInt64(dt.Rows[0]["pk"]); 
                bfTafsili1 = 0; 
                bfTafsili2 = 0; 
                bfTafsili3 = 0; 
                bfTafsili4 = 0; 
            }
            if (bf == 3) { dt = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                bfKol = Convert.ToInt64(txtkol2.Tag); 
                bfMoeen = Convert.ToInt64(txtMoeen2.Tag); 
                bfTafsili1 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                bfTafsili2 = 0; 
                bfTafsili3 = 0; 
                bfTafsili4 = 0; 
            }
            if (bf == 4) { dt = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_2.Tag) + " and fpCode = " + fpCode);
                bfKol = Convert.ToInt64(txtkol2.Tag); 
                bfMoeen = Convert.ToInt64(txtMoeen2.Tag); 
                bfTafsili1 = Convert.ToInt64(txtTafsili1_2.Tag); 
                bfTafsili2 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                bfTafsili3 = 0; 
                bfTafsili4 = 0; 
            }
            // This is the branch taken in the row-2 example with only tafsili3 unset. The tafsili3
            // found under txtTafsili2_2.Tag fills bfTafsili3, and bfTafsili4 is 0 although
            // txtTafsili4_2 was filled.
            if (bf == 5) { dt = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_2.Tag) + " and fpCode = " + fpCode);
                bfKol = Convert.ToInt64(txtkol2.Tag); 
                bfMoeen = Convert.ToInt64(txtMoeen2.Tag); 
                bfTafsili1 = Convert.ToInt64(txtTafsili1_2.Tag); 
                bfTafsili2 = Convert.ToInt64(txtTafsili2_2.Tag); 
                bfTafsili3 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                bfTafsili4 = 0; 
            }
            // For bf = 6 the found tafsili4 pk takes the deepest slot, and txtTafsili4_2.Tag is
            // not stored.
            if (bf == 6) { dt = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_2.Tag) + " and fpCode = " + fpCode);
                bfKol = Convert.ToInt64(txtkol2.Tag);
                bfMoeen = Convert.ToInt64(txtMoeen2.Tag);
                bfTafsili1 = Convert.ToInt64(txtTafsili1_2.Tag);
                bfTafsili2 = Convert.ToInt64(txtTafsili2_2.Tag);
                bfTafsili3 = Convert.ToInt64(txtTafsili3_2.Tag);
                bfTafsili4 = Convert.ToInt64(dt.Rows[0]["pk"]); 
            }

            // This is row 4's block. In the untouched-row example this branch runs, so bkKol is
            // the kol pk found by code and the other five are 0.
            if (bk == 1) { dt = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                bkKol = Convert.ToInt64(dt.Rows[0]["pk"]);
                bkMoeen = 0;
                bkTafsili1 = 0;
                bkTafsili2 = 0;
                bkTafsili3 = 0;
                bkTafsili4 = 0;
            }
            if (bk == 2) { dt = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol4.Tag) + " and fpCode = " + fpCode);
                bkKol = Convert.ToInt64(txtkol4.Tag); 
                bkMoeen = Convert.ToInt64(dt.Rows[0]["pk"]); 
                bkTafsili1 = 0; 
                bkTafsili2 = 0; 
                bkTafsili3 = 0; 
                bkTafsili4 = 0; 
            }
            // For bk = 3 the tafsili1 search again has no parent filter, while bkKol and bkMoeen
            // come from row 4's Tags.
            if (bk == 3) { dt = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                bkKol = Convert.ToInt64(txtkol4.Tag); 
                bkMoeen = Convert.ToInt64(txtMoeen4.Tag); 
                bkTafsili1 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                bkTafsili2 = 0; 
                bkTafsili3 = 0; 
                bkTafsili4 = 0; 
            }
            if (bk == 4) { dt = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_4.Tag) + " and fpCode = " + fpCode);
                bkKol = Convert.ToInt64(txtkol4.Tag); 
                bkMoeen = Convert.ToInt64(txtMoeen4.Tag); 
                bkTafsili1 = Convert.ToInt64(txtTafsili1_4.Tag); 
                bkTafsili2 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                bkTafsili3 = 0; 
                bkTafsili4 = 0; 
            }
            // For bk = 5 the filter is tafsili2pk = txtTafsili2_4.Tag. The same Tag is stored in
            // bkTafsili2, so the filter and the stored parent match.
            if (bk == 5) { dt = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_4.Tag) + " and fpCode = " + fpCode);
                bkKol = Convert.ToInt64(txtkol4.Tag); 
                bkMoeen = Convert.ToInt64(txtMoeen4.Tag); 
                bkTafsili1 = Convert.ToInt64(txtTafsili1_4.Tag); 
                bkTafsili2 = Convert.ToInt64(txtTafsili2_4.Tag); 
                bkTafsili3 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                bkTafsili4 = 0; 
            }
            if (bk == 6) { dt = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_4.Tag) + " and fpCode = " + fpCode);
                bkKol = Convert.ToInt64(txtkol4.Tag);
                bkMoeen = Convert.ToInt64(txtMoeen4.Tag);
                bkTafsili1 = Convert.ToInt64(txtTafsili1_4.Tag);
                bkTafsili2 = Convert.ToInt64(txtTafsili2_4.Tag);
                bkTafsili3 = Convert.ToInt64(txtTafsili3_4.Tag);
                bkTafsili4 = Convert.ToInt64(dt.Rows[0]["pk"]); 
            }

            // Row 5's block begins here. At tf = 1 only the kol found by code is stored.
            if (tf == 1) { dt = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                tfKol = Convert.ToInt64(dt.Rows[0]["pk"]);
                tfMoeen = 0;
                tfTafsili1 = 0;
                tfTafsili2 = 0;
                tfTafsili3 = 0;
                tfTafsili4 = 0;
            }
            if (tf == 2) {dt = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol5.Tag) + " and fpCode = " + fpCode);
                tfKol = Convert.ToInt64(txtkol5.Tag); 
                tfMoeen = Convert.ToInt64(dt.Rows[0]["pk"]); 
                tfTafsili1 = 0; 
                tfTafsili2 = 0; 
                tfTafsili3 = 0; 
                tfTafsili4 = 0; 
            }
            // The row-5 example with spaces in txtMoeen5 lands here. tfMoeen becomes
            // Convert.ToInt64(txtMoeen5.Tag), whatever the spaces showed, and tfTafsili1 is the
            // tafsili1 found by code.
            if (tf == 3) { dt = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                tfKol = Convert.ToInt64(txtkol5.Tag); 
                tfMoeen = Convert.ToInt64(txtMoeen5.Tag); 
                tfTafsili1 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                tfTafsili2 = 0; 
                tfTafsili3 = 0; 
                tfTafsili4 = 0; 
            }
            if (tf == 4) { dt = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_5.Tag) + " and fpCode = " + fpCode);
                tfKol = Convert.ToInt64(txtkol5.Tag); 
                tfMoeen = Convert.ToInt64(txtMoeen5.Tag);
                tfTafsili1 = Convert.ToInt64(txtTafsili1_5.Tag); 
                tfTafsili2 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                tfTafsili3 = 0; 
                tfTafsili4 = 0; 
            }
            // For tf = 5, four slots come from row 5's Tags, and tafsili3 comes from the lookup
            // under txtTafsili2_5.Tag.
            if (tf == 5){ dt = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_5.Tag) + " and fpCode = " + fpCode);
                tfKol = Convert.ToInt64(txtkol5.Tag);
                tfMoeen = Convert.ToInt64(txtMoeen5.Tag);
                tfTafsili1 = Convert.ToInt64(txtTafsili1_5.Tag);
                tfTafsili2 = Convert.ToInt64(txtTafsili2_5.Tag);
                tfTafsili3 = Convert.ToInt64(dt.Rows[0]["pk"]);
                tfTafsili4 = 0;
            }
            if (tf == 6) { dt = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_5.Tag) + " and fpCode = " + fpCode);
                tfKol = Convert.ToInt64(txtkol5.Tag);
                tfMoeen = Convert.ToInt64(txtMoeen5.Tag);
                tfTafsili1 = Convert.ToInt64(txtTafsili1_5.Tag);
                tfTafsili2 = Convert.ToInt64(txtTafsili2_5.Tag);
                tfTafsili3 = Convert.ToInt64(txtTafsili3_5.Tag);
                tfTafsili4 = Convert.ToInt64(dt.Rows[0]["pk"]); }

            // Row 6's block begins here. Its six branches cover every value tbf can take, so
            // tbfKol to tbfTafsili4 are always reassigned and never keep values from an earlier
            // call.
            if (tbf == 1) { dt = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                tbfKol = Convert.ToInt64(dt.Rows[0]["pk"]);
                tbfMoeen = 0;
                tbfTafsili1 = 0;
                tbfTafsili2 = 0;
                tbfTafsili3 = 0;
                tbfTafsili4 = 0;
            }
            if (tbf == 2) { dt = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol6.Tag) + " and fpCode = " + fpCode);
                tbfKol = Convert.ToInt64(txtkol6.Tag);
                tbfMoeen = Convert.ToInt64(dt.Rows[0]["pk"]);
                tbfTafsili1 = 0;
                tbfTafsili2 = 0; 
                tbfTafsili3 = 0; 
                tbfTafsili4 = 0; 
            }
            // For tbf = 3 the slot pattern is kol and moeen from Tags, tafsili1 from the code
            // lookup, and zeros for tafsili2 to tafsili4.
            if (tbf == 3) { dt = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                tbfKol = Convert.ToInt64(txtkol6.Tag); 
                tbfMoeen = Convert.ToInt64(txtMoeen6.Tag); 
                tbfTafsili1 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                tbfTafsili2 = 0; 
                tbfTafsili3 = 0; 
                tbfTafsili4 = 0; 
            }
            if (tbf == 4) { dt = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_6.Tag) + " and fpCode = " + fpCode);
                tbfKol = Convert.ToInt64(txtkol6.Tag); 
                tbfMoeen = Convert.ToInt64(txtMoeen6.Tag); 
                tbfTafsili1 = Convert.ToInt64(txtTafsili1_6.Tag); 
                tbfTafsili2 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                tbfTafsili3 = 0; 
                tbfTafsili4 = 0; 
            }
            if (tbf == 5) { dt = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_6.Tag) + " and fpCode = " + fpCode);
                tbfKol = Convert.ToInt64(txtkol6.Tag); 
                tbfMoeen = Convert.ToInt64(txtMoeen6.Tag); 
                tbfTafsili1 = Convert.ToInt64(txtTafsili1_6.Tag); 
                tbfTafsili2 = Convert.ToInt64(txtTafsili2_6.Tag); 
                tbfTafsili3 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                tbfTafsili4 = 0; 
            }
            // The fully filled row-6 example reaches this branch. If no tafsili4 record has the
            // code under txtTafsili3_6.Tag, Rows[0] throws and the delete below never runs.
            if (tbf == 6) { dt = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_6.Tag) + " and fpCode = " + fpCode);
                tbfKol = Convert.ToInt64(txtkol6.Tag);
                tbfMoeen = Convert.ToInt64(txtMoeen6.Tag);
                tbfTafsili1 = Convert.ToInt64(txtTafsili1_6.Tag);
                tbfTafsili2 = Convert.ToInt64(txtTafsili2_6.Tag);
                tbfTafsili3 = Convert.ToInt64(txtTafsili3_6.Tag);
                tbfTafsili4 = Convert.ToInt64(dt.Rows[0]["pk"]); 
            }

            // Row 7's block begins here. In the null-Tag example tk is 6, so the tk = 6 branch
            // below runs: tkMoeen becomes 0 from the null txtMoeen7.Tag, while the lookup still
            // uses txtTafsili3_7.Tag as its parent.
            if (tk == 1){ dt = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                tkKol = Convert.ToInt64(dt.Rows[0]["pk"]);
                tkMoeen = 0;
                tkTafsili1 = 0;
                tkTafsili2 = 0;
                tkTafsili3 = 0;
                tkTafsili4 = 0;
            }
            if (tk == 2) { dt = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol7.Tag) + " and fpCode = " + fpCode);
                tkKol = Convert.ToInt64(txtkol7.Tag); 
                tkMoeen = Convert.ToInt64(dt.Rows[0]["pk"]); 
                tkTafsili1 = 0; 
                tkTafsili2 = 0; 
                tkTafsili3 = 0; 
                tkTafsili4 = 0;
            }
            if (tk == 3) { dt = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                tkKol = Convert.ToInt64(txtkol7.Tag);
                tkMoeen = Convert.ToInt64(txtMoeen7.Tag);
                tkTafsili1 = Convert.ToInt64(dt.Rows[0]["pk"]);
                tkTafsili2 = 0; 
                tkTafsili3 = 0; 
                tkTafsili4 = 0; 
            }
            // For tk = 4 the tafsili2 parent is txtTafsili1_7.Tag, which is also stored as
            // tkTafsili1.
            if (tk == 4) { dt = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_7.Tag) + " and fpCode = " + fpCode);
                tkKol = Convert.ToInt64(txtkol7.Tag);
                tkMoeen = Convert.ToInt64(txtMoeen7.Tag);
                tkTafsili1 = Convert.ToInt64(txtTafsili1_7.Tag);
                tkTafsili2 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                tkTafsili3 = 0; 
                tkTafsili4 = 0; 
            }
            if (tk == 5) { dt = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_7.Tag) + " and fpCode = " + fpCode);
                tkKol = Convert.ToInt64(txtkol7.Tag); 
                tkMoeen = Convert.ToInt64(txtMoeen7.Tag); 
                tkTafsili1 = Convert.ToInt64(txtTafsili1_7.Tag); 
                tkTafsili2 = Convert.ToInt64(txtTafsili2_7.Tag); 
                tkTafsili3 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                tkTafsili4 = 0; 
            }
            if (tk == 6) { dt = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_7.Tag) + " and fpCode = " + fpCode);
                tkKol = Convert.ToInt64(txtkol7.Tag);
                tkMoeen = Convert.ToInt64(txtMoeen7.Tag);
                tkTafsili1 = Convert.ToInt64(txtTafsili1_7.Tag);
                tkTafsili2 = Convert.ToInt64(txtTafsili2_7.Tag);
                tkTafsili3 = Convert.ToInt64(txtTafsili3_7.Tag);
                tkTafsili4 = Convert.ToInt64(dt.Rows[0]["pk"]); 
            }

            // Row 8's block begins here. As in every block, the kol-level branch takes the first
            // kol whose code and fpCode match.
            if (tbk == 1) { dt = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                tbkKol = Convert.ToInt64(dt.Rows[0]["pk"]);
                tbkMoeen = 0;
                tbkTafsili1 = 0;
                tbkTafsili2 = 0;
                tbkTafsili3 = 0;
                tbkTafsili4 = 0;
            }
            if (tbk == 2) { dt = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol8.Tag) + " and fpCode = " + fpCode);
                tbkKol = Convert.ToInt64(txtkol8.Tag); 
                tbkMoeen = Convert.ToInt64(dt.Rows[0]["pk"]); 
                tbkTafsili1 = 0; 
                tbkTafsili2 = 0; 
                tbkTafsili3 = 0; 
                tbkTafsili4 = 0; 
            }
            if (tbk == 3) { dt = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                tbkKol = Convert.ToInt64(txtkol8.Tag); 
                tbkMoeen = Convert.ToInt64(txtMoeen8.Tag); 
                tbkTafsili1 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                tbkTafsili2 = 0; 
                tbkTafsili3 = 0; 
                tbkTafsili4 =0;
            }
            // The row-8 example with "00" in tafsili1 lands here. The tafsili2 is searched under
            // txtTafsili1_8.Tag because "00" was counted as filled.
            if (tbk == 4) { dt = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_8.Tag) + " and fpCode = " + fpCode);
                tbkKol = Convert.ToInt64(txtkol8.Tag); 
                tbkMoeen = Convert.ToInt64(txtMoeen8.Tag); 
                tbkTafsili1 = Convert.ToInt64(txtTafsili1_8.Tag); 
                tbkTafsili2 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                tbkTafsili3 = 0; 
                tbkTafsili4 = 0; 
            }
            if (tbk == 5) { dt = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_8.Tag) + " and fpCode = " + fpCode);
                tbkKol = Convert.ToInt64(txtkol8.Tag); 
                tbkMoeen = Convert.ToInt64(txtMoeen8.Tag); 
                tbkTafsili1 = Convert.ToInt64(txtTafsili1_8.Tag); 
                tbkTafsili2 = Convert.ToInt64(txtTafsili2_8.Tag); 
                tbkTafsili3 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                tbkTafsili4 = 0; 
            }
            if (tbk == 6) { dt = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_8.Tag) + " and fpCode = " + fpCode);
                tbkKol = Convert.ToInt64(txtkol8.Tag);
                tbkMoeen = Convert.ToInt64(txtMoeen8.Tag);
                tbkTafsili1 = Convert.ToInt64(txtTafsili1_8.Tag);
                tbkTafsili2 = Convert.ToInt64(txtTafsili2_8.Tag);
                tbkTafsili3 = Convert.ToInt64(txtTafsili3_8.Tag);
                tbkTafsili4 = Convert.ToInt64(dt.Rows[0]["pk"]); 
            }

            // Row 9's block begins here. In the example with kol "0" this branch runs, so affKol
            // is the kol found by code and affMoeen to affTafsili4 are 0, even though moeen and
            // tafsili1 were filled.
            if (aff == 1) { dt = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                affKol = Convert.ToInt64(dt.Rows[0]["pk"]);
                affMoeen = 0;
                affTafsili1 = 0;
                affTafsili2 = 0;
                affTafsili3 = 0;
                affTafsili4 = 0;
            }
            if (aff == 2) { dt = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol9.Tag) + " and fpCode = " + fpCode);
                affKol = Convert.ToInt64(txtkol9.Tag);
                affMoeen = Convert.ToInt64(dt.Rows[0]["pk"]); 
                affTafsili1 = 0; 
                affTafsili2 = 0; 
                affTafsili3 = 0; 
                affTafsili4 = 0; 
            }
            if (aff == 3) { dt = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                affKol = Convert.ToInt64(txtkol9.Tag); 
                affMoeen = Convert.ToInt64(txtMoeen9.Tag); 
                affTafsili1 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                affTafsili2 = 0; 
                affTafsili3 = 0; 
                affTafsili4 = 0; 
            }
            // For aff = 4 the tafsili2 search uses txtTafsili1_9.Tag as its parent, and the same
            // Tag fills affTafsili1.
            if (aff == 4) { dt = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_9.Tag) + " and fpCode = " + fpCode);
                affKol = Convert.ToInt64(txtkol9.Tag);
                affMoeen = Convert.ToInt64(txtMoeen9.Tag);
                affTafsili1 = Convert.ToInt64(txtTafsili1_9.Tag);
                affTafsili2 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                affTafsili3 = 0; 
                affTafsili4 = 0; 
            }
            if (aff == 5){ dt = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_9.Tag) + " and fpCode = " + fpCode);
                affKol = Convert.ToInt64(txtkol9.Tag); 
                affMoeen = Convert.ToInt64(txtMoeen9.Tag); 
                affTafsili1 = Convert.ToInt64(txtTafsili1_9.Tag); 
                affTafsili2 = Convert.ToInt64(txtTafsili2_9.Tag); 
                affTafsili3 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                affTafsili4 = 0; 
            }
            if (aff == 6) { dt = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_9.Tag) + " and fpCode = " + fpCode);
                affKol = Convert.ToInt64(txtkol9.Tag);
                affMoeen = Convert.ToInt64(txtMoeen9.Tag);
                affTafsili1 = Convert.ToInt64(txtTafsili1_9.Tag);
                affTafsili2 = Convert.ToInt64(txtTafsili2_9.Tag);
                affTafsili3 = Convert.ToInt64(txtTafsili3_9.Tag);
                affTafsili4 = Convert.ToInt64(dt.Rows[0]["pk"]); 
            }

            // Row 10's block follows the same pattern of six depths, each writing all six afbf
            // members.
            if (afbf == 1) { dt = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                afbfKol = Convert.ToInt64(dt.Rows[0]["pk"]);
                afbfMoeen = 0;
                afbfTafsili1 = 0;
                afbfTafsili2 = 0;
                afbfTafsili3 = 0;
                afbfTafsili4 = 0;
            }
            if (afbf == 2) { dt = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol10.Tag) + " and fpCode = " + fpCode);
                afbfKol = Convert.ToInt64(txtkol10.Tag);
                afbfMoeen = Convert.ToInt64(dt.Rows[0]["pk"]); 
                afbfTafsili1 = 0; 
                afbfTafsili2 = 0; 
                afbfTafsili3 = 0; 
                afbfTafsili4 = 0; 
            }
            // At afbf = 3 the tafsili1 comes from the same query as every other depth-3 row,
            // because neither the kol Tag nor the moeen Tag is part of it.
            if (afbf == 3) { dt = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                afbfKol = Convert.ToInt64(txtkol10.Tag); 
                afbfMoeen = Convert.ToInt64(txtMoeen10.Tag); 
                afbfTafsili1 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                afbfTafsili2 = 0; 
                afbfTafsili3 = 0; 
                afbfTafsili4 = 0; 
            }
            // The row-10 example with tafsili2 unset lands here. afbfTafsili2 is the tafsili2
            // found under txtTafsili1_10.Tag, and afbfTafsili3 and afbfTafsili4 stay at 0 despite
            // the filled boxes.
            if (afbf == 4) { dt = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_10.Tag) + " and fpCode = " + fpCode);
                afbfKol = Convert.ToInt64(txtkol10.Tag); 
                afbfMoeen = Convert.ToInt64(txtMoeen10.Tag); 
                afbfTafsili1 = Convert.ToInt64(txtTafsili1_10.Tag); 
                afbfTafsili2 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                afbfTafsili3 = 0; 
                afbfTafsili4 = 0; 
            }
            if (afbf == 5) { dt = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_10.Tag) + " and fpCode = " + fpCode);
                afbfKol = Convert.ToInt64(txtkol10.Tag); 
                afbfMoeen = Convert.ToInt64(txtMoeen10.Tag); 
                afbfTafsili1 = Convert.ToInt64(txtTafsili1_10.Tag); 
                afbfTafsili2 = Convert.ToInt64(txtTafsili2_10.Tag); 
                afbfTafsili3 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                afbfTafsili4 = 0; 
            }
            if (afbf == 6) { dt = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_10.Tag) + " and fpCode = " + fpCode);
                afbfKol = Convert.ToInt64(txtkol10.Tag);
                afbfMoeen = Convert.ToInt64(txtMoeen10.Tag);
                afbfTafsili1 = Convert.ToInt64(txtTafsili1_10.Tag);
                afbfTafsili2 = Convert.ToInt64(txtTafsili2_10.Tag);
                afbfTafsili3 = Convert.ToInt64(txtTafsili3_10.Tag);
                afbfTafsili4 = Convert.ToInt64(dt.Rows[0]["pk"]); 
            }

            // Row 11's block writes only the afk members.
            if (afk == 1) { dt = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                afkKol = Convert.ToInt64(dt.Rows[0]["pk"]);
                afkMoeen = 0;
                afkTafsili1 = 0;
                afkTafsili2 = 0;
                afkTafsili3 = 0;
                afkTafsili4 = 0;
            }
            if (afk == 2) { dt = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol11.Tag) + " and fpCode = " + fpCode);
                afkKol = Convert.ToInt64(txtkol11.Tag);
                afkMoeen = Convert.ToInt64(dt.Rows[0]["pk"]); 
                afkTafsili1 = 0; 
                afkTafsili2 = 0; 
                afkTafsili3 = 0; 
                afkTafsili4 = 0; 
            }
            if (afk == 3) { dt = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                afkKol = Convert.ToInt64(txtkol11.Tag);
                afkMoeen = Convert.ToInt64(txtMoeen11.Tag); 
                afkTafsili1 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                afkTafsili2 = 0; 
                afkTafsili3 = 0; 
                afkTafsili4 = 0; 
            }
            if (afk == 4){ dt = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_11.Tag) + " and fpCode = " + fpCode);
                afkKol = Convert.ToInt64(txtkol11.Tag); 
                afkMoeen = Convert.ToInt64(txtMoeen11.Tag); 
                afkTafsili1 = Convert.ToInt64(txtTafsili1_11.Tag);
                afkTafsili2 = Convert.ToInt64(dt.Rows[0]["pk"]);
                afkTafsili3 = 0;
                afkTafsili4 = 0;
            }
            if (afk == 5){ dt = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_11.Tag) + " and fpCode = " + fpCode);
                afkKol = Convert.ToInt64(txtkol11.Tag);
                afkMoeen = Convert.ToInt64(txtMoeen11.Tag);
                afkTafsili1 = Convert.ToInt64(txtTafsili1_11.Tag);
                afkTafsili2 = Convert.ToInt64(txtTafsili2_11.Tag);
                afkTafsili3 = Convert.ToInt64(dt.Rows[0]["pk"]);
                afkTafsili4 = 0;
            }
            // Both the fully filled row 11 and the row 11 with only tafsili4 unset reach this
            // branch, so both store a tafsili4 pk found under txtTafsili3_11.Tag.
            if (afk == 6) { dt = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_11.Tag) + " and fpCode = " + fpCode);
                afkKol = Convert.ToInt64(txtkol11.Tag);
                afkMoeen = Convert.ToInt64(txtMoeen11.Tag);
                afkTafsili1 = Convert.ToInt64(txtTafsili1_11.Tag);
                afkTafsili2 = Convert.ToInt64(txtTafsili2_11.Tag);
                afkTafsili3 = Convert.ToInt64(txtTafsili3_11.Tag);
                afkTafsili4 = Convert.ToInt64(dt.Rows[0]["pk"]); }

            // Row 12's block is the last lookup. The method reaches the delete only if it and the
            // eleven blocks before it succeed.
            if (afbk == 1) { dt = MainAction.PublicSelect("select pk from kol where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                afbkKol = Convert.ToInt64(dt.Rows[0]["pk"]);
                afbkMoeen = 0;
                afbkTafsili1 = 0;
                afbkTafsili2 = 0;
                afbkTafsili3 = 0;
                afbkTafsili4 = 0;
            }
            // The row-12 example with only kol filled lands here. afbkMoeen is the moeen found
            // under kolpk = txtkol12.Tag, and all four tafsili slots are 0.
            if (afbk == 2) { dt = MainAction.PublicSelect("select pk from moeen where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and kolpk = " + Convert.ToInt64(txtkol12.Tag) + " and fpCode = " + fpCode);
                afbkKol = Convert.ToInt64(txtkol12.Tag);
                afbkMoeen = Convert.ToInt64(dt.Rows[0]["pk"]); 
                afbkTafsili1 = 0; 
                afbkTafsili2 = 0; 
                afbkTafsili3 = 0; 
                afbkTafsili4 = 0; 
            }
            if (afbk == 3) { dt = MainAction.PublicSelect("select pk from tafsili1 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and fpCode = " + fpCode);
                afbkKol = Convert.ToInt64(txtkol12.Tag); 
                afbkMoeen = Convert.ToInt64(txtMoeen12.Tag); 
                afbkTafsili1 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                afbkTafsili2 = 0; 
                afbkTafsili3 = 0; 
                afbkTafsili4 = 0; 
            }
            if (afbk == 4) { dt = MainAction.PublicSelect("select pk from tafsili2 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili1pk =  " + Convert.ToInt64(txtTafsili1_12.Tag) + " and fpCode = " + fpCode);
                afbkKol = Convert.ToInt64(txtkol12.Tag);
                afbkMoeen = Convert.ToInt64(txtMoeen12.Tag);
                afbkTafsili1 = Convert.ToInt64(txtTafsili1_12.Tag);
                afbkTafsili2 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                afbkTafsili3 = 0; 
                afbkTafsili4 = 0; 
            }
            if (afbk == 5) { dt = MainAction.PublicSelect("select pk from tafsili3 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili2pk =  " + Convert.ToInt64(txtTafsili2_12.Tag) + " and fpCode = " + fpCode);
                afbkKol = Convert.ToInt64(txtkol12.Tag);
                afbkMoeen = Convert.ToInt64(txtMoeen12.Tag);
                afbkTafsili1 = Convert.ToInt64(txtTafsili1_12.Tag);
                afbkTafsili2 = Convert.ToInt64(txtTafsili2_12.Tag);
                afbkTafsili3 = Convert.ToInt64(dt.Rows[0]["pk"]); 
                afbkTafsili4 = 0; 
            }
            // For afbk = 6 the deepest slot comes from the lookup and the other five from row 12's
            // Tags.
            if (afbk == 6) { dt = MainAction.PublicSelect("select pk from tafsili4 where code = " + Convert.ToInt64(nTextBox1.SimpleText) + " and tafsili3pk =  " + Convert.ToInt64(txtTafsili3_12.Tag) + " and fpCode = " + fpCode);
                afbkKol = Convert.ToInt64(txtkol12.Tag);
                afbkMoeen = Convert.ToInt64(txtMoeen12.Tag);
                afbkTafsili1 = Convert.ToInt64(txtTafsili1_12.Tag);
                afbkTafsili2 = Convert.ToInt64(txtTafsili2_12.Tag);
                afbkTafsili3 = Convert.ToInt64(txtTafsili3_12.Tag);
                afbkTafsili4 = Convert.ToInt64(dt.Rows[0]["pk"]); 
            }
            
            

            
            
            #endregion


            #region Delet SHCoding Before Insert

            // The delete runs only after all twelve lookups succeed, so a failed lookup leaves the
            // stored shCoding data untouched. productPK and fpCode are long values written
            // straight into the command text.
            MainAction.PublicIUD("delete from shCoding where productPK = " + productPK + " and fpCode = " + fpCode);

            #endregion

            // Reset is called before any field is assigned, so whatever it does cannot undo the
            // assignments that follow. Moving it below them would make it act on the new values.
            MainDB.SHCoding.Reset();

            // The record carries the same productPK and fpCode that the delete above matched on.
            MainDB.SHCoding.SHCoding_productPK = productPK;
            MainDB.SHCoding.SHCoding_fpCode = fpCode;

            // Row 1's keys, from the f block, go to the foroosh fields in kol, moeen, tafsili1 to
            // tafsili4 order. A 0 marks a level below the row's depth.
            MainDB.SHCoding.SHCoding_forooshKol = fKol;
            MainDB.SHCoding.SHCoding_forooshMoeen = fMoeen;
            MainDB.SHCoding.SHCoding_forooshTafsili1 = fTafsili1;
            MainDB.SHCoding.SHCoding_forooshTafsili2 = fTafsili2;
            MainDB.SHCoding.SHCoding_forooshTafsili3 = fTafsili3;
            MainDB.SHCoding.SHCoding_forooshTafsili4 = fTafsili4;

            // Row 2's keys go to the bForoosh fields. These assignments follow row order, not the
            // k-before-bf order of the lookups.
            MainDB.SHCoding.SHCoding_bForooshKol = bfKol;
            MainDB.SHCoding.SHCoding_bForooshMoeen = bfMoeen;
            MainDB.SHCoding.SHCoding_bForooshTafsili1 = bfTafsili1;
            MainDB.SHCoding.SHCoding_bForooshTafsili2 = bfTafsili2;
            MainDB.SHCoding.SHCoding_bForooshTafsili3 = bfTafsili3;
            MainDB.SHCoding.SHCoding_bForooshTafsili4 = bfTafsili4;

            // Row 3's keys, from the k block, go to the kharid fields.
            MainDB.SHCoding.SHCoding_kharidKol = kKol;
            MainDB.SHCoding.SHCoding_kharidMoeen = kMoeen;
            MainDB.SHCoding.SHCoding_kharidTafsili1 = kTafsili1;
            MainDB.SHCoding.SHCoding_kharidTafsili2 = kTafsili2;
            MainDB.SHCoding.SHCoding_kharidTafsili3 = kTafsili3;
            MainDB.SHCoding.SHCoding_kharidTafsili4 = kTafsili4;

            // Row 4's keys, from the bk block, go to the bkharid fields.
            MainDB.SHCoding.SHCoding_bkharidKol = bkKol;
            MainDB.SHCoding.SHCoding_bkharidMoeen = bkMoeen;
            MainDB.SHCoding.SHCoding_bkharidTafsili1 = bkTafsili1;
            MainDB.SHCoding.SHCoding_bkharidTafsili2 = bkTafsili2;
            MainDB.SHCoding.SHCoding_bkharidTafsili3 = bkTafsili3;
            MainDB.SHCoding.SHCoding_bkharidTafsili4 = bkTafsili4;

            // Row 5's keys, from the tf block, go to the tForoosh fields.
            MainDB.SHCoding.SHCoding_tForooshKol = tfKol;
            MainDB.SHCoding.SHCoding_tForooshMoeen = tfMoeen;
            MainDB.SHCoding.SHCoding_tForooshTafsili1 = tfTafsili1;
            MainDB.SHCoding.SHCoding_tForooshTafsili2 = tfTafsili2;
            MainDB.SHCoding.SHCoding_tForooshTafsili3 = tfTafsili3;
            MainDB.SHCoding.SHCoding_tForooshTafsili4 = tfTafsili4;

            // Row 6's keys, from the tbf block, go to the tbForoosh fields.
            MainDB.SHCoding.SHCoding_tbForooshKol = tbfKol;
            MainDB.SHCoding.SHCoding_tbForooshMoeen = tbfMoeen;
            MainDB.SHCoding.SHCoding_tbForooshTafsili1 = tbfTafsili1;
            MainDB.SHCoding.SHCoding_tbForooshTafsili2 = tbfTafsili2;
            MainDB.SHCoding.SHCoding_tbForooshTafsili3 = tbfTafsili3;
            MainDB.SHCoding.SHCoding_tbForooshTafsili4 = tbfTafsili4;

            // Row 7's keys, from the tk block, go to the tKharid fields.
            MainDB.SHCoding.SHCoding_tKharidKol = tkKol;
            MainDB.SHCoding.SHCoding_tKharidMoeen = tkMoeen;
            MainDB.SHCoding.SHCoding_tKharidTafsili1 = tkTafsili1;
            MainDB.SHCoding.SHCoding_tKharidTafsili2 = tkTafsili2;
            MainDB.SHCoding.SHCoding_tKharidTafsili3 = tkTafsili3;
            MainDB.SHCoding.SHCoding_tKharidTafsili4 = tkTafsili4;

            // Row 8's keys, from the tbk block, go to the tbKharid fields.
            MainDB.SHCoding.SHCoding_tbKharidKol = tbkKol;
            MainDB.SHCoding.SHCoding_tbKharidMoeen = tbkMoeen;
            MainDB.SHCoding.SHCoding_tbKharidTafsili1 = tbkTafsili1;
            MainDB.SHCoding.SHCoding_tbKharidTafsili2 = tbkTafsili2;
            MainDB.SHCoding.SHCoding_tbKharidTafsili3 = tbkTafsili3;
            MainDB.SHCoding.SHCoding_tbKharidTafsili4 = tbkTafsili4;

            // Row 9's keys go to the aff fields.
            MainDB.SHCoding.SHCoding_affKol = affKol;
            MainDB.SHCoding.SHCoding_affMoeen = affMoeen;
            MainDB.SHCoding.SHCoding_affTafsili1 = affTafsili1;
            MainDB.SHCoding.SHCoding_affTafsili2 = affTafsili2;
            MainDB.SHCoding.SHCoding_affTafsili3 = affTafsili3;
            MainDB.SHCoding.SHCoding_affTafsili4 = affTafsili4;

            // Row 10's keys go to the afbf fields.
            MainDB.SHCoding.SHCoding_afbfKol = afbfKol;
            MainDB.SHCoding.SHCoding_afbfMoeen = afbfMoeen;
            MainDB.SHCoding.SHCoding_afbfTafsili1 = afbfTafsili1;
            MainDB.SHCoding.SHCoding_afbfTafsili2 = afbfTafsili2;
            MainDB.SHCoding.SHCoding_afbfTafsili3 = afbfTafsili3;
            MainDB.SHCoding.SHCoding_afbfTafsili4 = afbfTafsili4;

            // Row 11's keys go to the afk fields.
            MainDB.SHCoding.SHCoding_afkKol = afkKol;
            MainDB.SHCoding.SHCoding_afkMoeen = afkMoeen;
            MainDB.SHCoding.SHCoding_afkTafsili1 = afkTafsili1;
            MainDB.SHCoding.SHCoding_afkTafsili2 = afkTafsili2;
            MainDB.SHCoding.SHCoding_afkTafsili3 = afkTafsili3;
            MainDB.SHCoding.SHCoding_afkTafsili4 = afkTafsili4;

            // Row 12's keys go to the afbk fields, completing the 72 key values.
            MainDB.SHCoding.SHCoding_afbkKol = afbkKol;
            MainDB.SHCoding.SHCoding_afbkMoeen = afbkMoeen;
            MainDB.SHCoding.SHCoding_afbkTafsili1 = afbkTafsili1;
            MainDB.SHCoding.SHCoding_afbkTafsili2 = afbkTafsili2;
            MainDB.SHCoding.SHCoding_afbkTafsili3 = afbkTafsili3;
            MainDB.SHCoding.SHCoding_afbkTafsili4 = afbkTafsili4;

            // Insert is given PublicVars.publicConString and is a separate call from the PublicIUD
            // delete above. If it throws, this method does not restore the rows that the delete
            // removed.
            MainDB.SHCoding.Insert(PublicVars.publicConString);




        }

        #endregion



        #endregion Event


    }
}
