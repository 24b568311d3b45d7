/*
 * Fills the CarFix menu with reception, quality control, parts movement, invoices, car master-data
 * lists and reports. Each lambda builds a new form on every click, and some screens share one
 * class, distinguished by a kind string.
 */
namespace MainForm
{
    public partial class MainForm
    {
        partial void AddMenuCarFix()
        {
            AddScreen(menuCarFix, "پذیرش خودرو", () => new CarFix.Reception());
            AddScreen(menuCarFix, "کنترل کیفیت", () => new CarFix.QC());
            // The parts receipt and parts issue items open the same CarResidHavaleh form, told
            // apart only by "residcarfix" versus "havalehcarfix".
            AddScreen(menuCarFix, "رسید قطعات تعمیرگاه", () => new CarFix.CarResidHavaleh("residcarfix"));
            AddScreen(menuCarFix, "حواله قطعات تعمیرگاه", () => new CarFix.CarResidHavaleh("havalehcarfix"));
            // The invoice and the pre-invoice both use KhadamatFactor in "new" mode, with the
            // first argument choosing the document kind.
            AddScreen(menuCarFix, "فاکتور تعمیرگاه", () => new CarFix.KhadamatFactor("carfix", "new"));
            AddScreen(menuCarFix, "پیش فاکتور تعمیرگاه", () => new CarFix.KhadamatFactor("pishfactorforooshcarfix", "new"));
            AddScreen(menuCarFix, "تعریف خدمات تعمیرگاه", () => new CarFix.CarDossiers.Khadamat());
            AddScreen(menuCarFix, "نوع خودرو", () => new CarFix.CarDossiers.CarType());
            AddScreen(menuCarFix, "برند خودرو", () => new CarFix.CarDossiers.CarBrand());
            AddScreen(menuCarFix, "مدل خودرو", () => new CarFix.CarDossiers.CarModel());
            AddScreen(menuCarFix, "کلاس خودرو", () => new CarFix.CarDossiers.CarClass());
            AddScreen(menuCarFix, "تیپ خودرو", () => new CarFix.CarDossiers.CarTip());
            AddScreen(menuCarFix, "رنگ خودرو", () => new CarFix.CarDossiers.CarColor());
            AddScreen(menuCarFix, "نوع گارانتی", () => new CarFix.CarDossiers.CarGuarantee());
            AddScreen(menuCarFix, "بیمه", () => new CarFix.CarDossiers.CarBimeh());
            AddScreen(menuCarFix, "لوازم همراه", () => new CarFix.CarDossiers.CarTools());
            AddScreen(menuCarFix, "چراغ ها", () => new CarFix.CarDossiers.CarCheragh());
            AddScreen(menuCarFix, "آینه ها", () => new CarFix.CarDossiers.CarAyeneh());
            AddScreen(menuCarFix, "بدنه", () => new CarFix.CarDossiers.CarBadaneh());
            AddScreen(menuCarFix, "موتور", () => new CarFix.CarDossiers.CarMotori());
            AddScreen(menuCarFix, "لاستیک ها", () => new CarFix.CarDossiers.CarLastik());
            // The parts sales report reuses the shared Public date-picker form, passing
            // "forooshReport".
            AddScreen(menuCarFix, "گزارش فروش قطعات", () => new Public.PublicSelectDate("forooshReport"));
            AddScreen(menuCarFix, "نمودار فروش ماهانه", () => new CarFix.Reports1.ForooshKPChart1());
            // userPK is read and converted to long at each click, so the chart is for the user
            // logged in at that moment.
            AddScreen(menuCarFix, "نمودار خدمات کاربر", () => new CarFix.Reports1.UsersKhadamatChart1(System.Convert.ToInt64(Public.PublicVars.userPK)));
            AddScreen(menuCarFix, "گزارش خروج خودرو", () => new CarFix.Reports1.CarOut());
        }
    }
}
