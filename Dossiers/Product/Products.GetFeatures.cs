/*
 * Serializes the feature rows of grid8 into one delimited string, reading each row's name, price
 * and arz cells and taking ids from cell Tags and text from cell Values; rows without a name Tag
 * are left out.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using Public;

namespace Dossiers.Product
{
    public partial class Products : Form
    {
        private string GetFeatures()
        {
            string res = string.Empty;
            if (grid8.Rows.Count > 0)
            {
                string arz = string.Empty;
                string arzPrice = string.Empty;
                for (int i = 0; i < grid8.Rows.Count; i++)
                {
                    // Only rows whose name8 cell carries a non-empty Tag are written out.
                    if (grid8["name8", i].Tag != null)
                    {
                        if (grid8["name8", i].Tag.ToString() != string.Empty)
                        {
                           
                                // Both arz values are reset here for every row, so a row without
                                // an arz Tag never reuses the previous row's values.
                                if (grid8["arz8", i].Tag == null)
                                {
                                    arz = string.Empty;
                                    arzPrice = string.Empty;
                                }
                                else
                                {
                                    arz = grid8["arz8", i].Value.ToString();
                                    arzPrice = grid8["arz8", i].Tag.ToString();
                                }
                                // With name Tag 3, name Value Color, price Tag 5, no arz Tag and
                                // arzprice Tag 0, this appends #%#f3#nameColor#f#p5#p#$--0#$#%.
                                res += "#%#" + "f" + grid8["name8", i].Tag.ToString() + "#name" + grid8["name8", i].Value.ToString() + "#f#" + "p" + grid8["price8", i].Tag.ToString() + "#p#" + "$" + arzPrice + "-" + arz + "-" + grid8["arzprice8", i].Tag.ToString() + "#$#" + "%";
                            
                        }
                    }
                }
            }
            // This is empty when the grid has no rows or no row qualifies.
            return res;
        }
    }
}
