/*
 * Holds the KhadamatFactor form's reception lookup, its activation hook, invoice deletion, the
 * line checks run before a save, and the bforoosh invoice built from the parts lines. Pickers and
 * dialogs opened from the form return their choices through fields (tamirkarPK, depoPk,
 * receptionPK, hasPermitToDeleteFactor). The Activated handler and the delete handler read those
 * fields and then reset them. The line checks leave their verdict in checkDataStatus, which the
 * save handler reads before it writes anything. CreateBforooshFactor is called by the edit save
 * when a parts or service line is marked bforooshM.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using MainDB = Public.DBManagement.MainDB;

namespace CarFix
{
    public partial class KhadamatFactor : Form
    {
        /// <summary>The reception box: F5 opens the reception list, Enter takes the typed reception number.</summary>
        private void nTextBox4_KeyDown(object sender, KeyEventArgs e)
        {
            // The two keys are tested separately. ShowDialog blocks until the reception list
            // closes, and that list's pick reaches this form through receptionPK.
            if (e.KeyCode == Keys.F5)
                new ReceptionList("KhadamatFactor").ShowDialog();
            if (e.KeyCode == Keys.Return)
            {
                // The typed number is matched against pCode in the current fpCode only. With no
                // match, receptionPK keeps its value, so the call below loads nothing unless a
                // pick was already pending.
                DataTable dt = MainAction.PublicSelectParams("select pk from carreception where pCode = @code and fpCode = @fp", "@code", nTextBox4.SimpleText, "@fp", PublicVars.fpCode);
                if (dt.Rows.Count > 0)
                    receptionPK = Convert.ToInt64(dt.Rows[0]["pk"]);
                // Calling the Activated handler directly applies a found pk at once instead of
                // waiting for the form to be activated again.
                KhadamatFactor_Activated(sender, e);
            }
        }

        /// <summary>Puts the repairman picked in TamirkarList (tamirkarPK) on the current service line and the warehouse picked in
        /// DepoSearch1 (depoPk) on the current parts line, and shows the reception picked in ReceptionList (receptionPK) with its
        /// car and customer.</summary>
        private void KhadamatFactor_Activated(object sender, EventArgs e)
        {
            // A current cell is needed to know which service line gets the pick. tamirkarPK is
            // reset after use so a later activation doesn't write the same tamirkar again.
            if (tamirkarPK > 0 && grid2.CurrentCell != null)
            {
                // The Tag keeps the pk, which the save writes as carFixUserPK; the Value only
                // shows the name.
                grid2["tamirkar", grid2.CurrentCell.RowIndex].Tag = tamirkarPK;
                grid2["tamirkar", grid2.CurrentCell.RowIndex].Value = Class1.GetUserName(tamirkarPK);
                tamirkarPK = 0;
            }
            // The new-row slot is left out so the pick lands only on a line that already exists.
            if (!string.IsNullOrEmpty(depoPk) && grid1.CurrentCell != null && !grid1.Rows[grid1.CurrentCell.RowIndex].IsNewRow)
            {
                grid1["depo", grid1.CurrentCell.RowIndex].Value = depoName;
                grid1["depo", grid1.CurrentCell.RowIndex].Tag = depoCode;
                // anbarPK is the column that CheckLines tests and the save writes as depoPK. The
                // depo cell's Tag holds depoCode.
                grid1["anbarPK", grid1.CurrentCell.RowIndex].Value = depoPk;
                // Reset so that the same warehouse pick isn't applied to another line on the next
                // activation.
                depoPk = null;
            }
            // With no pending reception, the grid updates above are all this activation does.
            if (receptionPK <= 0)
                return;
            // The Tag is cleared before GetReceptionInfo runs. The save links the invoice to a
            // reception only when this Tag holds a non-zero pk.
            nTextBox4.Tag = null;
            GetReceptionInfo();
            // Reset so the next activation doesn't reload the same reception and overwrite later
            // edits.
            receptionPK = 0;
        }

        /// <summary>Deletes the loaded invoice after the access check, the question and the password: under the evsalia customization the
        /// CRM is told first, then its vouchers, its parts-document, service and reception links, its lines and header go.</summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            // The delete right is checked before the question and the password, so a user without
            // it is never asked either one.
            if (!Class1.HasAccessIUD("khadamatfactordel"))
            {
                MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // headerPK 0 means no invoice is loaded, and in that case the question isn't asked.
            if (headerPK == 0 || MessageBox.Show("آیا مطمئن هستید که می خواهید این سند را حذف کنید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // The password dialog is modal, so hasPermitToDeleteFactor is read right after it
            // closes. The flag is reset at once so the next delete has to pass the password again.
            new GetPassword("KhadamatFactor", 0).ShowDialog();
            if (!hasPermitToDeleteFactor)
                return;
            hasPermitToDeleteFactor = false;
            // The customization name is lowered so the match ignores case. The CRM step runs
            // before any local row is removed.
            if (PublicVars.customizeName.ToLower() == "evsalia")
                EvsaLiaDelete();
            // Each of these voucher type codes first loses its shenavar part for this header. Then
            // DeleteWithSomeType removes the vouchers of all listed types in one call.
            System.Collections.ArrayList types = new System.Collections.ArrayList { 4, 8, 12, 16, 20, 44, 49, 58, 59, 62 };
            foreach (int type in types)
                SodooreAsnad.DeleteShenavar(headerPK, type, PublicVars.fpCode);
            SodooreAsnad.DeleteWithSomeType(headerPK, types, PublicVars.fpCode);
            // The history entry is written before the rows go, and it keeps the invoice number
            // from nTextBox5.
            MainDB.UsersHistory.Reset();
            MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
            MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
            MainDB.UsersHistory.UsersHistory_description = "حذف فاکتور قطعات و خدمات تعمیرگاه شماره " + nTextBox5.SimpleText;
            MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
            MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
            MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
            MainDB.UsersHistory.UsersHistory_source = "carKhadamatFactor";
            MainDB.UsersHistory.Insert(PublicVars.publicConString);
            // The update has to run before the factorRH delete, because its subquery finds the
            // linked headers through factorRH. It sets those headers back to active = 1, undoing
            // the active = 0 that the save gives them. The sd2Factor, service-info and reception
            // links of the same @pk go in the same batch.
            MainAction.Execute("update factorHeader set active = 1 where pk in (select rhPK from factorRH where factorPK = @pk); delete from factorRH where factorPK = @pk; delete from sd2Factor where factorPK = @pk;"
                + " delete from CarFactorKhadamatInfo where factorPK = @pk; delete from CarFactorReceptionAssign where factorPK = @pk", PublicVars.publicConString, "@pk", headerPK);
            // The lines and header are removed last, after every row that refers to this pk.
            CommonHelpers.DeleteFactor(headerPK, PublicVars.fpCode);
            // Runs toolStripButton1's click, as the save does when it finishes.
            toolStripButton1.PerformClick();
        }

        /// <summary>Each filled parts line (all but the new-row slot) needs a product, a warehouse and a quantity above 0; the first fault is shown and checkDataStatus stays false.</summary>
        private void CheckDataGrid1()
        {
            checkDataStatus = CheckLines(grid1, "product", "kalaPK", "anbarPK", "quan", null);
        }

        /// <summary>Each filled service line needs a service and a quantity above 0; a fault found just before in the parts lines stands.</summary>
        private void CheckDataGrid2()
        {
            // When the parts check has already failed, this check is skipped so only one message
            // appears. When the parts grid is empty, the flag may still hold an earlier result, so
            // the service lines are checked regardless.
            if (grid1Empty || checkDataStatus)
                checkDataStatus = CheckLines(grid2, "product1", "kalaPK1", null, "quan1", null);
        }

        /// <summary>As CheckDataGrid1, skipping the loaded lines not edited since (edited "0").</summary>
        private void CheckDataEditGrid1()
        {
            checkDataStatus = CheckLines(grid1, "product", "kalaPK", "anbarPK", "quan", "edited");
        }

        /// <summary>
        /// As CheckDataGrid2 for a loaded invoice: service lines whose edited1 is "0" are skipped.
        /// The result replaces checkDataStatus outright; the save calls this only after
        /// CheckDataEditGrid1 passed.
        /// </summary>
        private void CheckDataEditGrid2()
        {
            checkDataStatus = CheckLines(grid2, "product1", "kalaPK1", null, "quan1", "edited1");
        }

        /// <summary>
        /// Returns true when every filled line passes. A line is filled when its product cell holds
        /// non-blank text, and with editedCol given, lines marked "0" there are skipped. On the
        /// first failing line it shows one message, moves the current cell to that line's product
        /// cell and returns false. Example: a line with kalaPK 12, an empty anbarPK and quan 2
        /// fails the warehouse test when depoCol is "anbarPK", and passes when depoCol is null.
        /// </summary>
        private bool CheckLines(DataGridView grid, string productCol, string keyCol, string depoCol, string quanCol, string editedCol)
        {
            for (int i = 0; i < grid.Rows.Count; i++)
            {
                if (grid.Rows[i].IsNewRow || grid[productCol, i].Value == null || grid[productCol, i].Value.ToString().Trim() == string.Empty)
                    continue;
                // Convert.ToString turns a null cell into an empty string, so only an explicit "0"
                // skips a line; an unset edited cell is still checked.
                if (editedCol != null && Convert.ToString(grid[editedCol, i].Value) == "0")
                    continue;
                string fault = null;
                long key;
                double quan;
                // The tests run in the order key, warehouse, quantity, and only the first failure
                // of a line is reported. key is reused for the warehouse parse because only pass
                // or fail matters there.
                if (!long.TryParse(Convert.ToString(grid[keyCol, i].Value), out key) || key <= 0)
                    fault = "کالا یا خدمت در خط شماره " + (i + 1) + " انتخاب نشده است";
                else if (depoCol != null && (!long.TryParse(Convert.ToString(grid[depoCol, i].Value), out key) || key <= 0))
                    fault = "انبار در خط شماره " + (i + 1) + " انتخاب نشده است";
                else if (!double.TryParse(Convert.ToString(grid[quanCol, i].Value), out quan) || quan <= 0)
                    fault = "تعداد در خط شماره " + (i + 1) + " وارد نشده است";
                if (fault != null)
                {
                    MessageBox.Show(fault, "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Moving the current cell to the failing line lets the user correct it right
                    // away.
                    grid.CurrentCell = grid[productCol, i];
                    return false;
                }
            }
            return true;
        }

        /// <summary>The parts lines marked as returned (bforooshM, with their returned quantity) become a sale-return invoice ("bforoosh") of this customer, with its voucher.</summary>
        private void CreateBforooshFactor()
        {
            // The date comes from the form's calendar, with the current clock time added, so the
            // bforoosh invoice carries the invoice's date rather than today's.
            string date = calendar2.GetDate() + " " + Class1.GetCurrentTime();
            // Takes the next free bforoosh code for this fpCode.
            long code = Class1.maxNumberFactor("bforoosh", PublicVars.fpCode);
            MainDB.FactorHeader.Reset();
            MainDB.FactorHeader.FACTORHEADER_code = code;
            MainDB.FactorHeader.FACTORHEADER_factorType = "bforoosh";
            // combo1PK maps the comboBox1 index to the customer pk, so the bforoosh invoice has
            // the same customer as the source invoice.
            MainDB.FactorHeader.FACTORHEADER_customerPK = combo1PK[comboBox1.SelectedIndex];
            MainDB.FactorHeader.FACTORHEADER_date = date;
            MainDB.FactorHeader.FACTORHEADER_description = "برگشت از فاکتور تعمیرگاه شماره " + nTextBox5.SimpleText;
            // relatedFactor holds the source invoice's pk as text.
            MainDB.FactorHeader.FACTORHEADER_relatedFactor = headerPK.ToString();
            MainDB.FactorHeader.FACTORHEADER_fpCode = PublicVars.fpCode;
            MainDB.FactorHeader.FACTORHEADER_userPK = PublicVars.userPK;
            // Insert returns the new header's pk, and each body line below uses it as headerCode.
            long newPK = MainDB.FactorHeader.Insert(PublicVars.publicConString);
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                double quantity;
                // Skipped: the new-row slot, unmarked lines, and lines whose returned quantity
                // doesn't parse or isn't above 0. If every line is skipped, a header with no lines
                // is still left in place.
                if (grid1.Rows[i].IsNewRow || !Convert.ToBoolean(grid1["bforooshM", i].Value) || !double.TryParse(Convert.ToString(grid1["bforooshMQuantity", i].Value), out quantity) || quantity <= 0)
                    continue;
                // The unit price is read from the uniqPrice cell's Tag, the same place the save
                // reads it from.
                double price = Convert.ToDouble(grid1["uniqPrice", i].Tag);
                MainDB.FactorBody.Reset();
                MainDB.FactorBody.FactorBody_headerCode = newPK;
                MainDB.FactorBody.FactorBody_fpCode = PublicVars.fpCode;
                MainDB.FactorBody.FactorBody_productPK = Convert.ToInt64(grid1["kalaPK", i].Value);
                MainDB.FactorBody.FactorBody_depoPK = Convert.ToInt64(grid1["anbarPK", i].Value);
                MainDB.FactorBody.FactorBody_unitPK = Convert.ToInt64(grid1["vahedPK", i].Value);
                // Both quantity fields get the returned quantity, so the line is stored without
                // any unit conversion.
                MainDB.FactorBody.FactorBody_littleUnitQuantity = quantity;
                MainDB.FactorBody.FactorBody_quantity = quantity;
                MainDB.FactorBody.FactorBody_uniqPrice = Convert.ToInt64(price);
                // Example: a price of 25000 and a quantity of 2 give 50000 in all three totals; no
                // discount or af enters the amount.
                MainDB.FactorBody.FactorBody_totalPrice1 = Convert.ToInt64(price * quantity);
                MainDB.FactorBody.FactorBody_totalPrice2 = Convert.ToInt64(price * quantity);
                MainDB.FactorBody.FactorBody_totalPrice3 = Convert.ToInt64(price * quantity);
                MainDB.FactorBody.Insert(PublicVars.publicConString);
            }
            // The voucher is built from newPK, with an empty DataTable passed as the shenavar
            // table.
            SodooreAsnad.BForoosh(newPK.ToString(), new DataTable(), PublicVars.fpCode);
        }
    }
}
