/*
 * Tests the voucher posting of SodooreAsnad: each test rebuilds a fresh database through Start,
 * inserts source records with raw SQL, calls one or more posting methods with fiscal period 1, and
 * reads the posted lines back. Lines fetches a source record's voucher lines of one type joined to
 * their header, and Sum totals a debit (bedehkar) or credit (bestankar) column, optionally on one
 * kol account. The assertions pin down which account each voucher type debits and credits.
 */
using System.Collections;
using System.Data;
using Public;
using Public.DBManagement;
using Xunit;

namespace Tests
{
    public class SodooreAsnadTests
    {
        static void Sql(string sql, params object[] nameValues)
        {
            MainAction.Execute(sql, PublicVars.publicConString, nameValues);
        }

        /// <summary>The lines of a document's voucher of one kind, with their header's type and date.</summary>
        static DataTable Lines(long sourcePK, int type)
        {
            // Ordering by radif makes Rows[0] the voucher's first line; the aliases let tests
            // check the header's type and date without a second query.
            return MainAction.PublicSelect("select shBody.*, shHeader.type as headerType, shHeader.date as headerDate from shBody inner join shHeader on shHeader.pk = shBody.headerPK where shBody.sourcePK = " + sourcePK + " and shBody.type = " + type + " order by shBody.radif");
        }

        /// <summary>
        /// A kol of 0 means no filter, so Compute sums every line of the table.
        /// </summary>
        static double Sum(DataTable lines, string column, long kol = 0)
        {
            return System.Convert.ToDouble(lines.Compute("sum(" + column + ")", kol == 0 ? "" : "kol = " + kol));
        }

        /// <summary>Customer 1 on account 100/101, supplier 2 on 200/201; product 7 with its sale (300), purchase (400), sale discount (500) and sale VAT (600) accounts.</summary>
        static void Start()
        {
            TestDatabase.Start();
            // Both contacts are in fiscal period 1, which every posting call below passes as its
            // last argument.
            Sql("insert into contacts (pk, fpCode, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4) values (1, 1, 100, 101, 0, 0, 0, 0), (2, 1, 200, 201, 0, 0, 0, 0)");
            Sql("insert into shCoding (productPK, fpCode, forooshKol, forooshMoeen, kharidKol, kharidMoeen, tForooshKol, affKol) values (7, 1, 300, 301, 400, 401, 500, 600)");
            // Product 8's buy price of 5 is what the production test values its materials at.
            Sql("insert into products (pk, fpCode, buyPrice) values (7, 1, 20), (8, 1, 5)");
        }

        static void Invoice(long pk, string type, long customer)
        {
            // The header's total discount of 50 is what the sale test expects credited to the
            // customer account 100, and its date carries a time that the posted header drops.
            Sql("insert into factorHeader (pk, code, customerPK, factorType, date, time, fpCode, takhfifTypeAll, takhfifPriceAll) values (@pk, 12, @c, @t, '1403/01/05 10:20:30', '10:20:30', 1, 1, 50)", "@pk", pk, "@c", customer, "@t", type);
            // The two lines give the sale test its numbers: totalPrice1 1000 + 500 = 1500,
            // takhfifPrice 100 + 0 = 100 and afPrice 90 + 45 = 135.
            Sql("insert into factorBody (headerCode, fpCode, radif, productPK, quantity, totalPrice1, takhfifPrice, afPrice) values (@pk, 1, 1, 7, 2, 1000, 100, 90), (@pk, 1, 2, 7, 1, 500, 0, 45)", "@pk", pk);
        }

        [Fact]
        public void SaleVouchersBalanceOnTheCodedAccountsAndDeleteRemovesThem()
        {
            Start();
            Invoice(10, "foroosh", 1);
            // Sale, line discount, total discount and VAT are posted as separate vouchers of types
            // 4, 8, 12 and 16.
            SodooreAsnad.Foroosh("10", null, 1);
            SodooreAsnad.TakhfifatForoosh("10", null, 1);
            SodooreAsnad.TakhfifatForooshTotal("10", null, 1);
            SodooreAsnad.AFForoosh("10", null, 1);

            DataTable sale = Lines(10, 4);
            Assert.Equal(2, sale.Rows.Count);
            // The header type reads back as a long, so an int 4 would not be equal.
            Assert.Equal(4L, sale.Rows[0]["headerType"]);
            Assert.Equal("1403/01/05", sale.Rows[0]["headerDate"]);
            Assert.Equal(Sum(sale, "bedehkar"), Sum(sale, "bestankar"));
            Assert.Equal(1500, Sum(sale, "bedehkar", 100));
            Assert.Equal(1500, Sum(sale, "bestankar", 300));
            Assert.Equal(100, Sum(Lines(10, 8), "bedehkar", 500));
            Assert.Equal(50, Sum(Lines(10, 12), "bestankar", 100));
            Assert.Equal(135, Sum(Lines(10, 16), "bestankar", 600));

            // Delete removes only the type 4 voucher, which leaves the discount and VAT headers,
            // three in all.
            SodooreAsnad.Delete(10, 4, 1);
            Assert.Equal(0, Lines(10, 4).Rows.Count);
            Assert.Equal(3, MainAction.PublicSelect("select * from shHeader").Rows.Count);
            SodooreAsnad.DeleteWithSomeType(10, new ArrayList { 8, 12, 16 }, 1);
            Assert.Equal(0, MainAction.PublicSelect("select * from shHeader").Rows.Count);
            Assert.Equal(0, MainAction.PublicSelect("select * from shBody").Rows.Count);
        }

        /// <summary>A line discount as the invoice screens store it: the line's amount (type 1), a percent of totalPrice1 (type 2), and the cash register's amount per unit.</summary>
        [Fact]
        public void LineDiscountsArePostedAsTheirTypeStoresThem()
        {
            Start();
            Sql("insert into factorHeader (pk, code, customerPK, factorType, date, fpCode) values (13, 1, 1, 'foroosh', '1403/01/05', 1)");
            // Expected discount 400: type 1 line gives 100, type 2 line gives 10% of 1000 = 100,
            // and the sandoq line gives 100 per unit × 2 = 200.
            Sql("insert into factorBody (headerCode, fpCode, radif, productPK, quantity, totalPrice1, takhfifType, takhfifPrice, recordType) values (13, 1, 1, 7, 2, 1000, 1, 100, 'factor'), (13, 1, 2, 7, 2, 1000, 2, 10, 'factor'), (13, 1, 3, 7, 2, 1000, 1, 100, 'sandoq')");
            SodooreAsnad.TakhfifatForoosh("13", null, 1);
            Assert.Equal(400, Sum(Lines(13, 8), "bedehkar", 500));
        }

        [Fact]
        public void PurchaseCreditsTheSupplierAndDebitsThePurchaseAccount()
        {
            Start();
            Invoice(11, "kharid", 2);
            SodooreAsnad.Kharid("11", null, 1);

            DataTable purchase = Lines(11, 5);
            Assert.Equal(1500, Sum(purchase, "bestankar", 200));
            Assert.Equal(1500, Sum(purchase, "bedehkar", 400));
            // The supplier account must take the purchase only on its credit side.
            Assert.Equal(0, Sum(purchase, "bedehkar", 200));
        }

        [Fact]
        public void ReceiptDebitsTheCashBoxAndCreditsTheListedAccountsAndIsRepostedOnce()
        {
            Start();
            Sql("insert into sandoq (pk, fpCode, kol, moeen) values (3, 1, 700, 701)");
            Sql("insert into daryaft (pk, code, customerPK, naqd, sandoqPK, date, time, fpCode) values (5, 9, 1, 800, 3, '1403/02/01 08:00:00', '08:00:00', 1)");
            // The listed account line of 60 is posted as a type 69 voucher line on the credit side
            // (bedBes 2).
            Sql("insert into hesabList (source, sanadPK, fpCode, kolPK, moeenPK, tafsili1PK, tafsili2PK, tafsili3PK, tafsili4PK, price) values ('daryaft', 5, 1, 900, 901, 0, 0, 0, 0, 60)");
            SodooreAsnad.DaryaftNaqd(5, new DataTable(), 1);

            DataTable cash = Lines(5, 24);
            Assert.Equal(800, Sum(cash, "bedehkar", 700));
            Assert.Equal(800, Sum(cash, "bestankar", 100));

            // Reposting through the instance method must replace the cash voucher: it still has
            // two lines, not four.
            new SodooreAsnad().SodooreAsnadDaryaft(5, new DataTable());
            Assert.Equal(2, Lines(5, 24).Rows.Count);
            DataTable listed = MainAction.PublicSelect("select bestankar from shBody where type = 69 and sourcePK = 5 and bedBes = 2");
            Assert.Equal(60.0, System.Convert.ToDouble(listed.Rows[0]["bestankar"]));
        }

        [Fact]
        public void BankPaymentPostsItsFeeAsASeparateExpenseVoucher()
        {
            Start();
            // Every expense default is set to kol 800, which the fee voucher is expected to debit.
            Sql("update hazinehDefCodes set kol = 800");
            Sql("insert into bank1 (pk, fpCode, kol, moeen) values (4, 1, 710, 711)");
            Sql("insert into pardakht (pk, code, customerPK, date, time, fpCode) values (6, 3, 2, '1403/03/01 09:00:00', '09:00:00', 1)");
            // The 12 fee is kept out of the payment voucher (type 28) and posted as type 63
            // against the same bank account 710.
            Sql("insert into pardakhtBank (pardakhtPK, bankPK, price, karmozd, fpCode) values (6, 4, 1000, 12, 1)");
            SodooreAsnad.PardakhtBank(6, null, 1);

            DataTable payment = Lines(6, 28);
            Assert.Equal(1000, Sum(payment, "bedehkar", 200));
            Assert.Equal(1000, Sum(payment, "bestankar", 710));
            DataTable fee = Lines(6, 63);
            Assert.Equal(12, Sum(fee, "bedehkar", 800));
            Assert.Equal(12, Sum(fee, "bestankar", 710));
        }

        [Fact]
        public void ProductionMovesTheAcceptedMaterialsIntoTheProduct()
        {
            Start();
            // Product 8 gets only a purchase account, 410, which its use as a material is credited
            // to.
            Sql("insert into shCoding (productPK, fpCode, kharidKol) values (8, 1, 410)");
            Sql("insert into TolidDastoorHeader (pk, code, productPK, quantity, date, fpCode) values (20, 4, 7, 1, '1403/04/01 11:00:00', 1)");
            // Only the accepted row counts: 3 units × buy price 5 = 15, while the unaccepted 100
            // units would make it 515.
            Sql("insert into TolidDastoorBody (headerPK, productPK, quantity, accepted, fpCode) values (20, 8, 3, 1, 1), (20, 8, 100, 0, 1)");
            string[] result = SodooreAsnad.Tolid("20", null, 1);

            DataTable production = Lines(20, 64);
            // Tolid returns the new voucher's header key as its first element.
            Assert.Equal(result[0], production.Rows[0]["headerPK"].ToString());
            Assert.Equal(15, Sum(production, "bedehkar", 400));
            Assert.Equal(15, Sum(production, "bestankar", 410));
        }
    }
}
