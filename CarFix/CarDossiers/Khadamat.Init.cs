/*
 * Sets up the services form. On load it lists the products of type 2, adds one price row per car
 * model of the fiscal period, and proposes the next product code. Each time the form is activated,
 * the account path left in the static fields by the code picker is copied into the six boxes of
 * the account group named by wichCom. wichCom must name the group before the picker opens. Both
 * wichCom and kolPK are cleared after use, so a path is applied only once.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace CarFix.CarDossiers
{
    public partial class Khadamat : Form
    {
        /// <summary>The account path picked in CodesSelect("Products"), one pair a level.</summary>
        public static long kolPK, kolCode, moeenPK, moeenCode, tafsili1PK, tafsili1Code, tafsili2PK, tafsili2Code, tafsili3PK, tafsili3Code, tafsili4PK, tafsili4Code;
        /// <summary>
        /// The order gives each group's box suffix: index plus one, so "kharid" (index 2) fills
        /// txtkol3, txtMoeen3 and txtTafsili1_3 through txtTafsili4_3.
        /// </summary>
        private static readonly string[] groups = { "foroosh", "bforoosh", "kharid", "bkharid", "tforoosh", "tbforoosh", "tkharid", "tbkharid", "afforoosh", "afbforoosh", "afkharid", "afbkharid" };
        private long f, fKol, fMoeen, fTafsili1, fTafsili2, fTafsili3, fTafsili4;
        private long bf, bfKol, bfMoeen, bfTafsili1, bfTafsili2, bfTafsili3, bfTafsili4;
        private long k, kKol, kMoeen, kTafsili1, kTafsili2, kTafsili3, kTafsili4;
        private long bk, bkKol, bkMoeen, bkTafsili1, bkTafsili2, bkTafsili3, bkTafsili4;
        private long tf, tfKol, tfMoeen, tfTafsili1, tfTafsili2, tfTafsili3, tfTafsili4;
        private long tbf, tbfKol, tbfMoeen, tbfTafsili1, tbfTafsili2, tbfTafsili3, tbfTafsili4;
        private long tk, tkKol, tkMoeen, tkTafsili1, tkTafsili2, tkTafsili3, tkTafsili4;
        private long tbk, tbkKol, tbkMoeen, tbkTafsili1, tbkTafsili2, tbkTafsili3, tbkTafsili4;
        private long aff, affKol, affMoeen, affTafsili1, affTafsili2, affTafsili3, affTafsili4;
        private long afbf, afbfKol, afbfMoeen, afbfTafsili1, afbfTafsili2, afbfTafsili3, afbfTafsili4;
        private long afk, afkKol, afkMoeen, afkTafsili1, afkTafsili2, afkTafsili3, afkTafsili4;
        private long afbk, afbkKol, afbkMoeen, afbkTafsili1, afbkTafsili2, afbkTafsili3, afbkTafsili4;
        private long newPK;
        private long groupCode;
        private double oldPrice;
        private bool afterSelect;
        private string status = string.Empty;
        private string wichCom = string.Empty;

        public Khadamat()
        {
            InitializeComponent();
            this.Load += Khadamat_Load;
            // The pick is read on Activated because the form becomes active again when the picker
            // closes.
            this.Activated += Khadamat_Activated;
        }

        /// <summary>Lists the services and one price line per car model.</summary>
        private void Khadamat_Load(object sender, EventArgs e)
        {
            grid1_Refresh();
            grid3.Rows.Clear();
            // The car models of the current fiscal period, one grid3 row each, with the model's
            // key kept in the pk3 cell.
            DataTable dt = MainAction.PublicSelect("select pk,description from carModel where fpCode = " + PublicVars.fpCode + " order by description");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                grid3.Rows.Add();
                grid3["model", i].Value = dt.Rows[i]["description"].ToString();
                grid3["pk3", i].Value = dt.Rows[i]["pk"].ToString();
            }
            // Both number boxes start at 0.
            nTextBox2.Text = "0";
            nTextBox3.Text = "0";
            // The proposed code comes from Class1.maxNumber over the code column of products for
            // this fiscal period.
            nTextBox1.Text = Class1.maxNumber("code", "products", PublicVars.fpCode).ToString();
        }

        private void grid1_Refresh()
        {
            grid1.Rows.Clear();
            // Only products of type 2 are listed, sorted by code, with the sale price shown
            // through Class1.money.
            DataTable dt = MainAction.PublicSelect("select pk,code,name,salePrice from products where type = 2 and fpCode = " + PublicVars.fpCode + " order by code");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                grid1.Rows.Add();
                grid1["code", i].Value = dt.Rows[i]["code"].ToString();
                grid1["name", i].Value = dt.Rows[i]["name"].ToString();
                grid1["salePrice", i].Value = Class1.money(dt.Rows[i]["salePrice"].ToString());
                grid1["pk", i].Value = dt.Rows[i]["pk"].ToString();
            }
        }

        /// <summary>Puts the account path picked for wichCom into that group's six boxes (Text the code, Tag the key).</summary>
        private void Khadamat_Activated(object sender, EventArgs e)
        {
            // Gives 0 when wichCom names no group, for example when it is empty because no picker
            // was opened.
            int g = Array.IndexOf(groups, wichCom) + 1;
            // Cleared before any check, so an activation that is not followed by a pick does
            // nothing.
            wichCom = string.Empty;
            // A kolPK of 0 means nothing was picked, so the boxes keep their contents.
            if (g == 0 || kolPK == 0)
                return;
            long[] pk = { kolPK, moeenPK, tafsili1PK, tafsili2PK, tafsili3PK, tafsili4PK };
            long[] code = { kolCode, moeenCode, tafsili1Code, tafsili2Code, tafsili3Code, tafsili4Code };
            // The boxes are looked up by name among the form's controls; the first pair of each
            // group is spelled "txtkol", while the deeper levels use the "Tafsili" name, the level
            // number, then an underscore and the group.
            string[] names = { "txtkol" + g, "txtMoeen" + g, "txtTafsili1_" + g, "txtTafsili2_" + g, "txtTafsili3_" + g, "txtTafsili4_" + g };
            for (int i = 0; i < 6; i++)
            {
                Control box = Controls[names[i]];
                // A level whose pk is 0 leaves its box empty but still stores 0 in the Tag.
                box.Text = pk[i] == 0 ? string.Empty : code[i].ToString();
                box.Tag = pk[i];
            }
            // Reset so the same pick is not applied again on the next activation.
            kolPK = 0;
        }
    }
}
