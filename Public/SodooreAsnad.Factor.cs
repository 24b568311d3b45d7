/*
 * The public methods here are one-line wrappers that pass a kind (0 sale, 1 purchase, 2 sale
 * return, 3 purchase return) and a Part to Factor. Factor loads the invoice header and its body,
 * decides which side the party takes, picks the product's shCoding slot, builds debit–credit pairs
 * and posts them under the type partTypes[part][kind]. The cash-desk charges, the consignment
 * fees, waste and the warehouse documents each have their own small builder over the same header,
 * body and account helpers. The instance SodooreAsnad methods re-post an invoice by deleting its
 * vouchers of every part and kind and posting them again. Every builder makes a fresh coding
 * dictionary per call, so lookups are shared only within one voucher.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Public
{
    /// <summary>
    /// Vouchers of the invoices (factorHeader/factorBody). Each kind (sale, purchase, sale return,
    /// purchase return) posts its amount against the party (factorHeader.customerPK, contacts'
    /// account) and the product's slot in shCoding: gross lines (totalPrice1), line discounts
    /// (takhfifPrice), invoice discount (takhfifTypeAll/PriceAll), line VAT (afPrice), invoice VAT
    /// (factorHeader.afPrice) and invoice costs (hazinehPrice on the income or expense default codes).
    /// </summary>
    public partial class SodooreAsnad
    {
        /// <summary>
        /// The member order is the row index into partTypes and partNames, and Repost walks the
        /// parts by casting 0–5, so a new part must be added to all three in the same place.
        /// </summary>
        enum Part { Main, RowDiscount, TotalDiscount, RowAf, TotalAf, Hazineh }

        // Per kind: foroosh, kharid, bforoosh, bkharid.
        static readonly string[] kindNames = { "فاکتور فروش", "فاکتور خرید", "فاکتور برگشت از فروش", "فاکتور برگشت از خرید" };
        /// <summary>
        /// Like kindNames, these arrays are indexed by kind; the slot name picks the account that
        /// Coding finds for the product.
        /// </summary>
        static readonly string[] mainSlots = { "foroosh", "kharid", "bForoosh", "bkharid" };
        static readonly string[] discountSlots = { "tForoosh", "tKharid", "tbForoosh", "tbKharid" };
        static readonly string[] afSlots = { "aff", "afk", "afbf", "afbk" };
        /// <summary>
        /// The type is read as partTypes[part][kind]. The inner order is not always by number: for
        /// example, RowDiscount on a purchase (kind 1) is 10 and on a sale return (kind 2) is 9,
        /// and TotalAf on a purchase is 22.
        /// </summary>
        static readonly int[][] partTypes =
        {
            new[] { 4, 5, 6, 7 }, new[] { 8, 10, 9, 11 }, new[] { 12, 14, 13, 15 },
            new[] { 16, 18, 17, 19 }, new[] { 20, 22, 21, 23 }, new[] { 49, 50, 51, 52 }
        };
        /// <summary>
        /// Main has an empty prefix, so a main voucher's description starts with the invoice kind's
        /// name.
        /// </summary>
        static readonly string[] partNames = { "", "تخفیفات روی هر سطر - ", "تخفیفات روی کل فاکتور - ", "ارزش افزوده روی هر سطر - ", "ارزش افزوده روی کل فاکتور - ", "هزینه های فاکتور - " };

        static DataRow FactorHeader(object pk, long fpCode)
        {
            return FirstRow("select * from factorHeader where pk = @pk and fpCode = @fp", "@pk", Convert.ToInt64(pk), "@fp", fpCode);
        }

        static DataTable FactorBody(object pk, long fpCode)
        {
            // Ordering by radif keeps the voucher lines in the invoice's line order and makes row
            // 0 the first line, which the invoice-level parts use for their account.
            return Query("select * from factorBody where headerCode = @pk and fpCode = @fp order by radif", "@pk", Convert.ToInt64(pk), "@fp", fpCode);
        }

        /// <summary>
        /// Returns without posting when the header is missing; otherwise one voucher is posted,
        /// even when the body has no rows.
        /// </summary>
        static void Factor(string pk, DataTable shenavar, long fpCode, int kind, Part part)
        {
            DataRow h = FactorHeader(pk, fpCode);
            if (h == null)
                return;
            DataTable body = FactorBody(pk, fpCode);
            string description = partNames[(int)part] + kindNames[kind] + " شماره " + Text(h, "code");
            // The party is debited on a sale and a purchase return, and credited on their discounts.
            bool partyDebit = kind == 0 || kind == 3;
            // For example, on a sale's main part the party is debited and the foroosh slot
            // credited, while on its row discount the party is credited and the tForoosh slot
            // debited.
            if (part == Part.RowDiscount || part == Part.TotalDiscount)
                partyDebit = !partyDebit;
            long[] party = ContactAcc(h["customerPK"]);
            // Both VAT parts and Hazineh fall to afSlots here, but Hazineh never uses the slot
            // because it posts on a default code.
            string slot = part == Part.Main ? mainSlots[kind] : part == Part.RowDiscount || part == Part.TotalDiscount ? discountSlots[kind] : afSlots[kind];
            Dictionary<long, DataRow> coding = new Dictionary<long, DataRow>();
            List<Line> lines = new List<Line>();
            // The line-level parts make one pair per body row, each on that row's product account.
            if (part == Part.Main || part == Part.RowDiscount || part == Part.RowAf)
            {
                string column = part == Part.Main ? "totalPrice1" : part == Part.RowDiscount ? "takhfifPrice" : "afPrice";
                foreach (DataRow b in body.Rows)
                {
                    long[] other = Coding(coding, b["productPK"], slot, fpCode);
                    // Row discounts are computed by RowDiscount, so a percentage type turns into
                    // an amount; the other parts read their column directly.
                    Pair(lines, partyDebit ? party : other, partyDebit ? other : party, part == Part.RowDiscount ? RowDiscount(b) : Num(b, column), description);
                }
            }
            else
            {
                // The invoice-level parts post a single pair for the whole invoice.
                double amount = part == Part.TotalAf ? Num(h, "afPrice") : part == Part.Hazineh ? Num(h, "hazinehPrice") : TotalDiscount(h, body);
                // Invoice costs go to other income when the party is debited (sale, purchase
                // return) and to expenses otherwise. Invoice discount and VAT go on the first
                // line's product slot, and an empty body passes product 0.
                long[] other = part == Part.Hazineh ? DefAcc(partyDebit ? "sayerDaramadhaDefCodes" : "hazinehDefCodes", fpCode)
                    : Coding(coding, body.Rows.Count > 0 ? body.Rows[0]["productPK"] : 0, slot, fpCode);
                Pair(lines, partyDebit ? party : other, partyDebit ? other : party, amount, description);
            }
            // partTypes is indexed by part first and kind second, so a sale's TotalDiscount posts
            // as type 12.
            Post(partTypes[(int)part][kind], Convert.ToInt64(pk), h, description, shenavar, fpCode, lines);
        }

        /// <summary>A line's discount: takhfifType 2 is a percentage of the line's gross (totalPrice1), else an amount, which the cash register (recordType sandoq) keeps per unit.</summary>
        static double RowDiscount(DataRow b)
        {
            // takhfifType is read as a number, so 2 and "2" behave the same.
            double type = Num(b, "takhfifType");
            // For example, 10 percent of a gross of 25000 is 2500. Math.Round rounds halves to the
            // even number, so 2.5 becomes 2.
            if (type == 2)
                return Math.Round(Num(b, "takhfifPrice") * Num(b, "totalPrice1") / 100);
            // For example, a cash-register line with takhfifPrice 500 and quantity 3 gives 1500;
            // any other line uses 500 as the whole discount.
            return type == 1 && Text(b, "recordType") == "sandoq" ? Num(b, "takhfifPrice") * Num(b, "quantity") : Num(b, "takhfifPrice");
        }

        /// <summary>The invoice discount: takhfifTypeAll 1 is an amount, 2 a percentage of the lines' final total.</summary>
        static double TotalDiscount(DataRow h, DataTable body)
        {
            // Any type other than 1 or 2, including a null column read by Num, gives no discount.
            double type = Num(h, "takhfifTypeAll");
            if (type == 1)
                return Num(h, "takhfifPriceAll");
            if (type != 2)
                return 0;
            // The percentage is taken on the sum of the lines' final totals (totalPrice3), not
            // their gross totals.
            double total = 0;
            foreach (DataRow b in body.Rows)
                total += Num(b, "totalPrice3");
            // For example, 5 percent of lines totalling 40000 is 2000.
            return Math.Round(Num(h, "takhfifPriceAll") * total / 100);
        }

        /// <summary>
        /// Each wrapper fixes a kind (0–3) and a Part; the posted type comes from partTypes.
        /// </summary>
        public static void Foroosh(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 0, Part.Main);
        public static void Kharid(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 1, Part.Main);
        public static void BForoosh(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 2, Part.Main);
        public static void BKharid(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 3, Part.Main);
        public static void TakhfifatForoosh(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 0, Part.RowDiscount);
        public static void TakhfifatKharid(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 1, Part.RowDiscount);
        public static void TakhfifatBForoosh(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 2, Part.RowDiscount);
        public static void TakhfifatBKharid(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 3, Part.RowDiscount);
        public static void TakhfifatForooshTotal(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 0, Part.TotalDiscount);
        public static void TakhfifatKharidTotal(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 1, Part.TotalDiscount);
        public static void TakhfifatBForooshTotal(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 2, Part.TotalDiscount);
        public static void TakhfifatBKharidTotal(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 3, Part.TotalDiscount);
        public static void AFForoosh(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 0, Part.RowAf);
        public static void AFKharid(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 1, Part.RowAf);
        public static void AFBForoosh(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 2, Part.RowAf);
        public static void AFBKharid(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 3, Part.RowAf);
        public static void AFForooshTotal(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 0, Part.TotalAf);
        public static void AFKharidTotal(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 1, Part.TotalAf);
        public static void AFBForooshTotal(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 2, Part.TotalAf);
        public static void AFBKharidTotal(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 3, Part.TotalAf);
        public static void HazinehFactorForoosh(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 0, Part.Hazineh);
        public static void HazinehFactorKharid(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 1, Part.Hazineh);
        public static void HazinehFactorBForoosh(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 2, Part.Hazineh);
        public static void HazinehFactorBKharid(string pk, DataTable shenavar, long fpCode) => Factor(pk, shenavar, fpCode, 3, Part.Hazineh);

        /// <summary>Shipping (46) and service (47) charged on a cash-desk sale: the customer against the other-income default codes.</summary>
        public static void HazinehHamlTotal(string pk, long fpCode) => Charge(pk, fpCode, 46, "hamlPrice", "هزینه حمل");
        /// <summary>
        /// These two types are not in partTypes, so Repost neither deletes nor reposts them.
        /// </summary>
        public static void HazinehServiceTotal(string pk, long fpCode) => Charge(pk, fpCode, 47, "servicePrice", "هزینه سرویس");

        /// <summary>
        /// The voucher is always described as a sale and is posted with no shenavar table.
        /// </summary>
        static void Charge(string pk, long fpCode, int type, string column, string name)
        {
            DataRow h = FactorHeader(pk, fpCode);
            if (h == null)
                return;
            string description = name + " - " + kindNames[0] + " شماره " + Text(h, "code");
            List<Line> lines = new List<Line>();
            // The customer is debited and other income credited with the header column named by
            // the caller.
            Pair(lines, ContactAcc(h["customerPK"]), DefAcc("sayerDaramadhaDefCodes", fpCode), Num(h, column), description);
            Post(type, Convert.ToInt64(pk), h, description, null, fpCode, lines);
        }

        /// <summary>Consignment invoices: the lines' usage fee (factorBody.hazineh) is income on goods lent (38) and an expense on goods borrowed (39).</summary>
        public static void PAmani(string pk, DataTable shenavar, long fpCode) => Amani(pk, shenavar, fpCode, true);
        /// <summary>
        /// "Given" is true for PAmani and false for DAmani.
        /// </summary>
        public static void DAmani(string pk, DataTable shenavar, long fpCode) => Amani(pk, shenavar, fpCode, false);

        static void Amani(string pk, DataTable shenavar, long fpCode, bool given)
        {
            DataRow h = FactorHeader(pk, fpCode);
            if (h == null)
                return;
            // The fees of all lines are summed into one pair, so the voucher has a single pair
            // whatever the number of lines.
            double fee = 0;
            foreach (DataRow b in FactorBody(pk, fpCode).Rows)
                fee += Num(b, "hazineh");
            string description = (given ? "امانی پرداختی" : "امانی دریافتی") + " شماره " + Text(h, "code");
            long[] party = ContactAcc(h["customerPK"]);
            List<Line> lines = new List<Line>();
            // Goods lent: the party is debited and income credited (38). Goods borrowed: expense
            // is debited and the party credited (39).
            if (given)
                Pair(lines, party, DefAcc("sayerDaramadhaDefCodes", fpCode), fee, description);
            else
                Pair(lines, DefAcc("hazinehDefCodes", fpCode), party, fee, description);
            Post(given ? 38 : 39, Convert.ToInt64(pk), h, description, shenavar, fpCode, lines);
        }

        /// <summary>Waste invoice (55): when isZayeatHazineh is set, the goods' value leaves the products' purchase accounts for the invoice's zayeat account.</summary>
        public static void ZayeatHazineh(long pk, DataTable shenavar, long fpCode)
        {
            DataRow h = FactorHeader(pk, fpCode);
            // Nothing is posted unless isZayeatHazineh is exactly 1.
            if (h == null || Num(h, "isZayeatHazineh") != 1)
                return;
            string description = "ضایعات شماره " + Text(h, "code");
            // With goodsIn false, the zayeat account is debited and each product's purchase
            // account credited.
            Post(55, pk, h, description, shenavar, fpCode, StockLines(FactorBody(pk, fpCode), Acc(h, "zayeat"), false, description, fpCode));
        }

        /// <summary>Warehouse receipt (65) and issue (66): the goods at their purchase price against the document's party.</summary>
        public static void ResidAnbar(long pk, DataTable shenavar, long fpCode) => Anbar(pk, shenavar, fpCode, true);
        /// <summary>
        /// A receipt debits the goods and credits the party; an issue does the reverse.
        /// </summary>
        public static void HavalehAnbar(long pk, DataTable shenavar, long fpCode) => Anbar(pk, shenavar, fpCode, false);

        static void Anbar(long pk, DataTable shenavar, long fpCode, bool resid)
        {
            DataRow h = FactorHeader(pk, fpCode);
            if (h == null)
                return;
            string description = (resid ? "رسید انبار" : "حواله انبار") + " شماره " + Text(h, "code");
            // The party comes from factorHeader.customerPK, as on the invoices.
            Post(resid ? 65 : 66, pk, h, description, shenavar, fpCode, StockLines(FactorBody(pk, fpCode), ContactAcc(h["customerPK"]), resid, description, fpCode));
        }

        /// <summary>Each line's quantity at the product's buyPrice, on its purchase (kharid) account, against one account.</summary>
        static List<Line> StockLines(DataTable body, long[] against, bool goodsIn, string description, long fpCode)
        {
            // The dictionary lives for one voucher, so repeated products reuse the account found
            // the first time.
            Dictionary<long, DataRow> coding = new Dictionary<long, DataRow>();
            List<Line> lines = new List<Line>();
            foreach (DataRow b in body.Rows)
            {
                long[] goods = Coding(coding, b["productPK"], "kharid", fpCode);
                // The value uses the product's current buyPrice, not a price stored on the invoice
                // line.
                double value = Num(b, "quantity") * BuyPrice(b["productPK"]);
                // Each line becomes its own pair, so the voucher has one pair per body row.
                Pair(lines, goodsIn ? goods : against, goodsIn ? against : goods, value, description);
            }
            return lines;
        }

        static double BuyPrice(object productPK)
        {
            // The price is read fresh for every line, with no caching between lines.
            return Num(FirstRow("select buyPrice from products where pk = @pk", "@pk", productPK), "buyPrice");
        }

        /// <summary>Re-posts all vouchers of an invoice (after its date changed), as the invoice form posts them.</summary>
        static void Repost(long pk, DataTable shenavar, int kind)
        {
            // The fiscal period comes from PublicVars, not from the caller.
            long fpCode = PublicVars.fpCode;
            ArrayList types = new ArrayList();
            // Collects every part's type for this kind; for a sale that is 4, 8, 12, 16, 20 and
            // 49, and the visitor commission 59 is added next.
            foreach (int[] t in partTypes)
                types.Add(t[kind]);
            if (kind == 0)
                types.Add(59);
            // Deleting first keeps the reposting from leaving two vouchers of the same type for
            // the invoice.
            DeleteWithSomeType(pk, types, fpCode);
            // Parts are posted in enum order: main, row discount, invoice discount, row VAT,
            // invoice VAT, costs.
            for (int part = 0; part < partTypes.Length; part++)
                Factor(pk.ToString(), shenavar, fpCode, kind, (Part)part);
            // Only sales carry visitor commission, and it is posted after the invoice parts.
            if (kind == 0)
                ForooshPoorsant(pk.ToString(), shenavar, fpCode);
        }

        /// <summary>
        /// These instance methods use no instance state and pass the kind straight through to the
        /// static Repost.
        /// </summary>
        public void SodooreAsnadForoosh(long pk, DataTable shenavar) => Repost(pk, shenavar, 0);
        public void SodooreAsnadKharid(long pk, DataTable shenavar) => Repost(pk, shenavar, 1);
        public void SodooreAsnadBForoosh(long pk, DataTable shenavar) => Repost(pk, shenavar, 2);
        public void SodooreAsnadBKharid(long pk, DataTable shenavar) => Repost(pk, shenavar, 3);

        public void SodooreAsnadPAmani(long pk, DataTable shenavar)
        {
            // Deleting type 38 first means that saving a consignment again replaces its voucher
            // rather than adding another one.
            Delete(pk, 38, PublicVars.fpCode);
            PAmani(pk.ToString(), shenavar, PublicVars.fpCode);
        }

        public void SodooreAsnadDAmani(long pk, DataTable shenavar)
        {
            // Same as above, for goods borrowed (39).
            Delete(pk, 39, PublicVars.fpCode);
            DAmani(pk.ToString(), shenavar, PublicVars.fpCode);
        }
    }
}
