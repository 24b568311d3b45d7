/*
 * Adds and removes opening-stock lines of a good. Both operations first find the warehouse's
 * header in the current period through HeaderPK. If there is none, HeaderPK creates one, so even a
 * delete can add a header.
 */
using System;
using Public;
using Public.DBManagement;

namespace Dossiers.Product
{
    /// <summary>
    /// The opening stock of goods is kept as lines of one 'avaledore' invoice per warehouse (its
    /// defDepo) in each fiscal period.
    /// </summary>
    public static class CreateAvaleDoreFactor
    {
        /// <summary>
        /// Looks up the warehouse's 'avaledore' header in the current period; with none, it inserts
        /// one with the next header code, today's date and customer 0, and returns what Execute
        /// gives for that insert.
        /// </summary>
        static long HeaderPK(long depoPK)
        {
            System.Data.DataTable dt = MainAction.PublicSelectParams("select pk from factorHeader where factorType = 'avaledore' and defDepo = @d and fpCode = @fp", "@d", depoPK, "@fp", PublicVars.fpCode);
            if (dt.Rows.Count > 0)
                return Convert.ToInt64(dt.Rows[0]["pk"]);
            return MainAction.Execute("insert into factorHeader (factorType, defDepo, fpCode, code, date, customerPK, active) values ('avaledore', @d, @fp, @c, @date, 0, 1)", PublicVars.publicConString,
                "@d", depoPK, "@fp", PublicVars.fpCode, "@c", Class1.maxNumber("code", "factorHeader", PublicVars.fpCode), "@date", Class1.GetCurrentDate());
        }

        /// <summary>
        /// The line total is price times quantity, e.g. 3 at 1500 stores 4500 in totalPrice3.
        /// </summary>
        public static void CreateFactor(long productPK, long depoPK, double quantity, double price, long unitPK, double uniqPriceArzi, double arzPrice, long arzPK)
        {
            MainAction.Execute("insert into factorBody (headerCode, productPK, depoPK, quantity, uniqPrice, totalPrice3, unitPK, uniqPriceArzi, arzPrice, arzPK, fpCode) values (@h, @p, @d, @q, @u, @t, @unit, @ua, @ap, @a, @fp)", PublicVars.publicConString,
                "@h", HeaderPK(depoPK), "@p", productPK, "@d", depoPK, "@q", quantity, "@u", price, "@t", price * quantity, "@unit", unitPK, "@ua", uniqPriceArzi, "@ap", arzPrice, "@a", arzPK, "@fp", PublicVars.fpCode);
        }

        /// <summary>
        /// Removes every line of the product under that warehouse's header.
        /// </summary>
        public static void DeleteProductFromFactor(long productPK, long depoPK)
        {
            MainAction.Execute("delete from factorBody where productPK = @p and headerCode = @h", PublicVars.publicConString, "@p", productPK, "@h", HeaderPK(depoPK));
        }
    }
}
