/*
 * Builds one ledger, in date order, of every record dated between two dates for the current
 * Public.PublicVars.fpCode. It draws on many source tables: factorHeader, daryaft, pardakht, the
 * cheque operation tables, carreception, varizNaqdi, hazineh, daramad, varizSoodeBanki,
 * anbarToanbar and shheader. The dates arrive through the constructor. Load restores the saved
 * window size and creates the columns of the shared res table, and Shown then calls GetInfo.
 * GetInfo runs one query per source, turns each record into one or more rows of res, sorts them
 * and copies them into grid1. Every grid row keeps a hidden pk and type, which GoToSource uses on
 * double-click or Enter to open the matching editor dialog. The search box hides non-matching rows
 * in place, the print and Excel buttons rebuild a table from the grid for a Stimulsoft report, and
 * window size and column widths are saved through Public.Class1.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Reports
{
    public partial class CardexADateGrid : Form
    {
        /// <summary>
        /// Controls whether size and column-width changes are saved. It starts false, so events
        /// raised while InitializeComponent sets sizes and column widths save nothing. Load sets it
        /// to true before the stored size is applied, and it stays true for the rest of the form's
        /// life.
        /// </summary>
        private bool doChangeColWidth = false;
        #region Data members

        /// <summary>
        /// Lower bound of the range, kept as the caller passed it. GetInfo compares it as text
        /// against each source's date column (pdate for carreception) with &gt;=, so the bound is
        /// inclusive. Load shows it in label2, and the report reads it back from there.
        /// </summary>
        string date1;
        /// <summary>
        /// Upper bound, compared with &lt;=, so records dated exactly on it are included. Load
        /// shows it in label3.
        /// </summary>
        string date2;
        /// <summary>
        /// pk of the row whose editor was last opened through GoToSource, used to put the cursor
        /// back on that row afterwards. 0 means nothing has been opened yet, and
        /// gotoCurrentPosition then does nothing.
        /// </summary>
        long currentPosition = 0;
        /// <summary>
        /// Collects every ledger line before sorting. Its seven columns (pk, date, time, sanadNo,
        /// description, price as double, type) are added in Load, and Load runs before Shown, so
        /// they exist before GetInfo adds rows. It is appended to and never cleared, and GetInfo is
        /// only called from Shown, so it is filled once per form.
        /// </summary>
        DataTable res = new DataTable();

        #endregion

        #region Constructor

        /// <summary>
        /// Only stores the two bounds. Nothing is queried until the form is shown, and the labels
        /// are filled in Load.
        /// </summary>
        public CardexADateGrid( string date1, string date2 )
        {
            this.date1 = date1;
            this.date2 = date2;
            InitializeComponent();
        }

        #endregion

        #region Utility

        /// <summary>
        /// Doubles every single quote so that the value stays inside the quoted SQL literal it is
        /// pasted into; for example a'b becomes a''b. Null is returned as null, and concatenating
        /// null into the query string adds nothing, so the condition becomes date &gt;= ''.
        /// </summary>
        static string EscapeSql( string value )
        {
            return value == null ? null : value.Replace( "'", "''" );
        }

        /// <summary>
        /// Fills res from each source in a fixed order and then shows the sorted result in grid1.
        /// Each source gives rows with the same seven fields. The type string picks the editor in
        /// GoToSource, and pk is the key passed to that editor. Most sources run an extra query per
        /// record for totals or names. Everything is in one try block: an exception anywhere stops
        /// all later queries and the grid fill, so rows already in res are not shown and only the
        /// message appears.
        /// </summary>
        void GetInfo()
        {
            try
            {
                // These locals hide the fields of the same name, so every query below uses the
                // escaped copies.
                string date1 = EscapeSql( this.date1 );
                string date2 = EscapeSql( this.date2 );
                DataTable kala = new DataTable();

                // Reads all factor headers in the range together with the contact named by
                // customerPK. Because of the inner join, a header whose customerPK has no contacts
                // row is not returned by this query.
                kala = Public.DBManagement.MainAction.PublicSelect(
                @"select factorHeader.pk,factortype,date,time,factorHeader.code,customerPK,HAFamily,HAName,HOName from factorHeader inner join contacts on contacts.pk = factorHeader.customerPK where date >= '" + date1 + "' and date <='" + date2 + "' and factorHeader.fpCode = " + Public.PublicVars.fpCode );

                // The count check only skips the loop setup; an empty result adds nothing either
                // way.
                if ( kala.Rows.Count > 0 )
                {
                    DataTable factorbody = new DataTable();

                    // Each header is tested against every factorType branch in turn. A header
                    // whose type matches none of them adds nothing here; carfix and zayeat
                    // headers, for example, are added by their own queries further down.
                    for ( int i = 0; i < kala.Rows.Count; i++ )
                    {
                        // kharid rows are only listed when Public.PublicVars.kharidPriceAccess is
                        // true. Without it, those headers are skipped and their price is never
                        // queried.
                        if ( Public.PublicVars.kharidPriceAccess == true )
                        {
                            if ( kala.Rows[ i ][ "factorType" ].ToString() == "kharid" )
                            {
                                DataRow dr = res.NewRow();
                                dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                                dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                                dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                                dr[ "sanadNo" ] = kala.Rows[ i ][ "code" ].ToString();
                                // Joins a fixed prefix with HAFamily, HAName and HOName, separated
                                // by single spaces, and trims the result. For example, family F,
                                // name N and an empty HOName give prefix + "F N ", and Trim
                                // removes the trailing space.
                                dr[ "description" ] = ( "خرید از " + kala.Rows[ i ][ "HAFamily" ].ToString() + " " + kala.Rows[ i ][ "HAName" ].ToString() + " " + kala.Rows[ i ][ "HOName" ].ToString() ).Trim();

                                // One extra query per header. sum(totalPrice3) over the factorBody
                                // lines with the same fpCode and headerCode equal to the header's
                                // pk always returns exactly one row, even when there are no lines.
                                factorbody = Public.DBManagement.MainAction.PublicSelect( @"select sum(totalPrice3) as price from factorBody where factorBody.fpCode = " + Public.PublicVars.fpCode + " and headerCode = " + kala.Rows[ i ][ "pk" ] );

                                dr[ "price" ] = factorbody.Rows[ 0 ][ "price" ] != DBNull.Value ? Convert.ToDouble( factorbody.Rows[ 0 ][ "price" ] ) : 0;

                                // This literal must match the string tested in GoToSource, or
                                // double-clicking the row opens nothing.
                                dr[ "type" ] = "kharid";
                                res.Rows.Add( dr );
                            }
                        }
                        // foroosh rows have no access check, unlike kharid, so they are always
                        // listed.
                        if ( kala.Rows[ i ][ "factorType" ].ToString() == "foroosh" )
                        {
                            DataRow dr = res.NewRow();
                            dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                            dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                            dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                            dr[ "sanadNo" ] = kala.Rows[ i ][ "code" ].ToString();
                            dr[ "description" ] = ( "فروش به " + kala.Rows[ i ][ "HAFamily" ].ToString() + " " + kala.Rows[ i ][ "HAName" ].ToString() + " " + kala.Rows[ i ][ "HOName" ].ToString() ).Trim();

                            factorbody = Public.DBManagement.MainAction.PublicSelect( @"select sum(totalPrice3) as price from factorBody where factorBody.fpCode = " + Public.PublicVars.fpCode + " and headerCode = " + kala.Rows[ i ][ "pk" ] );

                            dr[ "price" ] = factorbody.Rows[ 0 ][ "price" ] != DBNull.Value ? Convert.ToDouble( factorbody.Rows[ 0 ][ "price" ] ) : 0;

                            dr[ "type" ] = "foroosh";
                            res.Rows.Add( dr );
                        }

                        // bforoosh uses the same access flag as kharid, so both are hidden or
                        // shown together.
                        if ( Public.PublicVars.kharidPriceAccess == true )
                            if ( kala.Rows[ i ][ "factorType" ].ToString() == "bforoosh" )
                            {
                                DataRow dr = res.NewRow();
                                dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                                dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                                dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                                dr[ "sanadNo" ] = kala.Rows[ i ][ "code" ].ToString();
                                dr[ "description" ] = ( "برگشت فروش از " + kala.Rows[ i ][ "HAFamily" ].ToString() + " " + kala.Rows[ i ][ "HAName" ].ToString() + " " + kala.Rows[ i ][ "HOName" ].ToString() ).Trim();

                                factorbody = Public.DBManagement.MainAction.PublicSelect( @"select sum(totalPrice3) as price from factorBody where factorBody.fpCode = " + Public.PublicVars.fpCode + " and headerCode = " + kala.Rows[ i ][ "pk" ] );

                                dr[ "price" ] = factorbody.Rows[ 0 ][ "price" ] != DBNull.Value ? Convert.ToDouble( factorbody.Rows[ 0 ][ "price" ] ) : 0;

                                dr[ "type" ] = "bforoosh";
                                res.Rows.Add( dr );
                            }

                        // bkharid rows are listed without the access check.
                        if ( kala.Rows[ i ][ "factorType" ].ToString() == "bkharid" )
                        {
                            DataRow dr = res.NewRow();
                            dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                            dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                            dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                            dr[ "sanadNo" ] = kala.Rows[ i ][ "code" ].ToString();
                            dr[ "description" ] = ( "برگشت خرید به " + kala.Rows[ i ][ "HAFamily" ].ToString() + " " + kala.Rows[ i ][ "HAName" ].ToString() + " " + kala.Rows[ i ][ "HOName" ].ToString() ).Trim();

                            factorbody = Public.DBManagement.MainAction.PublicSelect( @"select sum(totalPrice3) as price from factorBody where factorBody.fpCode = " + Public.PublicVars.fpCode + " and headerCode = " + kala.Rows[ i ][ "pk" ] );

                            dr[ "price" ] = factorbody.Rows[ 0 ][ "price" ] != DBNull.Value ? Convert.ToDouble( factorbody.Rows[ 0 ][ "price" ] ) : 0;

                            dr[ "type" ] = "bkharid";
                            res.Rows.Add( dr );
                        }

                        // pishfactorforoosh rows are listed with their totals, but GoToSource has
                        // no branch for this type, so double-clicking them opens nothing.
                        if ( kala.Rows[ i ][ "factorType" ].ToString() == "pishfactorforoosh" )
                        {
                            DataRow dr = res.NewRow();
                            dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                            dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                            dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                            dr[ "sanadNo" ] = kala.Rows[ i ][ "code" ].ToString();
                            dr[ "description" ] = ( "پیش فاکتور فروش به " + kala.Rows[ i ][ "HAFamily" ].ToString() + " " + kala.Rows[ i ][ "HAName" ].ToString() + " " + kala.Rows[ i ][ "HOName" ].ToString() ).Trim();

                            factorbody = Public.DBManagement.MainAction.PublicSelect( @"select sum(totalPrice3) as price from factorBody where factorBody.fpCode = " + Public.PublicVars.fpCode + " and headerCode = " + kala.Rows[ i ][ "pk" ] );

                            dr[ "price" ] = factorbody.Rows[ 0 ][ "price" ] != DBNull.Value ? Convert.ToDouble( factorbody.Rows[ 0 ][ "price" ] ) : 0;

                            dr[ "type" ] = "pishfactorforoosh";
                            res.Rows.Add( dr );
                        }

                        // pamani rows follow the same pattern; their description prefix includes a
                        // double space before the contact name.
                        if ( kala.Rows[ i ][ "factorType" ].ToString() == "pamani" )
                        {
                            DataRow dr = res.NewRow();
                            dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                            dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                            dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                            dr[ "sanadNo" ] = kala.Rows[ i ][ "code" ].ToString();
                            dr[ "description" ] = ( "پرداخت امانی به  " + kala.Rows[ i ][ "HAFamily" ].ToString() + " " + kala.Rows[ i ][ "HAName" ].ToString() + " " + kala.Rows[ i ][ "HOName" ].ToString() ).Trim();

                            factorbody = Public.DBManagement.MainAction.PublicSelect( @"select sum(totalPrice3) as price from factorBody where factorBody.fpCode = " + Public.PublicVars.fpCode + " and headerCode = " + kala.Rows[ i ][ "pk" ] );

                            dr[ "price" ] = factorbody.Rows[ 0 ][ "price" ] != DBNull.Value ? Convert.ToDouble( factorbody.Rows[ 0 ][ "price" ] ) : 0;

                            dr[ "type" ] = "pamani";
                            res.Rows.Add( dr );
                        }

                        // damani rows mirror pamani, with their own prefix and type.
                        if ( kala.Rows[ i ][ "factorType" ].ToString() == "damani" )
                        {
                            DataRow dr = res.NewRow();
                            dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                            dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                            dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                            dr[ "sanadNo" ] = kala.Rows[ i ][ "code" ].ToString();
                            dr[ "description" ] = ( "دریافت امانی از  " + kala.Rows[ i ][ "HAFamily" ].ToString() + " " + kala.Rows[ i ][ "HAName" ].ToString() + " " + kala.Rows[ i ][ "HOName" ].ToString() ).Trim();

                            factorbody = Public.DBManagement.MainAction.PublicSelect( @"select sum(totalPrice3) as price from factorBody where factorBody.fpCode = " + Public.PublicVars.fpCode + " and headerCode = " + kala.Rows[ i ][ "pk" ] );

                            dr[ "price" ] = factorbody.Rows[ 0 ][ "price" ] != DBNull.Value ? Convert.ToDouble( factorbody.Rows[ 0 ][ "price" ] ) : 0;

                            dr[ "type" ] = "damani";
                            res.Rows.Add( dr );
                        }
                    }
                }

                // Queries zayeat headers separately and without joining contacts, so they appear
                // even when customerPK has no contacts row. The zayeat headers from the first
                // query matched no branch there, so they are not counted twice.
                kala = Public.DBManagement.MainAction.PublicSelect(

                    @"select factorHeader.pk,factortype,date,time,factorHeader.code from factorHeader where date >= '" + date1 + "' and date <='" + date2 + "' and factorType = 'zayeat' and factorHeader.fpCode = " + Public.PublicVars.fpCode );

                if ( kala.Rows.Count > 0 )
                {
                    for ( int i = 0; i < kala.Rows.Count; i++ )
                    {
                        DataRow dr = res.NewRow();
                        dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                        dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                        dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                        dr[ "sanadNo" ] = kala.Rows[ i ][ "code" ].ToString();
                        // The description is the prefix followed by the header code, with no
                        // contact name, because this query has no contact columns.
                        dr[ "description" ] = ( "ثبت سند ضایعات شماره " + kala.Rows[ i ][ "code" ].ToString() );

                        DataTable price = new DataTable();
                        // These rows total totalPrice1, unlike the other factor rows, which total
                        // totalPrice3. As before, no body lines give DBNull, which becomes 0.
                        price = Public.DBManagement.MainAction.PublicSelect( @"select sum(totalPrice1) as price from factorBody where factorBody.fpCode = " + Public.PublicVars.fpCode + " and headerCode = " + kala.Rows[ i ][ "pk" ] );

                        dr[ "price" ] = price.Rows[ 0 ][ "price" ] != DBNull.Value ? Convert.ToDouble( price.Rows[ 0 ][ "price" ] ) : 0;

                        dr[ "type" ] = "zayeat";
                        res.Rows.Add( dr );
                    }
                }

                // Reads carfix headers with their contacts. The first query also returned these
                // headers, but it had no carfix branch.
                kala = Public.DBManagement.MainAction.PublicSelect(

                    @"select factorHeader.pk,factortype,date,time,factorHeader.code,customerPK,HAFamily,HAName,HOName from factorHeader inner join contacts on contacts.pk = factorHeader.customerPK where factorHeader.factorType = 'carfix' and date >= '" + date1 + "' and date <='" + date2 + "' and factorHeader.fpCode = " + Public.PublicVars.fpCode );

                if ( kala.Rows.Count > 0 )
                {
                    DataTable numberofservices = new DataTable();

                    for ( int i = 0; i < kala.Rows.Count; i++ )
                    {
                        DataRow dr = res.NewRow();
                        dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                        dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                        dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                        dr[ "sanadNo" ] = kala.Rows[ i ][ "code" ].ToString();
                        // The description uses the same prefix as foroosh rows. Only the type
                        // carfixforoosh tells them apart, and it makes GoToSource open
                        // KhadamatFactor instead of MainFormFactor.
                        dr[ "description" ] = ( "فروش به " + kala.Rows[ i ][ "HAFamily" ].ToString() + " " + kala.Rows[ i ][ "HAName" ].ToString() + " " + kala.Rows[ i ][ "HOName" ].ToString() ).Trim();

                        numberofservices = Public.DBManagement.MainAction.PublicSelect( @"select sum(totalPrice3) as price from factorBody where factorBody.fpCode = " + Public.PublicVars.fpCode + " and headerCode = " + kala.Rows[ i ][ "pk" ] );

                        dr[ "price" ] = numberofservices.Rows[ 0 ][ "price" ] != DBNull.Value ? Convert.ToDouble( numberofservices.Rows[ 0 ][ "price" ] ) : 0;

                        dr[ "type" ] = "carfixforoosh";
                        res.Rows.Add( dr );
                    }
                }

                // select * returns every column of daryaft joined with its contact. Each amount
                // column below is read by name from that combined row.
                kala = Public.DBManagement.MainAction.PublicSelect( @"select * from daryaft inner join contacts on contacts.pk = daryaft.customerPK where date>='" + date1 + "' and date<='" + date2 + "' and daryaft.fpCode = " + Public.PublicVars.fpCode );

                if ( kala.Rows.Count > 0 )
                {
                    DataTable asnad = new DataTable();

                    // One daryaft record can give up to four kinds of row: naqd, bankPrice, one
                    // per cheque when asnad is above 0, and takhfifPrice. All of them share the
                    // record's pk, date, time and code. For example, naqd 500, bankPrice 0, asnad
                    // 300 with two cheques and takhfifPrice 0 give three rows.
                    for ( int i = 0; i < kala.Rows.Count; i++ )
                    {
                        if ( Convert.ToDouble( kala.Rows[ i ][ "naqd" ] ) > 0 )
                        {
                            DataRow dr = res.NewRow();
                            dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                            dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                            dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                            dr[ "sanadNo" ] = kala.Rows[ i ][ "code" ].ToString();
                            // naqdDescription is added after the trimmed name with a space, so an
                            // empty naqdDescription leaves a trailing space.
                            dr[ "description" ] = "دریافت نقدی از  " + ( kala.Rows[ i ][ "HAFamily" ].ToString() + " " + kala.Rows[ i ][ "HAName" ].ToString() + " " + kala.Rows[ i ][ "HOName" ].ToString() ).Trim() + " " + kala.Rows[ i ][ "naqdDescription" ];
                            dr[ "price" ] = Convert.ToDouble( kala.Rows[ i ][ "naqd" ] );
                            dr[ "type" ] = "daryaftnaqd";
                            res.Rows.Add( dr );
                        }

                        if ( Convert.ToDouble( kala.Rows[ i ][ "bankPrice" ] ) > 0 )
                        {
                            DataRow dr = res.NewRow();
                            dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                            dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                            dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                            dr[ "sanadNo" ] = kala.Rows[ i ][ "code" ].ToString();

                            // Looks up the bank name by bankBank. Rows[0] below needs at least one
                            // match; otherwise the IndexOutOfRangeException ends GetInfo.
                            asnad = Public.DBManagement.MainAction.PublicSelect( @"select name from bank1 where bank1.fpcode = " + Public.PublicVars.fpCode + " and pk = " + kala.Rows[ i ][ "bankBank" ] );

                            // The bank name goes inside parentheses, followed by the trimmed
                            // contact name.
                            dr[ "description" ] = ( " دریافت کارتخوان بانک(" + asnad.Rows[ 0 ][ "name" ] + ") از  " + ( kala.Rows[ i ][ "HAFamily" ].ToString() + " " + kala.Rows[ i ][ "HAName" ].ToString() + " " + kala.Rows[ i ][ "HOName" ].ToString() ).Trim() );
                            dr[ "price" ] = Convert.ToDouble( kala.Rows[ i ][ "bankPrice" ] );
                            dr[ "type" ] = "daryaftbank";
                            res.Rows.Add( dr );

                        }

                        // One row is produced per cheque linked to this daryaft, using the
                        // cheque's own number and price rather than the asnad total.
                        if ( Convert.ToDouble( kala.Rows[ i ][ "asnad" ] ) > 0 )
                        {
                            DataRow dr = res.NewRow();
                            dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                            dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                            dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                            dr[ "sanadNo" ] = kala.Rows[ i ][ "code" ].ToString();

                            // Lists the cheques linked through daryaftCheque. The join gives each
                            // cheque's price and number.
                            asnad = Public.DBManagement.MainAction.PublicSelect( @"select price,number,chequePK,daryaftPK from daryaftCheque inner join cheque on cheque.pk = daryaftCheque.chequePK where cheque.fpcode = " + Public.PublicVars.fpCode + " and daryaftPK = " + kala.Rows[ i ][ "pk" ] );

                            // The same DataRow is refilled for each cheque. Every cheque except
                            // the last is added as a copy through ItemArray, so later changes to
                            // dr don't affect it, and the last one stays in dr for the Add after
                            // the loop. With three cheques, j=0 and j=1 add copies and j=2 is
                            // added below. "Price" finds the price column because DataTable name
                            // lookup ignores case.
                            for ( int j = 0; j < asnad.Rows.Count; j++ )
                            {
                                dr[ "description" ] = ( " دریافت چک از(" + ( kala.Rows[ i ][ "HAFamily" ].ToString() + " " + kala.Rows[ i ][ "HAName" ].ToString() + " " + kala.Rows[ i ][ "HOName" ].ToString() ).Trim() + " به شماره " + asnad.Rows[ j ][ "number" ] );
                                dr[ "price" ] = Convert.ToDouble( asnad.Rows[ j ][ "Price" ] );
                                dr[ "type" ] = "daryaftcheque";
                                if ( j < asnad.Rows.Count - 1 )
                                    res.Rows.Add( dr.ItemArray );
                            }

                            // Adds the last cheque. If no cheques were found, the row still goes
                            // in with only pk, date, time and sanadNo set, and with no
                            // description, price or type.
                            res.Rows.Add( dr );
                        }

                        // The takhfifPrice part becomes its own row with the full amount as price.
                        if ( Convert.ToDouble( kala.Rows[ i ][ "takhfifPrice" ] ) > 0 )
                        {
                            DataRow dr = res.NewRow();
                            dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                            dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                            dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                            dr[ "sanadNo" ] = kala.Rows[ i ][ "code" ].ToString();
                            dr[ "description" ] = "دریافت تخفیف از  " + ( kala.Rows[ i ][ "HAFamily" ].ToString() + " " + kala.Rows[ i ][ "HAName" ].ToString() + " " + kala.Rows[ i ][ "HOName" ].ToString() ).Trim();
                            dr[ "price" ] = Convert.ToDouble( kala.Rows[ i ][ "takhfifPrice" ] );
                            dr[ "type" ] = "daryafttakhfif";
                            res.Rows.Add( dr );
                        }
                    }
                }

                // Same layout as the daryaft block, for pardakht records and their contacts. Here
                // the cheque amounts are split into asnad1 and asnad2.
                kala = Public.DBManagement.MainAction.PublicSelect( @"select * from Pardakht inner join contacts on contacts.pk = pardakht.customerPK where date>='" + date1 + "' and date<='" + date2 + "' and pardakht.fpCode = " + Public.PublicVars.fpCode );

                if ( kala.Rows.Count > 0 )
                {
                    DataTable asnad = new DataTable();

                    for ( int i = 0; i < kala.Rows.Count; i++ )
                    {
                        if ( Convert.ToDouble( kala.Rows[ i ][ "naqd" ] ) > 0 )
                        {
                            DataRow dr = res.NewRow();
                            dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                            dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                            dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                            dr[ "sanadNo" ] = kala.Rows[ i ][ "code" ].ToString();
                            dr[ "description" ] = "پرداخت نقدی به  " + ( kala.Rows[ i ][ "HAFamily" ].ToString() + " " + kala.Rows[ i ][ "HAName" ].ToString() + " " + kala.Rows[ i ][ "HOName" ].ToString() ).Trim()
                                + " " + kala.Rows[ i ][ "naqdDescription" ];
                            dr[ "price" ] = Convert.ToDouble( kala.Rows[ i ][ "naqd" ] );
                            dr[ "type" ] = "pardakhtnaqd";
                            res.Rows.Add( dr );
                        }

                        if ( Convert.ToDouble( kala.Rows[ i ][ "bankPrice" ] ) > 0 )
                        {
                            DataRow dr = res.NewRow();
                            dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                            dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                            dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                            dr[ "sanadNo" ] = kala.Rows[ i ][ "code" ].ToString();

                            // As in the daryaft block, the bank lookup must return a row or
                            // Rows[0] throws.
                            asnad = Public.DBManagement.MainAction.PublicSelect( @"select name from bank1 where bank1.fpcode = " + Public.PublicVars.fpCode + " and pk = " + kala.Rows[ i ][ "bankBank" ] );

                            dr[ "description" ] = ( " پرداخت کارتخوان بانک(" + asnad.Rows[ 0 ][ "name" ] + ") از  " + ( kala.Rows[ i ][ "HAFamily" ].ToString() + " " + kala.Rows[ i ][ "HAName" ].ToString() + " " + kala.Rows[ i ][ "HOName" ].ToString() ).Trim() );
                            dr[ "price" ] = Convert.ToDouble( kala.Rows[ i ][ "bankPrice" ] );
                            dr[ "type" ] = "pardakhtbank";
                            res.Rows.Add( dr );
                        }

                        // asnad1 gives one row per cheque from pardakhtChequeCustomer.
                        if ( Convert.ToDouble( kala.Rows[ i ][ "asnad1" ] ) > 0 )
                        {
                            DataRow dr = res.NewRow();
                            dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                            dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                            dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                            dr[ "sanadNo" ] = kala.Rows[ i ][ "code" ].ToString();

                            // Joins each linked cheque with the pardakht and its contact, so every
                            // result row carries the same contact names. chequePrice is the alias
                            // for cheque.price.
                            asnad = Public.DBManagement.MainAction.PublicSelect( @"select contacts.HAName,contacts.HAFamily,contacts.HOName, chequePK,pardakhtPK,number,cheque.price as chequePrice from pardakhtChequeCustomer inner join cheque on cheque.pk = pardakhtChequeCustomer.chequePK  inner join pardakht on pardakht.pk = pardakhtchequeCustomer.pardakhtpk inner join contacts on contacts.pk = pardakht.customerPK where pardakhtChequeCustomer.fpcode = " + Public.PublicVars.fpCode + " and pardakhtPK = " + kala.Rows[ i ][ "pk" ] );

                            for ( int j = 0; j < asnad.Rows.Count; j++ )
                            {
                                // The name in parentheses always comes from result row 0, while
                                // the number and price come from row j. The outer name is the
                                // contact from the pardakht query.
                                dr[ "description" ] = ( " پرداخت چک مشتری به(" + ( asnad.Rows[ 0 ][ "HAFamily" ].ToString() + " " + asnad.Rows[ 0 ][ "HAName" ].ToString() + " " + asnad.Rows[ 0 ][ "HOName" ].ToString() ).Trim() + ") از  " + ( kala.Rows[ i ][ "HAFamily" ].ToString() + " " + kala.Rows[ i ][ "HAName" ].ToString() + " " + kala.Rows[ i ][ "HOName" ].ToString() ).Trim() + " به شماره " + asnad.Rows[ j ][ "number" ] );
                                dr[ "price" ] = Convert.ToDouble( asnad.Rows[ j ][ "chequePrice" ] );
                                // Every row but the last is added as an ItemArray copy, with type
                                // set just before the copy. This is the same pattern as the
                                // daryaft cheques.
                                if ( j < asnad.Rows.Count - 1 )
                                {
                                    dr[ "type" ] = "pardakhtchequecustomer";
                                    res.Rows.Add( dr.ItemArray );
                                }
                            }

                            // type is set after the loop, so both the last cheque and the case
                            // with no cheques get a type. In the no-cheque case, description and
                            // price stay unset.
                            dr[ "type" ] = "pardakhtchequecustomer";
                            res.Rows.Add( dr );
                        }

                        // asnad2 gives one row per cheque from pardakhtChequeUS, with the same
                        // copy pattern.
                        if ( Convert.ToDouble( kala.Rows[ i ][ "asnad2" ] ) > 0 )
                        {
                            DataRow dr = res.NewRow();
                            dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                            dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                            dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                            dr[ "sanadNo" ] = kala.Rows[ i ][ "code" ].ToString();

                            // The price column comes back under the name price, and "Price" in the
                            // loop finds it because lookup ignores case.
                            asnad = Public.DBManagement.MainAction.PublicSelect( @"select cheque.price,cheque.number,chequePK,pardakhtPK from pardakhtChequeUS inner join cheque on cheque.pk = pardakhtChequeUS.chequePK where pardakhtChequeUS.fpcode = " + Public.PublicVars.fpCode + " and pardakhtPK = " + kala.Rows[ i ][ "pk" ] );

                            for ( int j = 0; j < asnad.Rows.Count; j++ )
                            {
                                dr[ "description" ] = ( " پرداخت چک خودمان به " + ( kala.Rows[ i ][ "HAFamily" ].ToString() + " " + kala.Rows[ i ][ "HAName" ].ToString() + " " + kala.Rows[ i ][ "HOName" ].ToString() ).Trim() + " به شماره " + asnad.Rows[ j ][ "number" ] );
                                dr[ "price" ] = Convert.ToDouble( asnad.Rows[ j ][ "Price" ] );
                                if ( j < asnad.Rows.Count - 1 )
                                {
                                    dr[ "type" ] = "pardakhtchequeus";
                                    res.Rows.Add( dr.ItemArray );
                                }
                            }

                            dr[ "type" ] = "pardakhtchequeus";
                            res.Rows.Add( dr );
                        }

                        // The takhfifPrice part of a pardakht becomes its own row, as with
                        // daryaft.
                        if ( Convert.ToDouble( kala.Rows[ i ][ "takhfifPrice" ] ) > 0 )
                        {
                            DataRow dr = res.NewRow();
                            dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                            dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                            dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                            dr[ "sanadNo" ] = kala.Rows[ i ][ "code" ].ToString();
                            dr[ "description" ] = "پرداخت تخفیف به  " + ( kala.Rows[ i ][ "HAFamily" ].ToString() + " " + kala.Rows[ i ][ "HAName" ].ToString() + " " + kala.Rows[ i ][ "HOName" ].ToString() ).Trim();
                            dr[ "price" ] = Convert.ToDouble( kala.Rows[ i ][ "takhfifPrice" ] );
                            dr[ "type" ] = "pardakhttakhfif";
                            res.Rows.Add( dr );
                        }
                    }
                }

                // carreception uses its own column names: pdate and ptime for the date filter and
                // sort, and pcode as the document number.
                kala = Public.DBManagement.MainAction.PublicSelect( @"select * from carreception where pdate >='" + date1 + "' and pdate <='" + date2 + "' and fpCode = " + Public.PublicVars.fpCode );

                if ( kala.Rows.Count > 0 )
                {
                    DataTable reception = new DataTable();

                    for ( int i = 0; i < kala.Rows.Count; i++ )
                    {
                        DataRow dr = res.NewRow();
                        dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                        dr[ "date" ] = kala.Rows[ i ][ "pdate" ].ToString();
                        dr[ "time" ] = kala.Rows[ i ][ "ptime" ].ToString();
                        dr[ "sanadNo" ] = kala.Rows[ i ][ "pcode" ].ToString();
                        // The name comes from Public.Class1.GetCustomerName. Convert.ToInt64
                        // throws on a NULL customerPK, which ends GetInfo.
                        dr[ "description" ] = ( "پذیرش خودروی  " + Public.Class1.GetCustomerName( Convert.ToInt64( kala.Rows[ i ][ "customerPK" ] ) ) );

                        // Listed with a zero amount so that the row still appears in the ledger.
                        dr[ "price" ] = 0;

                        dr[ "type" ] = "carreception";
                        res.Rows.Add( dr );
                    }
                }

                // Each varizNaqdi record becomes one row with a fixed description and its price.
                // GoToSource has no branch for this type.
                kala = Public.DBManagement.MainAction.PublicSelect( @"select * from varizNaqdi where date >='" + date1 + "' and date <='" + date2 + "' and varizNaqdi.fpCode = " + Public.PublicVars.fpCode );

                if ( kala.Rows.Count > 0 )
                {
                    DataTable variz = new DataTable();

                    for ( int i = 0; i < kala.Rows.Count; i++ )
                    {
                        DataRow dr = res.NewRow();
                        dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                        dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                        dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                        dr[ "sanadNo" ] = kala.Rows[ i ][ "code" ].ToString();
                        dr[ "description" ] = ( "جابجائی بین صندوق ها و بانک ها" );

                        dr[ "price" ] = Convert.ToDouble( kala.Rows[ i ][ "price" ] );

                        dr[ "type" ] = "variznaqdi";
                        res.Rows.Add( dr );
                    }
                }

                // hazineh records use their own price, and their description holds hazinehName and
                // description.
                kala = Public.DBManagement.MainAction.PublicSelect( @"select * from hazineh where date >='" + date1 + "' and date <='" + date2 + "' and hazineh.fpCode = " + Public.PublicVars.fpCode );

                if ( kala.Rows.Count > 0 )
                {
                    DataTable hazinepardakht = new DataTable();

                    for ( int i = 0; i < kala.Rows.Count; i++ )
                    {
                        DataRow dr = res.NewRow();
                        dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                        dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                        dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                        dr[ "sanadNo" ] = kala.Rows[ i ][ "code" ].ToString();
                        // Joins hazinehName and description with a hyphen and trims the whole
                        // string.
                        dr[ "description" ] = ( "ثبت هزینه " + kala.Rows[ i ][ "hazinehName" ] + "-" + kala.Rows[ i ][ "description" ] ).ToString().Trim();

                        dr[ "price" ] = Convert.ToDouble( kala.Rows[ i ][ "price" ] );

                        dr[ "type" ] = "hazineh";
                        res.Rows.Add( dr );
                    }
                }

                // daramad records mirror hazineh, with daramadName in the description.
                kala = Public.DBManagement.MainAction.PublicSelect( @"select * from daramad where date >='" + date1 + "' and date <='" + date2 + "' and daramad.fpCode = " + Public.PublicVars.fpCode );

                if ( kala.Rows.Count > 0 )
                {
                    DataTable payvast = new DataTable();

                    for ( int i = 0; i < kala.Rows.Count; i++ )
                    {
                        DataRow dr = res.NewRow();
                        dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                        dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                        dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                        dr[ "sanadNo" ] = kala.Rows[ i ][ "code" ].ToString();
                        dr[ "description" ] = ( "ثبت درآمد " + kala.Rows[ i ][ "daramadName" ] + "-" + kala.Rows[ i ][ "description" ] ).ToString().Trim();

                        dr[ "price" ] = Convert.ToDouble( kala.Rows[ i ][ "price" ] );

                        dr[ "type" ] = "daramad";
                        res.Rows.Add( dr );
                    }
                }

                // Filters by bank1.fpCode rather than a column of varizSoodeBanki, so the bank
                // decides which records belong to this fpCode.
                kala = Public.DBManagement.MainAction.PublicSelect( @"select * from varizSoodeBanki inner join bank1 on bank1.pk = varizSoodeBanki.bank where date >='" + date1 + "' and date <='" + date2 + "' and bank1.fpCode = " + Public.PublicVars.fpCode );

                if ( kala.Rows.Count > 0 )
                {
                    DataTable sood = new DataTable();

                    for ( int i = 0; i < kala.Rows.Count; i++ )
                    {
                        DataRow dr = res.NewRow();
                        dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                        dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                        dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                        dr[ "sanadNo" ] = kala.Rows[ i ][ "code" ].ToString();
                        // The bank name is appended directly after the prefix, with no separator.
                        dr[ "description" ] = ( "واریز سود بانک" + kala.Rows[ i ][ "name" ] );

                        dr[ "price" ] = Convert.ToDouble( kala.Rows[ i ][ "price" ] );

                        dr[ "type" ] = "varizsoodebanki";
                        res.Rows.Add( dr );
                    }
                }

                // Each anbarToanbar record becomes one row with price 0. Its document number comes
                // from the sanadNo column.
                kala = Public.DBManagement.MainAction.PublicSelect( @"select * from anbarToanbar where date >='" + date1 + "' and date <='" + date2 + "' and fpCode = " + Public.PublicVars.fpCode );

                if ( kala.Rows.Count > 0 )
                {
                    DataTable asnadanbar = new DataTable();

                    for ( int i = 0; i < kala.Rows.Count; i++ )
                    {
                        DataRow dr = res.NewRow();
                        dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                        dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                        dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                        dr[ "sanadNo" ] = kala.Rows[ i ][ "sanadNo" ].ToString();

                        // Looks up the name of depoSource. depo.Rows[0] below needs a match or
                        // GetInfo ends.
                        DataTable depo = new DataTable();
                        //مبدا
                        depo = Public.DBManagement.MainAction.PublicSelect( @"select name from depo where pk = " + kala.Rows[ i ][ "depoSource" ] + " and fpCode = " + Public.PublicVars.fpCode );

                        // Looks up the name of depodestination the same way.
                        DataTable depo1 = new DataTable();
                        //مقصد
                        depo1 = Public.DBManagement.MainAction.PublicSelect( @"select name from depo where pk = " + kala.Rows[ i ][ "depodestination" ] + " and fpCode = " + Public.PublicVars.fpCode );

                        // The description holds the source name followed by the destination name.
                        dr[ "description" ] = ( "جابجائی کالا از انبار " + depo.Rows[ 0 ][ "name" ] + " به انبار " + depo1.Rows[ 0 ][ "name" ] );

                        dr[ "price" ] = 0;

                        dr[ "type" ] = "anbartoanbar";
                        res.Rows.Add( dr );
                    }
                }

                // Only shheader rows with type 1 are listed.
                kala = Public.DBManagement.MainAction.PublicSelect( @"select * from shheader where type = 1 and date >='" + date1 + "' and date <='" + date2 + "' and fpCode = " + Public.PublicVars.fpCode );

                if ( kala.Rows.Count > 0 )
                {
                    DataTable depodepo = new DataTable();

                    for ( int i = 0; i < kala.Rows.Count; i++ )
                    {
                        DataRow dr = res.NewRow();
                        // These rows use hesabdaricode as pk and as sanadNo. GoToSource passes
                        // that value to SanadHesabdari, and gotoCurrentPosition matches it against
                        // currentPosition.
                        dr[ "pk" ] = kala.Rows[ i ][ "hesabdaricode" ].ToString();
                        dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                        dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                        dr[ "sanadNo" ] = kala.Rows[ i ][ "hesabdaricode" ].ToString();

                        // Totals bedehkar over the shbody lines of this header. The header's own
                        // pk is used here, not hesabdaricode.
                        depodepo = Public.DBManagement.MainAction.PublicSelect( @"select sum(bedehkar) as bedehkar from shbody where headerPK = " + kala.Rows[ i ][ "pk" ] + " and fpCode = " + Public.PublicVars.fpCode );

                        dr[ "description" ] = ( "سند دستی " );

                        // A header with no body lines gives NULL, stored as 0. Otherwise the value
                        // is stored as returned, and the double column of res converts it.
                        if ( depodepo.Rows[ 0 ][ "bedehkar" ] != DBNull.Value )
                            dr[ "price" ] = depodepo.Rows[ 0 ][ "bedehkar" ];
                        else
                            dr[ "price" ] = 0;

                        dr[ "type" ] = "sanadhesabdari";
                        res.Rows.Add( dr );
                    }
                }

                // The alias cthPK keeps chequeToHesab.pk apart from the pk column of the joined
                // cheque row.
                kala = Public.DBManagement.MainAction.PublicSelect( @"select chequeToHesab.pk as cthPK,* from chequeToHesab inner join cheque on cheque.pk = chequeToHesab.chequePK where chequeToHesab.date >='" + date1 + "' and chequeToHesab.date <='" + date2 + "' and chequeToHesab.fpCode = " + Public.PublicVars.fpCode );

                if ( kala.Rows.Count > 0 )
                {
                    DataTable chequetohesab = new DataTable();

                    for ( int i = 0; i < kala.Rows.Count; i++ )
                    {
                        DataRow dr = res.NewRow();
                        dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                        dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                        dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                        // "cthpk" finds the cthPK column because DataTable name lookup ignores
                        // case.
                        dr[ "sanadNo" ] = kala.Rows[ i ][ "cthpk" ].ToString();

                        // Looks up the cheque's dahandeh in contacts. No match is handled below
                        // instead of failing.
                        chequetohesab = Public.DBManagement.MainAction.PublicSelect( @"select HAName,HAFamily,honame from contacts where PK = " + kala.Rows[ i ][ "dahandeh" ] + " and fpCode = " + Public.PublicVars.fpCode );

                        // With no contact found, the description falls back to a generic text with
                        // the cheque number. Otherwise it uses the trimmed contact name.
                        if ( chequetohesab.Rows.Count < 1 )
                            dr[ "description" ] = ( "گذاشتن چک مشتری به شماره  " + kala.Rows[ i ][ "number" ] + " به حساب" );
                        else
                            dr[ "description" ] = ( "گذاشتن چک " + ( chequetohesab.Rows[ 0 ][ "hafamily" ].ToString() + " " + chequetohesab.Rows[ 0 ][ "haname" ].ToString() + " " + chequetohesab.Rows[ 0 ][ "honame" ].ToString() ).Trim() + " به شماره  " + kala.Rows[ i ][ "number" ] + " به حساب" );

                        dr[ "price" ] = kala.Rows[ i ][ "price" ];

                        dr[ "type" ] = "chequetohesab";
                        res.Rows.Add( dr );
                    }
                }

                // The vosooleChequeCustomer block repeats the chequeToHesab pattern, including the
                // fallback when no contact is found.
                kala = Public.DBManagement.MainAction.PublicSelect( @"select vosooleChequeCustomer.pk as cthPK,* from vosooleChequeCustomer inner join cheque on cheque.pk = vosooleChequeCustomer.chequePK where vosooleChequeCustomer.date >='" + date1 + "' and vosooleChequeCustomer.date <='" + date2 + "' and vosooleChequeCustomer.fpCode = " + Public.PublicVars.fpCode );

                if ( kala.Rows.Count > 0 )
                {
                    DataTable vosoolechequecustomer = new DataTable();

                    for ( int i = 0; i < kala.Rows.Count; i++ )
                    {
                        DataRow dr = res.NewRow();
                        dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                        dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                        dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                        dr[ "sanadNo" ] = kala.Rows[ i ][ "cthpk" ].ToString();

                        vosoolechequecustomer = Public.DBManagement.MainAction.PublicSelect( @"select HAName,HAFamily,honame from contacts where PK = " + kala.Rows[ i ][ "dahandeh" ] + " and fpCode = " + Public.PublicVars.fpCode );

                        if ( vosoolechequecustomer.Rows.Count < 1 )
                            dr[ "description" ] = ( "وصول چک مشتری به شماره  " + kala.Rows[ i ][ "number" ] );
                        else
                            dr[ "description" ] = ( "وصول چک " + ( vosoolechequecustomer.Rows[ 0 ][ "hafamily" ].ToString() + " " + vosoolechequecustomer.Rows[ 0 ][ "haname" ].ToString() + " " + vosoolechequecustomer.Rows[ 0 ][ "honame" ].ToString() ).Trim() + " به شماره  " + kala.Rows[ i ][ "number" ] );

                        dr[ "price" ] = kala.Rows[ i ][ "price" ];

                        dr[ "type" ] = "vosoolechequecustomer";
                        res.Rows.Add( dr );
                    }
                }

                // vosooleChequeUS rows need no contact lookup: the description is a fixed text
                // followed by the cheque number.
                kala = Public.DBManagement.MainAction.PublicSelect( @"select vosooleChequeUS.pk as cthPK,* from vosooleChequeUS inner join cheque on cheque.pk = vosooleChequeUS.chequePK where vosooleChequeUS.date >='" + date1 + "' and vosooleChequeUS.date <='" + date2 + "' and vosooleChequeUS.fpCode = " + Public.PublicVars.fpCode );

                if ( kala.Rows.Count > 0 )
                {
                    DataTable vosoolechequeus = new DataTable();

                    for ( int i = 0; i < kala.Rows.Count; i++ )
                    {
                        DataRow dr = res.NewRow();
                        dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                        dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                        dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                        dr[ "sanadNo" ] = kala.Rows[ i ][ "cthpk" ].ToString();
                        dr[ "description" ] = ( "وصول چک خودمان به شماره  " + kala.Rows[ i ][ "number" ] );
                        dr[ "price" ] = kala.Rows[ i ][ "price" ];

                        dr[ "type" ] = "vosoolechequeus";
                        res.Rows.Add( dr );
                    }
                }

                // The naqdChequeCustomer block follows the same pattern, with a contact lookup on
                // dahandeh and a fallback text.
                kala = Public.DBManagement.MainAction.PublicSelect( @"select naqdChequeCustomer.pk as cthPK,* from naqdChequeCustomer inner join cheque on cheque.pk = naqdChequeCustomer.chequePK where naqdChequeCustomer.date >='" + date1 + "' and naqdChequeCustomer.date <='" + date2 + "' and naqdChequeCustomer.fpCode = " + Public.PublicVars.fpCode );

                if ( kala.Rows.Count > 0 )
                {
                    DataTable naqdchequecustomer = new DataTable();

                    for ( int i = 0; i < kala.Rows.Count; i++ )
                    {
                        DataRow dr = res.NewRow();
                        dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                        dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                        dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                        dr[ "sanadNo" ] = kala.Rows[ i ][ "cthpk" ].ToString();

                        naqdchequecustomer = Public.DBManagement.MainAction.PublicSelect( @"select HAName,HAFamily,honame from contacts where PK = " + kala.Rows[ i ][ "dahandeh" ] + " and fpCode = " + Public.PublicVars.fpCode );

                        if ( naqdchequecustomer.Rows.Count < 1 )
                            dr[ "description" ] = ( "نقد کردن چک مشتری به شماره  " + kala.Rows[ i ][ "number" ] );
                        else
                            dr[ "description" ] = ( "نقد کردن چک " + ( naqdchequecustomer.Rows[ 0 ][ "hafamily" ].ToString() + " " + naqdchequecustomer.Rows[ 0 ][ "haname" ].ToString() + " " + naqdchequecustomer.Rows[ 0 ][ "honame" ].ToString() ).Trim() + " به شماره  " + kala.Rows[ i ][ "number" ] );

                        dr[ "price" ] = kala.Rows[ i ][ "price" ];

                        dr[ "type" ] = "naqdchequecustomer";
                        res.Rows.Add( dr );
                    }
                }

                // naqdChequeUS uses a fixed description with the cheque number and no contact
                // lookup.
                kala = Public.DBManagement.MainAction.PublicSelect( @"select naqdChequeUS.pk as cthPK,* from naqdChequeUS inner join cheque on cheque.pk = naqdChequeUS.chequePK where naqdChequeUS.date >='" + date1 + "' and naqdChequeUS.date <='" + date2 + "' and naqdChequeUS.fpCode = " + Public.PublicVars.fpCode );

                if ( kala.Rows.Count > 0 )
                {
                    DataTable naqdchequeus = new DataTable();

                    for ( int i = 0; i < kala.Rows.Count; i++ )
                    {
                        DataRow dr = res.NewRow();
                        dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                        dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                        dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                        dr[ "sanadNo" ] = kala.Rows[ i ][ "cthpk" ].ToString();
                        dr[ "description" ] = ( "نقد کردن چک خودمان به شماره  " + kala.Rows[ i ][ "number" ] );
                        dr[ "price" ] = kala.Rows[ i ][ "price" ];

                        dr[ "type" ] = "naqdchequeus";
                        res.Rows.Add( dr );
                    }
                }

                // The bargashtChequeCustomer block follows the same pattern, with a contact lookup
                // and a fallback text.
                kala = Public.DBManagement.MainAction.PublicSelect( @"select bargashtChequeCustomer.pk as cthPK,* from bargashtChequeCustomer inner join cheque on cheque.pk = bargashtChequeCustomer.chequePK where bargashtChequeCustomer.date >='" + date1 + "' and bargashtChequeCustomer.date <='" + date2 + "' and bargashtChequeCustomer.fpCode = " + Public.PublicVars.fpCode );

                if ( kala.Rows.Count > 0 )
                {
                    DataTable bargashtchequecustomer = new DataTable();

                    for ( int i = 0; i < kala.Rows.Count; i++ )
                    {
                        DataRow dr = res.NewRow();
                        dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                        dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                        dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                        dr[ "sanadNo" ] = kala.Rows[ i ][ "cthpk" ].ToString();
                        bargashtchequecustomer = Public.DBManagement.MainAction.PublicSelect( @"select HAName,HAFamily,honame from contacts where PK = " + kala.Rows[ i ][ "dahandeh" ] + " and fpCode = " + Public.PublicVars.fpCode );

                        if ( bargashtchequecustomer.Rows.Count < 1 )
                            dr[ "description" ] = ( "برگشت چک مشتری به شماره  " + kala.Rows[ i ][ "number" ] );
                        else
                            dr[ "description" ] = ( "برگشت چک " + ( bargashtchequecustomer.Rows[ 0 ][ "hafamily" ].ToString() + " " + bargashtchequecustomer.Rows[ 0 ][ "haname" ].ToString() + " " + bargashtchequecustomer.Rows[ 0 ][ "honame" ].ToString() ).Trim() + " به شماره  " + kala.Rows[ i ][ "number" ] );

                        dr[ "price" ] = kala.Rows[ i ][ "price" ];

                        dr[ "type" ] = "bargashtchequecustomer";
                        res.Rows.Add( dr );
                    }
                }

                // BargashtChequeUs uses a fixed description and no lookup.
                kala = Public.DBManagement.MainAction.PublicSelect( @"select BargashtChequeUs.pk as cthPK,* from BargashtChequeUs inner join cheque on cheque.pk = BargashtChequeUs.chequePK where BargashtChequeUs.date >='" + date1 + "' and BargashtChequeUs.date <='" + date2 + "' and BargashtChequeUs.fpCode = " + Public.PublicVars.fpCode );

                if ( kala.Rows.Count > 0 )
                {
                    DataTable bargashtchequeus = new DataTable();

                    for ( int i = 0; i < kala.Rows.Count; i++ )
                    {
                        DataRow dr = res.NewRow();
                        dr[ "pk" ] = kala.Rows[ i ][ "pk" ].ToString();
                        dr[ "date" ] = kala.Rows[ i ][ "date" ].ToString();
                        dr[ "time" ] = kala.Rows[ i ][ "time" ].ToString();
                        dr[ "sanadNo" ] = kala.Rows[ i ][ "cthpk" ].ToString();
                        dr[ "description" ] = ( "برگشت چک خودمان به شماره  " + kala.Rows[ i ][ "number" ] );
                        dr[ "price" ] = kala.Rows[ i ][ "price" ];

                        dr[ "type" ] = "bargashtchequeus";
                        res.Rows.Add( dr );
                    }
                }

                // With no rows collected, the grid stays empty, but SetRowNo still runs.
                if ( res.Rows.Count > 0 )
                {
                    DataView dv = new DataView( res );
                    // All three sort keys are string columns, so the comparison is textual. Dates
                    // order correctly only when they all have the same width, and sanadNo "10"
                    // sorts before "9".
                    dv.Sort = "date,time,sanadNo";
                    // Adds all rows in one call. AllowUserToAddRows is false, so grid indices 0 to
                    // Count-1 line up with the positions in the DataView.
                    grid1.Rows.Add( dv.Count );
                    for ( int i = 0; i < dv.Count; i++ )
                    {
                        grid1[ "pk", i ].Value = dv[ i ][ "pk" ].ToString();
                        grid1[ "date", i ].Value = dv[ i ][ "date" ].ToString();
                        grid1[ "time", i ].Value = dv[ i ][ "time" ].ToString();
                        grid1[ "sanadNo", i ].Value = dv[ i ][ "sanadNo" ].ToString();
                        grid1[ "description", i ].Value = dv[ i ][ "description" ].ToString();
                        grid1[ "type", i ].Value = dv[ i ][ "type" ].ToString();

                        // Tag keeps the unformatted amount, which PrintA4 reads back, while Value
                        // holds the display text.
                        grid1[ "price", i ].Tag = dv[ i ][ "price" ];
                        // The display text comes from Public.Class1.money, and the search box
                        // matches against this text rather than the raw number.
                        grid1[ "price", i ].Value = Public.Class1.money( dv[ i ][ "price" ].ToString() );
                    }
                }
                // Numbers the radif column 1 to n in grid order.
                SetRowNo();
            }
            catch ( Exception ex )
            {
                // Only the message is shown. Whatever was already added to res stays there, and
                // the grid is not filled.
                MessageBox.Show( ex.Message );
            }
        }

        #endregion


        /// <summary>
        /// Runs before Shown. It sets the title, applies the saved size, creates the columns of res
        /// and shows the date range.
        /// </summary>
        private void CardexADateGrid_Load( object sender, EventArgs e )
        {
            // Adds the fpName and userName from Public.PublicVars to the designer title, separated
            // by hyphens.
            this.Text = this.Text + "-" + Public.PublicVars.fpName + "-" + Public.PublicVars.userName;

            // The flag is turned on before the stored size is applied. Setting Width and Height
            // below then raises SizeChanged, which saves the size again.
            doChangeColWidth = true;
            if ( doChangeColWidth )
            {
                DataTable d = new DataTable();
                // Reads the size stored for this user, fpCode and form; if nothing is stored, the
                // designer size is kept.
                d = Public.DBManagement.MainAction.PublicSelect( @"select * from formSize where userpk = " + Public.PublicVars.userPK + " and fpCode = " + Public.PublicVars.fpCode + " and source = 'CardexADateGrid'" );
                if ( d.Rows.Count > 0 )
                {
                    // The stored values must fit Int16, up to 32767, or Convert.ToInt16 throws an
                    // OverflowException.
                    this.Width = Convert.ToInt16( d.Rows[ 0 ][ "WIDTH" ] );
                    this.Height = Convert.ToInt16( d.Rows[ 0 ][ "height" ] );
                    // Recenters the window, because the designer's CenterScreen placement was
                    // based on the old size.
                    this.CenterToScreen();
                }
            }

            // The column names must match those GetInfo writes to and reads from the DataView.
            // price is the only numeric column, so values stored as objects there are converted to
            // double.
            res.Columns.Add( "pk", typeof( string ) );
            res.Columns.Add( "date", typeof( string ) );
            res.Columns.Add( "time", typeof( string ) );
            res.Columns.Add( "sanadNo", typeof( string ) );
            res.Columns.Add( "description", typeof( string ) );
            res.Columns.Add( "price", typeof( double ) );
            res.Columns.Add( "type", typeof( string ) );

            // PrintA4 reads these label texts back as the report's date variables.
            label2.Text = date1;
            label3.Text = date2;
        }

        /// <summary>
        /// Filling happens on Shown rather than Load, so the window appears first while the queries
        /// run.
        /// </summary>
        private void CardexADateGrid_Shown( object sender, EventArgs e )
        {
            GetInfo();
        }

        /// <summary>
        /// Builds a table from the grid rows and hands it to the CardexADate.mrt report under
        /// print/reports in the startup folder. type, path and fileType are passed through to
        /// Public.Class1.ReportType, so one method serves both print and Excel output.
        /// </summary>
        private void PrintA4( string type, string path, string fileType )
        {
            try
            {
                // This local hides the field res. It has no pk or type columns, so the report gets
                // only the visible columns.
                DataTable res = new DataTable();
                res.Columns.Add( "date", typeof( string ) );
                res.Columns.Add( "time", typeof( string ) );
                res.Columns.Add( "sanadNo", typeof( string ) );
                res.Columns.Add( "description", typeof( string ) );
                res.Columns.Add( "price", typeof( double ) );

                // Every grid row is copied, including rows hidden by the search box, in the grid's
                // current order, which follows any header sort.
                for ( int i = 0; i < grid1.Rows.Count; i++ )
                {
                    DataRow dr = res.NewRow();
                    dr[ "date" ] = grid1[ "date", i ].Value.ToString();
                    dr[ "time" ] = grid1[ "time", i ].Value.ToString();
                    dr[ "sanadNo" ] = grid1[ "sanadNo", i ].Value;
                    dr[ "description" ] = grid1[ "description", i ].Value.ToString();
                    // Reads the raw amount from Tag rather than the formatted text.
                    // Convert.ToInt64 rounds a fractional value to the nearest integer, with
                    // halves going to the even neighbour, so 1250.5 becomes 1250.
                    dr[ "price" ] = Convert.ToInt64( grid1[ "price", i ].Tag );
                    res.Rows.Add( dr );
                }

                // The data is registered and the viewer attached before Load reads the template,
                // and Compile comes only after the watermark settings are applied.
                Stimulsoft.Report.StiReport rep = new Stimulsoft.Report.StiReport();
                rep.RegData( res );
                Stimulsoft.Report.Viewer.StiViewerControl viewer = new Stimulsoft.Report.Viewer.StiViewerControl();
                viewer.Report = rep;
                rep.Load( Application.StartupPath + @"\print\reports\" + "CardexADate.mrt" );

                // The watermark picture and text settings are applied to the report before it is
                // compiled.
                Public.Class1.SetWMPic( "CardexADate", "a4portrate", rep );
                Public.Class1.SetWMText( "CardexADate", "a4portrate", rep );
                // Compile has to come first, because the font setting that follows is applied to
                // the compiled report.
                rep.Compile();
                Public.Class1.SetPrintFont( "CardexADate", "a4portrate", rep, true );

                DataTable table = new DataTable();
                // The report variables date1 and date2 are set on the compiled report from the
                // label texts, trimmed.
                rep[ "date1" ] = label2.Text.Trim();
                rep[ "date2" ] = label3.Text.Trim();

                // Does the actual printing or export. The Excel button passes "output" with a
                // path, and the print button passes "print" with an empty path.
                Public.Class1.ReportType( rep, viewer, type, path, fileType, "" );
            }
            catch ( Exception ex )
            {
                MessageBox.Show( ex.Message );
            }
        }

        /// <summary>
        /// The path comes from Public.Class1.SaveFileDialog, and ".xls" is appended to whatever it
        /// returns.
        /// </summary>
        private void toolStripButton2_Click( object sender, EventArgs e )
        {
            string path = Public.Class1.SaveFileDialog( "" );
            PrintA4( "output", path + ".xls", "excel" );
        }

        #region Before And After Options

        /// <summary>
        /// Moves the current cell back to the row whose pk equals currentPosition, so the user
        /// lands on the record they just edited.
        /// </summary>
        private void gotoCurrentPosition()
        {
            if ( currentPosition != 0 )
            {
                for ( int i = 0; i < grid1.Rows.Count; i++ )
                {
                    // The loop does not stop at the first match, so when several rows share a pk
                    // the last one wins. For example, a daryaft with both naqd and bankPrice gives
                    // two rows with the same pk, and the cursor ends on the second.
                    if ( grid1[ "pk", i ].Value.ToString() == currentPosition.ToString() )
                    {
                        grid1.CurrentCell = grid1[ "sanadNo", i ];
                    }
                }
            }
        }

        /// <summary>
        /// Opens the editor for the current row, chosen by its hidden type, in a modal dialog. For
        /// each type it checks access through Public.Class1.HasAccess, records the pk, sets
        /// refresh, shows the dialog and then restores the position. The grid is not reloaded after
        /// the dialog closes.
        /// </summary>
        private void GoToSource()
        {
            try
            {
                // Guards the CurrentCell lookups below against an empty grid.
                if ( grid1.Rows.Count > 0 )
                {
                    // Each branch compares the type string with one literal. Types with no branch,
                    // such as variznaqdi, varizsoodebanki, anbartoanbar and pishfactorforoosh,
                    // match nothing, and the method returns without opening anything.
                    if ( grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "sanadhesabdari" )
                    {
                        if ( Public.Class1.HasAccess( "SanadHesabdari" ) )
                        {
                            // For sanadhesabdari rows, pk holds hesabdaricode, so that value is
                            // what gets remembered and matched later.
                            currentPosition = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );

                            // Set to true before every dialog opened from here.
                            refresh = true;
                            // This editor takes the key as a string, while the others take a long.
                            Hesabdari.SanadHesabdari f = new Hesabdari.SanadHesabdari( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value.ToString() );
                            f.ShowDialog();
                            // The cursor is moved back once the modal dialog closes. Row contents
                            // shown here stay as they were loaded.
                            gotoCurrentPosition();
                            // Each successful branch returns. When access is denied, the message
                            // is shown and the remaining checks run, but none of them can match
                            // the same type.
                            return;
                        }
                        else
                            MessageBox.Show( "کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }
                    // Sales-type rows open MainFormFactor with the row pk and the matching
                    // factorType string, here foroosh.
                    if ( grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "foroosh" )
                    {
                        if ( Public.Class1.HasAccess( "MainFormforoosh" ) )
                        {
                            currentPosition = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );

                            refresh = true;
                            Kharidforoosh.MainFormFactor f = new Kharidforoosh.MainFormFactor( Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value ), "foroosh" );
                            f.ShowDialog();
                            gotoCurrentPosition();
                            return;
                        }
                        else
                            MessageBox.Show( "کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }
                    // carfixforoosh opens KhadamatFactor with the pk passed twice: once to the
                    // constructor and once to the static factorPK.
                    if ( grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "carfixforoosh" )
                    {
                        if ( Public.Class1.HasAccess( "khadamatfactor" ) )
                        {
                            currentPosition = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );

                            refresh = true;
                            CarFix.KhadamatFactor f = new CarFix.KhadamatFactor( Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value ) );
                            // The static factorPK is set after the constructor has run and before
                            // ShowDialog.
                            CarFix.KhadamatFactor.factorPK = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );
                            f.ShowDialog();
                            gotoCurrentPosition();
                            return;
                        }
                        else
                            MessageBox.Show( "کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }

                    // zayeat is the only type opened without a HasAccess check.
                    if ( grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "zayeat" )
                    {
                        currentPosition = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );

                        refresh = true;
                        Kharidforoosh.Zayeat f = new Kharidforoosh.Zayeat();
                        // The key is passed only through the static dPK, set after construction
                        // and before the dialog is shown.
                        Kharidforoosh.Zayeat.dPK = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );
                        f.ShowDialog();
                        gotoCurrentPosition();
                        return;
                    }

                    // kharid, bforoosh, bkharid, pamani and damani all open MainFormFactor the
                    // same way, each with its own access key and factorType string.
                    if ( grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "kharid" )
                    {
                        if ( Public.Class1.HasAccess( "MainFormkharid" ) )
                        {
                            currentPosition = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );

                            refresh = true;
                            Kharidforoosh.MainFormFactor f = new Kharidforoosh.MainFormFactor( Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value ), "kharid" );
                            f.ShowDialog();
                            gotoCurrentPosition();
                            return;
                        }
                        else
                            MessageBox.Show( "کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }

                    if ( grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "bforoosh" )
                    {
                        if ( Public.Class1.HasAccess( "MainFormbforoosh" ) )
                        {
                            currentPosition = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );

                            refresh = true;
                            Kharidforoosh.MainFormFactor f = new Kharidforoosh.MainFormFactor( Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value ), "bforoosh" );
                            f.ShowDialog();
                            gotoCurrentPosition();
                            return;
                        }
                        else
                            MessageBox.Show( "کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }

                    if ( grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "bkharid" )
                    {
                        if ( Public.Class1.HasAccess( "MainFormbkharid" ) )
                        {
                            currentPosition = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );

                            refresh = true;
                            Kharidforoosh.MainFormFactor f = new Kharidforoosh.MainFormFactor( Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value ), "bkharid" );
                            f.ShowDialog();
                            gotoCurrentPosition();
                            return;
                        }
                        else
                            MessageBox.Show( "کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }

                    if ( grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "pamani" )
                    {
                        if ( Public.Class1.HasAccess( "MainFormpamani" ) )
                        {
                            currentPosition = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );

                            refresh = true;
                            Kharidforoosh.MainFormFactor f = new Kharidforoosh.MainFormFactor( Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value ), "pamani" );
                            f.ShowDialog();
                            gotoCurrentPosition();
                            return;
                        }
                        else
                            MessageBox.Show( "کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }

                    if ( grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "damani" )
                    {
                        if ( Public.Class1.HasAccess( "MainFormdamani" ) )
                        {
                            currentPosition = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );

                            refresh = true;
                            Kharidforoosh.MainFormFactor f = new Kharidforoosh.MainFormFactor( Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value ), "damani" );
                            f.ShowDialog();
                            gotoCurrentPosition();
                            return;
                        }
                        else
                            MessageBox.Show( "کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }

                    // The cheque operation types each open their own Khazaneh form with the row
                    // pk, under an access key of the same name.
                    if ( grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "chequetohesab" )
                    {
                        if ( Public.Class1.HasAccess( "chequeToHesab" ) )
                        {
                            currentPosition = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );

                            refresh = true;
                            Khazaneh.ChequeToHesab f = new Khazaneh.ChequeToHesab( Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value ) );
                            f.ShowDialog();
                            gotoCurrentPosition();
                            return;
                        }
                        else
                            MessageBox.Show( "کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }

                    if ( grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "vosoolechequecustomer" )
                    {
                        if ( Public.Class1.HasAccess( "VosooleChequeCustomer" ) )
                        {
                            currentPosition = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );

                            refresh = true;
                            Khazaneh.VosooleChequeCustomer f = new Khazaneh.VosooleChequeCustomer( Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value ) );
                            f.ShowDialog();
                            gotoCurrentPosition();
                            return;
                        }
                        else
                            MessageBox.Show( "کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }

                    // carreception passes both keys through static fields: receptionCode from the
                    // sanadNo cell, which held pcode, and receptionPK from pk.
                    if ( grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "carreception" )
                    {
                        if ( Public.Class1.HasAccess( "reception" ) )
                        {
                            currentPosition = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );

                            refresh = true;
                            CarFix.Reception f = new CarFix.Reception();
                            // Convert.ToInt64 on the sanadNo text requires pcode to be numeric.
                            CarFix.Reception.receptionCode = Convert.ToInt64( grid1[ "sanadNo", grid1.CurrentCell.RowIndex ].Value );
                            CarFix.Reception.receptionPK = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );
                            f.ShowDialog();
                            gotoCurrentPosition();
                            return;
                        }
                        else
                            MessageBox.Show( "کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }

                    if ( grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "vosoolechequeus" )
                    {
                        if ( Public.Class1.HasAccess( "VosooleChequeUs" ) )
                        {
                            currentPosition = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );

                            refresh = true;
                            Khazaneh.VosooleChequeUs f = new Khazaneh.VosooleChequeUs( Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value ) );
                            f.ShowDialog();
                            gotoCurrentPosition();
                            return;
                        }
                        else
                            MessageBox.Show( "کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }

                    if ( grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "bargashtchequecustomer" )
                    {
                        if ( Public.Class1.HasAccess( "BargashtChequeCustomer" ) )
                        {
                            currentPosition = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );

                            refresh = true;
                            Khazaneh.BargashtChequeCustomer f = new Khazaneh.BargashtChequeCustomer( Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value ) );
                            f.ShowDialog();
                            gotoCurrentPosition();
                            return;
                        }
                        else
                            MessageBox.Show( "کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }


                    if ( grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "bargashtchequeus" )
                    {
                        if ( Public.Class1.HasAccess( "BargashtChequeUS" ) )
                        {
                            currentPosition = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );

                            refresh = true;
                            Khazaneh.BargashtChequeUs f = new Khazaneh.BargashtChequeUs( Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value ) );
                            f.ShowDialog();
                            gotoCurrentPosition();
                            return;
                        }
                        else
                            MessageBox.Show( "کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }


                    if ( grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "naqdchequecustomer" )
                    {
                        if ( Public.Class1.HasAccess( "NaqdChequeCustomer" ) )
                        {
                            currentPosition = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );

                            refresh = true;
                            Khazaneh.NaqdChequeCustomer f = new Khazaneh.NaqdChequeCustomer( Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value ) );
                            f.ShowDialog();
                            gotoCurrentPosition();
                            return;
                        }
                        else
                            MessageBox.Show( "کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }

                    if ( grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "naqdchequeus" )
                    {
                        if ( Public.Class1.HasAccess( "NaqdChequeUS" ) )
                        {
                            currentPosition = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );

                            refresh = true;
                            Khazaneh.NaqdChequeUs f = new Khazaneh.NaqdChequeUs( Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value ) );
                            f.ShowDialog();
                            gotoCurrentPosition();
                            return;
                        }
                        else
                            MessageBox.Show( "کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }

                    // All daryaft row kinds share one editor, Khazaneh.Daryaft, opened with the
                    // daryaft pk, because GetInfo gives every part of a daryaft record that pk.
                    if ( grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "daryaft" ||
                        grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "daryaftnaqd" ||
                        grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "daryaftbank" ||
                        grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "daryaftcheque" ||
                        grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "daryafttakhfif" )
                    {
                        if ( Public.Class1.HasAccess( "Daryaft" ) )
                        {
                            currentPosition = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );

                            refresh = true;
                            Khazaneh.Daryaft f = new Khazaneh.Daryaft( Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value ) );
                            f.ShowDialog();
                            gotoCurrentPosition();
                            return;
                        }
                        else
                            MessageBox.Show( "کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }

                    // All pardakht row kinds, including the per-cheque rows, open
                    // Khazaneh.Pardakht with the shared pardakht pk.
                    if ( grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "pardakhtnaqd" ||
                        grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "pardakhtbank" ||
                        grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "pardakhttakhfif" ||
                        grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "pardakhtchequecustomer" ||
                        grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "pardakhtchequeus" )
                    {
                        if ( Public.Class1.HasAccess( "Pardakht" ) )
                        {
                            currentPosition = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );

                            refresh = true;
                            Khazaneh.Pardakht f = new Khazaneh.Pardakht( Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value ) );
                            f.ShowDialog();
                            gotoCurrentPosition();
                            return;
                        }
                        else
                            MessageBox.Show( "کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }

                    // hazineh rows open Khazaneh.Hazineh with the record pk.
                    if ( grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "hazineh" )
                    {
                        if ( Public.Class1.HasAccess( "hazineh" ) )
                        {
                            currentPosition = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );

                            refresh = true;
                            Khazaneh.Hazineh f = new Khazaneh.Hazineh( Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value ) );
                            f.ShowDialog();
                            gotoCurrentPosition();
                            return;
                        }
                        else
                            MessageBox.Show( "کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }

                    // daramad rows open Khazaneh.Daramad with the record pk.
                    if ( grid1[ "type", grid1.CurrentCell.RowIndex ].Value.ToString() == "daramad" )
                    {
                        if ( Public.Class1.HasAccess( "daramad" ) )
                        {
                            currentPosition = Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value );

                            refresh = true;
                            Khazaneh.Daramad f = new Khazaneh.Daramad( Convert.ToInt64( grid1[ "pk", grid1.CurrentCell.RowIndex ].Value ) );
                            f.ShowDialog();
                            gotoCurrentPosition();
                            return;
                        }
                        else
                            MessageBox.Show( "کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }
                }
            }
            catch ( Exception ex )
            {
                // Exceptions from the lookups or from a dialog end up here and are shown as a
                // message.
                MessageBox.Show( ex.Message );
            }
        }

        #endregion

        /// <summary>
        /// Filters the grid on each keystroke by hiding rows in place; no query is run. Clearing
        /// the box shows every row again.
        /// </summary>
        private void textBox1_TextChanged( object sender, EventArgs e )
        {
            if ( textBox1.Text == string.Empty )
            {
                for ( int i = 0; i < grid1.Rows.Count; i++ )
                {
                    grid1.Rows[ i ].Visible = true;
                }
            }
            else
            {
                // Only looks at the last character typed. When it is the first of the two
                // characters in the literals, every occurrence of it in the box is replaced with
                // the second.
                if ( textBox1.Text.Substring( textBox1.Text.Length - 1, 1 ) == "ی" )
                {
                    // Setting Text raises TextChanged again. In that nested call the last
                    // character no longer matches, so it only runs the filter, and the outer call
                    // then filters again with the same text.
                    textBox1.Text = textBox1.Text.Replace( "ی", "ي" );
                    // Puts the caret back at the end, since replacing Text moves it to the start.
                    textBox1.Select( textBox1.Text.Length, 1 );
                }
                for ( int i = 0; i < grid1.Rows.Count; i++ )
                {
                    // A row stays visible when the trimmed search text appears in time, date,
                    // sanadNo, description or the formatted price text. Contains is case-sensitive
                    // and ordinal, so typing 1000 doesn't match a price displayed with separators
                    // as 1,000.
                    if ( grid1[ "time", i ].Value.ToString().Contains( textBox1.Text.Trim() )
                        || grid1[ "date", i ].Value.ToString().Contains( textBox1.Text.Trim() )
                        || grid1[ "sanadNo", i ].Value.ToString().Contains( textBox1.Text.Trim() )
                        || grid1[ "description", i ].Value.ToString().Contains( textBox1.Text.Trim() )
                        || grid1[ "price", i ].Value.ToString().Contains( textBox1.Text.Trim() ) ) grid1.Rows[ i ].Visible = true;
                    else grid1.Rows[ i ].Visible = false;
                }
            }
        }

        /// <summary>
        /// Double-clicking anywhere on the grid opens the current row's source, even when the click
        /// lands on a header.
        /// </summary>
        private void grid1_MouseDoubleClick( object sender, MouseEventArgs e )
        {
            GoToSource();
        }

        /// <summary>
        /// Enter on the grid opens the source as well. KeyPreview is on, so the form's KeyDown sees
        /// the key first.
        /// </summary>
        private void grid1_KeyDown( object sender, KeyEventArgs e )
        {
            if ( e.KeyCode == Keys.Return )
            {
                GoToSource();
            }
        }

        /// <summary>
        /// Saves the size on every size change once the flag is on, including maximize and restore,
        /// which raise no ResizeEnd.
        /// </summary>
        private void CardexADateGrid_SizeChanged( object sender, EventArgs e )
        {
            if ( doChangeColWidth )
            {
                Public.Class1.SaveFormSize( "CardexADateGrid", this.Width, this.Height );
            }
        }

        /// <summary>
        /// Also saves when the user finishes a drag-resize.
        /// </summary>
        private void CardexADateGrid_ResizeEnd( object sender, EventArgs e )
        {
            if ( doChangeColWidth )
            {
                Public.Class1.SaveFormSize( "CardexADateGrid", this.Width, this.Height );
            }
        }

        /// <summary>
        /// Re-applies the stored column widths every time the form is activated, for example after
        /// an editor dialog closes.
        /// </summary>
        private void CardexADateGrid_Activated( object sender, EventArgs e )
        {
            SetColsWidth();
        }

        /// <summary>
        /// Sets each column whose name matches a stored colName to the stored width; stored names
        /// with no matching column are ignored. Each width change raises ColumnWidthChanged, which
        /// saves the widths again.
        /// </summary>
        private void SetColsWidth()
        {
            DataTable d = new DataTable();
            d = Public.Class1.GetColsWidth( "CardexADateGrid", grid1.Name );
            for ( int i = 0; i < d.Rows.Count; i++ )
            {
                for ( int j = 0; j < grid1.Columns.Count; j++ )
                {
                    if ( grid1.Columns[ j ].Name == d.Rows[ i ][ "colName" ].ToString() )
                    {
                        // Stored sizes must fit Int16, or Convert.ToInt16 throws.
                        grid1.Columns[ grid1.Columns[ j ].Name ].Width = Convert.ToInt16( d.Rows[ i ][ "size" ] );
                    }
                }
            }
        }

        /// <summary>
        /// Numbers rows by grid index, hidden rows included, so numbers can skip while the search
        /// filter is active.
        /// </summary>
        private void SetRowNo()
        {
            for ( int i = 0; i < grid1.Rows.Count; i++ )
            {
                grid1[ "radif", i ].Value = ( i + 1 );
            }
        }

        /// <summary>
        /// Saves every column width through Public.Class1.SaveColsWidth whenever one changes, once
        /// Load has set the flag.
        /// </summary>
        private void grid1_ColumnWidthChanged( object sender, DataGridViewColumnEventArgs e )
        {
            if ( doChangeColWidth )
            {
                Public.Class1.SaveColsWidth( "CardexADateGrid", grid1 );
            }
        }

        /// <summary>
        /// Renumbers radif after a header click, so the numbers follow the order the rows are in at
        /// that point.
        /// </summary>
        private void grid1_ColumnHeaderMouseClick( object sender, DataGridViewCellMouseEventArgs e )
        {
            SetRowNo();
        }

        /// <summary>
        /// Opens the watermark settings under the same report name and page key that PrintA4 passes
        /// when applying them.
        /// </summary>
        private void تنظیمپسزمینهToolStripMenuItem_Click( object sender, EventArgs e )
        {
            Public.SettingPrintWatermark f = new Public.SettingPrintWatermark( "CardexADate", "a4portrate" );
            f.ShowDialog();
        }

        /// <summary>
        /// Printing reuses PrintA4 with type "print" and no path.
        /// </summary>
        private void toolStripButton3_ButtonClick( object sender, EventArgs e )
        {
            PrintA4( "print", "", "excel" );
        }

        /// <summary>
        /// Opens the print font settings under the same keys PrintA4 passes to SetPrintFont.
        /// </summary>
        private void تنظیمقلمToolStripMenuItem_Click( object sender, EventArgs e )
        {
            Public.SettingPrintFonts f = new Public.SettingPrintFonts( "CardexADate", "a4portrate" );
            f.ShowDialog();
        }

        /// <summary>
        /// Every key pressed in the form is first passed to MainForm.MainForm.CallHotWideKey as its
        /// integer key code, including Escape.
        /// </summary>
        private void CardexADateGrid_KeyDown( object sender, KeyEventArgs e )
        {
            MainForm.MainForm.CallHotWideKey( Convert.ToInt32( e.KeyCode ) );

            // Escape closes the form after the global hot key call.
            if ( e.KeyCode == Keys.Escape )
            {
                this.Close();
            }
        }

        /// <summary>
        /// Shared by all instances, because it is static. This class only ever sets it to true,
        /// just before opening an editor.
        /// </summary>
        public static bool refresh = false;

        /// <summary>
        /// The yellow background marks the search box while it has focus; Leave sets it back to
        /// white.
        /// </summary>
        private void textBox1_Enter( object sender, EventArgs e )
        {
            textBox1.BackColor = Color.Yellow;
        }

        private void textBox1_Leave( object sender, EventArgs e )
        {
            textBox1.BackColor = Color.White;
        }
    }
}
