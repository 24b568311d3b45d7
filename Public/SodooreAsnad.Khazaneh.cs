/*
 * Builds and posts the accounting vouchers of the treasury documents: receipts, payments, expense
 * and income documents, cash-to-bank transfers and collected customer cheques. Each public method
 * reads its document row by key and fiscal period, turns amounts into debit/credit pairs through
 * Pair, and hands the lines to Post as one voucher of a fixed kind. Receipts and payments go
 * through Treasury, which loads the row, builds the description and resolves the party's account
 * from customerPK before calling the method's line filler. SodooreAsnadDaryaft and
 * SodooreAsnadPardakht first clear a document's earlier vouchers of their kinds, then post one
 * voucher per kind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Public
{
    /// <summary>
    /// Vouchers of the treasury documents. A receipt (daryaft) credits the payer and a payment
    /// (pardakht) debits the payee (contacts' account) against the cash box (sandoq), the bank
    /// (bank1), the cheques (notes receivable / payable default codes), the discount (expense /
    /// other-income default codes) or the listed accounts (hesabList). Expense (hazineh) and
    /// income (daramad) documents carry both their accounts.
    /// </summary>
    public partial class SodooreAsnad
    {
        /// <summary>
        /// Fills lines for a loaded document; party is the contact's six-level account, and
        /// description is the text shared by every line unless the filler extends it.
        /// </summary>
        delegate void TreasuryLines(DataRow doc, long[] party, List<Line> lines, string description);

        /// <summary>
        /// When no row matches pk and fpCode, nothing is posted. When the contact is not found, Acc
        /// of a null row gives six zeros, so the party side is posted on a zero account.
        /// </summary>
        static void Treasury(string table, long pk, DataTable shenavar, long fpCode, int type, string name, TreasuryLines fill)
        {
            DataRow doc = FirstRow("select * from " + table + " where pk = @pk and fpCode = @fp", "@pk", pk, "@fp", fpCode);
            if (doc == null)
                return;
            // For example, the cash receipt with code 15 is described as "دریافت نقدی شماره 15".
            string description = name + " شماره " + Text(doc, "code");
            List<Line> lines = new List<Line>();
            fill(doc, ContactAcc(doc["customerPK"]), lines, description);
            // When the filler adds no lines, for example because every amount is zero, Post
            // returns 0 and no voucher is written.
            Post(type, pk, doc, description, shenavar, fpCode, lines);
        }

        static void Daryaft(long pk, DataTable shenavar, long fpCode, int type, string name, TreasuryLines fill)
        {
            Treasury("daryaft", pk, shenavar, fpCode, type, "دریافت " + name, fill);
        }

        static void Pardakht(long pk, DataTable shenavar, long fpCode, int type, string name, TreasuryLines fill)
        {
            Treasury("pardakht", pk, shenavar, fpCode, type, "پرداخت " + name, fill);
        }

        /// <summary>
        /// Joins the link table to cheque and returns the cheque rows of one document; link and
        /// owner are spliced into the SQL text, so callers pass only the fixed table and column
        /// names in this file.
        /// </summary>
        static DataTable Cheques(string link, string owner, long pk, long fpCode)
        {
            return Query("select cheque.* from " + link + " inner join cheque on cheque.pk = " + link + ".chequePK where " + link + "." + owner + " = @pk and " + link + ".fpCode = @fp", "@pk", pk, "@fp", fpCode);
        }

        /// <summary>
        /// Rows of hesabList whose source matches the document's table name and whose sanadPK is
        /// the document key.
        /// </summary>
        static DataTable HesabList(string source, long pk, long fpCode)
        {
            return Query("select * from hesabList where source = @s and sanadPK = @pk and fpCode = @fp", "@s", source, "@pk", pk, "@fp", fpCode);
        }

        public static void DaryaftNaqd(long pk, DataTable shenavar, long fpCode)
        {
            // Debits the cash box named by sandoqPK and credits the party.
            Daryaft(pk, shenavar, fpCode, 24, "نقدی", (d, party, lines, description) =>
                Pair(lines, SandoqAcc(d["sandoqPK"]), party, Num(d, "naqd"), description));
        }

        public static void DaryaftBank(long pk, DataTable shenavar, long fpCode)
        {
            Daryaft(pk, shenavar, fpCode, 25, "بانکی", (d, party, lines, description) =>
            {
                // Each bank row gives its own debit/credit pair; Post then merges lines with the
                // same account, side and description, so two rows of 100 and 50 on one bank become
                // a single 150 debit, and the two party credits become a single 150 credit.
                foreach (DataRow b in Query("select * from daryaftBank where daryaftPK = @pk and fpCode = @fp", "@pk", pk, "@fp", fpCode).Rows)
                    Pair(lines, BankAcc(b["bankPK"]), party, Num(b, "price"), description);
            });
        }

        public static void DaryaftCheque(long pk, DataTable shenavar, long fpCode)
        {
            // Notes-receivable account, looked up once before the row is loaded; the cheque number
            // is added to each description, so lines of different cheques stay separate in Post.
            long[] asnad = DefAcc("asnadDaryaftaniDefCodes", fpCode);
            Daryaft(pk, shenavar, fpCode, 2, "چک", (d, party, lines, description) =>
            {
                foreach (DataRow c in Cheques("daryaftCheque", "daryaftPK", pk, fpCode).Rows)
                    Pair(lines, asnad, party, Num(c, "price"), description + " - چک " + Text(c, "number"));
            });
        }

        public static void DaryaftTakhfif(long pk, DataTable shenavar, long fpCode)
        {
            // A discount given on a receipt is debited to the default expense account and credited
            // to the party.
            Daryaft(pk, shenavar, fpCode, 43, "تخفیف", (d, party, lines, description) =>
                Pair(lines, DefAcc("hazinehDefCodes", fpCode), party, Num(d, "takhfifPrice"), description));
        }

        /// <summary>The listed accounts are the credit lines of voucher 69, as the receipt form reads them back.</summary>
        public static void DaryaftHesab(long pk, DataTable shenavar, long fpCode)
        {
            Daryaft(pk, shenavar, fpCode, 69, "حساب", (d, party, lines, description) =>
            {
                // Acc with suffix "PK" reads KolPK, MoeenPK and Tafsili1PK..Tafsili4PK; the party
                // is debited and each listed account credited.
                foreach (DataRow r in HesabList("daryaft", pk, fpCode).Rows)
                    Pair(lines, party, Acc(r, "", "PK"), Num(r, "price"), description);
            });
        }

        public static void PardakhtNaqd(long pk, DataTable shenavar, long fpCode)
        {
            // Mirror of the cash receipt: the party is debited and the cash box credited.
            Pardakht(pk, shenavar, fpCode, 27, "نقدی", (d, party, lines, description) =>
                Pair(lines, party, SandoqAcc(d["sandoqPK"]), Num(d, "naqd"), description));
        }

        /// <summary>Each bank payment (28), and its bank fee (karmozd) as an expense (63).</summary>
        public static void PardakhtBank(long pk, DataTable shenavar, long fpCode)
        {
            // Loaded once and read by both vouchers below, each of which reloads the pardakht row
            // through Treasury.
            DataTable banks = Query("select * from pardakhtBank where pardakhtPK = @pk and fpCode = @fp", "@pk", pk, "@fp", fpCode);
            Pardakht(pk, shenavar, fpCode, 28, "بانکی", (d, party, lines, description) =>
            {
                foreach (DataRow b in banks.Rows)
                    Pair(lines, party, BankAcc(b["bankPK"]), Num(b, "price"), description);
            });
            // Rows with no karmozd add no lines, so a payment without fees gets no voucher 63.
            Pardakht(pk, shenavar, fpCode, 63, "کارمزد بانکی", (d, party, lines, description) =>
            {
                foreach (DataRow b in banks.Rows)
                    Pair(lines, DefAcc("hazinehDefCodes", fpCode), BankAcc(b["bankPK"]), Num(b, "karmozd"), description);
            });
        }

        public static void PardakhtChequeCustomer(long pk, DataTable shenavar, long fpCode)
        {
            // A customer's cheque passed on to the payee: the party is debited and notes
            // receivable credited.
            long[] asnad = DefAcc("asnadDaryaftaniDefCodes", fpCode);
            Pardakht(pk, shenavar, fpCode, 29, "چک مشتری", (d, party, lines, description) =>
            {
                foreach (DataRow c in Cheques("pardakhtChequeCustomer", "pardakhtPK", pk, fpCode).Rows)
                    Pair(lines, party, asnad, Num(c, "price"), description + " - چک " + Text(c, "number"));
            });
        }

        public static void PardakhtChequeUs(long pk, DataTable shenavar, long fpCode)
        {
            // Our own cheque is credited to notes payable instead of notes receivable.
            long[] asnad = DefAcc("asnadPardakhtaniDefCodes", fpCode);
            Pardakht(pk, shenavar, fpCode, 30, "چک خودمان", (d, party, lines, description) =>
            {
                foreach (DataRow c in Cheques("pardakhtChequeUS", "pardakhtPK", pk, fpCode).Rows)
                    Pair(lines, party, asnad, Num(c, "price"), description + " - چک " + Text(c, "number"));
            });
        }

        public static void PardakhtTakhfif(long pk, DataTable shenavar, long fpCode)
        {
            // A discount received on a payment is credited to the default other-income account.
            Pardakht(pk, shenavar, fpCode, 40, "تخفیف", (d, party, lines, description) =>
                Pair(lines, party, DefAcc("sayerDaramadhaDefCodes", fpCode), Num(d, "takhfifPrice"), description));
        }

        /// <summary>The listed accounts are the debit lines of voucher 68, as the payment form reads them back.</summary>
        public static void PardakhtHesab(long pk, DataTable shenavar, long fpCode)
        {
            Pardakht(pk, shenavar, fpCode, 68, "حساب", (d, party, lines, description) =>
            {
                // Each listed account is debited against a credit to the party.
                foreach (DataRow r in HesabList("pardakht", pk, fpCode).Rows)
                    Pair(lines, Acc(r, "", "PK"), party, Num(r, "price"), description);
            });
        }

        public static void Hazineh(long pk, DataTable shenavar, long fpCode)
        {
            Own("hazineh", pk, shenavar, fpCode, 37, "هزینه");
        }

        public static void Daramad(long pk, DataTable shenavar, long fpCode)
        {
            Own("daramad", pk, shenavar, fpCode, 48, "درآمد");
        }

        /// <summary>A document that names its own debit (bed*) and credit (bes*) accounts.</summary>
        static void Own(string table, long pk, DataTable shenavar, long fpCode, int type, string name)
        {
            // Own serves both hazineh and daramad; the table name also picks the name column,
            // hazinehName or daramadName.
            DataRow doc = FirstRow("select * from " + table + " where pk = @pk and fpCode = @fp", "@pk", pk, "@fp", fpCode);
            if (doc == null)
                return;
            // Text gives an empty string for missing columns, and Trim removes the spaces left at
            // the end when the description is empty.
            string description = (name + " " + Text(doc, table + "Name") + " شماره " + Text(doc, "code") + " " + Text(doc, "description")).Trim();
            List<Line> lines = new List<Line>();
            // Acc with prefix "bed" reads bedKol, bedMoeen, bedTafsili1..4, and likewise for
            // "bes"; a zero price posts nothing.
            Pair(lines, Acc(doc, "bed"), Acc(doc, "bes"), Num(doc, "price"), description);
            Post(type, pk, doc, description, shenavar, fpCode, lines);
        }

        /// <summary>Cash moved from a cash box (sandoqPK) into a bank (bankPK).</summary>
        public static void VarizNaqdi(long pk, DataTable shenavar, long fpCode)
        {
            DataRow doc = FirstRow("select * from VarizNaqdi where pk = @pk and fpCode = @fp", "@pk", pk, "@fp", fpCode);
            if (doc == null)
                return;
            string description = "جابجائی بین صندوق و بانک شماره " + Text(doc, "code");
            List<Line> lines = new List<Line>();
            // The bank is debited and the cash box credited by the moved amount, as voucher kind
            // 3.
            Pair(lines, BankAcc(Num(doc, "bankPK")), SandoqAcc(Num(doc, "sandoqPK")), Num(doc, "price"), description);
            Post(3, pk, doc, description, shenavar, fpCode, lines);
        }

        /// <summary>A customer's cheque collected into a bank (bankPK): it leaves the notes receivable.</summary>
        public static void VosooleChequeCustomer(string pk, DataTable shenavar, long fpCode)
        {
            // The key arrives as a string; Convert.ToInt64 throws on text that is not a whole
            // number. The join supplies the cheque's price and number to the row.
            DataRow doc = FirstRow("select VosooleChequeCustomer.*, cheque.price, cheque.number from VosooleChequeCustomer inner join cheque on cheque.pk = VosooleChequeCustomer.chequePK where VosooleChequeCustomer.pk = @pk and VosooleChequeCustomer.fpCode = @fp", "@pk", Convert.ToInt64(pk), "@fp", fpCode);
            if (doc == null)
                return;
            string description = "وصول چک مشتری به شماره " + Text(doc, "number");
            List<Line> lines = new List<Line>();
            // The collecting bank is debited and notes receivable credited, as voucher kind 33.
            Pair(lines, BankAcc(Num(doc, "bankPK")), DefAcc("asnadDaryaftaniDefCodes", fpCode), Num(doc, "price"), description);
            Post(33, Convert.ToInt64(pk), doc, description, shenavar, fpCode, lines);
        }

        public void SodooreAsnadDaryaft(long pk, DataTable shenavar)
        {
            long fpCode = PublicVars.fpCode;
            // The list holds exactly the kinds the five calls below post, so a kind added to a
            // Daryaft method must be added here too.
            DeleteWithSomeType(pk, new ArrayList { 2, 24, 25, 43, 69 }, fpCode);
            // Each call posts its own voucher, so a receipt paid partly in cash and partly by
            // cheque gets separate vouchers of kinds 24 and 2.
            DaryaftCheque(pk, shenavar, fpCode);
            DaryaftNaqd(pk, shenavar, fpCode);
            DaryaftBank(pk, shenavar, fpCode);
            DaryaftTakhfif(pk, shenavar, fpCode);
            DaryaftHesab(pk, shenavar, fpCode);
        }

        public void SodooreAsnadPardakht(long pk, DataTable shenavar)
        {
            long fpCode = PublicVars.fpCode;
            // The list holds the kinds posted below, including 63 for the bank fees that
            // PardakhtBank posts beside kind 28.
            DeleteWithSomeType(pk, new ArrayList { 27, 28, 29, 30, 40, 63, 68 }, fpCode);
            PardakhtChequeCustomer(pk, shenavar, fpCode);
            PardakhtChequeUs(pk, shenavar, fpCode);
            PardakhtNaqd(pk, shenavar, fpCode);
            PardakhtBank(pk, shenavar, fpCode);
            PardakhtTakhfif(pk, shenavar, fpCode);
            PardakhtHesab(pk, shenavar, fpCode);
        }
    }
}
