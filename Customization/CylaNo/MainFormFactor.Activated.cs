/*
 * Runs when the invoice-style form gets focus and applies values that were left waiting in its
 * fields, such as bazooPK, customerPK, projectPK, imageCode, defText, DocumentPK, productCode,
 * depoCode, priceTypePrice and uPrice. They are written into grid1, the combo boxes, text boxes,
 * picture boxes or rich text boxes. Most blocks reset their field afterwards, so the same value is
 * not applied on the next activation. After these hand-offs, the per-user column visibility and
 * widths are reloaded from kfcolsVisible and kfcolswidth, and the "bkhadamatcarfix" factor type
 * then hides a fixed set of columns and controls. Order matters: dPK1 is moved into DocumentPK
 * before the DocumentPK block reads it, and the bkhadamatcarfix block runs last so its hides
 * override both the user settings and the showSZ label switch.
 */
namespace Customization.CylaNo {
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;
    using global::Dossiers;
    using Microsoft.Win32;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Public;
    using Public.DBManagement;
    using Telerik.WinControls.UI;



    public partial class MainFormFactor : Form {


        /// <summary>
        /// Runs on every activation of the form. Any block whose pending field is zero, null or
        /// empty does nothing, so an activation with nothing waiting only refreshes the column
        /// layout.
        /// </summary>
        private void MainForm_Activated(object sender, EventArgs e) {
            DataTable dtppm = new DataTable();
            // Reads the factor settings for the current fpCode. showSZ "1" hides label19 and
            // label21 and "0" shows them. Any other value, or no settings row, leaves the two
            // labels as they were.
            dtppm = MainAction.PublicSelect("select showCustomerInformation,showSZ from SettingKharidForoosh where fpCode = " + PublicVars.fpCode);
            // With no settings row the labels keep whatever visibility they already had.
            if (dtppm.Rows.Count < 1) {
            } else {
                if (dtppm.Rows[0]["showSZ"].ToString() == "1") {
                    label19.Visible = false;
                    label21.Visible = false;
                }
                if (dtppm.Rows[0]["showSZ"].ToString() == "0") {
                    label19.Visible = true;
                    label21.Visible = true;
                }
            }
            // Fills grid rows 0 to 3 from one NorvofenBazoo record: the main product, then the
            // motor, box and haml products. The grid must already have at least four rows. bazooPK
            // is cleared even when no record is found.
            if (bazooPK > 0) {
                Int64 depoPKo = 0;
                DataTable dt2 = new DataTable();
                // The record is matched on both pk and the current fpCode. A pk from another
                // fpCode returns no row, and the grid is left untouched.
                dt2 = MainAction.PublicSelect("select * from NorvofenBazoo where pk = " + bazooPK + " and fpCode = " + PublicVars.fpCode);
                if (dt2.Rows.Count > 0) {
                    // Row 0 is the main product and takes productPK and totalPrice. The product
                    // cell's Tag holds the PK here, while the group-insert block further down
                    // stores the product code in that Tag.
                    grid1["kalaPK", 0].Value = dt2.Rows[0]["productPK"];
                    grid1["product", 0].Tag = dt2.Rows[0]["productPK"];
                    grid1["product", 0].Value = CommonHelpers.GetProductName(Convert.ToInt64(dt2.Rows[0]["productPK"]));
                    // Each of the four rows calls GetFirstDepoPK again and shows both the depot PK
                    // (anbarPK, depo Tag) and its name.
                    depoPKo = CommonHelpers.GetFirstDepoPK();
                    grid1["anbarPK", 0].Value = depoPKo;
                    grid1["depo", 0].Tag = depoPKo;
                    grid1["depo", 0].Value = CommonHelpers.GetDepoName(depoPKo);
                    // Quantities are seeded as 0 big units and 1 little unit, with quan 1. So each
                    // row starts as a single item, and the unit price and every total start at the
                    // same figure.
                    grid1["bigunitQuantity", 0].Tag = "0";
                    grid1["bigunitQuantity", 0].Value = "0";
                    grid1["littleunitQuantity", 0].Tag = "1";
                    grid1["littleunitQuantity", 0].Value = "1";
                    grid1["quan", 0].Tag = "1";
                    grid1["quan", 0].Value = "1";
                    // Tag keeps the raw price from the record, while Value shows it formatted by
                    // CommonHelpers.money. The same pair is written for uniqPrice and each of
                    // totalPrice1, totalPrice2, totalPrice25 and totalPrice3.
                    grid1["uniqPrice", 0].Tag = dt2.Rows[0]["totalPrice"];
                    grid1["uniqPrice", 0].Value = CommonHelpers.money(dt2.Rows[0]["totalPrice"].ToString());
                    grid1["totalPrice1", 0].Tag = dt2.Rows[0]["totalPrice"];
                    grid1["totalPrice1", 0].Value = CommonHelpers.money(dt2.Rows[0]["totalPrice"].ToString());
                    grid1["totalPrice2", 0].Tag = dt2.Rows[0]["totalPrice"];
                    grid1["totalPrice2", 0].Value = CommonHelpers.money(dt2.Rows[0]["totalPrice"].ToString());
                    grid1["totalPrice25", 0].Tag = dt2.Rows[0]["totalPrice"];
                    grid1["totalPrice25", 0].Value = CommonHelpers.money(dt2.Rows[0]["totalPrice"].ToString());
                    grid1["totalPrice3", 0].Tag = dt2.Rows[0]["totalPrice"];
                    grid1["totalPrice3", 0].Value = CommonHelpers.money(dt2.Rows[0]["totalPrice"].ToString());
                    // Code, little-unit name and little-unit PK are looked up from productPK. The
                    // unit PK goes into both the unit cell's Tag and the vahedPK column.
                    grid1["kalaCode", 0].Value = CommonHelpers.GetProductCode(Convert.ToInt64(dt2.Rows[0]["productPK"]));
                    grid1["unit", 0].Value = CommonHelpers.GetProductLittleUnitName(Convert.ToInt64(dt2.Rows[0]["productPK"]));
                    grid1["unit", 0].Tag = CommonHelpers.GetProductLittleUnitPK(Convert.ToInt64(dt2.Rows[0]["productPK"]));
                    grid1["vahedPK", 0].Value = CommonHelpers.GetProductLittleUnitPK(Convert.ToInt64(dt2.Rows[0]["productPK"]));

                    // Row 1 repeats the row 0 pattern for motorProductPK, priced with motorPrice.
                    grid1["kalaPK", 1].Value = dt2.Rows[0]["motorProductPK"];
                    grid1["product", 1].Tag = dt2.Rows[0]["motorProductPK"];
                    grid1["product", 1].Value = CommonHelpers.GetProductName(Convert.ToInt64(dt2.Rows[0]["motorProductPK"]));
                    depoPKo = CommonHelpers.GetFirstDepoPK();
                    grid1["anbarPK", 1].Value = depoPKo;
                    grid1["depo", 1].Tag = depoPKo;
                    grid1["depo", 1].Value = CommonHelpers.GetDepoName(depoPKo);
                    grid1["bigunitQuantity", 1].Tag = "0";
                    grid1["bigunitQuantity", 1].Value = "0";
                    grid1["littleunitQuantity", 1].Tag = "1";
                    grid1["littleunitQuantity", 1].Value = "1";
                    grid1["quan", 1].Tag = "1";
                    grid1["quan", 1].Value = "1";
                    grid1["uniqPrice", 1].Tag = dt2.Rows[0]["motorPrice"];
                    grid1["uniqPrice", 1].Value = CommonHelpers.money(dt2.Rows[0]["motorPrice"].ToString());
                    grid1["totalPrice1", 1].Tag = dt2.Rows[0]["motorPrice"];
                    grid1["totalPrice1", 1].Value = CommonHelpers.money(dt2.Rows[0]["motorPrice"].ToString());
                    grid1["totalPrice2", 1].Tag = dt2.Rows[0]["motorPrice"];
                    grid1["totalPrice2", 1].Value = CommonHelpers.money(dt2.Rows[0]["motorPrice"].ToString());
                    grid1["totalPrice25", 1].Tag = dt2.Rows[0]["motorPrice"];
                    grid1["totalPrice25", 1].Value = CommonHelpers.money(dt2.Rows[0]["motorPrice"].ToString());
                    grid1["totalPrice3", 1].Tag = dt2.Rows[0]["motorPrice"];
                    grid1["totalPrice3", 1].Value = CommonHelpers.money(dt2.Rows[0]["motorPrice"].ToString());
                    grid1["kalaCode", 1].Value = CommonHelpers.GetProductCode(Convert.ToInt64(dt2.Rows[0]["motorProductPK"]));
                    grid1["unit", 1].Value = CommonHelpers.GetProductLittleUnitName(Convert.ToInt64(dt2.Rows[0]["motorProductPK"]));
                    grid1["unit", 1].Tag = CommonHelpers.GetProductLittleUnitPK(Convert.ToInt64(dt2.Rows[0]["motorProductPK"]));
                    grid1["vahedPK", 1].Value = CommonHelpers.GetProductLittleUnitPK(Convert.ToInt64(dt2.Rows[0]["motorProductPK"]));

                    // Row 2 repeats the pattern for boxProductPK with boxPrice.
                    grid1["kalaPK", 2].Value = dt2.Rows[0]["boxProductPK"];
                    grid1["product", 2].Tag = dt2.Rows[0]["boxProductPK"];
                    grid1["product", 2].Value = CommonHelpers.GetProductName(Convert.ToInt64(dt2.Rows[0]["boxProductPK"]));
                    depoPKo = CommonHelpers.GetFirstDepoPK();
                    grid1["anbarPK", 2].Value = depoPKo;
                    grid1["depo", 2].Tag = depoPKo;
                    grid1["depo", 2].Value = CommonHelpers.GetDepoName(depoPKo);
                    grid1["bigunitQuantity", 2].Tag = "0";
                    grid1["bigunitQuantity", 2].Value = "0";
                    grid1["littleunitQuantity", 2].Tag = "1";
                    grid1["littleunitQuantity", 2].Value = "1";
                    grid1["quan", 2].Tag = "1";
                    grid1["quan", 2].Value = "1";
                    grid1["uniqPrice", 2].Tag = dt2.Rows[0]["boxPrice"];
                    grid1["uniqPrice", 2].Value = CommonHelpers.money(dt2.Rows[0]["boxPrice"].ToString());
                    grid1["totalPrice1", 2].Tag = dt2.Rows[0]["boxPrice"];
                    grid1["totalPrice1", 2].Value = CommonHelpers.money(dt2.Rows[0]["boxPrice"].ToString());
                    grid1["totalPrice2", 2].Tag = dt2.Rows[0]["boxPrice"];
                    grid1["totalPrice2", 2].Value = CommonHelpers.money(dt2.Rows[0]["boxPrice"].ToString());
                    grid1["totalPrice25", 2].Tag = dt2.Rows[0]["boxPrice"];
                    grid1["totalPrice25", 2].Value = CommonHelpers.money(dt2.Rows[0]["boxPrice"].ToString());
                    grid1["totalPrice3", 2].Tag = dt2.Rows[0]["boxPrice"];
                    grid1["totalPrice3", 2].Value = CommonHelpers.money(dt2.Rows[0]["boxPrice"].ToString());
                    grid1["kalaCode", 2].Value = CommonHelpers.GetProductCode(Convert.ToInt64(dt2.Rows[0]["boxProductPK"]));
                    grid1["unit", 2].Value = CommonHelpers.GetProductLittleUnitName(Convert.ToInt64(dt2.Rows[0]["boxProductPK"]));
                    grid1["unit", 2].Tag = CommonHelpers.GetProductLittleUnitPK(Convert.ToInt64(dt2.Rows[0]["boxProductPK"]));
                    grid1["vahedPK", 2].Value = CommonHelpers.GetProductLittleUnitPK(Convert.ToInt64(dt2.Rows[0]["boxProductPK"]));

                    // Row 3 repeats the pattern for hamlProductPK with hamlPrice.
                    grid1["kalaPK", 3].Value = dt2.Rows[0]["hamlProductPK"];
                    grid1["product", 3].Tag = dt2.Rows[0]["hamlProductPK"];
                    grid1["product", 3].Value = CommonHelpers.GetProductName(Convert.ToInt64(dt2.Rows[0]["hamlProductPK"]));
                    depoPKo = CommonHelpers.GetFirstDepoPK();
                    grid1["anbarPK", 3].Value = depoPKo;
                    grid1["depo", 3].Tag = depoPKo;
                    grid1["depo", 3].Value = CommonHelpers.GetDepoName(depoPKo);
                    grid1["bigunitQuantity", 3].Tag = "0";
                    grid1["bigunitQuantity", 3].Value = "0";
                    grid1["littleunitQuantity", 3].Tag = "1";
                    grid1["littleunitQuantity", 3].Value = "1";
                    grid1["quan", 3].Tag = "1";
                    grid1["quan", 3].Value = "1";
                    grid1["uniqPrice", 3].Tag = dt2.Rows[0]["hamlPrice"];
                    grid1["uniqPrice", 3].Value = CommonHelpers.money(dt2.Rows[0]["hamlPrice"].ToString());
                    grid1["totalPrice1", 3].Tag = dt2.Rows[0]["hamlPrice"];
                    grid1["totalPrice1", 3].Value = CommonHelpers.money(dt2.Rows[0]["hamlPrice"].ToString());
                    grid1["totalPrice2", 3].Tag = dt2.Rows[0]["hamlPrice"];
                    grid1["totalPrice2", 3].Value = CommonHelpers.money(dt2.Rows[0]["hamlPrice"].ToString());
                    grid1["totalPrice25", 3].Tag = dt2.Rows[0]["hamlPrice"];
                    grid1["totalPrice25", 3].Value = CommonHelpers.money(dt2.Rows[0]["hamlPrice"].ToString());
                    grid1["totalPrice3", 3].Tag = dt2.Rows[0]["hamlPrice"];
                    grid1["totalPrice3", 3].Value = CommonHelpers.money(dt2.Rows[0]["hamlPrice"].ToString());
                    grid1["kalaCode", 3].Value = CommonHelpers.GetProductCode(Convert.ToInt64(dt2.Rows[0]["hamlProductPK"]));
                    grid1["unit", 3].Value = CommonHelpers.GetProductLittleUnitName(Convert.ToInt64(dt2.Rows[0]["hamlProductPK"]));
                    grid1["unit", 3].Tag = CommonHelpers.GetProductLittleUnitPK(Convert.ToInt64(dt2.Rows[0]["hamlProductPK"]));
                    grid1["vahedPK", 3].Value = CommonHelpers.GetProductLittleUnitPK(Convert.ToInt64(dt2.Rows[0]["hamlProductPK"]));

                }
                bazooPK = 0;
            }

            // The customer PK is kept in comboBox1.Tag and the name is shown as its text. textBox9
            // then gets the customer's rabet value from contacts, if that contact row exists for
            // this fpCode.
            if (customerPK > 0) {
                comboBox1.Tag = customerPK;
                comboBox1.Text = CommonHelpers.GetCustomerName(customerPK);

                DataTable dt2 = new DataTable();
                dt2 = MainAction.PublicSelect("select rabet from contacts where fpCode = " + PublicVars.fpCode + " and pk = " + customerPK);
                if (dt2.Rows.Count > 0) {
                    textBox9.Text = dt2.Rows[0]["rabet"].ToString();
                }
                dt2.Dispose();

                customerPK = 0;
            }
            // Same hand-off for a project: the PK goes into textBox2.Tag and the name into its
            // text, then projectPK is cleared.
            if (projectPK > 0) {
                textBox2.Tag = projectPK;
                textBox2.Text = CommonHelpers.GetProjectName(projectPK);
                projectPK = 0;
            }
            // imageSource picks which of the three picture boxes receives the gallery image. Any
            // other value loads nothing, but imageCode is still reset to 0. The picture box's Tag
            // keeps the gallery code.
            if (imageCode != 0) {
                DataTable dt3 = MainAction.PublicSelect("select image from imageGallery where code = "
                    + imageCode + " and fpCode = " + PublicVars.fpCode);
                if (dt3.Rows.Count > 0) {
                    if (imageSource == "picture1") {
                        byte[] img = (byte[])dt3.Rows[0]["image"];
                        // GDI+ needs the source stream to stay open for as long as the Image is in
                        // use, so ms must stay alive while pictureBox1 shows the image. The same
                        // holds for the two branches below.
                        MemoryStream ms = new MemoryStream(img);
                        pictureBox1.Image = System.Drawing.Image.FromStream(ms);
                        pictureBox1.Tag = imageCode;
                    }

                    if (imageSource == "picture2") {
                        byte[] img = (byte[])dt3.Rows[0]["image"];
                        MemoryStream ms = new MemoryStream(img);
                        pictureBox2.Image = System.Drawing.Image.FromStream(ms);
                        pictureBox2.Tag = imageCode;
                    }

                    if (imageSource == "picture3") {
                        byte[] img = (byte[])dt3.Rows[0]["image"];
                        MemoryStream ms = new MemoryStream(img);
                        pictureBox3.Image = System.Drawing.Image.FromStream(ms);
                        pictureBox3.Tag = imageCode;
                    }
                }
                dt3.Dispose();
                imageCode = 0;

            }

            // defSource picks one of eight rich text boxes to receive defText as RTF. An unknown
            // defSource drops the text. A null defText skips the whole block, and an empty one
            // only reaches the reset.
            if (defText != null) {
                if (defText != string.Empty) {
                    if (defSource == "productInformation") {
                        richTextBoxEx2.Rtf = defText;
                    }
                    if (defSource == "pardakht") {
                        richTextBoxEx3.Rtf = defText;
                    }
                    if (defSource == "tahvil") {
                        richTextBoxEx1.Rtf = defText;
                    }
                    if (defSource == "tahod") {
                        richTextBoxEx4.Rtf = defText;
                    }
                    if (defSource == "zemanat") {
                        richTextBoxEx5.Rtf = defText;
                    }
                    if (defSource == "poosheshSazeh") {
                        richTextBoxEx6.Rtf = defText;
                    }
                    if (defSource == "parcheType") {
                        richTextBoxEx7.Rtf = defText;
                    }
                    if (defSource == "khadamatdescription") {
                        richTextBoxEx8.Rtf = defText;
                    }
                }
                // Resets to an empty string rather than null. The next activation therefore enters
                // the outer check but stops at the empty-string test.
                defText = string.Empty;
            }

            // dPK1 is moved into DocumentPK here, so the DocumentPK block further down opens that
            // document in this same activation.
            if (dPK1 > 0) {
                DocumentPK = dPK1;
                dPK1 = 0;
            }

            // residHavalehPK is copied into residHavalehPK1 and cleared before GetInfoResidHavaleh
            // runs, and the status is set to "new" first. A DocumentPK match further down can
            // still change the status to "edit" in the same activation.
            if (residHavalehPK > 0) {
                status = "new";
                residHavalehPK1 = residHavalehPK;
                residHavalehPK = 0;
                GetInfoResidHavaleh();
            }

            // Here the field is cleared only after the call, so darkhastKharidPK still holds the
            // PK while GetInfoDarkhastKharid runs.
            if (darkhastKharidPK > 0) {
                GetInfoDarkhastKharid();
                darkhastKharidPK = 0;
            }

   

            // combo2PK is searched as a list parallel to comboBox2's items. A match selects that
            // index and sets the status to "edit". With no match, the selection and status stay as
            // they were, but the Enter key is still sent.
            if (DocumentPK > 0) {
                for (int i = 0; i < combo2PK.Length; i++) {
                    if (DocumentPK == combo2PK[i]) {
                        status = "edit";
                        comboBox2.SelectedIndex = i;
                        break;
                    }
                }
                // SendKeys.Send queues an Enter keystroke for the focused control. comboBox2 must
                // therefore hold focus first, so that its Enter handling acts on the item just
                // selected.
                comboBox2.Focus();
                SendKeys.Send("{ENTER}");
                DocumentPK = 0;
                Hesabdari.TarazSys.Daftar.refresh = true;
            }


            if (takhfifValue != null) {
                if (takhfifValue != string.Empty) {
                    if (Convert.ToDouble(takhfifValue) > 0) {
                        grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Tag = takhfifValue;
                        grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Value = takhfifValue;
                        takhfifValue = "0";
                    }
                }
            }


            // Each selected product is inserted at row 0, so the last row of selectGroupProducts
            // ends up on top. For example, A, B, C arrive in the grid as C, B, A. Every row uses
            // the same default depot, selectGroupProductsDefDepo.
            if (selectGroupProducts.Rows.Count > 0) {
                for (int i = 0; i < selectGroupProducts.Rows.Count; i++) {
                    grid1.Rows.Insert(0, 1);
                    grid1["kalaCode", 0].Value = Public.CommonHelpers.GetProductCode(Convert.ToInt64(selectGroupProducts.Rows[i]["pk"]));
                    grid1["kalaPK", 0].Value = selectGroupProducts.Rows[i]["pk"];
                    // In this block the product cell's Tag holds the product code just looked up.
                    // The depot cell's Tag holds the depot code, and its Value shows "code name".
                    grid1["product", 0].Tag = grid1["kalaCode", 0].Value;
                    grid1["product", 0].Value = selectGroupProducts.Rows[i]["name"];
                    grid1["serial", 0].Value = selectGroupProducts.Rows[i]["serialNo"];
                    grid1["depo", 0].Tag = CommonHelpers.GetDepoCode(selectGroupProductsDefDepo);
                    grid1["depo", 0].Value = grid1["depo", 0].Tag + " " + CommonHelpers.GetDepoName(selectGroupProductsDefDepo);
                    grid1["anbarPK", 0].Value = selectGroupProductsDefDepo;
                    // Each new row is made current at its last visible column before GetUnit is
                    // called, so GetUnit runs with that row current.
                    int cellIndex = getLastVisibleColIndex();
                    grid1.CurrentCell = grid1[cellIndex, 0];
                    GetUnit();
                }
                selectGroupProducts.Rows.Clear();
            }


            // wichFocus names the lookup that has just returned. Its values are applied to the
            // current row, and wichFocus itself is cleared near the end of this method.
            if (wichFocus != null) {
                if (wichFocus == "product") {
                    // An empty, "0" or null product code leaves the row and the pending
                    // productCode/productName unchanged.
                    if (productCode != string.Empty && productCode != "0" && productCode != null) {
                        grid1.Rows[grid1.CurrentCell.RowIndex].Cells["kalaCode"].Value = productCode;
                        grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Value = productName;
                        // The product cell may still be in edit mode: its editor takes the name too.
                        grid1.RefreshEdit();
                        grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Tag = productCode;
                        grid1.Rows[grid1.CurrentCell.RowIndex].Cells["kalaPK"].Value = productPk;
                        // Mono activates this form only after the search has returned, past the GetUnit that follows it.
                        GetUnit();
                        DataTable dtp = new DataTable();
                        // The serial is read from the products table by productPk. With no
                        // matching row, the serial cell keeps its old value.
                        dtp = MainAction.PublicSelect("select serialNo from products where pk = " + productPk + " and fpCode = " + PublicVars.fpCode);
                        if (dtp.Rows.Count < 1) {
                        } else {
                            grid1.Rows[grid1.CurrentCell.RowIndex].Cells["serial"].Value = dtp.Rows[0]["serialNo"].ToString();
                        }
                        grid1.Columns["product"].Selected = true;
                        productCode = string.Empty;
                        productName = string.Empty;
                    }
                }
                // The depot lookup writes "code name" as the visible value, the code as Tag and
                // depoPk as anbarPK. This is the same layout the group-insert block uses.
                if (wichFocus == "depo") {
                    if (depoCode != string.Empty && depoCode != "0" && depoCode != null) {
                        grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Value = depoCode + " " + depoName;
                        grid1.Rows[grid1.CurrentCell.RowIndex].Cells["depo"].Tag = depoCode;
                        grid1.Rows[grid1.CurrentCell.RowIndex].Cells["anbarPK"].Value = depoPk;
                        grid1.Columns["depo"].Selected = true;
                        depoCode = string.Empty;
                        depoName = string.Empty;
                    }
                }
            }

            if (priceTypePrice > 0) {
                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = priceTypePrice;
                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = Public.CommonHelpers.money(priceTypePrice.ToString());
                if (priceTypeTakhfifPercent > 0 || priceTypeTakhfifPrice > 0) {
                    grid1["takhfifType", grid1.CurrentCell.RowIndex].Value = "1";
                    grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Tag = "0";
                    grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Tag = priceTypePrice * Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value) * priceTypeTakhfifPercent / 100 + priceTypeTakhfifPrice;
                    grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Value = Public.CommonHelpers.money(grid1["takhfifPrice", grid1.CurrentCell.RowIndex].Tag.ToString());
                }
                priceTypePrice = 0;
            }

            // uPrice overwrites the current row's unit price only when that price is empty, shows
            // "NaN", or has a Tag below 1 (a null Tag converts to 0). Any other existing price is
            // kept. If anything here throws, the exception is swallowed before uPrice is reset, so
            // uPrice stays pending for the next activation.
            try {
                if (uPrice > 0) {
                    if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value != null) {
                        if (grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value.ToString() == "NaN") {
                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = uPrice;
                            grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = Public.CommonHelpers.money(uPrice.ToString());

                        } else {
                            if (Convert.ToDouble(grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag) < 1) {
                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = uPrice;
                                grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = Public.CommonHelpers.money(uPrice.ToString());
                            }
                        }
                    } else {
                        grid1["uniqPrice", grid1.CurrentCell.RowIndex].Tag = uPrice;
                        grid1["uniqPrice", grid1.CurrentCell.RowIndex].Value = Public.CommonHelpers.money(uPrice.ToString());
                    }
                    uPrice = 0;
                }
            } catch {
            }


            DataTable dtmfd = new DataTable();
            // Visibility settings are kept per factor type, user and fpCode. Single quotes in
            // factorType are doubled to keep the SQL string literal intact.
            dtmfd = MainAction.PublicSelect("select * from kfcolsVisible where factorType = '" + (factorType ?? string.Empty).Replace("'", "''")
                + "' and userPK = " + PublicVars.userPK + " and fpCode = " + PublicVars.fpCode);
            // A flag of 1 shows the column and any other value hides it. Two settings columns map
            // to differently named grid columns: totalQuantity drives quan and productCode drives
            // kalaCode. With no settings row, the current visibility is left alone.
            if (dtmfd.Rows.Count > 0) {
                if (Convert.ToInt16(dtmfd.Rows[0]["unit"]) == 1) {
                    grid1.Columns["unit"].Visible = true;
                } else {
                    grid1.Columns["unit"].Visible = false;
                }

                if (Convert.ToInt16(dtmfd.Rows[0]["bigUnitQuantity"]) == 1) {
                    grid1.Columns["bigUnitQuantity"].Visible = true;
                } else {
                    grid1.Columns["bigUnitQuantity"].Visible = false;
                }

                if (Convert.ToInt16(dtmfd.Rows[0]["littleUnitQuantity"]) == 1) {
                    grid1.Columns["littleUnitQuantity"].Visible = true;
                } else {
                    grid1.Columns["littleUnitQuantity"].Visible = false;
                }

                if (Convert.ToInt16(dtmfd.Rows[0]["takhfifPrice"]) == 1) {
                    grid1.Columns["takhfifPrice"].Visible = true;
                } else {
                    grid1.Columns["takhfifPrice"].Visible = false;
                }

                if (Convert.ToInt16(dtmfd.Rows[0]["totalPrice2"]) == 1) {
                    grid1.Columns["totalPrice2"].Visible = true;
                } else {
                    grid1.Columns["totalPrice2"].Visible = false;
                }

                if (Convert.ToInt16(dtmfd.Rows[0]["af"]) == 1) {
                    grid1.Columns["af"].Visible = true;
                } else {
                    grid1.Columns["af"].Visible = false;
                }

                if (Convert.ToInt16(dtmfd.Rows[0]["totalPrice3"]) == 1) {
                    grid1.Columns["totalPrice3"].Visible = true;
                } else {
                    grid1.Columns["totalPrice3"].Visible = false;
                }

                if (Convert.ToInt16(dtmfd.Rows[0]["description"]) == 1) {
                    grid1.Columns["description"].Visible = true;
                } else {
                    grid1.Columns["description"].Visible = false;
                }

                if (Convert.ToInt16(dtmfd.Rows[0]["afPrice"]) == 1) {
                    grid1.Columns["afPrice"].Visible = true;
                } else {
                    grid1.Columns["afPrice"].Visible = false;
                }

                if (Convert.ToInt16(dtmfd.Rows[0]["serial"]) == 1) {
                    grid1.Columns["serial"].Visible = true;
                } else {
                    grid1.Columns["serial"].Visible = false;
                }

                if (Convert.ToInt16(dtmfd.Rows[0]["hazineh"]) == 1) {
                    grid1.Columns["hazineh"].Visible = true;
                } else {
                    grid1.Columns["hazineh"].Visible = false;
                }

                if (Convert.ToInt16(dtmfd.Rows[0]["totalPrice25"]) == 1) {
                    grid1.Columns["totalPrice25"].Visible = true;
                } else {
                    grid1.Columns["totalPrice25"].Visible = false;
                }

                if (Convert.ToInt16(dtmfd.Rows[0]["uniqPriceArzi"]) == 1) {
                    grid1.Columns["uniqPriceArzi"].Visible = true;
                } else {
                    grid1.Columns["uniqPriceArzi"].Visible = false;
                }

                if (Convert.ToInt16(dtmfd.Rows[0]["arzPrice"]) == 1) {
                    grid1.Columns["arzPrice"].Visible = true;
                } else {
                    grid1.Columns["arzPrice"].Visible = false;
                }

                if (Convert.ToInt16(dtmfd.Rows[0]["btUniqPrice"]) == 1) {
                    grid1.Columns["btUniqPrice"].Visible = true;
                } else {
                    grid1.Columns["btUniqPrice"].Visible = false;
                }

                if (Convert.ToInt16(dtmfd.Rows[0]["totalQuantity"]) == 1) {
                    grid1.Columns["quan"].Visible = true;
                } else {
                    grid1.Columns["quan"].Visible = false;
                }

                if (Convert.ToInt16(dtmfd.Rows[0]["productCode"]) == 1) {
                    grid1.Columns["kalaCode"].Visible = true;
                } else {
                    grid1.Columns["kalaCode"].Visible = false;
                }

                if (Convert.ToInt16(dtmfd.Rows[0]["mostarName"]) == 1) {
                    grid1.Columns["mostarName"].Visible = true;
                } else {
                    grid1.Columns["mostarName"].Visible = false;
                }
                if (Convert.ToInt16(dtmfd.Rows[0]["a"]) == 1) {
                    grid1.Columns["a"].Visible = true;
                } else {
                    grid1.Columns["a"].Visible = false;
                }
                if (Convert.ToInt16(dtmfd.Rows[0]["b"]) == 1) {
                    grid1.Columns["b"].Visible = true;
                } else {
                    grid1.Columns["b"].Visible = false;
                }
            }

            DataTable dt = new DataTable();
            // Widths are stored per user and fpCode only, not per factor type. The same renames
            // apply: totalQuantity for quan, productCode for kalaCode. Each stored width must fit
            // in an Int16.
            dt = MainAction.PublicSelect("select * from kfcolswidth where userPK = " + PublicVars.userPK + " and fpCode = " + PublicVars.fpCode);
            if (dt.Rows.Count > 0) {
                grid1.Columns["product"].Width = Convert.ToInt16(dt.Rows[0]["product"]);
                grid1.Columns["depo"].Width = Convert.ToInt16(dt.Rows[0]["depo"]);
                grid1.Columns["unit"].Width = Convert.ToInt16(dt.Rows[0]["unit"]);
                grid1.Columns["bigUnitQuantity"].Width = Convert.ToInt16(dt.Rows[0]["bigUnitQuantity"]);
                grid1.Columns["littleUnitQuantity"].Width = Convert.ToInt16(dt.Rows[0]["littleUnitQuantity"]);
                grid1.Columns["uniqPrice"].Width = Convert.ToInt16(dt.Rows[0]["uniqPrice"]);
                grid1.Columns["totalPrice1"].Width = Convert.ToInt16(dt.Rows[0]["totalPrice1"]);
                grid1.Columns["takhfifPrice"].Width = Convert.ToInt16(dt.Rows[0]["takhfifPrice"]);
                grid1.Columns["totalPrice2"].Width = Convert.ToInt16(dt.Rows[0]["totalPrice2"]);
                grid1.Columns["af"].Width = Convert.ToInt16(dt.Rows[0]["af"]);
                grid1.Columns["afPrice"].Width = Convert.ToInt16(dt.Rows[0]["afPrice"]);
                grid1.Columns["totalPrice3"].Width = Convert.ToInt16(dt.Rows[0]["totalPrice3"]);
                grid1.Columns["description"].Width = Convert.ToInt16(dt.Rows[0]["description"]);
                grid1.Columns["hazineh"].Width = Convert.ToInt16(dt.Rows[0]["hazineh"]);
                grid1.Columns["serial"].Width = Convert.ToInt16(dt.Rows[0]["serial"]);
                grid1.Columns["uniqPriceArzi"].Width = Convert.ToInt16(dt.Rows[0]["uniqPriceArzi"]);
                grid1.Columns["arzPrice"].Width = Convert.ToInt16(dt.Rows[0]["arzPrice"]);
                grid1.Columns["btUniqPrice"].Width = Convert.ToInt16(dt.Rows[0]["btUniqPrice"]);
                grid1.Columns["quan"].Width = Convert.ToInt16(dt.Rows[0]["totalQuantity"]);
                grid1.Columns["kalaCode"].Width = Convert.ToInt16(dt.Rows[0]["productCode"]);
                grid1.Columns["mostarName"].Width = Convert.ToInt16(dt.Rows[0]["mostarName"]);
            }

            // Cleared once every block has run, so the product and depo lookups apply at most once
            // per activation.
            wichFocus = string.Empty;

            // The comparison ignores case through ToLower, and a null factorType counts as empty.
            // This runs after the kfcolsVisible settings, so these columns stay hidden whatever
            // the user's flags say. It also hides label19 and label21 even when showSZ has just
            // shown them.
            if ((factorType ?? string.Empty).ToLower() == "bkhadamatcarfix") {
                grid1.Columns["depo"].Visible = false;
                grid1.Columns["mostarName"].Visible = false;
                grid1.Columns["kalaCode"].Visible = false;
                grid1.Columns["serial"].Visible = false;
                grid1.Columns["unit"].Visible = false;
                grid1.Columns["uniqPriceArzi"].Visible = false;
                grid1.Columns["arzPrice"].Visible = false;
                grid1.Columns["hazineh"].Visible = false;
                grid1.Columns["bigunitquantity"].Visible = false;
                grid1.Columns["quan"].Visible = false;
                grid1.Columns["btuniqPrice"].Visible = false;
                // The product and little-unit quantity columns get fixed header texts for this
                // factor type. They keep these headers on later activations, because nothing in
                // this method sets them back.
                grid1.Columns["product"].HeaderText = "خدمات";
                grid1.Columns["littleUnitQuantity"].HeaderText = "تعداد";

                nTextBox3.Visible = false;
                label17.Visible = false;
                label19.Visible = false;
                label21.Visible = false;
                toolStripButton23.Visible = false;
                toolStripButton27.Visible = false;
                toolStripButton28.Visible = false;
            }




            // Only these two tables are disposed here. The earlier settings and record tables are
            // simply dropped when their variables go out of use.
            dtmfd.Dispose();
            dt.Dispose();
        }


    }
}
