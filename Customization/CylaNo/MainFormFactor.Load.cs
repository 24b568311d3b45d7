/*
 * Prepares a factor form whose behaviour depends on the string in factorType, and fills a grid
 * row's unit columns for its product. The load handler runs in a fixed order. It sets
 * lock-dependent buttons and reads the customization row for PublicVars.fpCode, then runs the
 * per-type access checks, which can close the form early. After that it applies the header colour
 * from settingKharidForoosh, sets the title and the header query for comboBox2, and finally either
 * leaves a preset DocumentPK alone or clicks toolStripButton1. GetUnit and GetUnitWithRow run the
 * same products → productsScale → productsUnits join, one on the current row and one on a given
 * row index. They write the unit name, the unit pk and the scale pk into that row.
 */
using DBManagement = Public.DBManagement;
using System;
using System.Data;
using System.Windows.Forms;
using Public;

namespace Customization.CylaNo
{
    public partial class MainFormFactor : Form
    {
        /// <summary>
        /// The access checks come before any colour, title or query work. A denied user therefore
        /// gets only the message, and the return after Close stops the rest of the handler from
        /// touching the closing form.
        /// </summary>
        private void MainForm_Load(object sender, System.EventArgs e)
        {
            tabControl1.SelectedTab = tabItem1;

            // Without a lock, buttons 29 and 30 are shown. With a lock, they are hidden only when
            // DetermineLockLevel(2) is false; otherwise they keep their designer visibility.
            if (!PublicVars.hasLock)
            {
                toolStripButton29.Visible = true;
                toolStripButton30.Visible = true;
            }
            else
            {
                if (PublicVars.hasLock && !CommonHelpers.DetermineLockLevel(2))
                {
                    toolStripButton29.Visible = false;
                    toolStripButton30.Visible = false;
                }
            }

            DataTable p2 = new DataTable();
            // Only the first row is read. When no settings row exists for this fpCode, the
            // alternate print button keeps its designer state.
            p2 = DBManagement.MainAction.PublicSelect("select customization,customizationName from settingPublic1 where fpCode = " + PublicVars.fpCode);
            if (p2.Rows.Count < 1) { }
            else
            {
                // The alternate print button appears only when customization is "1" and its name
                // matches "selnerel" in any letter case.
                if (p2.Rows[0]["customization"].ToString() == "1" && p2.Rows[0]["customizationName"].ToString().ToLower() == "selnerel")
                {
                    this.a5PortrateSelneRelBtn.Visible = true;
                }
            }

            // Each denial shows an information message, closes the form and returns. "foroosh",
            // "kharid", "bkharid" and "bforoosh" are compared exactly, so a value such as
            // "Foroosh" skips its check.
            if (factorType == "foroosh")
            {
                if (CommonHelpers.HasAccess("MainFormforoosh") == false)
                {
                    MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                    return;
                }
            }
            // This check alone lowercases factorType, so "BKhadamatCarfix" is checked here, yet
            // the later title branch matches only the exact lowercase "bkhadamatcarfix".
            if (factorType.ToLower() == "bkhadamatcarfix")
            {
                if (CommonHelpers.HasAccess("MainFormBkhadamatCarfix") == false)
                {
                    MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                    return;
                }
            }
            if (factorType == "kharid")
            {
                if (CommonHelpers.HasAccess("MainFormkharid") == false)
                {
                    MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                    return;
                }
            }
            if (factorType == "bkharid")
            {
                if (CommonHelpers.HasAccess("MainFormbkharid") == false)
                {
                    MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                    return;
                }
            }
            if (factorType == "bforoosh")
            {
                if (CommonHelpers.HasAccess("MainFormbforoosh") == false)
                {
                    MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                    return;
                }
            }

            // Worked cases: "foroosh" shows depoOutBtn, toolStripButton23 and havalehBtn. "kharid"
            // and "bforoosh" show toolStripButton23, residBtn and darkhastKharidBtn. "bkharid"
            // shows only depoOutBtn.
            if (factorType == "foroosh" || factorType == "bkharid") depoOutBtn.Visible = true;
            if (factorType == "foroosh" || factorType == "kharid" || factorType == "bforoosh") toolStripButton23.Visible = true;
            if (factorType == "foroosh") havalehBtn.Visible = true;
            if (factorType == "kharid" || factorType == "bforoosh")
            {
                residBtn.Visible = true;
                darkhastKharidBtn.Visible = true;
            }

            // This is a second gate for the two types that expose purchase prices, on top of the
            // HasAccess check above. userCanSubmitFactor is cleared before the form closes.
            if (factorType == "kharid" || factorType == "bforoosh")
            {
                DataTable dt1 = new DataTable();
                if (!CommonHelpers.KharidPriceAccess(PublicVars.userPK, PublicVars.fpCode))
                {
                    userCanSubmitFactor = false;
                    MessageBox.Show("کاربر گرامی ، شما اجازه مشاهده فاکتورهای خرید و برگشت از فروش را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    this.Close();
                    return;
                }
            }

            DataTable dt = new DataTable();
            // The colour branches below read dt.Rows[0], so at least one settings row for this
            // fpCode is expected. Types with no branch, such as "bkhadamatcarfix", keep the
            // designer colour.
            dt = DBManagement.MainAction.PublicSelect("select * from settingKharidForoosh where fpCode = " + PublicVars.fpCode);
            // Each branch uses its own column prefix. A non-empty flag column turns the A, R, G
            // and B columns into a colour that fades to white. For example fA=255, fR=200, fG=230,
            // fB=255 gives an opaque light blue. Each component must be 0 to 255, or FromArgb
            // throws ArgumentException.
            if (factorType == "foroosh")
            {
                if (dt.Rows[0]["fcolor"].ToString() != string.Empty)
                {
                    groupPanel1.Style.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt16(dt.Rows[0]["fA"]), Convert.ToInt16(dt.Rows[0]["fR"]), Convert.ToInt16(dt.Rows[0]["fG"]), Convert.ToInt16(dt.Rows[0]["fB"]));
                    groupPanel1.Style.BackColor2 = System.Drawing.Color.White;
                }
            }
            // Same pattern with the k prefix: kcolor as the flag, and kA, kR, kG, kB as the
            // components.
            if (factorType == "kharid")
            {
                if (dt.Rows[0]["kcolor"].ToString() != string.Empty)
                {
                    groupPanel1.Style.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt16(dt.Rows[0]["kA"]), Convert.ToInt16(dt.Rows[0]["kR"]), Convert.ToInt16(dt.Rows[0]["kG"]), Convert.ToInt16(dt.Rows[0]["kB"]));
                    groupPanel1.Style.BackColor2 = System.Drawing.Color.White;
                }
            }
            // Same pattern with the bk prefix.
            if (factorType == "bkharid")
            {
                if (dt.Rows[0]["bkcolor"].ToString() != string.Empty)
                {
                    groupPanel1.Style.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt16(dt.Rows[0]["bkA"]), Convert.ToInt16(dt.Rows[0]["bkR"]), Convert.ToInt16(dt.Rows[0]["bkG"]), Convert.ToInt16(dt.Rows[0]["bkB"]));
                    groupPanel1.Style.BackColor2 = System.Drawing.Color.White;
                }
            }
            // Same pattern with the bf prefix.
            if (factorType == "bforoosh")
            {
                if (dt.Rows[0]["bfcolor"].ToString() != string.Empty)
                {
                    groupPanel1.Style.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt16(dt.Rows[0]["bfA"]), Convert.ToInt16(dt.Rows[0]["bfR"]), Convert.ToInt16(dt.Rows[0]["bfG"]), Convert.ToInt16(dt.Rows[0]["bfB"]));
                    groupPanel1.Style.BackColor2 = System.Drawing.Color.White;
                }
            }
            // Same pattern with the pa prefix.
            if (factorType == "pamani")
            {
                if (dt.Rows[0]["pacolor"].ToString() != string.Empty)
                {
                    groupPanel1.Style.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt16(dt.Rows[0]["paA"]), Convert.ToInt16(dt.Rows[0]["paR"]), Convert.ToInt16(dt.Rows[0]["paG"]), Convert.ToInt16(dt.Rows[0]["paB"]));
                    groupPanel1.Style.BackColor2 = System.Drawing.Color.White;
                }
            }
            // Same pattern with the da prefix.
            if (factorType == "damani")
            {
                if (dt.Rows[0]["dacolor"].ToString() != string.Empty)
                {
                    groupPanel1.Style.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt16(dt.Rows[0]["daA"]), Convert.ToInt16(dt.Rows[0]["daR"]), Convert.ToInt16(dt.Rows[0]["daG"]), Convert.ToInt16(dt.Rows[0]["daB"]));
                    groupPanel1.Style.BackColor2 = System.Drawing.Color.White;
                }
            }
            // Same pattern with the pish prefix; the flag column is pishfcolor and the components
            // are pishfA to pishfB.
            if (factorType == "pishfactorforoosh")
            {
                if (dt.Rows[0]["pishfcolor"].ToString() != string.Empty)
                {
                    groupPanel1.Style.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt16(dt.Rows[0]["pishfA"]), Convert.ToInt16(dt.Rows[0]["pishfR"]), Convert.ToInt16(dt.Rows[0]["pishfG"]), Convert.ToInt16(dt.Rows[0]["pishfB"]));
                    groupPanel1.Style.BackColor2 = System.Drawing.Color.White;
                }
            }
            grid1.ContextMenuStrip = contextMenuStrip1;
            // s stays empty for any factorType without a branch below, and combo2_Refresh then
            // receives the empty string.
            string s = string.Empty;
            // Every branch builds the same header query and differs only in the factorType
            // literal. Ordering by code descending puts the highest code at index 0, which the
            // later SelectedIndex = 0 selects.
            if (factorType == "foroosh")
            {
                this.Text = "فاکتور فروش";
                s = "SELECT FactorHeader.code ,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.pk WHERE (FactorHeader.fpCode = " + PublicVars.fpCode + ") AND (FactorHeader.factorType = 'foroosh') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                // toolStripButton12 is hidden for foroosh, kharid, bkhadamatcarfix, bforoosh and
                // bkharid, while pamani, damani and pishfactorforoosh keep it.
                toolStripButton12.Visible = false;
            }
            if (factorType == "kharid")
            {
                this.Text = "فاکتور خرید";
                s = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.pk WHERE (FactorHeader.fpCode = " + PublicVars.fpCode + ") AND (FactorHeader.factorType = 'kharid') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                toolStripButton12.Visible = false;
            }
            if (factorType == "bkhadamatcarfix")
            {
                this.Text = "فاکتور برگشت خدمات";
                s = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.pk WHERE (FactorHeader.fpCode = " + PublicVars.fpCode + ") AND (FactorHeader.factorType = 'bkhadamatcarfix') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                toolStripButton12.Visible = false;
            }
            if (factorType == "bforoosh")
            {
                this.Text = "فاکتور برگشت از فروش";
                s = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.pk WHERE (FactorHeader.fpCode = " + PublicVars.fpCode + ") AND (FactorHeader.factorType = 'bforoosh') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                toolStripButton12.Visible = false;
            }
            if (factorType == "bkharid")
            {
                this.Text = "فاکتور برگشت از خرید";
                s = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.pk WHERE (FactorHeader.fpCode = " + PublicVars.fpCode + ") AND (FactorHeader.factorType = 'bkharid') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
                toolStripButton12.Visible = false;
            }
            // The two consignment types hide comboBox3, nTextBox2, label7 and label8, although
            // comboBox3 still gets its index set below.
            if (factorType == "pamani")
            {
                comboBox3.Visible = false;
                nTextBox2.Visible = false;
                label7.Visible = false;
                label8.Visible = false;
                this.Text = "پرداخت کالای امانی";
                s = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.pk WHERE (FactorHeader.fpCode = " + PublicVars.fpCode + ") AND (FactorHeader.factorType = 'pamani') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
            }
            if (factorType == "damani")
            {
                comboBox3.Visible = false;
                nTextBox2.Visible = false;
                label7.Visible = false;
                label8.Visible = false;
                this.Text = "دریافت کالای امانی";
                s = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.pk WHERE (FactorHeader.fpCode = " + PublicVars.fpCode + ") AND (FactorHeader.factorType = 'damani') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
            }
            if (factorType == "pishfactorforoosh")
            {
                this.Text = "پیش فاکتور فروش";
                s = "SELECT FactorHeader.code,FactorHeader.pk, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN Contacts ON FactorHeader.customerPK = Contacts.pk WHERE (FactorHeader.fpCode = " + PublicVars.fpCode + ") AND (FactorHeader.factorType = 'pishfactorforoosh') ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName, Contacts.HOName";
            }
            // The query built above is the only thing passed along, so the title branch that
            // matched decides which factor headers are listed.
            combo2_Refresh(s);
            // Setting index 0 requires comboBox3 to already hold at least one item, or
            // ArgumentOutOfRangeException is thrown.
            comboBox3.SelectedIndex = 0;
            if (comboBox2.Items.Count > 0)
            {
                // Any exception raised while selecting the first header is swallowed, so the form
                // still finishes loading.
                try { comboBox2.SelectedIndex = 0; } catch { }
            }
            // A positive DocumentPK leaves the form as it is. Zero or a negative value runs
            // toolStripButton1's Click handler through PerformClick.
            if (DocumentPK > 0)
            {
            }
            else
            {
                toolStripButton1.PerformClick();
            }
            // Only the settings table is disposed here; p2 and the access-check table are left to
            // the garbage collector.
            dt.Dispose();
        }

        /// <summary>
        /// Works on grid1.CurrentCell's row. A null CurrentCell, a non-numeric product Tag
        /// (FormatException from Convert.ToInt64) or a product with no scale or unit match (no
        /// Rows[0]) all end in the empty catch. The row's unit cells then stay as they were.
        /// </summary>
        private void GetUnit()
        {
            try
            {
                DataTable dt1 = new DataTable();
                if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Tag != null)
                {
                    if (grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Tag.ToString() != string.Empty)
                    {
                        // The product code comes from the product cell's Tag, not its Value. The
                        // join follows products.scale to productsScale and its littleUnit to
                        // productsUnits, limited to the current fpCode.
                        dt1 = DBManagement.MainAction.PublicSelect("select products.scale,products.fpCode,productsScale.pk,productsScale.littleUnit,productsUnits.name as unitName ,productsUnits.pk as unitCode from products inner join productsScale on products.scale = productsScale.pk inner join productsUnits on productsScale.littleUnit = productsUnits.pk where products.code = " + Convert.ToInt64(grid1.Rows[grid1.CurrentCell.RowIndex].Cells["product"].Tag) + " and products.fpCode = " + PublicVars.fpCode);
                        // Only the first matching row is used. The unit name is what the cell
                        // shows, and the unit pk is kept in the Tag.
                        grid1.Rows[grid1.CurrentCell.RowIndex].Cells["unit"].Value = dt1.Rows[0]["unitName"].ToString();
                        grid1.Rows[grid1.CurrentCell.RowIndex].Cells["unit"].Tag = dt1.Rows[0]["unitCode"].ToString();
                        // DataRow lookup by "PK" falls back to a case-insensitive match. It
                        // resolves to productsScale.pk, the only un-aliased pk column in the
                        // select, because productsUnits.pk is aliased as unitCode.
                        grid1.Rows[grid1.CurrentCell.RowIndex].Cells["vahedPK"].Value = dt1.Rows[0]["PK"].ToString();
                    }
                }
                dt1.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same lookup as GetUnit but for an explicit row index, so it works without a current
        /// cell. An out-of-range row also ends in the empty catch, leaving the grid unchanged.
        /// </summary>
        private void GetUnitWithRow(int row)
        {
            try
            {
                DataTable dt1 = new DataTable();
                // A null Tag and an empty Tag both mean no product is chosen, and the row is left
                // untouched.
                if (grid1.Rows[row].Cells["product"].Tag != null)
                {
                    if (grid1.Rows[row].Cells["product"].Tag.ToString() != string.Empty)
                    {
                        // Same join and fpCode filter as GetUnit, keyed on this row's product Tag.
                        dt1 = DBManagement.MainAction.PublicSelect("select products.scale,products.fpCode,productsScale.pk,productsScale.littleUnit,productsUnits.name as unitName ,productsUnits.pk as unitCode from products inner join productsScale on products.scale = productsScale.pk inner join productsUnits on productsScale.littleUnit = productsUnits.pk where products.code = " + Convert.ToInt64(grid1.Rows[row].Cells["product"].Tag) + " and products.fpCode = " + PublicVars.fpCode);
                        grid1.Rows[row].Cells["unit"].Value = dt1.Rows[0]["unitName"].ToString();
                        grid1.Rows[row].Cells["unit"].Tag = dt1.Rows[0]["unitCode"].ToString();
                        // vahedPK receives the productsScale pk as text, so its value matches what
                        // GetUnit writes for the same product.
                        grid1.Rows[row].Cells["vahedPK"].Value = dt1.Rows[0]["PK"].ToString();
                    }
                }
                dt1.Dispose();
            }
            catch
            {
            }
        }
    }
}
