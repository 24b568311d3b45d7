/*
 * Computes the figure SZKhales for the period from date1 to date2 of the current
 * Public.PublicVars.fpCode by running many SQL SUM queries and combining their results step by
 * step. Load pads both dates with times, and the Shown handler starts timer1 and then runs calc on
 * the UI thread. Inside calc, GetAvaleDore and GetPayaneDore fill the shared static key tables,
 * read stock balances through Cardex.CardexMR1, and leave their totals in avaledoreVar and
 * finalPrice, which calc reads right after each call. Unless workInBackground is set, calc hands
 * every intermediate total to SoodoZianShow through its static fields and shows it modally. It
 * then raises the close flag so the next timer tick closes this form.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Public.DBManagement;
using System.Data;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using Stimulsoft.Report;

namespace Reports.SoodoZian
{
    /// <summary>
    /// Small waiting form that holds the period, the afCalc switch and the khadamatCalc mode, and
    /// performs the whole calculation while its progress bar and label are on screen.
    /// </summary>
    public class SoodoZianCalc : Form
    {
        /// <summary>
        /// date1 and date2 are pasted into SQL text between single quotes, so any quote they
        /// contain is doubled here to keep it inside that literal. A null date gets through the
        /// constructor but throws a NullReferenceException at the Length check in Load.
        /// </summary>
        public SoodoZianCalc(string date1,string date2,int afCalc,string khadamatCalc)
        {
            this.afCalc = afCalc;
            this.date1 = date1 == null ? null : date1.Replace("'", "''");
            this.date2 = date2 == null ? null : date2.Replace("'", "''");
            this.khadamatCalc = khadamatCalc;
            InitializeComponent();
        }

        /// <summary>
        /// Runs before the first display, so the time suffixes exist in date1 and date2 only after
        /// the form has loaded. A value shorter than 12 characters is taken as a bare date. For
        /// example, "1399/05/10" (10 characters) becomes "1399/05/10 00:00:01", and the same date
        /// as date2 becomes "1399/05/10 23:59:59", so both ends of the day fall inside the string
        /// range the queries compare against.
        /// </summary>
        private void SoodiZian_Load(object sender, EventArgs e)
        {
            if (date1.Length < 12)
            {
                date1 += " 00:00:01";
            }
            if (date2.Length < 12)
            {
                date2 += " 23:59:59";
            }
            // list and listAvaleDore are static and outlive each form. A second add of the same
            // column name throws DuplicateNameException, so the empty catch lets this run again on
            // later instances.
            try
            {
                list.Columns.Add("productPK", typeof(long));
            }
            catch
            {
            }
            try
            {
                listAvaleDore.Columns.Add("productPK", typeof(long));
            }
            catch
            {
            }
        }
        /// <summary>
        /// Shared by every instance. GetAvaleDore clears its rows and refills them with product
        /// keys on each run, so two calculations running at once would overwrite each other's keys.
        /// </summary>
        public static DataTable listAvaleDore = new DataTable();
        /// <summary>
        /// Builds the opening stock value avaledoreVar. It collects the type-1 product keys of the
        /// current fpCode, asks CardexMR1 for balances up to the end of the day before date1, and
        /// sums the rmandeh column.
        /// </summary>
        private void GetAvaleDore(bool workInBakground)
        {
            // This local named list hides the static field list for the rest of the method, so the
            // depot rows below go into this local table and the static list is left alone.
            DataTable list = new DataTable();
            try
            {
                // Same pattern as in Load: the PK column is added only on the first run and later
                // attempts are swallowed.
                listAvaleDore.Columns.Add("PK", typeof(long));
            }
            catch 
            {
                
               
            }
            try
            {
                list.Columns.Add("depoPK", typeof(long));
            }
            catch 
            {
                
             
            }
            // Rows are cleared before refilling, so keys from an earlier run do not carry over;
            // the columns added earlier stay.
            listAvaleDore.Rows.Clear();
            list.Rows.Clear();
            DataTable tbl = new DataTable();
            MainAction db = new MainAction();
            // Every distinct product key of type 1 in the current fpCode becomes one row of
            // listAvaleDore, with only PK filled and productPK left DBNull.
            tbl = MainAction.PublicSelect("select distinct pk from products where products.type = 1 and  products.fpCode = " + Public.PublicVars.fpCode);
            for (int i = 0; i < tbl.Rows.Count; i++)
            {

                DataRow row = listAvaleDore.NewRow();
                row["PK"] = Convert.ToInt64(tbl.Rows[i]["pk"]);
                listAvaleDore.Rows.Add(row);
            }


            // Distinct depot keys used in factorBody rows of the current fpCode are loaded into
            // the local table.
            tbl = MainAction.PublicSelect("select distinct depopk as depoPK from factorBody where fpCode = " + Public.PublicVars.fpCode);
            for (int i = 0; i < tbl.Rows.Count; i++)
            {

                DataRow row = list.NewRow();
                row["depoPK"] = Convert.ToInt64(tbl.Rows[i]["depopk"]);
                list.Rows.Add(row);
            }
            DataView view;
            DataTable distinct;
                view = new DataView(listAvaleDore);
                // ToTable with distinct=true returns a new table holding only the PK column,
                // without duplicates. That one-column table is what CardexMR1 receives.
                distinct = view.ToTable(true, "PK");
                string tt = string.Empty;
                Public.Class1 clCalc = new Public.Class1();
                // In a yyyy/MM/dd layout, characters 8–9 are the day and 5–6 the month. When both
                // are 1, the period starts on the first day of the year, and the cut-off stays on
                // date1 itself: "1399/01/01 00:00:01" gives tt = "1399/01/01 23:59:59". Otherwise
                // Public.Class1.AddDaysToDate moves date1 back one day and its first 10 characters
                // are joined with the end-of-day time.
                if (Convert.ToInt32(date1.Substring(8, 2)) == 1 && Convert.ToInt32(date1.Substring(5, 2)) == 1)
                {

                    tt = date1.Substring(0, 10) + " " + "23:59:59";

                }
                else
                {
                    tt = clCalc.AddDaysToDate(date1, -1).Substring(0, 10) + "23:59:59";

                }
                double res;
                res = 0;
                // When no product keys were found, CardexMR1 is not called and res stays 0, so
                // avaledoreVar becomes 0.
                if (distinct.Rows.Count < 1)
                {
                    
                }
                else
                {

                   
                // The window runs from the fixed start "1300/01/01" to tt, with the product-key
                // table. The form is not displayed: its flags are set and its Shown handler is
                // called directly with null arguments, so clearTbl and calcAmani must be assigned
                // before that call for it to see them.
                Cardex.CardexMR1 frm = new Cardex.CardexMR1("1300/01/01", tt, distinct);
                frm.clearTbl = false;
                frm.calcAmani = false;
                frm.CardexMR1_Shown(null, null);
                if (frm.tbl.Rows.Count > 0)
                {
                    for (int i = 0; i < frm.tbl.Rows.Count; i++)
                    {
                        res = res + Convert.ToDouble(frm.tbl.Rows[i]["rmandeh"]);
                    }
                }
                    frm.calcAmani = true;
                }
                
                // Math.Round with no mode rounds halves to the nearest even number: 1234.5 becomes
                // 1234 and 1235.5 becomes 1236.
                avaledoreVar = Math.Round(res );
            
        }
        /// <summary>
        /// Set by GetAvaleDore and GetPayaneDore. calc reads each one only after calling the method
        /// that fills it.
        /// </summary>
        double avaledoreVar = 0;
        double finalPrice = 0;

        /// <summary>
        /// Static key table for the closing balance, cleared and refilled by GetPayaneDore. Load
        /// also gives it a productPK column that stays DBNull.
        /// </summary>
        public static DataTable list = new DataTable();
        /// <summary>
        /// Mirror of GetAvaleDore for the closing stock value. It uses the same product keys, but
        /// the CardexMR1 window ends at date2 instead of the day before date1, and the rounded
        /// total goes to finalPrice.
        /// </summary>
        private void GetPayaneDore(bool workInBakground)
        {
            DataTable list2 =new DataTable();
            try
            {
                list.Columns.Add("PK", typeof(long));
            }
            catch 
            {
            }
            try
            {
                list2.Columns.Add("depoPK", typeof(long));
            }
            catch 
            {
            }
            // Only the static list is cleared; list2 is new on each call and needs no clearing.
            list.Rows.Clear();
            DataTable tbl = new DataTable();
            MainAction db = new MainAction();
            tbl = MainAction.PublicSelect("select distinct pk from products where products.type = 1 and  products.fpCode = " + Public.PublicVars.fpCode);
            for (int i = 0; i < tbl.Rows.Count; i++)
            {

                DataRow row = list.NewRow();
                row["PK"] = Convert.ToInt64(tbl.Rows[i]["pk"]);
                list.Rows.Add(row);
            }


            tbl = MainAction.PublicSelect("select distinct depopk as depoPK from factorBody where fpCode = " + Public.PublicVars.fpCode);
            for (int i = 0; i < tbl.Rows.Count; i++)
            {

                DataRow row = list2.NewRow();
                row["depoPK"] = Convert.ToInt64(tbl.Rows[i]["depopk"]);
                list2.Rows.Add(row);
            }
            DataView view;
            DataTable distinct;
                view = new DataView(list);
                distinct = view.ToTable(true, "PK");
                double res = 0;
                // finalPrice is assigned only in the else branch. With no product keys it keeps
                // its previous value, which is 0 on a fresh instance.
                if (distinct.Rows.Count < 1)
                {
                   
                }
                else
                {
                    // Same call order as in GetAvaleDore: flags first, then the Shown handler
                    // invoked directly, then frm.tbl is read.
                    Cardex.CardexMR1 frm = new Cardex.CardexMR1("1300/01/01", date2, distinct);
                    frm.clearTbl = false;
                    frm.calcAmani = false;
                    frm.CardexMR1_Shown(null, null);
                    if (frm.tbl.Rows.Count > 0)
                    {
                        for (int i = 0; i < frm.tbl.Rows.Count; i++)
                        {
                            res = res + Convert.ToDouble(frm.tbl.Rows[i]["rmandeh"]);
                        }
                    }
                    frm.calcAmani = true;
                    finalPrice = Math.Round(res);
                
            }
        }

        string date1 = string.Empty;
        string date2 = string.Empty;
        int afCalc = 0;
        string khadamatCalc = string.Empty;

        [STAThread]
        public double calc(bool workInBackground )
        {
            double kharidKhales = 0;
            double kharidNaKhales = 0;
           

            double btsAmadehForoosh = 0;
            double forooshRafteh = 0;


            double forooshKhales = 0;
            double forooshNaKhales = 0;


            double SZNaKhales = 0;
            double SZKhales = 0;



            MainAction action = new MainAction();
            DataTable table = new DataTable();
            // Each of these queries sums one column for the period and fpCode, with no GROUP BY.
            // Each one returns exactly one row even when nothing matches, with NULL in that case.
            // The blocks below rely on that by reading Rows[0] directly.
            table = action.PublicSelectThread("select sum(bedehkar) as bedehkar from shbody inner join shheader on shbody.headerpk = shheader.pk where shheader.date >= '" + date1 + "' and shheader.date <= '" + date2 + "' and shheader.fpCode = " + Public.PublicVars.fpCode + " and shbody.type = 7", Public.PublicVars.publicConString);
            DataTable tableFactorKharid = new DataTable();
            tableFactorKharid = action.PublicSelectThread("select sum(totalPrice1) as bedehkar from factorBody inner join factorHeader on factorBody.headercode = factorHeader.pk where factorHeader.date >= '" + date1 + "' and factorHeader.date <= '" + date2 + "' and factorBody.recordType = 'factor' and factorHeader.fpCode = " + Public.PublicVars.fpCode + " and (factorHeader.factorType = 'kharid')", Public.PublicVars.publicConString);
            DataTable tableAF = new DataTable();
            tableAF = action.PublicSelectThread("select sum(bedehkar) as bedehkar from shbody inner join shheader on shbody.headerpk = shheader.pk where shheader.date >= '" + date1 + "' and shheader.date <= '" + date2 + "' and shheader.fpCode = " + Public.PublicVars.fpCode + " and shbody.type = 18", Public.PublicVars.publicConString);
            

            DataTable tableBedehAmani = new DataTable();
            tableBedehAmani = action.PublicSelectThread("select sum(bedehkar) as bedehkar from shbody inner join shheader on shbody.headerpk = shheader.pk where shheader.date >= '" + date1 + "' and shheader.date <= '" + date2 + "' and shheader.fpCode = " + Public.PublicVars.fpCode + " and shbody.type = 14", Public.PublicVars.publicConString);
            DataTable tableTakhfifPardakhtAmani = new DataTable();
            tableTakhfifPardakhtAmani = action.PublicSelectThread("select sum(bedehkar) as bedehkar from shbody inner join shheader on shbody.headerpk = shheader.pk where shheader.date >= '" + date1 + "' and shheader.date <= '" + date2 + "' and shheader.fpCode = " + Public.PublicVars.fpCode + " and shbody.type = 10", Public.PublicVars.publicConString);
            DataTable tableTakhfifPardakht = new DataTable();
            // The pardakht and daryaft queries compare against the full date1 and date2 strings,
            // including the time suffix added in Load.
            tableTakhfifPardakht = action.PublicSelectThread("select sum(takhfifPrice) as bedehkar from pardakht where date >= '" + date1 + "' and date <= '" + date2 + "' and fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
            
            
            
            
            double tableResult = 0;
            if (table.Rows[0]["bedehkar"] == DBNull.Value)
            {
                tableResult = 0;
            }
            else
            {
                tableResult = Convert.ToDouble(table.Rows[0]["bedehkar"]);
            }
            double tableResultAF = 0;
            if (tableAF.Rows[0]["bedehkar"] == DBNull.Value)
            {
                tableResultAF = 0;
            }
            else
            {
                tableResultAF = Convert.ToDouble(tableAF.Rows[0]["bedehkar"]);
            }
            
            
            
            double tableResultTakhfifPardakht = 0;
            if (tableTakhfifPardakht.Rows[0]["bedehkar"] == DBNull.Value)
            {
                tableResultTakhfifPardakht = 0;
            }
            else
            {
                tableResultTakhfifPardakht = Convert.ToDouble(tableTakhfifPardakht.Rows[0]["bedehkar"]);
            }
            double tableResultFactorKharid = 0;
            if (tableFactorKharid.Rows[0]["bedehkar"] == DBNull.Value)
            {
                tableResultFactorKharid = 0;
            }
            else
            {
                tableResultFactorKharid = Convert.ToDouble(tableFactorKharid.Rows[0]["bedehkar"]);
            }
            double tableResultTakhfifFactorKharid = 0;
            if (tableTakhfifPardakhtAmani.Rows[0]["bedehkar"] == DBNull.Value)
            {
                tableResultTakhfifFactorKharid = 0;
            }
            else
            {
                tableResultTakhfifFactorKharid = Convert.ToDouble(tableTakhfifPardakhtAmani.Rows[0]["bedehkar"]);
            }
            double tableResultBedeh = 0;
            if (tableBedehAmani.Rows[0]["bedehkar"] == DBNull.Value)
            {
                tableResultBedeh = 0;
            }
            else
            {
                tableResultBedeh = Convert.ToDouble(tableBedehAmani.Rows[0]["bedehkar"]);
            }
           


            // kharidNaKhales is the gross total of factor rows on kharid headers. kharidKhales
            // subtracts the type 7, type 10 and type 14 sums and the pardakht discount. It adds
            // the type 18 sum only when afCalc is 1; any other afCalc value is treated as 0.
            kharidNaKhales = tableResultFactorKharid;
            if (afCalc == 1)
            {
                // Worked example: 1000 − 50 − 20 − 30 − 10 + 40 = 930 with afCalc 1. With any
                // other afCalc the same inputs give 890.
                kharidKhales = kharidNaKhales - tableResult - tableResultTakhfifFactorKharid - tableResultBedeh - tableResultTakhfifPardakht + tableResultAF;
            }
            else
            {
                kharidKhales = kharidNaKhales - tableResult - tableResultTakhfifFactorKharid - tableResultBedeh - tableResultTakhfifPardakht + 0;

            }

            // Must run before the next line, which reads avaledoreVar. Its result adds to net
            // purchases: 930 + 200 = 1130 for btsAmadehForoosh.
            GetAvaleDore(workInBackground);

            btsAmadehForoosh = kharidKhales + avaledoreVar;

            
            // Likewise must run before forooshRafteh is formed. With finalPrice 300, 1130 − 300
            // gives forooshRafteh = 830.
            GetPayaneDore(workInBackground);
            forooshRafteh = btsAmadehForoosh - finalPrice;

            DataTable tableFactorForoosh = new DataTable();
            // Gross sales cover both foroosh and carfix headers, restricted to rows whose
            // recordType is 'factor'. The bforoosh query below sums totalPrice2 with no recordType
            // filter.
            tableFactorForoosh = action.PublicSelectThread("select sum(totalPrice1) as bedehkar from factorBody inner join factorHeader on factorBody.headercode = factorHeader.pk where factorHeader.date >= '" + date1 + "' and factorHeader.date <= '" + date2 + "' and factorBody.recordType = 'factor' and factorHeader.fpCode = " + Public.PublicVars.fpCode + " and (factorHeader.factorType = 'foroosh' or factorHeader.factorType = 'carfix')", Public.PublicVars.publicConString);
            DataTable tableFactorForooshTakhfif = new DataTable();
            tableFactorForooshTakhfif = action.PublicSelectThread("select sum(totalPrice2) as bedehkar from factorBody inner join factorHeader on factorBody.headercode = factorHeader.pk where factorHeader.date >= '" + date1 + "' and factorHeader.date <= '" + date2 + "' and factorHeader.fpCode = " + Public.PublicVars.fpCode + " and factorHeader.factorType = 'bforoosh'", Public.PublicVars.publicConString);
            DataTable tableBedehkarAmani = new DataTable();
            tableBedehkarAmani = action.PublicSelectThread("select sum(bedehkar) as bedehkar from shbody inner join shheader on shbody.headerpk = shheader.pk where shheader.date >= '" + date1 + "' and shheader.date <= '" + date2 + "' and shheader.fpCode = " + Public.PublicVars.fpCode + " and shbody.type = 12", Public.PublicVars.publicConString);
            DataTable tableAFAmani = new DataTable();
            tableAFAmani = action.PublicSelectThread("select sum(bedehkar) as bedehkar from shbody inner join shheader on shbody.headerpk = shheader.pk where shheader.date >= '" + date1 + "' and shheader.date <= '" + date2 + "' and shheader.fpCode = " + Public.PublicVars.fpCode + " and shbody.type = 8", Public.PublicVars.publicConString);
            DataTable tableDaryaftAmani = new DataTable();
            tableDaryaftAmani = action.PublicSelectThread("select sum(bedehkar) as bedehkar from shbody inner join shheader on shbody.headerpk = shheader.pk where shheader.date >= '" + date1 + "' and shheader.date <= '" + date2 + "' and shheader.fpCode = " + Public.PublicVars.fpCode + " and shbody.type = 16", Public.PublicVars.publicConString);
            DataTable tableTakhfifDaryaft = new DataTable();
            // The daryaft discount, the hazineh, the shbody filter queries and the daramad filter
            // queries use only the first 10 characters of each date. date1 and date2 must
            // therefore be at least 10 characters long, or Substring throws
            // ArgumentOutOfRangeException.
            tableTakhfifDaryaft = action.PublicSelectThread("select sum(takhfifPrice) as bedehkar from daryaft where date >= '" + date1.Substring(0, 10) + "' and date <= '" + date2.Substring(0, 10) + "' and fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
            
            double tableResultTakhfifFactorForoosh = 0;
            if (tableFactorForooshTakhfif.Rows[0]["bedehkar"] == DBNull.Value)
            {
                tableResultTakhfifFactorForoosh = 0;
            }
            else
            {
                tableResultTakhfifFactorForoosh = Convert.ToDouble(tableFactorForooshTakhfif.Rows[0]["bedehkar"]);
            }
            double tableResultTakhfifDaryaft = 0;
            if (tableTakhfifDaryaft.Rows[0]["bedehkar"] == DBNull.Value)
            {
                tableResultTakhfifDaryaft = 0;
            }
            else
            {
                tableResultTakhfifDaryaft = Convert.ToDouble(tableTakhfifDaryaft.Rows[0]["bedehkar"]);
            }

            double tableResultFactorForoosh = 0;
            if (tableFactorForoosh.Rows[0]["bedehkar"] == DBNull.Value)
            {
                tableResultFactorForoosh = 0;
            }
            else
            {
                tableResultFactorForoosh = Convert.ToDouble(tableFactorForoosh.Rows[0]["bedehkar"]);
            }
            
            double tableResultTakhfifAFAmani = 0;
            if (tableAFAmani.Rows[0]["bedehkar"] == DBNull.Value)
            {
                tableResultTakhfifAFAmani = 0;
            }
            else
            {
                tableResultTakhfifAFAmani = Convert.ToDouble(tableAFAmani.Rows[0]["bedehkar"]);
            }
            double tableResulttBedehkarAmani = 0;
            if (tableBedehkarAmani.Rows[0]["bedehkar"] == DBNull.Value)
            {
                tableResulttBedehkarAmani = 0;
            }
            else
            {
                tableResulttBedehkarAmani = Convert.ToDouble(tableBedehkarAmani.Rows[0]["bedehkar"]);
            }
            double tableResultDaryaftAmani = 0;
            if (tableDaryaftAmani.Rows[0]["bedehkar"] == DBNull.Value)
            {
                tableResultDaryaftAmani = 0;
            }
            else
            {
                tableResultDaryaftAmani = Convert.ToDouble(tableDaryaftAmani.Rows[0]["bedehkar"]);
            }
            
            
            
            // Built the same way as kharidKhales. From gross sales it subtracts the bforoosh sum,
            // the type 8 and type 12 sums and the daryaft discount, and it adds the type 16 sum
            // only when afCalc is 1. Example: 2000 − 100 − 50 − 40 − 10 = 1800 without the type 16
            // sum.
            forooshNaKhales = tableResultFactorForoosh;
            if (afCalc == 1)
            {
                forooshKhales = forooshNaKhales - tableResultTakhfifFactorForoosh - tableResultTakhfifAFAmani - tableResulttBedehkarAmani - tableResultTakhfifDaryaft + tableResultDaryaftAmani;
            }
            else
            {
                forooshKhales = forooshNaKhales - tableResultTakhfifFactorForoosh - tableResultTakhfifAFAmani - tableResulttBedehkarAmani - tableResultTakhfifDaryaft;

            }


            // With the examples above, 1800 − 830 gives SZNaKhales = 970.
            SZNaKhales = forooshKhales - forooshRafteh;

            DataTable tableHazineh = new DataTable();
            DataTable tableSayerDaramadAmani = new DataTable();
            // Starts the hazineh figure from the Price column of the hazineh table. The shbody
            // adjustments below are applied only when hazinehDefCodes has a row for this fpCode.
            tableHazineh = action.PublicSelectThread("select sum(Price) as bedehkar from hazineh where hazineh.date >= '" + date1.Substring(0, 10) + "' and hazineh.date <= '" + date2.Substring(0, 10) + "' and fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
            string kol = string.Empty;
            string moeen = string.Empty;
            string tafsili1 = string.Empty;
            string tafsili2 = string.Empty;
            string tafsili3 = string.Empty;
            string tafsili4 = string.Empty;
            
            double tableResultHazineh = 0;
            if (tableHazineh.Rows[0]["bedehkar"] == DBNull.Value)
            {
                tableResultHazineh = 0;
            }
            else
            {
                tableResultHazineh = Convert.ToDouble(tableHazineh.Rows[0]["bedehkar"]);
            }

            
            // Only the first row of hazinehDefCodes is used. Each of kol, MOEEN and tafsili1–4
            // that is greater than 0 adds an "and column = value" clause to the shbody queries. A
            // 0 or negative value adds no clause, so that account level is not filtered. A DBNull
            // in any of these columns makes Convert.ToInt64 throw, and nothing in calc catches it.
            DataTable tableDefCodes = new DataTable();
            tableDefCodes = action.PublicSelectThread("select * from hazinehDefCodes where fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
            if (tableDefCodes.Rows.Count > 0)
            {
                if (Convert.ToInt64(tableDefCodes.Rows[0]["kol"]) > 0)
                {
                    kol = " and kol = " + tableDefCodes.Rows[0]["kol"].ToString();
                }
                else
                {
                    kol = string.Empty;
                }
                // DataTable column lookup by name ignores case when only one column matches, so
                // "MOEEN" and "moeen" read the same value.
                if (Convert.ToInt64(tableDefCodes.Rows[0]["MOEEN"]) > 0)
                {
                    moeen = " and moeen = " + tableDefCodes.Rows[0]["moeen"].ToString();
                }
                else
                {
                    moeen = string.Empty;
                }
                if (Convert.ToInt64(tableDefCodes.Rows[0]["tafsili1"]) > 0)
                {
                    tafsili1 = " and tafsili1 = " + tableDefCodes.Rows[0]["tafsili1"].ToString();
                }
                else
                {
                    tafsili1 = string.Empty;
                }
                if (Convert.ToInt64(tableDefCodes.Rows[0]["tafsili2"]) > 0)
                {
                    tafsili2 = " and tafsili2 = " + tableDefCodes.Rows[0]["tafsili2"].ToString();
                }
                else
                {
                    tafsili2 = string.Empty;
                }
                if (Convert.ToInt64(tableDefCodes.Rows[0]["tafsili3"]) > 0)
                {
                    tafsili3 = " and tafsili3 = " + tableDefCodes.Rows[0]["tafsili3"].ToString();
                }
                else
                {
                    tafsili3 = string.Empty;
                }
                if (Convert.ToInt64(tableDefCodes.Rows[0]["tafsili4"]) > 0)
                {
                    tafsili4 = " and tafsili4 = " + tableDefCodes.Rows[0]["tafsili4"].ToString();
                }
                else
                {
                    tafsili4 = string.Empty;
                }

                // Sums the debit side of matching shbody rows with status above 1 and one of the
                // listed types, narrowed by the account clauses built above. The result is added
                // to the hazineh figure.
                tableHazineh = action.PublicSelectThread("select sum(bedehkar) as bedehkar from shbody inner join shheader on shheader.pk = shbody.headerPK where shHeader.date >= '" +
                    date1.Substring(0, 10) + "' and shHeader.date <= '" + date2.Substring(0, 10) + "' and shheader.fpCode = " +
                    Public.PublicVars.fpCode + kol + moeen + tafsili1 + tafsili2 + tafsili3 + tafsili4 +
                    " and shbody.status > 1 and (shbody.type = 1 or shbody.type = 49 or shbody.type = 50 or shbody.type = 51 or shbody.type = 52 or shbody.type = 53 or shbody.type = 54 or shbody.type = 55 or shbody.type = 63)", Public.PublicVars.publicConString);


                // The Rows.Count check guards the Rows[0] read. A DBNull sum leaves
                // tableResultHazineh unchanged.
                if (tableHazineh.Rows.Count > 0)
                {
                    if (tableHazineh.Rows[0]["bedehkar"] == DBNull.Value)
                    {
                    }
                    else
                    {
                        tableResultHazineh = tableResultHazineh + Convert.ToDouble(tableHazineh.Rows[0]["bedehkar"]);
                    }
                }


                // The credit side of the matching rows, with its own type list, is subtracted from
                // the hazineh figure. Example: 100 from hazineh, plus 60 debit, minus 20 credit
                // gives 140.
                tableSayerDaramadAmani = action.PublicSelectThread("select sum(bestankar) as bestankar from shbody inner join shheader on shheader.pk = shbody.headerPK where shHeader.date >= '" +
                    date1.Substring(0, 10) + "' and shHeader.date <= '" + date2.Substring(0, 10) + "' and shheader.fpCode = " +
                    Public.PublicVars.fpCode + kol + moeen + tafsili1 + tafsili2 + tafsili3 + tafsili4 +
                    " and shbody.status > 1 and (shbody.type = 1 or shbody.type = 49 or shbody.type = 50 or shbody.type = 51 or shbody.type = 52 or shbody.type = 53 or shbody.type = 54 or shbody.type = 63)", Public.PublicVars.publicConString);

                if (tableSayerDaramadAmani.Rows.Count > 0)
                {
                    if (tableSayerDaramadAmani.Rows[0]["bestankar"] == DBNull.Value)
                    {
                    }
                    else
                    {
                        tableResultHazineh = tableResultHazineh - Convert.ToDouble(tableSayerDaramadAmani.Rows[0]["bestankar"]);
                    }
                }
            }
            
            // With the numbers above, 970 − 140 gives SZKhales = 830 before khadamat and dif are
            // added.
            SZKhales = SZNaKhales - tableResultHazineh;


            double khadamat = 0;
            DataTable tableFactoKhadamat = new DataTable();
            // Loads whole khadamat rows of foroosh and carfix factors in the period. Each row is
            // then valued according to khadamatCalc.
            tableFactoKhadamat = action.PublicSelectThread("select * from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode where (factorHeader.factorType = 'foroosh' or factorHeader.factorType = 'carfix') and factorHeader.date >= '" + date1 + "' and factorHeader.date <= '" + date2 + "' and factorBody.recordType = 'khadamat' and factorHeader.fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
            if (tableFactoKhadamat.Rows.Count < 1)
            {

            }
            else
            {
                // "all" adds totalPrice1 per row. "sherkat" adds CarFixSherkatPercent ×
                // totalPrice2 / 100, so 30 and 500 give 150. Any other khadamatCalc adds nothing,
                // and khadamat stays 0.
                for (int i = 0; i < tableFactoKhadamat.Rows.Count; i++)
                {
                    if (khadamatCalc == "all")
                    {
                        khadamat += Convert.ToDouble(tableFactoKhadamat.Rows[i]["totalPrice1"]);
                    }
                    else if (khadamatCalc == "sherkat")
                    {
                        khadamat += Convert.ToDouble(tableFactoKhadamat.Rows[i]["CarFixSherkatPercent"]) * Convert.ToDouble(tableFactoKhadamat.Rows[i]["totalPrice2"]) / 100;
                    }
                }
            }
            SZKhales += khadamat;

            double dif = 0;
            table = new DataTable();

            // Everything that builds dif is inside this try. If a query or conversion throws, the
            // message is shown and dif keeps whatever it had reached, which is still added to
            // SZKhales below.
            try
            {
                // The daramad query compares against the full date strings. The shbody queries
                // below use date-only bounds.
                table = action.PublicSelectThread("select sum(Price) as bestankar from daramad where daramad.date >= '" + date1 + "' and daramad.date <= '" + date2 + "' and fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                if (table.Rows[0]["bestankar"] == DBNull.Value)
                {
                    dif = 0;
                }
                else
                {
                    dif = Convert.ToDouble(table.Rows[0]["bestankar"]);
                }
                DataTable moshakhasat = new DataTable();
                // Same account-filter scheme as hazinehDefCodes, taken from the first row of
                // sayerdaramadhaDefCodes. Positive codes add "and column = value" clauses, and
                // here a DBNull that breaks Convert.ToInt64 is caught by the surrounding try.
                moshakhasat = action.PublicSelectThread("select * from sayerdaramadhaDefCodes where fpCode = " + Public.PublicVars.fpCode, Public.PublicVars.publicConString);
                if (moshakhasat.Rows.Count > 0)
                {
                    string daramadKol = string.Empty;
                    string daramadMoeen = string.Empty;
                    string daramadTafsili1 = string.Empty;
                    string daramadTafsili2 = string.Empty;
                    string daramadTafsili3 = string.Empty;
                    string daramadTafsili4 = string.Empty;
                    if (System.Convert.ToInt64(moshakhasat.Rows[0]["kol"]) > 0)
                    {
                        daramadKol = " and kol = " + moshakhasat.Rows[0]["kol"].ToString();
                    }
                    else
                    {
                        daramadKol = string.Empty;
                    }
                    if (System.Convert.ToInt64(moshakhasat.Rows[0]["MOEEN"]) > 0)
                    {
                        daramadMoeen = " and moeen = " + moshakhasat.Rows[0]["moeen"].ToString();
                    }
                    else
                    {
                        daramadMoeen = string.Empty;
                    }
                    if (System.Convert.ToInt64(moshakhasat.Rows[0]["tafsili1"]) > 0)
                    {
                        daramadTafsili1 = " and tafsili1 = " + moshakhasat.Rows[0]["tafsili1"].ToString();
                    }
                    else
                    {
                        daramadTafsili1 = string.Empty;
                    }
                    if (System.Convert.ToInt64(moshakhasat.Rows[0]["tafsili2"]) > 0)
                    {
                        daramadTafsili2 = " and tafsili2 = " + moshakhasat.Rows[0]["tafsili2"].ToString();
                    }
                    else
                    {
                        daramadTafsili2 = string.Empty;
                    }
                    if (System.Convert.ToInt64(moshakhasat.Rows[0]["tafsili3"]) > 0)
                    {
                        daramadTafsili3 = " and tafsili3 = " + moshakhasat.Rows[0]["tafsili3"].ToString();
                    }
                    else
                    {
                        daramadTafsili3 = string.Empty;
                    }
                    if (System.Convert.ToInt64(moshakhasat.Rows[0]["tafsili4"]) > 0)
                    {
                        daramadTafsili4 = " and tafsili4 = " + moshakhasat.Rows[0]["tafsili4"].ToString();
                    }
                    else
                    {
                        daramadTafsili4 = string.Empty;
                    }

                    // Credits of types 1 and 45 under the filtered accounts are added to dif.
                    table = action.PublicSelectThread("select sum(bestankar) as bestankar from shbody inner join shheader on shheader.pk = shbody.headerPK where shHeader.date >= '" +
                    date1.Substring(0, 10) + "' and shHeader.date <= '" + date2.Substring(0, 10) + "' and shheader.fpCode = " +
                    Public.PublicVars.fpCode + daramadKol + daramadMoeen + daramadTafsili1 + daramadTafsili2 + daramadTafsili3 + daramadTafsili4 +
                    " and shbody.status > 1 and (shbody.type = 1 or shbody.type = 45)", Public.PublicVars.publicConString);


                    if (table.Rows.Count > 0)
                    {
                        if (table.Rows[0]["bestankar"] == DBNull.Value)
                        {
                        }
                        else
                        {
                            dif = dif + Convert.ToDouble(table.Rows[0]["bestankar"]);
                        }
                    }



                    DataTable tableKarkardPardakht = new DataTable();
                    // Credits of types 49–54 are added to dif, and the next query subtracts the
                    // debits of the same types. The net effect is credits minus debits for those
                    // types. Example: 50 daramad + 30 + 20 − 10 gives dif = 90.
                    tableKarkardPardakht = action.PublicSelectThread("select sum(bestankar) as bestankar from shbody inner join shheader on shheader.pk = shbody.headerPK where shHeader.date >= '" +
                    date1.Substring(0, 10) + "' and shHeader.date <= '" + date2.Substring(0, 10) + "' and shheader.fpCode = " +
                    Public.PublicVars.fpCode + daramadKol + daramadMoeen + daramadTafsili1 + daramadTafsili2 + daramadTafsili3 + daramadTafsili4 +
                    " and shbody.status > 1 and (shbody.type = 49 or shbody.type = 50 or shbody.type = 51 or shbody.type = 52 or shbody.type = 53 or shbody.type = 54)", Public.PublicVars.publicConString);


                    if (tableKarkardPardakht.Rows.Count > 0)
                    {
                        if (tableKarkardPardakht.Rows[0]["bestankar"] == DBNull.Value)
                        {
                        }
                        else
                        {
                            dif = dif + Convert.ToDouble(tableKarkardPardakht.Rows[0]["bestankar"]);
                        }
                    }






                    DataTable tableKarkardDaryaft = new DataTable();
                    tableKarkardDaryaft = action.PublicSelectThread("select sum(bedehkar) as bedehkar from shbody inner join shheader on shheader.pk = shbody.headerPK where shHeader.date >= '" +
                    date1.Substring(0, 10) + "' and shHeader.date <= '" + date2.Substring(0, 10) + "' and shheader.fpCode = " +
                    Public.PublicVars.fpCode + daramadKol + daramadMoeen + daramadTafsili1 + daramadTafsili2 + daramadTafsili3 + daramadTafsili4 +
                    " and shbody.status > 1 and (shbody.type = 49 or shbody.type = 50 or shbody.type = 51 or shbody.type = 52 or shbody.type = 53 or shbody.type = 54)", Public.PublicVars.publicConString);


                    if (tableKarkardDaryaft.Rows.Count > 0)
                    {
                        if (tableKarkardDaryaft.Rows[0]["bedehkar"] == DBNull.Value)
                        {
                        }
                        else
                        {
                            dif = dif - Convert.ToDouble(tableKarkardDaryaft.Rows[0]["bedehkar"]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // MessageBox.Show blocks until the user dismisses it. calc then continues with the
                // partial dif.
                MessageBox.Show(ex.Message);
                
            }
            // Final adjustment; calc returns this value in both modes.
            SZKhales += dif;
            // With workInBackground true, calc returns SZKhales without showing anything or
            // setting close.
            if (!workInBackground)
            {
                // SoodoZianShow receives its inputs through static fields, not constructor
                // arguments. All of them are assigned before ShowDialog, and they stay set after
                // the dialog closes.
                SoodoZian.SoodoZianShow frm = new SoodoZianShow();
                SoodoZian.SoodoZianShow.kharidKhales = kharidKhales;
                SoodoZian.SoodoZianShow.kharidNaKhales = kharidNaKhales;
                // kharidTakhfif is the sum of the three purchase deductions (type 14, type 10 and
                // the pardakht discount). The type 7 sum appears separately as forooshBKharid, and
                // the type 18 sum as kharidAF.
                SoodoZian.SoodoZianShow.kharidTakhfif = tableResultBedeh + tableResultTakhfifFactorKharid + tableResultTakhfifPardakht;
                // The AF values passed for display follow the same afCalc rule as the totals
                // above, so the shown parts add up to kharidKhales and forooshKhales.
                if (afCalc == 1)
                {
                    SoodoZian.SoodoZianShow.kharidAF = tableResultAF;
                }
                else
                {
                    SoodoZian.SoodoZianShow.kharidAF = 0;
                }
                SoodoZian.SoodoZianShow.kharidBForoosh = tableResultTakhfifFactorForoosh;
                SoodoZian.SoodoZianShow.takhfifFactorKharid = tableResultTakhfifFactorKharid + tableResultBedeh;
                SoodoZian.SoodoZianShow.takhfifPardakht = tableResultTakhfifPardakht;
                SoodoZian.SoodoZianShow.avaleDore = avaledoreVar;
                SoodoZian.SoodoZianShow.btsAmadehForoosh = btsAmadehForoosh;
                SoodoZian.SoodoZianShow.payaneDoreh = finalPrice;
                SoodoZian.SoodoZianShow.btsForooshRafteh = forooshRafteh;
                SoodoZian.SoodoZianShow.forooshKhales = forooshKhales;
                SoodoZian.SoodoZianShow.forooshNaKhales = forooshNaKhales;
                SoodoZian.SoodoZianShow.forooshTakhfif = tableResulttBedehkarAmani + tableResultTakhfifAFAmani + tableResultTakhfifDaryaft;
                if (afCalc == 1)
                {
                    SoodoZian.SoodoZianShow.forooshAF = tableResultDaryaftAmani;
                }
                else
                {
                    SoodoZian.SoodoZianShow.forooshAF = 0;
                }
                SoodoZian.SoodoZianShow.forooshBKharid = tableResult;
                SoodoZian.SoodoZianShow.takhfifFactorForoosh = tableResulttBedehkarAmani + tableResultTakhfifAFAmani;
                SoodoZian.SoodoZianShow.takhfifDaryaft = tableResultTakhfifDaryaft;
                SoodoZian.SoodoZianShow.SZNaKhales = SZNaKhales;
                SoodoZian.SoodoZianShow.hazineh = tableResultHazineh;
                SoodoZian.SoodoZianShow.sdVar = dif;
                SoodoZian.SoodoZianShow.SZKhales = SZKhales;
                SoodoZian.SoodoZianShow.khadamat = khadamat;
                SoodoZian.SoodoZianShow.date1 = date1;
                SoodoZian.SoodoZianShow.date2 = date2;
                frm.ShowDialog();
                // ShowDialog returns only after SoodoZianShow closes. Setting close here lets the
                // next timer1 tick close this waiting form.
                close = true;
                
                
            }
            return SZKhales;
       }

        /// <summary>
        /// Runs calc(false) on the worker thread: it sets e.Cancel first and requests cancellation
        /// afterwards. If used, calc would show SoodoZianShow and message boxes from that thread.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Cancel = true;
            calc(false);
            backgroundWorker1.CancelAsync();
            
        }
        /// <summary>
        /// Read by timer1_Tick every 300 ms. calc sets it after the result dialog, and FormClosing
        /// sets it too.
        /// </summary>
        bool close = false;

        [STAThread]
        private void SoodiZianCalc_Shown(object sender, EventArgs e)
        {
            this.Refresh();
            timer1.Start();
            calc(false);
        }

        

        /// <summary>
        /// Shows "value/(Maximum − 1)", so progress 50 with Maximum 100 reads "50/99". The value
        /// must lie within the bar's range, or setting it throws.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            progressBar1.Value = e.ProgressPercentage;
            progressBar1.Text = e.ProgressPercentage.ToString() + "/" + (progressBar1.Maximum - 1).ToString();

        }

        /// <summary>
        /// Polls close. When it is set, a busy worker gets a cancellation request and is disposed,
        /// and then the form is disposed and closed.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (close)
            {
                if (backgroundWorker1.IsBusy)
                {
                    backgroundWorker1.CancelAsync();
                    backgroundWorker1.Dispose();
                }
                base.Dispose();
                this.Close();
            }
        }

        /// <summary>
        /// Raising close here also stops the timer path above from waiting on calc.
        /// </summary>
        private void SoodoZianCalc_FormClosing(object sender, FormClosingEventArgs e)
        {
            close = true;
        }

        /// <summary>
        /// KeyPreview is on, so every key reaches the form first. Its key code is passed as an int
        /// to MainForm.MainForm.CallHotWideKey.
        /// </summary>
        private void SoodoZianCalc_KeyDown(object sender, KeyEventArgs e)
        {
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));
        }

        private DevComponents.DotNetBar.Controls.ProgressBarX progressBar1;
        private System.Windows.Forms.Label label6;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Holds timer1, which is created with this container, so disposing components also
        /// disposes the timer.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Designer-style disposal: the components container is released only on an explicit
        /// dispose, and base.Dispose releases the controls and the window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the handlers: Load pads the dates, Shown runs calc,
        /// FormClosing sets close, KeyDown forwards keys, and timer1 ticks every 300 ms. The worker
        /// reports progress and accepts cancellation, and the bar starts at 50.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.progressBar1 = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.label6 = new System.Windows.Forms.Label();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.BackgroundStyle.BackColor = System.Drawing.Color.FromArgb(255, 0, 0);
            this.progressBar1.BackgroundStyle.BackColor2 = System.Drawing.Color.FromArgb(132, 0, 0);
            this.progressBar1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.progressBar1.BackgroundStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.progressBar1.ChunkColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.progressBar1.ChunkColor2 = System.Drawing.Color.Red;
            this.progressBar1.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Error;
            this.progressBar1.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.progressBar1.ForeColor = System.Drawing.Color.Black;
            this.progressBar1.Location = new System.Drawing.Point(20, 93);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(303, 36);
            this.progressBar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.progressBar1.TabIndex = 17;
            this.progressBar1.TextVisible = true;
            this.progressBar1.Value = 50;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("B Traffic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label6.Location = new System.Drawing.Point(20, 9);
            this.label6.Name = "label6";
            this.label6.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.label6.Size = new System.Drawing.Size(318, 81);
            this.label6.TabIndex = 15;
            this.label6.Text = "برای کسب نتایج و محاسبه سود و زیان کمی صبر کنید...";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            // 
            // timer1
            // 
            this.timer1.Interval = 300;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // SoodoZianCalc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(358, 149);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label6);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SoodoZianCalc";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "محاسبه سود و زیان";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SoodoZianCalc_FormClosing);
            this.Load += new System.EventHandler(this.SoodiZian_Load);
            this.Shown += new System.EventHandler(this.SoodiZianCalc_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SoodoZianCalc_KeyDown);
            this.ResumeLayout(false);

        }
    }
}
