/*
 * Lists the price entries stored for one product in the current fiscal period and, when the user
 * accepts, passes the chosen price to the caller named by source. The constructor fills the list
 * with a parameterized query, and Accept reads the selected row and maps source to a full type
 * name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Public;

namespace Kharidforoosh
{
    /// <summary>The price types defined for a product; the chosen price goes to the static priceTypePrice of the caller named by source.</summary>
    public class PriceTypes : PickerForm
    {
        /// <summary>
        /// Keys are matched case-insensitively, so "mainformfactor" finds the first entry; a source
        /// missing from the map sends no price, yet Accept still returns true.
        /// </summary>
        static readonly Dictionary<string, string> callers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "MainFormFactor", "Kharidforoosh.MainFormFactor" },
            { "KhadamatFactor", "CarFix.KhadamatFactor" }
        };

        string source;

        /// <summary>productCode is the product's code (productToPriceType.productCode); type is the product type.</summary>
        public PriceTypes(long productCode, string source, short type)
        {
            this.source = source;
            Text = "انواع قیمت";
            // The left join keeps entries whose priceType row is missing, and those rows show a
            // null name.
            Fill("select productToPriceType.pk, priceType.name, productToPriceType.price, productToPriceType.takhfifPercent, productToPriceType.takhfifPrice from productToPriceType"
                + " left join priceType on priceType.code = productToPriceType.priceTypeCode and priceType.fpCode = productToPriceType.fpCode"
                + " where productToPriceType.productCode = @code and productToPriceType.fpCode = @fp order by priceType.code", "@code", productCode, "@fp", PublicVars.fpCode);
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            if (row == null)
                return false;
            string type;
            if (callers.TryGetValue(source, out type))
                DialogData.SetCaller(Convert.ToDouble(row["price"] == DBNull.Value ? 0 : row["price"]), type + ".priceTypePrice");
            return true;
        }
    }
}
