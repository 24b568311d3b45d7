/*
 * Computes cost and sale-price figures for several product kinds and builds factor numbers and
 * project codes, reading coefficients through MainAction.PublicSelect filtered by the shared
 * PublicVars.fpCode. Higher-level totals call lower-level calculators, and each of those runs its
 * own select, so one total can issue many queries against the same row. The flat-argument methods
 * read coefficients from cylaNoZarayeb and dibatszarayeb, the Orders methods read a per-product
 * row from cylaNoProductsOrders keyed by productPK and revisionCode, and the HN and Tab methods
 * use only their arguments. A missing row gives 0 in some methods and an exception on Rows[0] in
 * others.
 */
using Public.DBManagement;
using System;
using System.Data;
using System.Linq;


namespace Customization.CylaNo
{
    /// <summary>
    /// Holds only static methods and no fields; the one piece of state they share is the global
    /// PublicVars.fpCode spliced into every query.
    /// </summary>
    public class CostCalculator
    {
        /// <summary>
        /// Returns a prefixed yearly sequence number such as "T" plus the first four characters of
        /// year, a dash and a counter. Example: if the highest stored code for the year is 41 and
        /// projectType is "tab", the result is "T" + year.Substring(0, 4) + "-42". A null
        /// factorType or projectType throws on ToLower, and year must have at least four characters
        /// for Substring.
        /// </summary>
        public static string maxNumberFactor(string factorType ,string projectType ,string year,long factorCode)
        {
            // Only the "pishfactorforoosh" type, matched in any letter case, gets a number; every
            // other type skips the query and returns an empty string.
            if (factorType.ToLower() == "pishfactorforoosh")
            {
                long number;
                DataTable dtFactorHeader = new DataTable();
                // The year range is a string comparison on the date column from year + "/01/01" to
                // year + "/12/29"; single quotes in factorType and year are doubled so each value
                // stays inside its SQL literal.
                dtFactorHeader = Public.DBManagement.MainAction.PublicSelect(@"select max (code) as maxNum from factorHeader where factorType = '"+factorType.Replace("'", "''")+"' and date >= '"+year.Replace("'", "''")+"/01/01' and date <= '"+year.Replace("'", "''")+"/12/29' and  fpCode = "+ Public.PublicVars.fpCode);
                try
                {
                    // A max over no matching rows still returns one row, with maxNum as DBNull,
                    // and Convert.ToInt64 throws on that, so the catch starts the count at 1; an
                    // empty table throws on Rows[0] and lands there too.
                    number = Convert.ToInt64(dtFactorHeader.Rows[0]["maxNum"]);
                    number++;
                }
                catch
                {
                    number = 1;
                }
                // A positive factorCode replaces the computed next number, which keeps an existing
                // factor's number when it is rebuilt; the query above still runs.
                if (factorCode > 0)
                    number = factorCode;
                string num = string.Empty;
                
                // These four names match in any letter case and get the "P" prefix; "bazoo" also
                // matches the check further down, which runs later and overwrites the prefix with
                // "B".
                if(projectType.ToLower() == "pooshsabet" || projectType.ToLower() == "pooshmot" || projectType.ToLower() == "matis" || projectType.ToLower() == "bazoo")
                {
                    num = "P"+ year.Substring(0, 4)+"-"+number;
                }
                // "order" and "tab" are compared with exact case, so "Order" or "Tab" leaves num
                // empty.
                if (projectType == "order")
                {
                    num = "S"+ year.Substring(0, 4) + "-" + number;
                }
                if (projectType == "tab")
                {
                    num = "T"+ year.Substring(0, 4) + "-" + number;
                }
                // Because this check is exact-case, "bazoo" ends with "B" while "Bazoo" keeps the
                // "P" set by the case-insensitive check above.
                if (projectType == "bazoo")
                {
                    num = "B"+ year.Substring(0, 4) + "-" + number;
                }

                // A projectType matching none of the checks returns an empty string.
                return num;
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Plain width times length with no database read; PerimeterCalc, CoveredFloorAreCalc,
        /// Iron2Calc and Price1Calc all build on it.
        /// </summary>
        public static double AreaCalc(double width , double length)
        {
            return width * length;
        }
        /// <summary>
        /// The result is (width + length) times zaribPerimeter from cylaNoZarayeb for the current
        /// fpCode. A coefficient of 2 gives the ordinary rectangle perimeter. With no coefficient
        /// row, Rows[0] throws.
        /// </summary>
        public static double PerimeterCalc(double width, double length)
        {
            DataTable dtPerimeter = new DataTable();
            dtPerimeter = Public.DBManagement.MainAction.PublicSelect(@"select zaribPerimeter from cylaNoZarayeb where fpCode = " + Public.PublicVars.fpCode);
            return (width + length) * Convert.ToDouble(dtPerimeter.Rows[0]["zaribPerimeter"]);
        }
        /// <summary>
        /// Returns area * surfaceFactor * zarib1CoveredFloor + perimeter * zarib2CoveredFloor.
        /// Example: width 2, length 3, surfaceFactor 1.1, zarib1 1, zarib2 0.5 and a perimeter
        /// coefficient of 2 give 6 * 1.1 * 1 + 10 * 0.5 = 11.6. PerimeterCalc runs a second select,
        /// and a missing cylaNoZarayeb row throws on Rows[0].
        /// </summary>
        public static double CoveredFloorAreCalc(double width,double length,double surfaceFactor)
        {
            DataTable dtZarib = new DataTable();
            dtZarib = Public.DBManagement.MainAction.PublicSelect(@"select zarib1CoveredFloor,zarib2CoveredFloor from cylaNoZarayeb where fpCode = " + Public.PublicVars.fpCode);
            return AreaCalc(width,length) * surfaceFactor * Convert.ToDouble(dtZarib.Rows[0]["zarib1CoveredFloor"]) + PerimeterCalc(width,length) * Convert.ToDouble(dtZarib.Rows[0]["zarib2CoveredFloor"]);
        }
        /// <summary>
        /// Converts a fabric price to the local figure as fabricPriceEuro * euro * zaribFabricPrice
        /// from dibatszarayeb. Example: 10 * 4 * 1.5 = 60. With no row the result is 0.
        /// </summary>
        public static double FabricPriceToman(double fabricPriceEuro)
        {
            double euro = 0;
            DataTable dtZarib = new DataTable();
            dtZarib = Public.DBManagement.MainAction.PublicSelect(@"select zaribFabricPrice,euro from dibatszarayeb where fpCode = " + Public.PublicVars.fpCode);
            if (dtZarib.Rows.Count < 1)
                euro = 0;
            else
                euro = Convert.ToDouble(dtZarib.Rows[0]["euro"]);
            // The row count is tested again here, so the euro value stored above is not read by
            // the return expression.
            return dtZarib.Rows.Count < 1 ? 0 : fabricPriceEuro * euro * Convert.ToDouble(dtZarib.Rows[0]["zaribFabricPrice"]);
        }
        /// <summary>
        /// Unit fabric price times covered floor area; a missing dibatszarayeb row zeroes the
        /// result, but a missing cylaNoZarayeb row still throws inside CoveredFloorAreCalc.
        /// </summary>
        public static double BuyingFabricCalc(double width,double length,double surfaceFactor,double fabricPriceEuro)
        {
            return FabricPriceToman(fabricPriceEuro) * CoveredFloorAreCalc(width,length,surfaceFactor);
        }
        /// <summary>
        /// Fabrication cost is area * surfaceFactor * fabrication_m2, using the caller's rate with
        /// no database read.
        /// </summary>
        public static double FabricationCalc(double width,double length,double surfaceFactor,double fabrication_m2)
        {
            return AreaCalc(width,length) * surfaceFactor * fabrication_m2; 
        }
        public static double Iron2Calc(double width,double length,double iron1)
        {
            return AreaCalc(width,length) * iron1;
        }
        /// <summary>
        /// Returns area * iron1 * ironConstruction from dibatszarayeb; with no row ironConstruction
        /// stays 0, so the whole iron price is 0.
        /// </summary>
        public static double PriceIronCalc(double width, double length, double iron1)
        {
            double ironConstruction = 0;
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect(@"select ironConstruction from dibatszarayeb where fpCode = "+Public.PublicVars.fpCode);
            if (dt.Rows.Count < 1)
                ironConstruction = 0;
            else
                ironConstruction = Convert.ToDouble(dt.Rows[0]["ironConstruction"]);
            return Iron2Calc(width,length,iron1) * ironConstruction;
        }
        /// <summary>
        /// Sum of fabric purchase, fabrication, iron and the accessories amount passed in; each
        /// term runs its own queries, so several selects are issued per call.
        /// </summary>
        public static double SumTomanCalc(double width,double length,double surfaceFactor,double fabricPriceEuro,double fabrication_m2,double iron1,double priceAccessories)
        {
            return BuyingFabricCalc(width,length,surfaceFactor,fabricPriceEuro) + FabricationCalc(width,length,surfaceFactor,fabrication_m2) + PriceIronCalc(width,length,iron1) + priceAccessories;
        }
        /// <summary>
        /// Multiplies the cost sum by zaribBenefit from dibatszarayeb and rounds with Math.Round,
        /// whose default sends halves to the even integer (2.5 becomes 2). The multiplier comes
        /// from the table, not a fixed thirty percent, and a missing row throws on Rows[0].
        /// </summary>
        public static double Benefit30PercentCalc(double width,double length,double surfaceFactor,double fabricPriceEuro,double fabrication_m2,double iron1,double priceAccessories)
        {
            DataTable dtZarib = new DataTable();
            dtZarib = Public.DBManagement.MainAction.PublicSelect(@"select zaribBenefit from dibatszarayeb where fpCode = "+Public.PublicVars.fpCode);
            return Math.Round(SumTomanCalc(width,length,surfaceFactor,fabricPriceEuro,fabrication_m2,iron1,priceAccessories) * Convert.ToDouble(dtZarib.Rows[0]["zaribBenefit"]));
        }
        /// <summary>
        /// Per-unit-area price: the rounded total divided by area; since these are doubles, a zero
        /// area yields Infinity or NaN instead of an exception.
        /// </summary>
        public static double Price1Calc(double width,double length,double surfaceFactor,double fabricPriceEuro,double fabrication_m2,double iron1,double priceAccessories)
        {
            return Benefit30PercentCalc(width,length,surfaceFactor,fabricPriceEuro,fabrication_m2,iron1,priceAccessories) / AreaCalc(width,length);
        }
        /// <summary>
        /// Returns the same value as Benefit30PercentCalc.
        /// </summary>
        public static double FinalPriceCalc(double width,double length,double surfaceFactor,double fabricPriceEuro,double fabrication_m2,double iron1,double priceAccessories)
        {
            return Benefit30PercentCalc(width,length,surfaceFactor,fabricPriceEuro,fabrication_m2,iron1,priceAccessories);
        }
        public static double OrdersAreaCalc(long productPK,double length,double width,long revisionCode)
        {
            
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect(@"select area from cylaNoProductsOrders where fpCode = " + Public.PublicVars.fpCode + " and revisionCode = "+revisionCode+ " and productPK = " +productPK);
            if (dt.Rows.Count>0)
            {
                if (Convert.ToDouble(dt.Rows[0]["area"])>0)
                {
                    return Convert.ToDouble(dt.Rows[0]["area"]);
                }
                else
                {
                    return length * width;
                }
            }
            else
            {
                return length * width;
            }
        }

        /// <summary>
        /// Same rule as OrdersAreaCalc for the perimeter: a positive stored Circumambient wins,
        /// otherwise (length + width) * 2. The fallback uses a fixed 2, not the zaribPerimeter
        /// coefficient that PerimeterCalc reads.
        /// </summary>
        public static double OrdersCircumambientCalc(long productPK, double length, double width,long revisionCode)
        {
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect(@"select Circumambient from cylaNoProductsOrders where fpCode = " + Public.PublicVars.fpCode + " and revisionCode =  "+revisionCode+" and productPK = " + productPK);
            if (dt.Rows.Count>0)
            {
                if (Convert.ToDouble(dt.Rows[0]["Circumambient"])>0)
                {
                    return Convert.ToDouble(dt.Rows[0]["Circumambient"]);
                }
                else
                {
                    return (length + width) * 2;
                }
            }
            else
            {
                return (length + width) * 2;
            }
        }
        /// <summary>
        /// Returns the order area unchanged.
        /// </summary>
        public static double OrdersCoveredFloorAreM2_2Calc(long productPK,double length, double width, long revisionCode)
        {
            return OrdersAreaCalc(productPK, length, width, revisionCode);
        }
        /// <summary>
        /// Surface quantity is order area times surfaceFactor; a NULL factor or a missing row gives
        /// 0 instead of throwing. Example: area 6 and factor 1.2 give 7.2.
        /// </summary>
        public static double OrdersSurfaceSURM2Calc(long productPK, double length, double width, long revisionCode)
        {
            
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect(@"select surfaceFactor from cylaNoProductsOrders where fpCode = "+ Public.PublicVars.fpCode+" and revisionCode = "+revisionCode+ " and productPK = " + productPK);
            if (dt.Rows.Count>0)
            {
                if (dt.Rows[0]["surfaceFactor"] != DBNull.Value)
                {
                    return OrdersCoveredFloorAreM2_2Calc(productPK, length, width, revisionCode) * Convert.ToDouble(dt.Rows[0]["surfaceFactor"]);
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Applies wastagefactor to the surface quantity; a NULL, zero or missing factor gives 0.
        /// Example: surface 7.2 with factor 1.1 gives 7.92.
        /// </summary>
        public static double OrdersM2Calc(long productPK, double length, double width, long revisionCode)
        {
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect(@"select wastagefactor from cylaNoProductsOrders where fpCode = "+Public.PublicVars.fpCode+" and revisionCode = "+revisionCode+ " and productPK = " + productPK);
            if (dt.Rows.Count>0)
            {
                if (dt.Rows[0]["wastagefactor"] != DBNull.Value)
                {
                    if (Convert.ToDouble(dt.Rows[0]["wastagefactor"]) != 0)
                    {
                        return OrdersSurfaceSURM2Calc(productPK, length, width, revisionCode) * Convert.ToDouble(dt.Rows[0]["wastagefactor"]);
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
            
        }
        /// <summary>
        /// Perimeter-based quantity: order perimeter times acfdae, with 0 for a NULL value or a
        /// missing row.
        /// </summary>
        public static double OrdersACFDAECalc(long productPK, double length, double width, long revisionCode)
        {
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect(@"select acfdae from cylaNoProductsOrders where fpCode = " + Public.PublicVars.fpCode + " and revisionCode = "+revisionCode+" and productPK = " + productPK);
            if (dt.Rows.Count>0)
            {
                if (dt.Rows[0]["acfdae"] != DBNull.Value)
                {
                    return OrdersCircumambientCalc(productPK, length, width, revisionCode) * Convert.ToDouble(dt.Rows[0]["acfdae"]);
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Material quantity is the wasted surface plus the perimeter quantity. Example: 7.92 + 10
        /// * 0.3 = 10.92.
        /// </summary>
        public static double OrdersSalesPriceMaterialCalc(long productPK, double length, double width , long revisionCode)
        {
            return OrdersM2Calc(productPK, length, width, revisionCode)+ OrdersACFDAECalc(productPK, length, width, revisionCode);
        }
        /// <summary>
        /// Returns OrdersSalesPriceMaterialCalc unchanged.
        /// </summary>
        public static double OrdersCoveredFloorAreM2Calc(long productPK, double length, double width, long revisionCode)
        {
            return OrdersSalesPriceMaterialCalc(productPK, length, width, revisionCode);
        }
        /// <summary>
        /// Unit fabric price is fabricPriceEuro * euro * (1 + additionalCosts), written out as two
        /// products. Example: 10 * 4 + 10 * 4 * 0.25 = 50. Any NULL among the three columns throws;
        /// a missing row gives 0.
        /// </summary>
        public static double OrdersFabricPriceTomanCalc(long productPK, long revisionCode)
        {
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect(@"select additionalCosts,fabricPriceEuro,euro from cylaNoProductsOrders where fpCode = " + Public.PublicVars.fpCode + " and revisionCode = "+revisionCode+" and productPK = " + productPK);
            if (dt.Rows.Count>0)
            {
                return Convert.ToDouble(dt.Rows[0]["fabricPriceEuro"]) * Convert.ToDouble(dt.Rows[0]["euro"]) + Convert.ToDouble(dt.Rows[0]["fabricPriceEuro"]) * Convert.ToDouble(dt.Rows[0]["euro"]) * Convert.ToDouble(dt.Rows[0]["additionalCosts"]);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Material quantity times unit fabric price; each factor queries the order row separately.
        /// </summary>
        public static double OrdersBuyingFabricCalc(long productPK, double length, double width, long revisionCode)
        {
            return OrdersSalesPriceMaterialCalc(productPK, length, width, revisionCode) * OrdersFabricPriceTomanCalc(productPK, revisionCode);
        }
        /// <summary>
        /// Fabrication cost is fabricationm2 times surface quantity; a missing row gives 0 without
        /// running the surface query.
        /// </summary>
        public static double OrdersFabricationCalc(long productPK, double length, double width, long revisionCode)
        {
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect(@"select fabricationm2 from cylaNoProductsOrders where fpCode = " + Public.PublicVars.fpCode + " and revisionCode = "+revisionCode+" and productPK = " + productPK);
            if (dt.Rows.Count>0)
            {
                return Convert.ToDouble(dt.Rows[0]["fabricationm2"]) * OrdersSurfaceSURM2Calc(productPK, length, width, revisionCode);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Fabric purchase plus fabrication, with both terms computed inline instead of calling
        /// OrdersBuyingFabricCalc and OrdersFabricationCalc.
        /// </summary>
        public static double OrdersFabricPlusFabricationTomanCalc(long productPK, double length, double width, long revisionCode)
        {
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect(@"select fabricationm2 from cylaNoProductsOrders where fpCode = " + Public.PublicVars.fpCode + " and revisionCode = "+revisionCode+" and productPK = " + productPK);
            if (dt.Rows.Count>0)
            {
                return OrdersSalesPriceMaterialCalc(productPK, length, width, revisionCode) * OrdersFabricPriceTomanCalc(productPK, revisionCode) + Convert.ToDouble(dt.Rows[0]["fabricationm2"])* OrdersSurfaceSURM2Calc(productPK, length, width, revisionCode);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// The same fabric-plus-fabrication total divided by order area, so it yields a price per
        /// unit area.
        /// </summary>
        public static double OrdersFabricPlusFabricationTomanM2Calc(long productPK, double length, double width, long revisionCode)
        {
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect(@"select fabricationm2 from cylaNoProductsOrders where fpCode = " + Public.PublicVars.fpCode + " and revisionCode = "+revisionCode+" and productPK = " + productPK);
            if (dt.Rows.Count>0)
            {
                return (OrdersSalesPriceMaterialCalc(productPK, length, width, revisionCode) * OrdersFabricPriceTomanCalc(productPK, revisionCode) + Convert.ToDouble(dt.Rows[0]["fabricationm2"])* OrdersSurfaceSURM2Calc(productPK, length, width, revisionCode))/OrdersAreaCalc(productPK, length, width, revisionCode);
            }
            else
            {
                return 0;
            }

        }
        /// <summary>
        /// Adds ironRaw, manufacturingWages, supervision and paint into one iron construction rate;
        /// a NULL in any of them throws.
        /// </summary>
        public static double OrdersIronCunstructionCalc(long productPK,long revisionCode)
        {
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect(@"select ironRaw,manufacturingWages,supervision,paint from cylaNoProductsOrders where fpCode = " + Public.PublicVars.fpCode+" and revisionCode = "+revisionCode+"  and productPK = " + productPK );
            if (dt.Rows.Count>0)
            {
                return Convert.ToDouble(dt.Rows[0]["ironRaw"]) + Convert.ToDouble(dt.Rows[0]["manufacturingWages"]) + Convert.ToDouble(dt.Rows[0]["supervision"]) + Convert.ToDouble(dt.Rows[0]["paint"]);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// ironWeightKilooSQ times order area gives the total iron weight.
        /// </summary>
        public static double OrdersIronWeightKilooCalc(long productPK, double length, double width, long revisionCode)
        {
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect(@"select ironWeightKilooSQ from cylaNoProductsOrders where fpCode = "+Public.PublicVars.fpCode+" and revisionCode = "+revisionCode+" and productPK = " + productPK);
            if (dt.Rows.Count > 0)
            {
                return Convert.ToDouble(dt.Rows[0]["ironWeightKilooSQ"]) * OrdersAreaCalc(productPK,length,width,revisionCode);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Iron price is weight per unit area * construction rate * area. Example: 20 * 3 * 6 =
        /// 360.
        /// </summary>
        public static double OrdersPriceIronTomanCalc(long productPK, double length, double width, long revisionCode)
        {
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect(@"select ironWeightKilooSQ from cylaNoProductsOrders where fpCode = "+Public.PublicVars.fpCode+" and revisionCode = "+revisionCode+" and productPK = " + productPK);
            if (dt.Rows.Count > 0)
            {
                return Convert.ToDouble(dt.Rows[0]["ironWeightKilooSQ"]) * OrdersIronCunstructionCalc(productPK, revisionCode) * OrdersAreaCalc(productPK, length, width, revisionCode);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Same as OrdersPriceIronTomanCalc without the area factor, so a price per unit area.
        /// </summary>
        public static double OrdersPriceIronTomanSQCalc(long productPK, double length, double width, long revisionCode)
        {
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect(@"select ironWeightKilooSQ from cylaNoProductsOrders where fpCode = "+Public.PublicVars.fpCode+" and revisionCode = "+revisionCode+" and productPK = " + productPK);
            if (dt.Rows.Count > 0)
            {
                return Convert.ToDouble(dt.Rows[0]["ironWeightKilooSQ"]) * OrdersIronCunstructionCalc(productPK, revisionCode);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Divides the iron weight value by AccessoriesWeightKilooSQ; a zero denominator gives
        /// Infinity or NaN, since these are doubles.
        /// </summary>
        public static double OrdersAccessoriesKilooSQCalc(long productPK, double length, double width, long revisionCode)
        {
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect(@"select ironWeightKilooSQ,AccessoriesWeightKilooSQ from cylaNoProductsOrders where fpCode = "+Public.PublicVars.fpCode+" and revisionCode = "+revisionCode+" and productPK = " + productPK);
            if (dt.Rows.Count>0)
            {
                return Convert.ToDouble(dt.Rows[0]["ironWeightKilooSQ"]) / Convert.ToDouble(dt.Rows[0]["AccessoriesWeightKilooSQ"]);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Accessories price is that ratio * construction rate * area, parallel to the iron price
        /// above.
        /// </summary>
        public static double OrdersPriceAccessoriesTomanCalc(long productPK, double length, double width, long revisionCode)
        {
            return OrdersAccessoriesKilooSQCalc(productPK, length, width, revisionCode) * OrdersIronCunstructionCalc(productPK, revisionCode) * OrdersAreaCalc(productPK, length, width, revisionCode);
        }
        /// <summary>
        /// Per-unit-area form of the accessories price, without the area factor.
        /// </summary>
        public static double OrdersPriceAccessoriesTomanSQCalc(long productPK, double length, double width, long revisionCode)
        {
            return OrdersAccessoriesKilooSQCalc(productPK, length, width, revisionCode) * OrdersIronCunstructionCalc(productPK, revisionCode);
        }
        /// <summary>
        /// Engineering cost is EngineeringEuro times the Euro rate on the same order row; a missing
        /// row gives 0.
        /// </summary>
        public static double OrdersEngineeringTomanCalc(long productPK, double length, double width, long revisionCode)
        {
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect(@"select EngineeringEuro,Euro from cylaNoProductsOrders where fpCode = "+Public.PublicVars.fpCode+" and revisionCode = "+revisionCode+" and productPK = " + productPK);
            if (dt.Rows.Count > 0)
            {
                return Convert.ToDouble(dt.Rows[0]["EngineeringEuro"]) * Convert.ToDouble(dt.Rows[0]["Euro"]);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Installation total is the five cost columns added and then raised by zaribBenefit, that
        /// is sum * (1 + zaribBenefit). Example: costs adding to 100 with zaribBenefit 0.2 give
        /// 120.
        /// </summary>
        public static double OrdersTotalInstallationCalc(long productPK, long revisionCode)
        {
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect(@"select wage,HotelAndFood,PersonalCommuting,transportation,Crane,zaribBenefit from cylaNoProductsOrders where fpCode = " + Public.PublicVars.fpCode + " and revisionCode = "+revisionCode + " and productPK = " + productPK);
            if (dt.Rows.Count>0)
            {
                return Convert.ToDouble(dt.Rows[0]["wage"]) + Convert.ToDouble(dt.Rows[0]["HotelAndFood"]) + Convert.ToDouble(dt.Rows[0]["PersonalCommuting"]) + Convert.ToDouble(dt.Rows[0]["transportation"]) + Convert.ToDouble(dt.Rows[0]["Crane"]) + (Convert.ToDouble(dt.Rows[0]["wage"]) + Convert.ToDouble(dt.Rows[0]["HotelAndFood"]) + Convert.ToDouble(dt.Rows[0]["PersonalCommuting"]) + Convert.ToDouble(dt.Rows[0]["transportation"]) + Convert.ToDouble(dt.Rows[0]["Crane"])) * Convert.ToDouble(dt.Rows[0]["zaribBenefit"]);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Divides the full order total by area. The numerator repeats the terms of
        /// OrdersTotalTCalc inline, so a change to either formula must be mirrored in the other to
        /// keep the two consistent.
        /// </summary>
        public static double OrdersPerSQCalc(long productPK, double length, double width, long revisionCode)
        {
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect(@"select fabricationM2,ironWeightKilooSQ,EngineeringEuro,euro,Surveying,PerliminaryDesign,EngineeringInsurance from cylaNoProductsOrders where fpCode = " + Public.PublicVars.fpCode + " and revisionCode = "+revisionCode+" and productPK = " + productPK);
            if (dt.Rows.Count>0)
            {
                // Terms in order: fabric purchase, fabrication, iron price, accessories price,
                // engineering, then surveying, preliminary design and engineering insurance as
                // flat amounts; OrdersAreaCalc and OrdersIronCunstructionCalc each run several
                // times.
                return (OrdersSalesPriceMaterialCalc(productPK, length, width, revisionCode) * OrdersFabricPriceTomanCalc(productPK, revisionCode) + Convert.ToDouble(dt.Rows[0]["fabricationM2"]) * OrdersSurfaceSURM2Calc(productPK, length, width, revisionCode) + Convert.ToDouble(dt.Rows[0]["ironWeightKilooSQ"]) * OrdersIronCunstructionCalc(productPK, revisionCode) * OrdersAreaCalc(productPK, length, width, revisionCode) + OrdersAccessoriesKilooSQCalc(productPK, length, width, revisionCode) * OrdersIronCunstructionCalc(productPK, revisionCode)* OrdersAreaCalc(productPK, length, width, revisionCode) + Convert.ToDouble(dt.Rows[0]["EngineeringEuro"]) * Convert.ToDouble(dt.Rows[0]["euro"]) +Convert.ToDouble(dt.Rows[0]["Surveying"])+Convert.ToDouble(dt.Rows[0]["PerliminaryDesign"])+Convert.ToDouble(dt.Rows[0]["EngineeringInsurance"]))/OrdersAreaCalc(productPK, length, width, revisionCode);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Full order total before discount and installation, built from the same terms as
        /// OrdersPerSQCalc without the final division.
        /// </summary>
        public static double OrdersTotalTCalc(long productPK, double length, double width, long revisionCode)
        {
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect(@"select fabricationM2,ironWeightKilooSQ,EngineeringEuro,euro,Surveying,PerliminaryDesign,EngineeringInsurance from cylaNoProductsOrders where fpCode = " + Public.PublicVars.fpCode + " and revisionCode = "+revisionCode+" and productPK = " + productPK);
            if (dt.Rows.Count>0)
            {
                return OrdersSalesPriceMaterialCalc(productPK, length, width, revisionCode) * OrdersFabricPriceTomanCalc(productPK, revisionCode) + Convert.ToDouble(dt.Rows[0]["fabricationM2"]) * OrdersSurfaceSURM2Calc(productPK, length, width, revisionCode) + Convert.ToDouble(dt.Rows[0]["ironWeightKilooSQ"]) * OrdersIronCunstructionCalc(productPK, revisionCode) * OrdersAreaCalc(productPK, length, width, revisionCode) + OrdersAccessoriesKilooSQCalc(productPK, length, width, revisionCode) * OrdersIronCunstructionCalc(productPK, revisionCode) * OrdersAreaCalc(productPK, length, width, revisionCode) + Convert.ToDouble(dt.Rows[0]["EngineeringEuro"]) * Convert.ToDouble(dt.Rows[0]["euro"]) + Convert.ToDouble(dt.Rows[0]["Surveying"]) + Convert.ToDouble(dt.Rows[0]["PerliminaryDesign"]) + Convert.ToDouble(dt.Rows[0]["EngineeringInsurance"]);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Applies zaribTotalTDiscount as a multiplier on the total, so 0.9 keeps 90 percent of it;
        /// a missing row gives 0.
        /// </summary>
        public static double OrdersTotalTDiscountCalc(long productPK, double length, double width, long revisionCode)
        {
            DataTable dt = new DataTable();
            dt = Public.DBManagement.MainAction.PublicSelect(@"select zaribTotalTDiscount from cylaNoProductsOrders where fpCode = " + Public.PublicVars.fpCode + " and revisionCode = "+revisionCode+" and productPK = " + productPK);
            if (dt.Rows.Count > 0)
            {
                return OrdersTotalTCalc(productPK, length, width, revisionCode) * Convert.ToDouble(dt.Rows[0]["zaribTotalTDiscount"]);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Discounted total per unit area.
        /// </summary>
        public static double OrdersPerSQDiscountCalc(long productPK, double length, double width, long revisionCode)
        {
            return OrdersTotalTDiscountCalc(productPK, length, width, revisionCode) / OrdersAreaCalc(productPK, length, width, revisionCode); 
        }
        /// <summary>
        /// Installation is added after the discount, so the discount factor never reduces
        /// installation costs.
        /// </summary>
        public static double OrdersTotalTWithInstallationCalc(long productPK, double length, double width, long revisionCode)
        {
            return OrdersTotalInstallationCalc(productPK,revisionCode) + OrdersTotalTDiscountCalc(productPK, length, width, revisionCode);
        }
        /// <summary>
        /// The installed, discounted total divided by order area.
        /// </summary>
        public static double OrdersPerSQWithInstallationCalc(long productPK, double length, double width, long revisionCode)
        {
            return OrdersTotalTWithInstallationCalc(productPK, length, width, revisionCode) / OrdersAreaCalc(productPK, length, width, revisionCode);
        }
        /// <summary>
        /// Person-days: person times day, the base for the salary, food and transport amounts
        /// below.
        /// </summary>
        public static double HNDayPersonCalc(double person,double day)
        {
            return day * person;
        }
        public static double HNSalaryCalc(double person,double day,double hnSalary)
        {
            return HNDayPersonCalc(person, day) * hnSalary;
        }
        public static double HNFoodCalc(double person, double day, double hnFood)
        {
            return HNDayPersonCalc(person, day) * hnFood;
        }
        public static double HNTransportCalc(double person, double day, double hnTransport)
        {
            return HNDayPersonCalc(person, day) * hnTransport;
        }
        /// <summary>
        /// Per-person-day rates times person-days, plus the flat hnJarsaqil, hnBar and hnOther
        /// amounts. Example: 3 persons for 4 days is 12 person-days, so rates 10, 5 and 2 give 204
        /// before the flat amounts.
        /// </summary>
        public static double HNTotal1Calc(double person, double day, double hnTransport, double hnSalary, double hnFood, double hnJarsaqil, double hnBar, double hnOther)
        {
            return HNSalaryCalc(person, day,hnSalary) + HNFoodCalc(person,day,hnFood) + HNTransportCalc(person,day,hnTransport) + hnJarsaqil + hnBar + hnOther;
        }
        /// <summary>
        /// The profit share: the HNTotal1Calc sum recomputed inline and multiplied by zaribSood.
        /// </summary>
        public static double HNSoodCalc(double person, double day, double hnTransport, double hnSalary, double hnFood, double hnJarsaqil, double hnBar, double zaribSood, double hnOther)
        {
            return (HNSalaryCalc(person, day, hnSalary) + HNFoodCalc(person, day, hnFood) + HNTransportCalc(person, day, hnTransport) + hnJarsaqil + hnBar + hnOther) * zaribSood;
        }
        /// <summary>
        /// Adds the profit share to the base, giving base * (1 + zaribSood); changes to the base
        /// formula have to be made in both HNTotal1Calc and HNSoodCalc.
        /// </summary>
        public static double HNTotal2Calc(double person, double day, double hnTransport, double hnSalary, double hnFood, double hnJarsaqil, double hnBar, double zaribSood, double hnOther)
        {
            return HNTotal1Calc(person, day, hnTransport, hnSalary, hnFood, hnJarsaqil, hnBar,hnOther) + HNSoodCalc(person, day, hnTransport, hnSalary, hnFood, hnJarsaqil, hnBar, zaribSood, hnOther);
        }
        /// <summary>
        /// Applies separi to height plus width, that is separi * (height + width).
        /// </summary>
        public static double TabSepari(double separi,double height,double width)
        {
            return separi * height + separi * width;
        }
        public static double TabSoorakhkari(double kablQuantity,double soorakhkari)
        {
            return kablQuantity * soorakhkari;
        }
        public static double TabEtesalat(double kablQuantity, double etesalat)
        {
            return kablQuantity * etesalat;
        }
        public static double TabPeres(double kablQuantity, double peres)
        {
            return kablQuantity * peres;
        }
        /// <summary>
        /// Cable cost scales with width as well as with count and unit price.
        /// </summary>
        public static double TabKabl(double kablQuantity,double kabl,double width)
        {
            return kablQuantity * kabl * width;
        }
        /// <summary>
        /// Two ankers are charged for each cable.
        /// </summary>
        public static double TabAnker(double kablQuantity,double anker)
        {
            return kablQuantity * anker * 2;
        }
        /// <summary>
        /// Adds the per-cable items, the separi term and the flat jooshkari, haml and engineer
        /// amounts.
        /// </summary>
        public static double TabTotalPrice(double height,double width,double kablQuantity,double separi,double soorakhkari,double jooshkari,double etesalat,double peres,double kabl,double anker,double haml,double engineer)
        {
            return TabSepari(separi , height, width) + TabSoorakhkari(kablQuantity,soorakhkari) + jooshkari + TabEtesalat(kablQuantity,etesalat) + TabPeres(kablQuantity,peres) + TabKabl(kablQuantity,kabl,width) + TabAnker(kablQuantity,anker) + haml + engineer;
        }
        /// <summary>
        /// sood is a percentage here, unlike the multiplier coefficients elsewhere: the result is
        /// total * (1 + sood / 100). Example: total 1000 with sood 15 gives 1150.
        /// </summary>
        public static double TabFinalPrice(double height, double width, double kablQuantity, double separi, double soorakhkari, double jooshkari, double etesalat, double peres, double kabl, double anker, double haml, double engineer,double sood)
        {
            return TabTotalPrice(height, width, kablQuantity, separi, soorakhkari, jooshkari, etesalat, peres, kabl, anker, haml, engineer) * sood / 100 + TabTotalPrice(height, width, kablQuantity, separi, soorakhkari, jooshkari, etesalat, peres, kabl, anker, haml, engineer);
        }
        /// <summary>
        /// Builds a code from characters 2-3 and 5-6 of the date, then monthCode, latin and
        /// ekhtesari joined with dashes. Example: date "1234/56/78", monthCode 7, latin "AB",
        /// ekhtesari "C" give "3456-7-AB-C". An empty date is replaced by the current date, and any
        /// date shorter than seven characters throws.
        /// </summary>
        public static string CreateProjectCode(string date,string latin,string ekhtesari,long monthCode)
        {
            if (date == string.Empty)
                date = Public.CommonHelpers.GetCurrentDate();
            return date.Substring(2,2)+ date.Substring(5, 2) + "-"+monthCode + "-"+ latin + "-" +ekhtesari;
        }
        /// <summary>
        /// Returns the highest monthCode stored for this fpCode in the month containing date, or 0
        /// when date is empty or no project matches.
        /// </summary>
        public static long GetLastMonthCode(string date)
        {
            if (date != string.Empty)
            {
                DataTable dt = new DataTable();
                // The first eight characters, such as "1234/56/", get "01" and "31" appended, so
                // the string range covers every day of that month; date must have at least eight
                // characters.
                dt = Public.DBManagement.MainAction.PublicSelect(@"select max(monthCode)as maxCode from project where fpCode = "+Public.PublicVars.fpCode+" and createdate >= '"+ date.Substring(0, 8).Replace("'", "''") + "01' and createdate <= '"+ date.Substring(0, 8).Replace("'", "''") + "31'");
                if (dt.Rows.Count > 0)
                {
                    // A max over no matching rows returns one row whose value is DBNull, which
                    // maps to 0 here instead of a conversion error.
                    if (dt.Rows[0]["maxCode"] == DBNull.Value)
                        return 0;
                    else
                        return Convert.ToInt64(dt.Rows[0]["maxCode"]);
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
    }
}
