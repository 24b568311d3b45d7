/*
 * Displays a profit and loss statement as a two-column grid of caption and amount. Every figure is
 * a static field that another part of the program sets before the form is shown. On Load the form
 * adds the two columns, then one row per figure in the statement's fixed order, each amount
 * formatted by Class1.money. The caption gets the date range from date1 and date2.
 */
using System.Data;
using Public;

namespace Reports.SoodoZian
{
    /// <summary>The period's profit and loss that SoodoZianCalc works out, one figure a row.</summary>
    public class SoodoZianShow : GridReport
    {
        /// <summary>
        /// Nothing here computes these values. Any field not set before Load fires shows its
        /// previous value, and that is 0 if it was never set.
        /// </summary>
        public static double kharidKhales, kharidNaKhales, kharidTakhfif, kharidAF, kharidBForoosh, takhfifFactorKharid, takhfifPardakht, avaleDore, btsAmadehForoosh, payaneDoreh,
            btsForooshRafteh, forooshKhales, forooshNaKhales, forooshTakhfif, forooshAF, forooshBKharid, takhfifFactorForoosh, takhfifDaryaft, SZNaKhales, hazineh, sdVar, SZKhales, khadamat;
        public static string date1, date2;

        public SoodoZianShow()
            : base("سود و زیان")
        {
            Load += delegate
            {
                // date1 and date2 are only shown in the caption; no figure is filtered by them
                // here.
                Text += " " + date1 + " - " + date2;
                table.Columns.Add("عنوان");
                table.Columns.Add("مبلغ");
                Add("خرید ناخالص", kharidNaKhales);
                Add("تخفیفات خرید", kharidTakhfif);
                Add("تخفیف فاکتورهای خرید", takhfifFactorKharid);
                Add("تخفیف پرداخت", takhfifPardakht);
                Add("عوارض و مالیات خرید", kharidAF);
                Add("برگشت از خرید", forooshBKharid);
                Add("خرید خالص", kharidKhales);
                Add("موجودی اول دوره", avaleDore);
                Add("کالای آماده فروش", btsAmadehForoosh);
                Add("موجودی پایان دوره", payaneDoreh);
                Add("بهای تمام شده کالای فروش رفته", btsForooshRafteh);
                Add("فروش ناخالص", forooshNaKhales);
                Add("تخفیفات فروش", forooshTakhfif);
                Add("تخفیف فاکتورهای فروش", takhfifFactorForoosh);
                Add("تخفیف دریافت", takhfifDaryaft);
                Add("عوارض و مالیات فروش", forooshAF);
                Add("برگشت از فروش", kharidBForoosh);
                Add("فروش خالص", forooshKhales);
                Add("سود ناخالص", SZNaKhales);
                Add("هزینه ها", hazineh);
                Add("خدمات", khadamat);
                Add("سایر درآمدها", sdVar);
                Add("سود خالص", SZKhales);
            };
        }

        /// <summary>
        /// Appends one row. The amount column was added without a type, so it is a string column
        /// and holds the text Class1.money returns.
        /// </summary>
        private void Add(string caption, double value)
        {
            table.Rows.Add(caption, Class1.money(value));
        }
    }
}
