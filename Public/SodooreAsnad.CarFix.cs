using System;
using System.Collections.Generic;
using System.Data;

namespace Public
{
    /// <summary>
    /// Vouchers of the shares in a sale: the visitors' commission (59) and, for car-service
    /// invoices, the repairman's share of each service line (carFixUserPK, carFixTamirkarPercent)
    /// and the service return (60, 61, 62). A user is paid through the contact of the same name.
    /// </summary>
    public partial class SodooreAsnad
    {
        delegate void ShareLine(DataRow b, long[] customer, Func<string, long[]> slot, List<Line> lines, string description);

        static void Shares(string pk, DataTable shenavar, long fpCode, int type, string name, int kind, ShareLine share)
        {
            DataRow h = FactorHeader(pk, fpCode);
            if (h == null)
                return;
            string description = name + " - " + kindNames[kind] + " شماره " + Text(h, "code");
            long[] customer = ContactAcc(h["customerPK"]);
            Dictionary<long, DataRow> coding = new Dictionary<long, DataRow>();
            List<Line> lines = new List<Line>();
            foreach (DataRow b in FactorBody(pk, fpCode).Rows)
                share(b, customer, slot => Coding(coding, b["productPK"], slot, fpCode), lines, description);
            Post(type, Convert.ToInt64(pk), h, description, shenavar, fpCode, lines);
        }

        static double TamirkarShare(DataRow b, double amount)
        {
            return Num(b, "carFixUserPK") > 0 ? Math.Round(amount * Num(b, "carFixTamirkarPercent") / 100) : 0;
        }

        /// <summary>
        /// Each visitor in factorBody.visitors ("userPK-calcType-priceType-price", several between
        /// '%') earns priceType 1: price percent of the line after discount, else price per unit.
        /// </summary>
        public static void ForooshPoorsant(string pk, DataTable shenavar, long fpCode)
        {
            long[] expense = DefAcc("hazinehDefCodes", fpCode);
            Shares(pk, shenavar, fpCode, 59, "پورسانت ویزیتور", 0, (b, customer, slot, lines, description) =>
            {
                foreach (string visitor in Text(b, "visitors").Split('%'))
                {
                    string[] v = visitor.Split('-');
                    if (v.Length < 4 || v[0].Trim() == string.Empty)
                        continue;
                    double price = Convert.ToDouble(v[3]);
                    double amount = v[2].Trim() == "1" ? Math.Round(Num(b, "totalPrice2") * price / 100) : price * Num(b, "quantity");
                    Pair(lines, expense, UserAcc(Convert.ToInt64(v[0])), amount, description);
                }
            });
        }

        public static void CarfixTamirkar(string pk, DataTable shenavar, long fpCode)
        {
            Shares(pk, shenavar, fpCode, 58, "سهم تعمیرکار", 0, (b, customer, slot, lines, description) =>
                Pair(lines, slot("foroosh"), UserAcc(b["carFixUserPK"]), TamirkarShare(b, Num(b, "totalPrice2")), description));
        }

        public static void CarfixBkhadamatTamirkar(string pk, DataTable shenavar, long fpCode)
        {
            Shares(pk, shenavar, fpCode, 61, "سهم تعمیرکار", 2, (b, customer, slot, lines, description) =>
                Pair(lines, UserAcc(b["carFixUserPK"]), slot("bForoosh"), TamirkarShare(b, Num(b, "totalPrice2")), description));
        }

        /// <summary>A service line's discount: the repairman bears his share of it, the company the rest.</summary>
        public static void CarFixTakhfifatForoosh(string pk, DataTable shenavar, long fpCode)
        {
            Shares(pk, shenavar, fpCode, 62, "تخفیفات روی هر سطر", 0, (b, customer, slot, lines, description) =>
            {
                double repairman = TamirkarShare(b, RowDiscount(b));
                Pair(lines, UserAcc(b["carFixUserPK"]), customer, repairman, description);
                Pair(lines, slot("tForoosh"), customer, RowDiscount(b) - repairman, description);
            });
        }

        /// <summary>A returned service: the customer gets back the line's final amount.</summary>
        public static void CarFixBKhadamat(string pk, DataTable shenavar, long fpCode)
        {
            Shares(pk, shenavar, fpCode, 60, "برگشت خدمات", 2, (b, customer, slot, lines, description) =>
                Pair(lines, slot("bForoosh"), customer, Num(b, "totalPrice3"), description));
        }
    }
}
