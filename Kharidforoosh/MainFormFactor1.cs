/*
 * Loads invoice lines into grid1 from four sources: the in-memory table ctdt, a stored factor
 * whose header key is in factorHeaderPKForSession, a resid or havaleh document, and a purchase
 * request held in DKHeader and DKBody. Each loader first clicks toolStripButton1, then sizes grid1
 * and writes one grid row per source row, usually keeping the raw value in a cell's Tag and
 * money-formatted text in its Value. The session loader maps the stored contact and products onto
 * the ones under fpCode1 and keeps a depot only if it exists there, while the resid/havaleh and
 * request loaders look up products and depots within fpCode1. The first two loaders finish with
 * SetRowNo; the last two call GetUnitWithRow for each row once that row's product cells are set.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Security.Cryptography;
namespace Kharidforoosh
{
    public partial class MainFormFactor : Form
    {     
        /// <summary>
        /// Copies every row of ctdt into grid1 at the same index. Columns read outside a try
        /// (productCode, productName, serialno, productPK, unitNAme, unitcode, unitPK,
        /// bigUnitQuantity, littleUnitQuantity, quantity, description) must exist in ctdt or the
        /// exception escapes. The rest are optional, and a missing one just leaves its cells empty.
        /// </summary>
        private void FillFromCTDT()
        {
            // Runs the click handler of toolStripButton1 before any rows are added, so whatever
            // state that handler sets up is in place first.
            toolStripButton1.PerformClick();

            // The loop writes rows 0 to Count-1, so grid1 must end up with at least Count rows. A
            // single-row table adds one row; a larger one adds one fewer than Count, which relies
            // on grid1 already holding a row after the click. For example, 3 table rows add 2, and
            // row index 2 must already exist.
            if (ctdt.Rows.Count == 1)
            {
                grid1.Rows.Add(ctdt.Rows.Count);
            }
            else
            {
                grid1.Rows.Add(ctdt.Rows.Count - 1);
            }

            for (int i = 0; i < ctdt.Rows.Count; i++)
            {
                // The product cell keeps the code in Tag and the name as display text; kalaCode
                // repeats the code and kalaPK holds the key.
                grid1["product", i].Tag = ctdt.Rows[i]["productCode"].ToString();
                grid1["product", i].Value = ctdt.Rows[i]["productName"].ToString();
                grid1["kalaCode", i].Value = ctdt.Rows[i]["productCode"].ToString();
                grid1["serial", i].Value = ctdt.Rows[i]["serialno"].ToString();
                try { grid1["mostarName", i].Value = ctdt.Rows[i]["mostarName"].ToString(); } catch { }
                grid1["kalaPK", i].Value = ctdt.Rows[i]["productPK"].ToString();
               
                // Depot code, name and key are set in order inside one try, so if a later column
                // is missing, depo may be filled while anbarPK is not.
                try
                {
                    grid1["depo", i].Tag = ctdt.Rows[i]["depoCode"];
                    grid1["depo", i].Value = ctdt.Rows[i]["depoCode"].ToString() + " " + ctdt.Rows[i]["depoName"].ToString();
                    grid1["anbarPK", i].Value = ctdt.Rows[i]["depoPK"];
                }
                catch { }
                grid1["unit", i].Value = ctdt.Rows[i]["unitNAme"].ToString();
                try { grid1["afPrice", i].Tag = ctdt.Rows[i]["afPrice"].ToString(); } catch { }
                // Tag and Value are in separate trys, so a failure while formatting with
                // Public.Class1.money still leaves the raw price in Tag.
                try { grid1["afPrice", i].Value = Public.Class1.money(ctdt.Rows[i]["afPrice"].ToString()); } catch { }
                grid1["unit", i].Tag = ctdt.Rows[i]["unitcode"];
                grid1["vahedPK", i].Value = ctdt.Rows[i]["unitPK"];
                grid1["bigUnitQuantity", i].Tag = ctdt.Rows[i]["bigUnitQuantity"];
                
                grid1["bigUnitQuantity", i].Value = Public.Class1.money(ctdt.Rows[i]["bigUnitQuantity"].ToString());
                grid1["littleUnitQuantity", i].Tag = ctdt.Rows[i]["littleUnitQuantity"];
                grid1["littleUnitQuantity", i].Value = Public.Class1.money(ctdt.Rows[i]["littleUnitQuantity"].ToString());
                // Each optional amount follows the same pattern: raw value in Tag, money-formatted
                // text in Value, and both are skipped if the column is absent.
                try { grid1["uniqPrice", i].Tag = ctdt.Rows[i]["uniqPrice"]; grid1["uniqPrice", i].Value = Public.Class1.money(ctdt.Rows[i]["uniqPrice"].ToString()); } catch { }
                try { grid1["totalPrice1", i].Tag = ctdt.Rows[i]["totalPrice1"]; grid1["totalPrice1", i].Value = Public.Class1.money(ctdt.Rows[i]["totalPrice1"].ToString()); } catch { }
                try { grid1["takhfifType", i].Tag = ctdt.Rows[i]["takhfifType"].ToString(); grid1["takhfifType", i].Value = ctdt.Rows[i]["takhfifType"].ToString(); } catch { }
                try { grid1["takhfifPrice", i].Tag = ctdt.Rows[i]["takhfifPrice"]; grid1["takhfifPrice", i].Value = Public.Class1.money(ctdt.Rows[i]["takhfifPrice"].ToString()); } catch { }
                try { grid1["totalPrice2", i].Tag = ctdt.Rows[i]["totalPrice2"]; grid1["totalPrice2", i].Value = Public.Class1.money(ctdt.Rows[i]["totalPrice2"].ToString()); } catch { }
                // uniqPriceArzi and arzPrice share one try. A missing uniqPriceArzi also skips
                // arzPrice, while a missing arzPrice leaves uniqPriceArzi already filled.
                try { grid1["uniqPriceArzi", i].Tag = ctdt.Rows[i]["uniqPriceArzi"]; grid1["uniqPriceArzi", i].Value = Public.Class1.money(ctdt.Rows[i]["uniqPriceArzi"].ToString());
                    grid1["arzPrice", i].Tag = ctdt.Rows[i]["arzPrice"]; grid1["arzPrice", i].Value = Public.Class1.money(ctdt.Rows[i]["arzPrice"].ToString()); } catch { }
                // quantity is copied unformatted, unlike the other amounts.
                grid1["quan", i].Value = ctdt.Rows[i]["quantity"];
                try
                {
                    // An af value of "0" or "1" becomes one of two display labels. Any other value
                    // leaves the af cell unchanged, while afpercent is still copied.
                    if (ctdt.Rows[i]["af"].ToString() == "0") { grid1["af", i].Value = "محاسبه نشود"; }
                    if (ctdt.Rows[i]["af"].ToString() == "1") { grid1["af", i].Value = "محاسبه شود"; }
                    grid1["afpercent", i].Value = ctdt.Rows[i]["afPercent"];
                }
                catch { }
                try { grid1["hazineh", i].Tag = ctdt.Rows[i]["hazineh"]; grid1["hazineh", i].Value = Public.Class1.money(ctdt.Rows[i]["hazineh"].ToString()); } catch { }
                try { grid1["totalPrice3", i].Tag = ctdt.Rows[i]["totalPrice3"]; grid1["totalPrice3", i].Value = Public.Class1.money(ctdt.Rows[i]["totalPrice3"].ToString()); } catch { }
                grid1["description", i].Value = ctdt.Rows[i]["description"];
            }
            // SetRowNo runs once, after all rows are written.
            SetRowNo();
        }

        /// <summary>
        /// Reloads the factor whose header key is in factorHeaderPKForSession, limited by the
        /// fpCode condition. Its contact and products are mapped onto the ones under fpCode1, and a
        /// depot is kept only if it exists there.
        /// </summary>
        private void FillFromSession(long factorPK)
        {
            Public.Class1 cls = new Public.Class1();
            // fpCodeCommand is an SQL condition built from the current fpCode text, and it is
            // spliced into the WHERE clause below.
            string fpCodeCommand = cls.CreateFpCodeQuery("factorHeader", cls.GetFpCodeText());

            toolStripButton1.PerformClick();
            DataTable dtG = new DataTable();
            // Left joins keep the header even when it has no body lines; in that case its single
            // row has null product fields. The aliases give the names the loop reads, and unit
            // names come through ProductsScale.littleUnit. Lines are ordered by radif, then by pk,
            // so grid order follows stored order.
            dtG = Public.DBManagement.MainAction.PublicSelect("select *,contacts.pk as contactPK,contacts.haHometel,contacts.haMobile,contacts.haNationalCode,contacts.hoEqtesadiCode,factorbody.description as bodydescription ,factorbody.afprice as bodyafprice,factorbody.afpercent as bodyafPercent,contacts.code as contactCode ,factorHeader.pk as headerPK ,productsUnits.PK as unitPK ,productsUnits.name as unitName,productsUnits.pk as unitCode,products.pk as productPK,products.name as productName,products.code as ProductCode ,factorbody.pk as bodypk ,depo.PK as depoPK ,depo.name as depoName,depo.code as depoCode FROM FactorHeader left JOIN  FactorBody ON FactorHeader.pk = FactorBody.headerCode left JOIN  Contacts ON FactorHeader.customerPK = Contacts.PK left JOIN  Products ON FactorBody.productPK = Products.pk left JOIN  Depo ON FactorBody.depoPK = Depo.pk left JOIN  ProductsScale ON FactorBody.unitPK = ProductsScale.pk left JOIN  ProductsUnits ON ProductsScale.littleUnit = ProductsUnits.pk  where " + fpCodeCommand + " and  factorHeader.pk = " + factorHeaderPKForSession + " order by factorBody.radif,factorBody.pk");

            // An empty result leaves grid1 as the click left it, and only SetRowNo runs.
            if (dtG.Rows.Count > 0)
            {
                // No row is added for a single line and Count-1 rows for more, so this path relies
                // on grid1 holding one row after the click. For example, 4 lines add 3 rows,
                // giving indexes 0 to 3.
                if (dtG.Rows.Count == 1)
                {
                }
                else
                {
                    grid1.Rows.Add(dtG.Rows.Count - 1);
                }
                DataTable dtG2 = new DataTable();
                // The contact key is read from the first row, since all rows share one header, and
                // is translated with fpCode1 to the matching contact under the current fpCode.
                long contactPKInCurrentFpCode = cls.GetContactPKInCurrentFpCodeByPublicCode(Convert.ToInt64(dtG.Rows[0]["contactPK"]), fpCode1);
                comboBox1.Tag = contactPKInCurrentFpCode;
                comboBox1.Text = Public.Class1.GetCustomerName(contactPKInCurrentFpCode);
                for (int i = 0; i < dtG.Rows.Count; i++)
                {
                    // Rows without a body line are skipped, but the grid index still advances, so
                    // that grid row stays blank.
                    if (dtG.Rows[i]["productPK"] == DBNull.Value) continue;
                    // Product cells come from the product resolved under fpCode1, not from the
                    // joined row, and Rows[0] is read without a count check.
                    long productPKInCurrentFpCode = cls.GetProductPKInCurrentFpCodeByPublicCode(Convert.ToInt64(dtG.Rows[i]["productPK"]), fpCode1);
                    dtG2 = Public.DBManagement.MainAction.PublicSelect("select * from products where pk = " + productPKInCurrentFpCode);

                    grid1["product", i].Tag = dtG2.Rows[0]["Code"].ToString();
                    grid1["product", i].Value = dtG2.Rows[0]["Name"].ToString();
                    grid1["kalaCode", i].Value = dtG2.Rows[0]["Code"].ToString();
                    grid1["serial", i].Value = dtG2.Rows[0]["serialno"].ToString();
                    try { grid1["mostarName", i].Value = dtG.Rows[i]["mostarName"].ToString(); } catch { }
                    grid1["kalaPK", i].Value = dtG2.Rows[0]["PK"].ToString();
                    DataTable dtG3 = new DataTable();
                    try
                    {
                        // The depot is used only if its key exists under fpCode1. If the select
                        // throws, dtG3 stays the empty table created above.
                        dtG3 = Public.DBManagement.MainAction.PublicSelect("select pk from depo where pk = " + dtG.Rows[i]["depoPK"] + " and fpCode = " + fpCode1);
                        if (dtG3.Rows.Count > 0)
                        {
                            grid1["depo", i].Tag = dtG.Rows[i]["depoCode"];
                            grid1["depo", i].Value = dtG.Rows[i]["depoCode"].ToString() + " " + dtG.Rows[i]["depoName"].ToString();
                            grid1["anbarPK", i].Value = dtG.Rows[i]["depoPK"];
                        }
                    }
                    catch { }
                    // Unit name, unit tag and vahedPK are filled only when the depot matched, so a
                    // depot outside fpCode1 also leaves the unit cells empty.
                    if (dtG3.Rows.Count > 0)
                    {
                        grid1["unit", i].Value = dtG.Rows[i]["unitNAme"].ToString();
                    }
                    try { grid1["afPrice", i].Tag = dtG.Rows[i]["afPrice"].ToString(); } catch { }
                    try { grid1["afPrice", i].Value = Public.Class1.money(dtG.Rows[i]["afPrice"].ToString()); } catch { }
                    if (dtG3.Rows.Count > 0)
                    {
                        grid1["unit", i].Tag = dtG.Rows[i]["unitcode"];
                        grid1["vahedPK", i].Value = dtG.Rows[i]["unitPK"];
                    }
                    grid1["bigUnitQuantity", i].Tag = dtG.Rows[i]["bigUnitQuantity"];
                    grid1["bigUnitQuantity", i].Value = Public.Class1.money(dtG.Rows[i]["bigUnitQuantity"].ToString());
                    grid1["littleUnitQuantity", i].Tag = dtG.Rows[i]["littleUnitQuantity"];
                    grid1["littleUnitQuantity", i].Value = Public.Class1.money(dtG.Rows[i]["littleUnitQuantity"].ToString());
                    try { grid1["uniqPrice", i].Tag = dtG.Rows[i]["uniqPrice"]; grid1["uniqPrice", i].Value = Public.Class1.money(dtG.Rows[i]["uniqPrice"].ToString()); } catch { }
                    try { grid1["totalPrice1", i].Tag = dtG.Rows[i]["totalPrice1"]; grid1["totalPrice1", i].Value = Public.Class1.money(dtG.Rows[i]["totalPrice1"].ToString()); } catch { }
                    try { grid1["takhfifType", i].Tag = dtG.Rows[i]["takhfifType"].ToString(); grid1["takhfifType", i].Value = dtG.Rows[i]["takhfifType"].ToString(); } catch { }
                    try { grid1["takhfifPrice", i].Tag = dtG.Rows[i]["takhfifPrice"]; grid1["takhfifPrice", i].Value = Public.Class1.money(dtG.Rows[i]["takhfifPrice"].ToString()); } catch { }
                    try { grid1["totalPrice2", i].Tag = dtG.Rows[i]["totalPrice2"]; grid1["totalPrice2", i].Value = Public.Class1.money(dtG.Rows[i]["totalPrice2"].ToString()); } catch { }
                    try { grid1["uniqPriceArzi", i].Tag = dtG.Rows[i]["uniqPriceArzi"]; grid1["uniqPriceArzi", i].Value = Public.Class1.money(dtG.Rows[i]["uniqPriceArzi"].ToString());
                        grid1["arzPrice", i].Tag = dtG.Rows[i]["arzPrice"]; grid1["arzPrice", i].Value = Public.Class1.money(dtG.Rows[i]["arzPrice"].ToString());
                    } catch { }
                    grid1["quan", i].Value = dtG.Rows[i]["quantity"];
                    try
                    {
                        if (dtG.Rows[i]["af"].ToString() == "0") { grid1["af", i].Value = "محاسبه نشود"; }
                        if (dtG.Rows[i]["af"].ToString() == "1") { grid1["af", i].Value = "محاسبه شود"; }
                        grid1["afpercent", i].Value = dtG.Rows[i]["afPercent"];
                    }
                    catch { }
                    try { grid1["hazineh", i].Tag = dtG.Rows[i]["hazineh"]; grid1["hazineh", i].Value = Public.Class1.money(dtG.Rows[i]["hazineh"].ToString()); } catch { }
                    try { grid1["totalPrice3", i].Tag = dtG.Rows[i]["totalPrice3"]; grid1["totalPrice3", i].Value = Public.Class1.money(dtG.Rows[i]["totalPrice3"].ToString()); } catch { }
                    grid1["description", i].Value = dtG.Rows[i]["description"];
                    dtG3.Dispose();
                }
                dtG2.Dispose();
            }

            SetRowNo();
            dtG.Dispose();
        }

        #region resid and havaleh Funcs
            /// <summary>
            /// Starts a factor from the resid or havaleh document whose key is residHavalehPK1 in
            /// fpCode1. The inner join means a document without body lines returns nothing, and
            /// then nothing changes.
            /// </summary>
            private void GetInfoResidHavaleh()
            {
                DataTable dt = new DataTable();
                dt = Public.DBManagement.MainAction.PublicSelect("select factorBody.pk as bodyPK,* from factorHeader inner join factorBody on factorHeader.pk = factorBody.headerCode where (factorType = 'resid' or factorType = 'havaleh') and factorHeader.fpCode =  " + fpCode1 + " and factorHeader.pk = " + residHavalehPK1);
                if (dt.Rows.Count < 1)
                {
                    
                }
                else
                {
                    // residHavalehPK1 is saved before the click and restored after it, so the
                    // click handler cannot leave it changed. residHavalehStatus is set before the
                    // click and is not restored.
                    long ref1 = residHavalehPK1;
                    residHavalehStatus = dt.Rows[0]["factorType"].ToString();
                    toolStripButton1.PerformClick();
                    residHavalehPK1 = ref1;
                    // The date picker is set to today, and the source document's date is kept
                    // separately in residHavalehDate.
                    calendar2.SetDate(Public.Class1.GetCurrentDate());
                    comboBox1.Tag = dt.Rows[0]["customerPK"].ToString();
                    residHavalehDate = dt.Rows[0]["date"].ToString();
                    comboBox1.Text = Public.Class1.GetCustomerName(Convert.ToInt64(dt.Rows[0]["customerPK"]));
                    // headerPK takes the source document's key, while status is set to "new".
                    headerPK = Convert.ToInt64(dt.Rows[0]["pk"]);
                    status = "new";

                    DataTable dt1 = new DataTable();
                    DataTable dt2 = new DataTable(); 
                    // Unlike the session path, the grid is cleared first and then gets one added
                    // row per body line.
                    grid1.Rows.Clear();
                    grid1.Rows.Add(dt.Rows.Count);                
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Product and depot are looked up by key within fpCode1, and Rows[0] is
                        // read directly, so each must exist there.
                        dt1 = Public.DBManagement.MainAction.PublicSelect("select * from products where pk = " + dt.Rows[i]["productPK"] + " and fpCode = " + fpCode1);
                        grid1["kalapk", i].Value = dt.Rows[i]["productPK"].ToString();
                        grid1["product", i].Value = dt1.Rows[0]["name"].ToString();
                        grid1["product", i].Tag = dt1.Rows[0]["code"].ToString();
                        grid1["kalaCode", i].Value = dt1.Rows[0]["code"].ToString();
                        grid1["serial", i].Value = dt1.Rows[0]["serialNo"].ToString();
                        // The pk cell carries the source body line's key through the bodyPK alias.
                        grid1["pk", i].Value = dt.Rows[i]["bodyPK"].ToString();
                        dt2 = Public.DBManagement.MainAction.PublicSelect("select * from depo where pk = " + dt.Rows[i]["depopk"] + " and fpCode = " + fpCode1);
                        grid1["anbarpk", i].Value = dt.Rows[i]["depoPK"].ToString();
                        grid1["depo", i].Value = dt2.Rows[0]["code"].ToString() + " " + dt2.Rows[0]["name"].ToString();
                        grid1["depo", i].Tag = dt2.Rows[0]["code"].ToString();
                        // GetUnitWithRow(i) runs after the product, serial and depot cells of row
                        // i are set and before the quantities are written.
                        GetUnitWithRow(i);
                        grid1["bigUnitQuantity", i].Tag = dt.Rows[i]["bigUnitQuantity"].ToString();
                        grid1["bigUnitQuantity", i].Value = Public.Class1.money(dt.Rows[i]["bigUnitQuantity"].ToString());
                        grid1["littleUnitQuantity", i].Tag = dt.Rows[i]["littleUnitQuantity"].ToString();
                        grid1["littleUnitQuantity", i].Value = Public.Class1.money(dt.Rows[i]["littleUnitQuantity"].ToString());
                    }
                    // Focus moves to comboBox1 and then to grid1, so it ends on the grid.
                    comboBox1.Focus();
                    grid1.Focus();
                    dt2.Dispose();
                    dt1.Dispose();
                }
                dt.Dispose();
            }
        #endregion
         
        #region darkhast Kharid
            /// <summary>
            /// Fills the grid from the purchase request with key darkhastKharidPK in fpCode1. Only
            /// body lines whose managerCol equals darkhastKharidCustomer are taken.
            /// </summary>
            private void GetInfoDarkhastKharid()
            {
                DataTable dt = new DataTable();
                dt = Public.DBManagement.MainAction.PublicSelect("select DKBody.pk as bodyPK,* from DKHeader inner join DKBody on DKHeader.pk = DKBody.headerPK where dkbody.managerCol = " + darkhastKharidCustomer + " and DKHeader.fpCode =  " + fpCode1 + " and DKHeader.pk = " + darkhastKharidPK);
                if (dt.Rows.Count < 1)
                {

                }
                else
                {
                    toolStripButton1.PerformClick();
                    // The customer comes from darkhastKharidCustomer, and comboBox1 is then
                    // disabled so the user cannot change it for these lines.
                    comboBox1.Tag = darkhastKharidCustomer;
                    comboBox1.Text = Public.Class1.GetCustomerName(darkhastKharidCustomer);
                    DataTable dt3 = new DataTable();
                    dt3 = Public.DBManagement.MainAction.PublicSelect("select code from dkheader where pk = " + darkhastKharidPK + " and fpCode =" + fpCode1);
                    if (dt3.Rows.Count > 0)
                    {
                        // The request's code is stored in darkhastKharidBtn.Tag; if no code is
                        // found, the Tag keeps its earlier value.
                        darkhastKharidBtn.Tag = dt3.Rows[0]["code"].ToString();
                    }
                    comboBox1.Enabled = false;
                    DataTable dt1 = new DataTable();
                    // Rows are added without clearing first, so the grid holds whatever the click
                    // left plus one row per line.
                    grid1.Rows.Add(dt.Rows.Count);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        dt1 = Public.DBManagement.MainAction.PublicSelect("select * from products where pk = " + dt.Rows[i]["productPK"] + " and fpCode = " + fpCode1);
                        grid1["kalapk", i].Value = dt.Rows[i]["productPK"].ToString();
                        grid1["product", i].Value = dt1.Rows[0]["name"].ToString();
                        grid1["product", i].Tag = dt1.Rows[0]["code"].ToString();
                        grid1["kalaCode", i].Value = dt1.Rows[0]["code"].ToString();
                        grid1["serial", i].Value = dt1.Rows[0]["serialNo"].ToString();
                        grid1["littleUnitQuantity", i].Tag = dt.Rows[i]["littleUnitQuantity"].ToString();
                        grid1["littleUnitQuantity", i].Value = Public.Class1.money(dt.Rows[i]["littleUnitQuantity"].ToString());
                        grid1["bigUnitQuantity", i].Tag = dt.Rows[i]["bigUnitQuantity"].ToString();
                        grid1["bigUnitQuantity", i].Value = Public.Class1.money(dt.Rows[i]["bigUnitQuantity"].ToString());

                        DataTable dt2 = new DataTable();
                        // The unit price comes from darkhastkharidCols, matched on request,
                        // product and the line's managerCol. With no match, uniqPrice stays empty.
                        dt2 = Public.DBManagement.MainAction.PublicSelect("select price from darkhastkharidCols where fpCode = " + fpCode1 + " and sanadPK = " + darkhastKharidPK + " and productPK = " + dt.Rows[i]["productPK"] + " and colPK = " + dt.Rows[i]["managerCol"]);
                        if (dt2.Rows.Count > 0)
                        {
                            grid1["uniqPrice", i].Tag = dt2.Rows[0]["price"];
                            grid1["uniqPrice", i].Value = Public.Class1.money(dt2.Rows[0]["price"].ToString());
                        }
                        // GetUnitWithRow(i) runs after the product, quantity and price cells of
                        // row i are set.
                        GetUnitWithRow(i);
                        dt2.Dispose();
                    }
                    // darkhastKharidPK is reset to 0 once lines are loaded, so the request key is
                    // not reused later. It is not reset when no lines matched.
                    darkhastKharidPK = 0;
                    grid1.Focus();
                    dt1.Dispose();
                    dt3.Dispose();
                }
                dt.Dispose();
            }
        #endregion
    }
}
