/*
 * Prints an invoice through the print template chosen for fpCode1 and handles cell events of the
 * invoice line grid grid1. PrintCustomize reads the saved template key. It then uses a dedicated
 * print routine for six known template file names, or writes the stored report bytes to a temp
 * file for the generic printer. The grid handlers show or hide the side grid grid3, fill an empty
 * zero price from totalPrice1, and turn empty quantities into "0". GetUnit fills the unit cells
 * from the product code held in the product cell's Tag. Cell Tags hold raw codes and unformatted
 * prices, while Values hold display text. dontDoActions switches off the price and quantity
 * handling.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;

namespace WindowsFormsControlLibrary1.KF
{
    public partial class PishFactorQuick : UserControl
    {
        private DevComponents.DotNetBar.Controls.DataGridViewX grid1;
        /// <summary>
        /// Shown only while the current cell is in the product column and the grid has rows; its
        /// height is set again each time it becomes visible.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewX grid3;
        private DataGridViewTextBoxColumn product;
        private DataGridViewTextBoxColumn unit;
        private DataGridViewTextBoxColumn totalPrice1;
        private DataGridViewTextBoxColumn totalPrice3;
        private DataGridViewTextBoxColumn pk;
        private DataGridViewTextBoxColumn kalaPK;
        private DataGridViewTextBoxColumn vahedPK;
        private DataGridViewTextBoxColumn canSaveZeroPrice;
        /// <summary>
        /// When true, the price and quantity logic in grid1_CellEnter and grid1_CellLeave is
        /// skipped, but the grid3 visibility toggle in grid1_CellEnter still runs.
        /// </summary>
        private bool dontDoActions;
        /// <summary>
        /// Every query here adds this value as an fpCode filter, so settings, templates and
        /// products are read only for this code.
        /// </summary>
        public long fpCode1;
        /// <summary>
        /// Reads the first settingKharidForoosh row for fpCode1 and does nothing when there is
        /// none. A template key of 0, or a key with no matching printCustomize row, opens the
        /// PCMain dialog instead of printing.
        /// </summary>
        private void PrintCustomize(long factorPK, string printType,string printerName)
        {


            DataTable dt1 = new DataTable();
            dt1 = Public.DBManagement.MainAction.PublicSelect("select * from settingKharidForoosh where fpCode = " + fpCode1);

            if (dt1.Rows.Count > 0)
            {
                if (Convert.ToInt64(dt1.Rows[0]["printcustomizePK"]) == 0)
                {
                    Public.PrintCustomize.PCMain p = new Public.PrintCustomize.PCMain("CylaNoFactor", factorPK);
                    p.ShowDialog();
                }
                else
                {

                    DataTable dt = new DataTable();
                    // When the chosen template row no longer exists, the user picks one in the dialog.
                    dt = Public.DBManagement.MainAction.PublicSelect("select * from printCustomize where pk= " + dt1.Rows[0]["printCustomizePK"] + " and fpCode = " + fpCode1);
                    if (dt.Rows.Count == 0)
                    {
                        Public.PrintCustomize.PCMain p = new Public.PrintCustomize.PCMain("CylaNoFactor", factorPK);
                        p.ShowDialog();
                        return;
                    }

                    // Names are compared in lower case, so "SimpleA5Portrate.MRT" also matches.
                    // The first match prints and returns. This A5 portrait call passes true for
                    // the last flag before printerName, while the other five pass false.
                    if (dt.Rows[0]["fileName"].ToString().ToLower() == "simplea5portrate.mrt")
                    {
                        Public.Class1.PrintFactorSimpleA5Portrate(factorPK, printType, fpCode1, "mainformfactor", 1, true,
                            Convert.ToInt64(dt1.Rows[0]["printCustomizePK"]), "", true,printerName);
                        return;
                    };
                    if (dt.Rows[0]["fileName"].ToString().ToLower() == "simplea5portratewithserial.mrt")
                    {
                        Public.Class1.PrintFactorSimpleA5PortrateWithSerial(factorPK, printType, fpCode1, "mainformfactor", 1, true,
                            Convert.ToInt64(dt1.Rows[0]["printCustomizePK"]), "", false ,printerName);
                        return;
                    };
                    if (dt.Rows[0]["fileName"].ToString().ToLower() == "simplea5portratewithseriallandscape.mrt")
                    {
                        Public.Class1.PrintFactorSimpleA5PortrateWithSerialLandscape(factorPK, printType, fpCode1, "mainformfactor", 1, true,
                            Convert.ToInt64(dt1.Rows[0]["printCustomizePK"]), "", false,printerName);
                        return;
                    };
                    if (dt.Rows[0]["fileName"].ToString().ToLower() == "daraeea4landscape.mrt")
                    {
                        Public.Class1.PrintFactorDaraeeA4Landscape(factorPK, printType, fpCode1, "mainformfactor", 1, true,
                            Convert.ToInt64(dt1.Rows[0]["printCustomizePK"]), "", false,printerName);
                        return;
                    }
                    if (dt.Rows[0]["fileName"].ToString().ToLower() == "simplea4portrate.mrt")
                    {
                        Public.Class1.PrintFactorSimpleA4Portrate(factorPK, printType, fpCode1, "mainformfactor", 1, true,
                            Convert.ToInt64(dt1.Rows[0]["printCustomizePK"]), "", false,printerName);
                        return;
                    }
                    if (dt.Rows[0]["fileName"].ToString().ToLower() == "simplea4landscape2.mrt")
                    {
                        Public.Class1.PrintFactorSimpleA4Landscape2(factorPK, printType, fpCode1, "mainformfactor", 1, true,
                            Convert.ToInt64(dt1.Rows[0]["printCustomizePK"]), "", false,printerName);
                        return;
                    }
                   
                    // For any other template name, the stored ReportFile bytes are written under
                    // the temp folder with their stored name, because the generic printer takes a
                    // file path rather than bytes.
                    Public.Class1.ConvertByteToFile(Application.StartupPath + "\\temp\\", dt.Rows[0]["filename"].ToString(),
                        (byte[]) dt.Rows[0]["ReportFile"]);

                    // The customize name decides the report variable set passed to the generic
                    // printer: "CylaNoFactor" for that customer name, compared without case, and
                    // "publicFactor" for every other.
                    if (Public.PublicVars.customizeName.ToLower() == "cylano" )
                    {
                        Public.Class1.PrintCustomize(factorPK, printType,
                            fpCode1, "CylaNoFactor", 1,
                            Application.StartupPath + "\\temp\\" + dt.Rows[0]["fileName"].ToString(), "");
                    }
                    else
                    {
                        Public.Class1.PrintCustomize(factorPK, printType,
                            fpCode1,  "publicFactor", 1,
                            Application.StartupPath + "\\temp\\" + dt.Rows[0]["fileName"].ToString(), "");
                    }
                    // The delete comes after printing so that the path is still valid during the
                    // PrintCustomize call.
                    File.Delete(Application.StartupPath + "\\temp\\" + dt.Rows[0]["fileName"].ToString());
                }
            }
        }

        /// <summary>
        /// Needs a non-null, non-zero kalaPK in the current row; otherwise the same notice is shown
        /// for both cases. After the rename dialog closes, the product cell is read again through
        /// GetProductName, so the grid shows the name as saved.
        /// </summary>
        private void تغییرنامکالاToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (grid1["kalaPK", grid1.CurrentCell.RowIndex].Value != null)
            {
                if (Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value) != 0)
                {
                    Public.ChangeProductName C =
                        new Public.ChangeProductName(Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value));
                    C.ShowDialog();
                    grid1["product", grid1.CurrentCell.RowIndex].Value =
                        Public.Class1.GetProductName(Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value));
                }
                else
                {
                    MessageBox.Show("این کالا هنوز ثبت نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information,
                        MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                }
            }
            else
            {
                MessageBox.Show("این کالا هنوز ثبت نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information,
                    MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
            }
        }

        /// <summary>
        /// Worked example: grid1.Height 500, grid1.Top 40 and grid3.Top 100 give 500 - (40 - 100) -
        /// 170 = 390. The height is only recomputed when the grid turns visible, not when grid1 is
        /// resized.
        /// </summary>
        private void grid3_VisibleChanged(object sender, EventArgs e)
        {
            if (grid3.Visible)
                grid3.Height = grid1.Height - (grid1.Top - grid3.Top) - 170 ;
        }

        private void grid1_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Visibility follows the current cell's column, while the checks below use
            // e.ColumnIndex from the event.
            if (grid1.Columns[grid1.CurrentCell.ColumnIndex].Name == "product")
            {
                if (grid3.Rows.Count == 0)
                {
                    grid3.Visible = false;
                }
                else
                {
                    grid3.Visible = true;
                }
            }
            else
            {
                grid3.Visible = false;
            }

            if (dontDoActions == false)
            {
                try
                {
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "takhfifprice")
                    {
                        // A negative takhfiftype in the current row, together with discount access
                        // for the logged-in user, leads to combo1ExShow when entering the
                        // takhfifPrice cell.
                        if (Convert.ToInt16(grid1["takhfiftype", grid1.CurrentCell.RowIndex].Value) < 0)
                        {
                            if (Public.Class1.SetTakhfifAccess(Public.PublicVars.userPK))
                            {
                                combo1ExShow();
                            }
                        }
                    }
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "totalprice3")
                    {
                        // The check matches only the display text "0". A null Value makes ToString
                        // throw, and the empty catch below then leaves the cell unchanged.
                        if (grid1["totalPrice3", grid1.CurrentCell.RowIndex].Value.ToString() == "0")
                        {
                            if (grid1["canSaveZeroPrice", grid1.CurrentCell.RowIndex].Value.ToString() == "0")
                            {
                                // When the row may not keep a zero price, the raw Tag of
                                // totalPrice1 is copied and its money-formatted text becomes the
                                // Value. For example, a row whose totalPrice1 Tag is "15000" gets
                                // Tag "15000" and Value money("15000") in totalPrice3.
                                grid1["totalPrice3", grid1.CurrentCell.RowIndex].Tag = grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag;
                                grid1["totalPrice3", grid1.CurrentCell.RowIndex].Value = Public.Class1.money(grid1["totalPrice1", grid1.CurrentCell.RowIndex].Tag.ToString());
                            }
                        }
                    }
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// When either quantity cell is left empty, both its Tag and Value become "0", so code that
        /// reads these cells later finds a number string instead of null. Any exception is ignored.
        /// </summary>
        private void grid1_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (dontDoActions == false)
            {
                try
                {
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "bigunitquantity")
                    {
                        if (grid1["bigunitquantity", grid1.CurrentCell.RowIndex].Value == null)
                        {
                            grid1["bigunitquantity", grid1.CurrentCell.RowIndex].Tag = "0";
                            grid1["bigunitquantity", grid1.CurrentCell.RowIndex].Value = "0";
                        }
                    }
                    if (grid1.Columns[e.ColumnIndex].Name.ToLower() == "littleunitquantity")
                    {
                        if (grid1["littleunitquantity", grid1.CurrentCell.RowIndex].Value == null)
                        {
                            grid1["littleunitquantity", grid1.CurrentCell.RowIndex].Tag = "0";
                            grid1["littleunitquantity", grid1.CurrentCell.RowIndex].Value = "0";
                        }
                    }
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Looks up the small unit of the current product's scale. products.scale joins
        /// productsScale, and productsScale.littleUnit joins productsUnits. The product code comes
        /// from the product cell's Tag. A null or empty Tag skips the lookup.
        /// </summary>
        private void GetUnit()
        {
            try
            {
                DataTable dt = new DataTable();

                if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Tag != null)
                {
                    if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Tag.ToString()!=String.Empty)
                    {
                        dt =
                            Public.DBManagement.MainAction.PublicSelect(
                                "select products.scale,products.fpCode,productsScale.pk,productsScale.littleUnit,productsUnits.name as unitName ,productsUnits.pk as unitCode from products inner join productsScale on products.scale = productsScale.pk inner join productsUnits on productsScale.littleUnit = productsUnits.pk where products.code = " +
                                grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Tag + " and products.fpCode = " +
                                fpCode1);


                        // If no product matches, dt.Rows[0] throws and the catch leaves the unit
                        // cells as they were.
                        grid1.Rows[grid1.CurrentCell.RowIndex].Cells["unit"].Value = dt.Rows[0]["unitName"].ToString();

                        grid1.Rows[grid1.CurrentCell.RowIndex].Cells["unit"].Tag = dt.Rows[0]["unitCode"].ToString();
                        // "PK" resolves to productsScale.pk, the only unaliased pk in the select,
                        // because DataTable column lookup ignores case; the unit's own pk is read
                        // above as unitCode.
                        grid1.Rows[grid1.CurrentCell.RowIndex].Cells["vahedPK"].Value = dt.Rows[0]["PK"].ToString();
                    }
                    
                }
            }
            catch
            {
               
            }
            
        }
    }
}
