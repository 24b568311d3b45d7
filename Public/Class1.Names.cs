/*
 * Turns pks of contacts, products, depots, users, banks and other records into display text,
 * mostly by reading one column through Text or Number. It also builds small collections from
 * fields that pack several values. A contact keeps all its mobiles in one field, split on '-' or
 * ','. A contact's publicCode ties the same contact across fiscal periods, and
 * GetCustomerPKsInSomeFpCodes and the InCurrentFpCodeByPublicCode methods move between periods
 * through it. Some lookups filter by fiscal period, either the one passed in or PublicVars.fpCode,
 * while most lookups by pk do not. Column captions and invoice type names are fixed Persian
 * labels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Public.DBManagement;

namespace Public
{
    public partial class Class1
    {
        /// <summary>
        /// The field name is put into the SQL as text, so it must be a contacts column, as every
        /// call here passes.
        /// </summary>
        static string ContactField(string field, long contactPK)
        {
            return Text("select " + field + " from contacts where pk = @pk", "@pk", contactPK);
        }

        /// <summary>The contact's name, family name and company name, joined.</summary>
        public static string GetCustomerName(long contactPK)
        {
            // The select fixes the order as name, family, company, and ItemArray keeps that order.
            DataTable dt = MainAction.PublicSelectParams("select haName, haFamily, hoName from contacts where pk = @pk", "@pk", contactPK);
            if (dt.Rows.Count == 0)
                return string.Empty;
            List<string> parts = new List<string>();
            // Blank and null parts are dropped (DBNull gives "" from ToString), so name "A",
            // family "" and company "B" give "A B" without a double space.
            foreach (object o in dt.Rows[0].ItemArray)
                if (o.ToString().Trim() != string.Empty)
                    parts.Add(o.ToString().Trim());
            return string.Join(" ", parts);
        }

        public static string GetCustomerTel(long contactPK)
        {
            // The home phone is used first; the work phone is read only when the home phone is
            // empty.
            string tel = ContactField("haHomeTel", contactPK);
            return tel != string.Empty ? tel : ContactField("haWorkTel", contactPK);
        }

        /// <summary>The contact's mobile numbers; several are kept in one field, separated by '-'.</summary>
        public static string[] GetCustomerMobileArray(long contactPK)
        {
            List<string> mobiles = new List<string>();
            // Splits on ',' as well as '-', trims each part and drops empty ones, so "a-, b" gives
            // { "a", "b" }. A contact with no row or no mobiles gives an empty array.
            foreach (string m in ContactField("haMobile", contactPK).Split('-', ','))
                if (m.Trim() != string.Empty)
                    mobiles.Add(m.Trim());
            return mobiles.ToArray();
        }

        /// <summary>The contact's first mobile number, "" when it has none.</summary>
        public static string GetCustomerMobile(long contactPK)
        {
            string[] mobiles = GetCustomerMobileArray(contactPK);
            // The first number in the order it is stored.
            return mobiles.Length > 0 ? mobiles[0] : string.Empty;
        }

        public static string GetCustomerEmail(long contactPK) { return ContactField("haEmail", contactPK); }
        public static string GetCustomerNationalCode(long contactPK) { return ContactField("haNationalCode", contactPK); }
        public static string GetCustomerEqtesadiCode(long contactPK) { return ContactField("hoEqtesadiCode", contactPK); }
        public string GetCustomerTelegramID(long contactPK) { return ContactField("telegramID", contactPK); }

        public static long GetCustomerCode(long contactPK)
        {
            return (long)Number("select code from contacts where pk = @pk", "@pk", contactPK);
        }

        /// <summary>Every contact of the fiscal period: pk to name.</summary>
        public Hashtable GetAllContactsName(long fpCode)
        {
            // One query lists the pks, and then GetCustomerName runs one more query per contact.
            // Keys are boxed long values, so a lookup must use a long key; an int key does not
            // match.
            Hashtable names = new Hashtable();
            foreach (DataRow r in MainAction.PublicSelectParams("select pk from contacts where fpCode = @fp", "@fp", fpCode).Rows)
                names[Convert.ToInt64(r["pk"])] = GetCustomerName(Convert.ToInt64(r["pk"]));
            return names;
        }

        /// <summary>Contacts of the current fiscal period whose name, family, company, mobile or code holds the text.</summary>
        public static DataTable ContactSearch(string text)
        {
            // The text is wrapped in % and passed as a parameter, so a match anywhere in the field
            // counts. A % or _ typed by the user still works as a LIKE wildcard.
            return MainAction.PublicSelectParams("select * from contacts where fpCode = @fp and (haName like @t or haFamily like @t or hoName like @t or haMobile like @t or code like @t) order by haFamily, haName", "@fp", PublicVars.fpCode, "@t", "%" + text + "%");
        }

        /// <summary>The names of the other contacts of the fiscal period that have this mobile number.</summary>
        public List<string> CheckMobileExistInContacts(long contactPK, string mobile, long fpCode)
        {
            List<string> names = new List<string>();
            // A blank mobile returns an empty list without querying.
            if (mobile.Trim() == string.Empty)
                return names;
            // LIKE only narrows the candidates. The exact match against each contact's split list
            // then drops partial hits, so searching "123" does not match a stored "91234".
            foreach (DataRow r in MainAction.PublicSelectParams("select pk, haMobile from contacts where fpCode = @fp and pk <> @pk and haMobile like @m", "@fp", fpCode, "@pk", contactPK, "@m", "%" + mobile.Trim() + "%").Rows)
                if (Array.IndexOf(GetCustomerMobileArray(Convert.ToInt64(r["pk"])), mobile.Trim()) >= 0)
                    names.Add(GetCustomerName(Convert.ToInt64(r["pk"])));
            return names;
        }

        /// <summary>The pk of the contact with the same public code in another fiscal period (0 when none).</summary>
        public long GetContactPKInCurrentFpCodeByPublicCode(long contactPK, long fpCode)
        {
            // The subquery reads the contact's publicCode, and the outer query finds the row with
            // that code in the fiscal period fpCode.
            return (long)Number("select pk from contacts where fpCode = @fp and publicCode = (select publicCode from contacts where pk = @pk)", "@fp", fpCode, "@pk", contactPK);
        }

        public long GetProductPKInCurrentFpCodeByPublicCode(long productPK, long fpCode)
        {
            // Finds a product the same way as the contact lookup above.
            return (long)Number("select pk from products where fpCode = @fp and publicCode = (select publicCode from products where pk = @pk)", "@fp", fpCode, "@pk", productPK);
        }

        /// <summary>Fills the table with the contact's pk in each fiscal period (fpCode to pk), found through its public code.</summary>
        public static Hashtable GetCustomerPKsInSomeFpCodes(object publicCode, long contactPK, Hashtable pks)
        {
            // The contact's stored publicCode takes precedence; the publicCode argument is used
            // only when the stored one is empty.
            string code = Text("select publicCode from contacts where pk = @pk", "@pk", contactPK);
            if (code == string.Empty)
                code = Convert.ToString(publicCode);
            // Every contact with that code, in any fiscal period, is written into pks keyed by
            // fpCode. Entries already there for other periods are kept, and those for the same
            // period are overwritten.
            foreach (DataRow r in MainAction.PublicSelectParams("select pk, fpCode from contacts where publicCode = @c", "@c", code).Rows)
                pks[Convert.ToInt64(r["fpCode"])] = Convert.ToInt64(r["pk"]);
            // Only when pks is still empty is the contact itself recorded for the current period.
            if (pks.Count == 0)
                pks[PublicVars.fpCode] = contactPK;
            return pks;
        }

        /// <summary>
        /// Keys are compared ignoring case, so "haName" as returned by the selects above finds
        /// "HAName".
        /// </summary>
        static readonly Dictionary<string, string> contactCaptions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "pk", "ردیف" }, { "code", "کد" }, { "HAName", "نام" }, { "HAFamily", "نام خانوادگی" }, { "HOName", "نام شرکت" },
            { "HAMobile", "موبایل" }, { "HAHomeTel", "تلفن منزل" }, { "HAWorkTel", "تلفن محل کار" }, { "HAHomeAddress", "آدرس منزل" },
            { "HAWorkAddress", "آدرس محل کار" }, { "HAEmail", "ایمیل" }, { "HANationalCode", "کد ملی" }, { "HOEqtesadiCode", "کد اقتصادی" },
            { "HAFatherName", "نام پدر" }, { "HABirthDate", "تاریخ تولد" }, { "description", "توضیحات" }, { "type", "نوع" }
        };

        /// <summary>The caption of a contacts column, its own name when it has none.</summary>
        public static string ContactsAlias(string column)
        {
            string caption;
            // A column without a caption comes back under its own name, as in the summary.
            return contactCaptions.TryGetValue(column, out caption) ? caption : column;
        }

        public static string GetProductName(long productPK)
        {
            return Text("select name from products where pk = @pk", "@pk", productPK);
        }

        public static string GetProductCode(long productPK)
        {
            return Text("select code from products where pk = @pk", "@pk", productPK);
        }

        public string GetProductUnitName(long unitPK)
        {
            return Text("select name from productsUnits where pk = @pk", "@pk", unitPK);
        }

        /// <summary>The features' names from their pks (text that is no pk stays as it is).</summary>
        public List<string> GetFeaturesName(List<string> pks)
        {
            List<string> names = new List<string>();
            foreach (string pk in pks)
            {
                // Only text that IsNumber accepts is looked up. A pk that finds no feature also
                // keeps its own text.
                string name = IsNumber(pk) ? Text("select name from features where pk = @pk", "@pk", Convert.ToInt64(pk)) : string.Empty;
                names.Add(name == string.Empty ? pk : name);
            }
            return names;
        }

        /// <summary>The names of the groups from the product's own group up to the top group.</summary>
        public static ArrayList GetGroupPath(long productPK, string kind)
        {
            ArrayList path = new ArrayList();
            // The walk starts at the group the product is assigned to in productToGroup.
            long group = (long)Number("select [group] from productToGroup where productPK = @pk", "@pk", productPK);
            // Follows parent links upward and stops at a 0 or null parent, at a missing row, or
            // after 100 names, which also ends a loop in the links.
            while (group != 0 && path.Count < 100)
            {
                DataTable dt = MainAction.PublicSelectParams("select name, parent from productGroupLevel where pk = @pk", "@pk", group);
                if (dt.Rows.Count == 0)
                    break;
                // The product's own group is added first and the top group last.
                path.Add(dt.Rows[0]["name"].ToString());
                group = dt.Rows[0]["parent"] == DBNull.Value ? 0 : Convert.ToInt64(dt.Rows[0]["parent"]);
            }
            return path;
        }

        /// <summary>The names of the places of the product in the depot.</summary>
        public static ArrayList GetProductPlaceInDepo(long depoPK, long productPK, long fpCode)
        {
            ArrayList places = new ArrayList();
            // Adds one name for each place row of the product in that depot and fiscal period.
            foreach (DataRow r in MainAction.PublicSelectParams("select productPlaceGroupLevel.name from productToPlace inner join productPlaceGroupLevel on productPlaceGroupLevel.pk = productToPlace.placePK where productToPlace.depoPK = @d and productToPlace.productPK = @p and productToPlace.fpCode = @fp", "@d", depoPK, "@p", productPK, "@fp", fpCode).Rows)
                places.Add(r["name"].ToString());
            return places;
        }

        public static string GetDepoName(long depoPK)
        {
            return Text("select name from depo where pk = @pk", "@pk", depoPK);
        }

        public static string GetDepoCode(long depoPK)
        {
            return Text("select code from depo where pk = @pk", "@pk", depoPK);
        }

        /// <summary>The first depot (by code) of the current fiscal period, 0 when there is none.</summary>
        public static long GetFirstDepoPK()
        {
            // "limit 1" keeps the lowest code, with pk deciding ties.
            return (long)Number("select pk from depo where fpCode = @fp order by code, pk limit 1", "@fp", PublicVars.fpCode);
        }

        public long GetDepoCount(long fpCode)
        {
            return (long)Number("select count(*) from depo where fpCode = @fp", "@fp", fpCode);
        }

        /// <summary>The pks of the depots of the current fiscal period (of every period when currentFpOnly is false).</summary>
        public List<long> GetAllDepoPKs(bool currentFpOnly)
        {
            List<long> pks = new List<long>();
            // When currentFpOnly is false, depots are read with no fiscal-period filter and
            // ordered by code.
            DataTable dt = currentFpOnly ? MainAction.PublicSelectParams("select pk from depo where fpCode = @fp order by code", "@fp", PublicVars.fpCode) : MainAction.PublicSelectParams("select pk from depo order by code");
            foreach (DataRow r in dt.Rows)
                pks.Add(Convert.ToInt64(r["pk"]));
            return pks;
        }

        /// <summary>The user's name and family name, the user name when both are empty.</summary>
        public static string GetUserName(long userPK)
        {
            DataTable dt = MainAction.PublicSelectParams("select name, family, userName from users where pk = @pk", "@pk", userPK);
            if (dt.Rows.Count == 0)
                return string.Empty;
            // Name and family are trimmed and joined, and the outer Trim removes the space when
            // one of them is empty.
            string name = (dt.Rows[0]["name"].ToString().Trim() + " " + dt.Rows[0]["family"].ToString().Trim()).Trim();
            return name != string.Empty ? name : dt.Rows[0]["userName"].ToString();
        }

        public static string GetUserCode(long userPK)
        {
            return Text("select code from users where pk = @pk", "@pk", userPK);
        }

        /// <summary>The bank of a customer's cheque (bank2).</summary>
        public static string GetBankName(long bankPK)
        {
            return Text("select name from bank2 where pk = @pk", "@pk", bankPK);
        }

        /// <summary>One of our own bank accounts (bank1).</summary>
        public static string GetBankUSName(long bankPK)
        {
            return Text("select name from bank1 where pk = @pk", "@pk", bankPK);
        }

        public static string GetCarfixTypeName(long pk, long fpCode) { return Text("select name from carType where pk = @pk", "@pk", pk); }
        public static string GetCarfixBrandName(long pk, long fpCode) { return Text("select name from carBrand where pk = @pk", "@pk", pk); }
        /// <summary>
        /// The model's text is read from its description column.
        /// </summary>
        public static string GetCarfixModelName(long pk, long fpCode) { return Text("select description from carModel where pk = @pk", "@pk", pk); }

        public static string GetProjectName(long projectPK)
        {
            return Text("select name from project where pk = @pk", "@pk", projectPK);
        }

        public string GetCRMTarhkarName(long tarhKarPK)
        {
            return Text("select name from CRMTarhKar where pk = @pk", "@pk", tarhKarPK);
        }

        /// <summary>The first stage of a campaign: { pk, name, dead-time days }, empty strings when it has none.</summary>
        public string[] GetCRMFirstLevelOfTarhkarInfo(long tarhKarPK)
        {
            // Stages are ordered by radif and then pk, and only the first is taken.
            DataTable dt = MainAction.PublicSelectParams("select pk, name, deadTimeDays from CRMLevels where tarhKarPK = @t order by radif, pk limit 1", "@t", tarhKarPK);
            if (dt.Rows.Count == 0)
                return new string[] { string.Empty, string.Empty, string.Empty };
            return new string[] { dt.Rows[0]["pk"].ToString(), dt.Rows[0]["name"].ToString(), dt.Rows[0]["deadTimeDays"].ToString() };
        }

        public int GetCRMLevelDeadTimeDays(long levelPK)
        {
            return (int)Number("select deadTimeDays from CRMLevels where pk = @pk", "@pk", levelPK);
        }

        /// <summary>The name of an invoice type as the user reads it.</summary>
        public static string GetFactorType(string factorType)
        {
            // The type is compared in lower case, so "Foroosh" and "FOROOSH" both match; an
            // unknown type comes back unchanged.
            switch (factorType.ToLower())
            {
                case "foroosh": return "فاکتور فروش";
                case "kharid": return "فاکتور خرید";
                case "bforoosh": return "فاکتور برگشت از فروش";
                case "bkharid": return "فاکتور برگشت از خرید";
                case "pishfactorforoosh": return "پیش فاکتور فروش";
                case "pishfactorkharid": return "پیش فاکتور خرید";
                case "pamani": return "فاکتور امانی پرداختی";
                case "damani": return "فاکتور امانی دریافتی";
                case "resid": return "رسید انبار";
                case "havaleh": return "حواله انبار";
                case "carfix": return "فاکتور خدمات";
                case "sandoq": return "فاکتور صندوق";
                default: return factorType;
            }
        }

        public static long GetReceptionCode(long receptionPK, long fpCode)
        {
            // The reception's number is its pCode column.
            return (long)Number("select pCode from carreception where pk = @pk", "@pk", receptionPK);
        }

        public long GetSanadHesabdariCode(long headerPK)
        {
            return (long)Number("select code from shheader where pk = @pk", "@pk", headerPK);
        }

        /// <summary>The visitors of an invoice line, kept as "userPK-calcType-priceType-price" items separated by '%'; a table of those columns.</summary>
        public static DataTable GetVisitorsInfo(string visitors)
        {
            // For example, "12-1-2-5000%15-1" gives rows (12, "1", "2", "5000") and (15, "1", "",
            // ""). An item whose first part is not a number, such as the empty item after a
            // trailing '%', is skipped.
            DataTable dt = new DataTable();
            dt.Columns.Add("userPK", typeof(long));
            dt.Columns.Add("calcType", typeof(string));
            dt.Columns.Add("priceType", typeof(string));
            dt.Columns.Add("price", typeof(string));
            foreach (string item in visitors.Split('%'))
            {
                string[] v = item.Split('-');
                if (IsNumber(v[0]))
                    dt.Rows.Add(Convert.ToInt64(v[0]), v.Length > 1 ? v[1] : "", v.Length > 2 ? v[2] : "", v.Length > 3 ? v[3] : "");
            }
            return dt;
        }

        /// <summary>The manager's mobile that the SMS of a part goes to (SettingSMS.modirMobile).</summary>
        public static string GetModirMobile(string part)
        {
            return Text("select modirMobile from SettingSMS where fpCode = @fp", "@fp", PublicVars.fpCode);
        }
    }
}
