/*
 * Keeps the signed-in user's and fiscal period's settings. The properties kharidPriceAccess,
 * customizeName and showForooshInProducts query again on every read, using the current userPK and
 * fpCode, so those must be set first. User choices live in usersSetting, keyed by userPK and name.
 * Each Get method copies a choice into its static field, and each set method writes it to the
 * database and then updates the field. GetDalriRiaConString builds the shop database's connection
 * string, creates that database from its schema when the file is missing, and then reads the
 * shop's trade.
 */
using System;
using System.Configuration;
using System.IO;
using Mono.Data.Sqlite;
using Public.DBManagement;

namespace Public
{
    public static partial class PublicVars
    {
        /// <summary>
        /// These cached fields stay "" until their Get method runs, and they are refreshed only by
        /// the matching Get or set call.
        /// </summary>
        public static string productsListFont = string.Empty;
        public static string defCarfixRHPrint = string.Empty;
        public static string publicDalriRiaSenf = string.Empty;
        public static string publicConStringDalriRia = string.Empty;

        /// <summary>Whether the signed-in user may see purchase prices.</summary>
        public static bool kharidPriceAccess
        {
            // Nothing is cached, so each read asks again for the current userPK and fpCode.
            get { return CommonHelpers.KharidPriceAccess(userPK, fpCode); }
        }

        /// <summary>The name of the customization the fiscal period runs (settingPublic1), "" when none.</summary>
        public static string customizeName
        {
            get
            {
                // Only a row flagged customization = '1' counts; with no such row the scalar is
                // null and the property returns "".
                object o = MainAction.PublicScalarParams("select customizationName from settingPublic1 where fpCode = @fp and customization = '1'", "@fp", fpCode);
                return o == null ? string.Empty : o.ToString();
            }
        }

        /// <summary>Whether the products list shows the sales tab (settingPublic1.showForooshInProducts).</summary>
        public static bool showForooshInProducts
        {
            // Convert.ToString turns a null scalar into "", so a fiscal period without a
            // settingPublic1 row reads as false.
            get { return Convert.ToString(MainAction.PublicScalarParams("select showForooshInProducts from settingPublic1 where fpCode = @fp", "@fp", fpCode)) == "1"; }
        }

        /// <summary>A choice the user keeps (usersSetting), "" when not made.</summary>
        static string GetUserSetting(string name)
        {
            // One row per user and name is expected; a missing row gives null and so "".
            object o = MainAction.PublicScalarParams("select value from usersSetting where userPK = @u and name = @n", "@u", userPK, "@n", name);
            return o == null ? string.Empty : o.ToString();
        }

        /// <summary>
        /// Deleting before inserting leaves exactly one row for the pair, whether or not one
        /// existed. Both statements run on publicConString.
        /// </summary>
        static void SetUserSetting(string name, string value)
        {
            MainAction.Execute("delete from usersSetting where userPK = @u and name = @n; insert into usersSetting (userPK, name, value) values (@u, @n, @v)", publicConString, "@u", userPK, "@n", name, "@v", value);
        }

        public static void GetProductsListFont()
        {
            productsListFont = GetUserSetting("productsListFont");
        }

        /// <summary>
        /// The database is written first, and the cached field changes only after Execute returns.
        /// </summary>
        public static void setProductsListFont(string font)
        {
            SetUserSetting("productsListFont", font);
            productsListFont = font;
        }

        public static void GetDefCarfixRHPrint()
        {
            defCarfixRHPrint = GetUserSetting("defCarfixRHPrint");
        }

        public static void setDefCarfixRHPrint(string print)
        {
            SetUserSetting("defCarfixRHPrint", print);
            defCarfixRHPrint = print;
        }

        /// <summary>Opens the DalriRia shop database (the config file's "databaseDalriRia", dalriria.db beside the exe by default,
        /// created from schemaDalriRia.sql when missing) and reads the shop's trade (settingDalriRia.senf).</summary>
        public static void GetDalriRiaConString()
        {
            string file = ConfigurationManager.AppSettings["databaseDalriRia"];
            file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.IsNullOrEmpty(file) ? "dalriria.db" : file);
            // Version=3 selects the SQLite 3 file format in the connection string.
            publicConStringDalriRia = "Data Source=" + file + ";Version=3;";
            string schema = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schemaDalriRia.sql");
            // A database is created only when the file is absent and the schema file exists; an
            // existing file is never touched, even if empty.
            if (!File.Exists(file) && File.Exists(schema))
            {
                // CreateFile makes an empty database, and the schema script then builds its tables
                // on the new connection string.
                SqliteConnection.CreateFile(file);
                MainAction.Execute(File.ReadAllText(schema), publicConStringDalriRia);
            }
            // A fiscal period without a settingDalriRia row leaves the trade as "".
            object senf = MainAction.PublicScalarParams("select senf from settingDalriRia where fpCode = @fp", "@fp", fpCode);
            publicDalriRiaSenf = senf == null ? string.Empty : senf.ToString();
        }
    }
}
