/*
 * Keeps a running remaining quantity for each fpCode1, product and depot in the cardexQuick table,
 * adjusted each time a factor line is applied. SetCardexQuick reads the matching row. If none
 * exists it inserts one; otherwise it adds or subtracts the quantity by factor type and writes the
 * new total back with an update.
 */
namespace Kharidforoosh
{
    public partial class MainFormFactor : System.Windows.Forms.Form
    {
        /// <summary>
        /// factorType chooses the sign: "kharid", "bforoosh" and "damani" add, while "foroosh",
        /// "bkharid" and "pamani" subtract.
        /// </summary>
        private void SetCardexQuick(long pPK, long dPK,string factorType, double quantity)
        {
            System.Data.DataTable tblProudctCardexQuick = new System.Data.DataTable();
            tblProudctCardexQuick = Public.DBManagement.MainAction.PublicSelect("select * from cardexQuick where fpCode = " + fpCode1 + " and productPK = " + pPK + " and depoPK = " + dPK + "");
            // A new row stores quantity negated for "foroosh", "bkharid" and "pamani", and as given
            // otherwise.
            if (tblProudctCardexQuick.Rows.Count<1)
            {
                Public.DBManagement.MainDB.CardexQuick.Reset();
                Public.DBManagement.MainDB.CardexQuick.CardexQuick_fpCode = fpCode1;
                Public.DBManagement.MainDB.CardexQuick.CardexQuick_productPK = pPK;
                Public.DBManagement.MainDB.CardexQuick.CardexQuick_depoPK =dPK;
                Public.DBManagement.MainDB.CardexQuick.CardexQuick_remainQuantity = (factorType == "foroosh" || factorType == "bkharid" || factorType == "pamani") ? -quantity : quantity;
                Public.DBManagement.MainDB.CardexQuick.Insert(Public.PublicVars.publicConString);
            }
            else
            {
                // Only the first matching row is read, but the update at the end targets every row
                // with the same keys. For example, 10 remaining with a "foroosh" of 3 gives 7, and
                // with a "kharid" of 3 gives 13.
                double remainQuantity = System.Convert.ToDouble(tblProudctCardexQuick.Rows[0]["remainQuantity"]);
                if (factorType == "kharid")
                {
                    remainQuantity = remainQuantity + quantity;
                }
                if (factorType == "foroosh")
                {
                    remainQuantity = remainQuantity - quantity;
                }
                if (factorType == "bkharid")
                {
                    remainQuantity = remainQuantity - quantity;
                }
                if (factorType == "bforoosh")
                {
                    remainQuantity = remainQuantity + quantity;
                }
                if (factorType == "pamani")
                {
                    remainQuantity = remainQuantity - quantity;
                }
                if (factorType == "damani")
                {
                    remainQuantity = remainQuantity + quantity;
                }
                // A factorType matching none of the checks leaves remainQuantity unchanged, so the
                // same value is written back. InvariantCulture keeps a dot as the decimal
                // separator in the SQL text, so 2.5 is not written as 2,5 under a culture that
                // uses a comma.
                Public.DBManagement.MainAction.PublicIUD("update cardexQuick set remainQuantity = " + remainQuantity.ToString(System.Globalization.CultureInfo.InvariantCulture) + " where productPK = " + pPK + " and depoPK = " + dPK + " and fpCode = " + fpCode1);
            }
            tblProudctCardexQuick.Dispose();
        }
    }
}
