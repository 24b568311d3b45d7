/*
 * Keeps one CylaNoProductsOrders row in static fields, mostly doubles, and passes this class's
 * type with a null instance to Record.Reset and Record.Insert.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table CylaNoProductsOrders: set the fields, then Insert.</summary>
    public static class CylaNoProductsOrders
    {
        /// <summary>
        /// revisionCode is a long while revisionDate is a string, so the two are set separately.
        /// </summary>
        public static long CylaNoProductsOrders_fpCode, CylaNoProductsOrders_productPK, CylaNoProductsOrders_revisionCode;
        /// <summary>
        /// Thirty-one double columns; people and day are among them, so a whole value such as 3 is
        /// held as 3.0, and any never assigned read 0.
        /// </summary>
        public static double CylaNoProductsOrders_AccessoriesWeightKilooSQ, CylaNoProductsOrders_acfdae,
            CylaNoProductsOrders_additionalCosts, CylaNoProductsOrders_area, CylaNoProductsOrders_circumambient,
            CylaNoProductsOrders_Crane, CylaNoProductsOrders_day, CylaNoProductsOrders_else1, CylaNoProductsOrders_EngineeringEuro,
            CylaNoProductsOrders_EngineeringInsurance, CylaNoProductsOrders_euro, CylaNoProductsOrders_fabricationM2,
            CylaNoProductsOrders_fabricPriceEuro, CylaNoProductsOrders_HotelAndFood, CylaNoProductsOrders_ironRaw,
            CylaNoProductsOrders_ironWeightKilooSQ, CylaNoProductsOrders_length, CylaNoProductsOrders_manufacturingWages,
            CylaNoProductsOrders_paint, CylaNoProductsOrders_people, CylaNoProductsOrders_PerliminaryDesign,
            CylaNoProductsOrders_PersonalCommuting, CylaNoProductsOrders_supervision, CylaNoProductsOrders_surfaceFactor,
            CylaNoProductsOrders_Surveying, CylaNoProductsOrders_transportation, CylaNoProductsOrders_wage,
            CylaNoProductsOrders_wastageFactor, CylaNoProductsOrders_width, CylaNoProductsOrders_zaribBenefit,
            CylaNoProductsOrders_zaribTotalTDiscount;
        /// <summary>
        /// The only string column; null until assigned.
        /// </summary>
        public static string CylaNoProductsOrders_revisionDate;

        public static void Reset()
        {
            Record.Reset(typeof(CylaNoProductsOrders), null);
        }

        /// <summary>
        /// Passes conString on as given and returns Record.Insert's long result unchanged.
        /// </summary>
        public static long Insert(string conString)
        {
            return Record.Insert(typeof(CylaNoProductsOrders), null, conString);
        }
    }
}
