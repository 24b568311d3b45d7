/*
 * Handles the side effects tied to a sales or purchase document in the main form. SendSMSNew runs
 * after a document exists. It reads the notification settings for fpCode1, can render a sales
 * document to a JPG and send it to the customer over Telegram, and queues SMS texts built from
 * stored patterns. DeleteDPwhenDeleteFactor finds the receipt (daryaft) or payment (pardakht) row
 * linked to a document header. It removes that row's generated accounting entries by source-type
 * code, then deletes the row. Both methods branch on the form field factorType and filter their
 * queries by fpCode1, and two small helpers lock the customer and document-list controls.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Kharidforoosh
{
    public partial class MainFormFactor : Form
    {
        /// <summary>
        /// Declared async void, so a caller cannot await it or catch its exceptions, and control
        /// returns to the caller at the first awaited Telegram call. The rest then continues on the
        /// UI context. The settings row drives two separate outputs: the Telegram image and the SMS
        /// queue.
        /// </summary>
        private async void SendSMSNew(long sanadPK)
        {

            // A single Class1 instance serves the Telegram token, chat lookup, image send and SMS
            // buffering below, while the print and mobile lookups are static calls.
            Public.Class1 c = new Public.Class1();

            DataTable t1 = new DataTable();
            // Only the first SettingSMS row for fpCode1 is read. Each column in it acts as a
            // switch for one kind of notification.
            t1 = Public.DBManagement.MainAction.PublicSelect("select * from SettingSMS where fpCode = " + fpCode1);

            // Without a settings row nothing is sent, neither the Telegram image nor any SMS, and
            // the method returns before t is ever created.
            if (t1.Rows.Count < 1)
            {
                t1.Dispose();
                return;
            }

            // t is shared by every SMS branch below and disposed once at the end. When no branch
            // assigns it, the empty table created here is what gets disposed.
            DataTable t = new DataTable();
            //----------to send pic to customer when is checked
            if (factorType == "foroosh")
            {
                
                    // A non-empty ForooshFactorNewPrint value turns on image delivery. It is
                    // checked separately from the ForooshFactorNew SMS flag, so either, both or
                    // neither can run for a sale.
                    if (t1.Rows[0]["ForooshFactorNewPrint"].ToString() != "")
                    {
                        DataTable tc = new DataTable();
                        // tc supplies printCustomizePK, and Rows[0] is read without a count check.
                        // A settingKharidForoosh row must therefore exist for fpCode1 whenever a
                        // print format is configured.
                        tc = Public.DBManagement.MainAction.PublicSelect("select * from settingKharidForoosh where fpCode = " + fpCode1);

                        // The setting is lower-cased before comparison, so "SimpleA5Portrate" and
                        // "simplea5portrate" select the same layout. The six names are all
                        // distinct, so at most one of these independent if blocks runs.
                        if (t1.Rows[0]["ForooshFactorNewPrint"].ToString().ToLower() == "simplea5portrate")
                        {
                            // A printCustomizePK of "0" selects the standard layout, with a target
                            // path of temp\ plus the document key. Any other value is converted to
                            // long and passed as the customization key, together with the temp
                            // folder path. Every call asks for "jpg" output and passes
                            // Public.PublicVars.fpCode rather than fpCode1.
                            if (tc.Rows[0]["printCustomizePK"].ToString() == "0")
                            {
                                Public.Class1.PrintFactorSimpleA5Portrate(sanadPK, "jpg", Public.PublicVars.fpCode, "mainformfactor", 1, false, 0, Application.StartupPath + "\\temp\\" + sanadPK, false, "");
                            }
                            else
                            {
                                Public.Class1.PrintFactorSimpleA5Portrate(sanadPK, "jpg", Public.PublicVars.fpCode, "mainformfactor", 1, true, Convert.ToInt64(tc.Rows[0]["printCustomizePK"]), Application.StartupPath + "\\temp", false, "");
                            }
                        }
                        // Same default-versus-customized split as the A5 portrait case, here for
                        // the serial-number variant.
                        if (t1.Rows[0]["ForooshFactorNewPrint"].ToString().ToLower() == "simplea5portratewithserial")
                        {
                            if (tc.Rows[0]["printCustomizePK"].ToString() == "0")
                            {
                                Public.Class1.PrintFactorSimpleA5PortrateWithSerial(sanadPK, "jpg", Public.PublicVars.fpCode, "mainformfactor", 1, false, 0, Application.StartupPath + "\\temp\\" + sanadPK, false, "");
                            }
                            else
                            {
                                Public.Class1.PrintFactorSimpleA5PortrateWithSerial(sanadPK, "jpg", Public.PublicVars.fpCode, "mainformfactor", 1, true, Convert.ToInt64(tc.Rows[0]["printCustomizePK"]), Application.StartupPath + "\\temp", false, "");
                            }
                        }
                        // Landscape form of the serial layout, with the identical argument
                        // pattern.
                        if (t1.Rows[0]["ForooshFactorNewPrint"].ToString().ToLower() == "simplea5portratewithseriallandscape")
                        {
                            if (tc.Rows[0]["printCustomizePK"].ToString() == "0")
                            {
                                Public.Class1.PrintFactorSimpleA5PortrateWithSerialLandscape(sanadPK, "jpg", Public.PublicVars.fpCode, "mainformfactor", 1, false, 0, Application.StartupPath + "\\temp\\" + sanadPK, false, "");
                            }
                            else
                            {
                                Public.Class1.PrintFactorSimpleA5PortrateWithSerialLandscape(sanadPK, "jpg", Public.PublicVars.fpCode, "mainformfactor", 1, true, Convert.ToInt64(tc.Rows[0]["printCustomizePK"]), Application.StartupPath + "\\temp", false, "");
                            }
                        }
                        // The A4 landscape layout is chosen the same way, so adding a new layout
                        // name means adding another block with this shape.
                        if (t1.Rows[0]["ForooshFactorNewPrint"].ToString().ToLower() == "daraeea4landscape")
                        {
                            if (tc.Rows[0]["printCustomizePK"].ToString() == "0")
                            {
                                Public.Class1.PrintFactorDaraeeA4Landscape(sanadPK, "jpg", Public.PublicVars.fpCode, "mainformfactor", 1, false, 0, Application.StartupPath + "\\temp\\" + sanadPK, false, "");
                            }
                            else
                            {
                                Public.Class1.PrintFactorDaraeeA4Landscape(sanadPK, "jpg", Public.PublicVars.fpCode, "mainformfactor", 1, true, Convert.ToInt64(tc.Rows[0]["printCustomizePK"]), Application.StartupPath + "\\temp", false, "");
                            }
                        }
                        // A4 portrait, again passing the customization key only when it is not
                        // "0".
                        if (t1.Rows[0]["ForooshFactorNewPrint"].ToString().ToLower() == "simplea4portrate")
                        {
                            if (tc.Rows[0]["printCustomizePK"].ToString() == "0")
                            {
                                Public.Class1.PrintFactorSimpleA4Portrate(sanadPK, "jpg", Public.PublicVars.fpCode, "mainformfactor", 1, false, 0, Application.StartupPath + "\\temp\\" + sanadPK, false, "");
                            }
                            else
                            {
                                Public.Class1.PrintFactorSimpleA4Portrate(sanadPK, "jpg", Public.PublicVars.fpCode, "mainformfactor", 1, true, Convert.ToInt64(tc.Rows[0]["printCustomizePK"]), Application.StartupPath + "\\temp", false, "");
                            }
                        }
                        // Last recognised layout name. Any other non-empty value renders nothing
                        // here, but execution still goes on to the Telegram send below.
                        if (t1.Rows[0]["ForooshFactorNewPrint"].ToString().ToLower() == "simplea4landscape2")
                        {
                            if (tc.Rows[0]["printCustomizePK"].ToString() == "0")
                            {
                                Public.Class1.PrintFactorSimpleA4Landscape2(sanadPK, "jpg", Public.PublicVars.fpCode, "mainformfactor", 1, false, 0, Application.StartupPath + "\\temp\\" + sanadPK, false, "");
                            }
                            else
                            {
                                Public.Class1.PrintFactorSimpleA4Landscape2(sanadPK, "jpg", Public.PublicVars.fpCode, "mainformfactor", 1, true, Convert.ToInt64(tc.Rows[0]["printCustomizePK"]), Application.StartupPath + "\\temp", false, "");
                            }
                        }

                        DataTable tt = new DataTable();
                        // The customer is looked up from the document header by pk and fpCode1.
                        // Rows[0] assumes the header row is already saved when this method runs.
                        tt = Public.DBManagement.MainAction.PublicSelect("select customerPK from factorHeader where pk = " + sanadPK + " and fpCode = " + fpCode1);
                        // The bot token is fetched first because both the chat-id lookup and the
                        // image send need it.
                        var token = c.GetTelegramToken();
                        // The customer's stored Telegram identifier is resolved to a chat id
                        // through the Telegram service. The result is converted to string for the
                        // send call.
                        var chatID = await c.GetChannelIDByUserNameTelegram(c.GetCustomerTelegramID(Convert.ToInt64(tt.Rows[0]["customerPK"])), token);
                        // The image is read from temp\<sanadPK>.jpg, so this send depends on the
                        // render step above having written that file first. The empty caption
                        // arguments and the trailing 0 are passed as given.
                        await c.SendImageViaTelegram(token, chatID.ToString(), Application.StartupPath + "\\temp\\" + sanadPK + ".jpg", "", "", sanadPK, factorType, 0);
                        tt.Dispose();
                    }
                // The SMS switch is an exact string comparison with "1". Any other stored value,
                // including "True", disables it.
                if (t1.Rows[0]["ForooshFactorNew"].ToString() == "1")
                {
                    // The pattern text is looked up by its part name for this event. Only the
                    // first matching pattern row is used.
                    t = Public.DBManagement.MainAction.PublicSelect("select * from smsPattern where part = 'forooshFactorNew' and fpCode = " + fpCode1);

                    // A missing pattern only raises an informational message box, and no SMS is
                    // queued. The method still goes on to dispose and return normally.
                    if (t.Rows.Count < 1)
                    {
                        MessageBox.Show("متنی برای ارسال پیامک آماده نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    }
                    else
                    {
                        DataTable tt = new DataTable();
                        tt = Public.DBManagement.MainAction.PublicSelect("select customerPK from factorHeader where pk = " + sanadPK + " and fpCode = " + fpCode1);
                        // The message goes into a send buffer rather than being sent directly. The
                        // buffer gets two event keys, the customer and document keys, the raw
                        // pattern text, the customer's mobile looked up from the same customer
                        // key, a 0 argument and fpCode1.
                        c.SendSMSToBuffer("forooshFactorNewSM", "forooshFactorNew", Convert.ToInt64(tt.Rows[0]["customerPK"]), sanadPK,
                         t.Rows[0]["pattern"].ToString(), Public.Class1.GetCustomerMobile(Convert.ToInt64(tt.Rows[0]["customerPK"])), 0, fpCode1);
                        tt.Dispose();
                    }
                }
            }
            // Pre-invoices have two independent SMS switches, one for the customer and one named
            // Modir. When both are "1", two buffered messages are produced.
            if (factorType == "pishfactorforoosh")
            {
                // Same flow as the sale SMS: the pattern must exist or a message box is shown
                // instead.
                if (t1.Rows[0]["PishFactorForooshNew"].ToString() == "1")
                {
                    t = Public.DBManagement.MainAction.PublicSelect("select * from smsPattern where part = 'pishfactorforooshnew' and fpCode = " + fpCode1);

                    if (t.Rows.Count < 1)
                    {
                        MessageBox.Show("متنی برای ارسال پیامک آماده نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    }
                    else
                    {
                        DataTable tt = new DataTable();
                        tt = Public.DBManagement.MainAction.PublicSelect("select customerPK from factorHeader where pk = " + sanadPK + " and fpCode = " + fpCode1);
                        c.SendSMSToBuffer("pishFactorForooshNewSM", "pishfactorforooshnew", Convert.ToInt64(tt.Rows[0]["customerPK"]), sanadPK,
                           t.Rows[0]["pattern"].ToString(), Public.Class1.GetCustomerMobile(Convert.ToInt64(tt.Rows[0]["customerPK"])), 0, fpCode1);
                        tt.Dispose();
                    }
                }
                // Checked after the customer switch and independently of it. If it fires, t is
                // reassigned and the first pattern table is replaced before disposal.
                if (t1.Rows[0]["PishFactorForooshNewModir"].ToString() == "1")
                {
                    // Uses its own pattern part, pishfactorforooshnewmodir, so its wording is kept
                    // apart from the customer message.
                    t = Public.DBManagement.MainAction.PublicSelect("select * from smsPattern where part = 'pishfactorforooshnewmodir' and fpCode = " + fpCode1);

                    if (t.Rows.Count < 1)
                    {
                        MessageBox.Show("متنی برای ارسال پیامک آماده نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                    }
                    else
                    {
                        DataTable tt = new DataTable();
                        tt = Public.DBManagement.MainAction.PublicSelect("select customerPK from factorHeader where pk = " + sanadPK + " and fpCode = " + fpCode1);
                        // This is still addressed to the document's customer mobile. Only the
                        // event keys and the pattern differ from the customer message above.
                        c.SendSMSToBuffer("pishFactorForooshNewModirSM", "pishfactorforooshnewmodir", Convert.ToInt64(tt.Rows[0]["customerPK"]), sanadPK,
                         t.Rows[0]["pattern"].ToString(), Public.Class1.GetCustomerMobile(Convert.ToInt64(tt.Rows[0]["customerPK"])), 0, fpCode1);
                        tt.Dispose();
                    }
                }
            }
            // Only the last table assigned to t is disposed here. The per-branch tt tables are
            // disposed inside their own branches.
            t.Dispose();
            t1.Dispose();
        }
        /// <summary>
        /// For sales (foroosh) and purchase returns (bkharid) the linked row is in daryaft; for
        /// purchases (kharid) and sales returns (bforoosh) it is in pardakht. Any other factorType
        /// does nothing. Only the first linked row is processed, and its entries are removed by
        /// source-type code before the row itself is deleted.
        /// </summary>
        private void DeleteDPwhenDeleteFactor(long headerPK)
        {
            // The outer condition groups the two receipt-side types, and the inner ifs repeat the
            // test to pick the relatedFactorSource literal.
            if ((factorType == "foroosh" || factorType == "bkharid"))
            {
                if (factorType == "foroosh")
                {
                    DataTable tf = new DataTable();
                    DataTable td = new DataTable();
                    DataTable tb = new DataTable();
                    // The link is found by relatedFactorSource plus relatedFactorPK, so a receipt
                    // tied to another document type with the same key is not matched.
                    tf = Public.DBManagement.MainAction.PublicSelect("select pk,shenavar from daryaft where relatedFactorSource = 'foroosh' and relatedFactorPK = " + headerPK + " and fpCode = " + fpCode1);
                    if (tf.Rows.Count > 0)
                    {
                        // For each source-type code, DeleteShenavar is called before Delete on the
                        // receipt key. The same pair is repeated below for codes 24, 25 and 43.
                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tf.Rows[0]["pk"]), 2, fpCode1);
                        Public.SodooreAsnad.Delete(Convert.ToInt64(tf.Rows[0]["pk"]), 2, fpCode1);
                        // The cheques recorded under this receipt are loaded so that their bounce
                        // records can be cleared before the receipt goes.
                        td = Public.DBManagement.MainAction.PublicSelect("select * from daryaftCheque where daryaftPK = " + tf.Rows[0]["pk"] + " and fpCode = " + fpCode1);
                        if (td.Rows.Count > 0)
                        {
                            for (int ii = 0; ii < td.Rows.Count; ii++)
                            {
                                // Grouping by pk makes every group a single row, so maxPK equals
                                // that row's pk and every bounce row for the cheque comes back.
                                // For example, bounce rows with pk 7 and 9 give two rows, and
                                // Delete runs with code 34 for 7 and then 9.
                                tb = Public.DBManagement.MainAction.PublicSelect("select max(bargashtChequeCustomer.pk) as maxPK,shenavar from bargashtChequeCustomer where chequePK = " + td.Rows[ii]["chequePK"] + " and fpCode = " + fpCode1 + " GROUP BY pk, shenavar");
                                if (tb.Rows.Count > 0)
                                {
                                    for (int jj = 0; jj < tb.Rows.Count; jj++)
                                    {
                                        // Only Delete is called for code 34, with no
                                        // DeleteShenavar, and it is keyed by the bounce row's pk
                                        // rather than the receipt's.
                                        Public.SodooreAsnad.Delete(Convert.ToInt64(tb.Rows[jj]["maxPK"]), 34, fpCode1);
                                    }
                                }
                            }
                        }
                        // The remaining source-type codes are cleared against the same receipt
                        // key, each as a shenavar-then-entry pair.
                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tf.Rows[0]["pk"]), 24, fpCode1);
                        Public.SodooreAsnad.Delete(Convert.ToInt64(tf.Rows[0]["pk"]), 24, fpCode1);
                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tf.Rows[0]["pk"]), 25, fpCode1);
                        Public.SodooreAsnad.Delete(Convert.ToInt64(tf.Rows[0]["pk"]), 25, fpCode1);
                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tf.Rows[0]["pk"]), 43, fpCode1);
                        Public.SodooreAsnad.Delete(Convert.ToInt64(tf.Rows[0]["pk"]), 43, fpCode1);
                        // The receipt row is deleted last, after every entry keyed by its pk has
                        // been removed.
                        Public.DBManagement.MainAction.PublicIUD("delete from daryaft where pk = " + tf.Rows[0]["pk"] + " and fpCode = " + fpCode1);
                    }
                    // The tables are disposed whether or not a linked receipt was found, and tb
                    // may still be the empty table created above.
                    tf.Dispose();
                    td.Dispose();
                    tb.Dispose();
                }
                // Same sequence as the sale branch, matched on relatedFactorSource 'bkharid'.
                if (factorType == "bkharid")
                {
                    DataTable tf = new DataTable();
                    DataTable td = new DataTable();
                    DataTable tb = new DataTable();
                    // Purchase returns also settle through daryaft, so the receipt-side code list
                    // (2, 34, 24, 25, 43) applies unchanged.
                    tf = Public.DBManagement.MainAction.PublicSelect("select pk,shenavar from daryaft where relatedFactorSource = 'bkharid' and relatedFactorPK = " + headerPK + " and fpCode = " + fpCode1);
                    if (tf.Rows.Count > 0)
                    {
                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tf.Rows[0]["pk"]), 2, fpCode1);
                        Public.SodooreAsnad.Delete(Convert.ToInt64(tf.Rows[0]["pk"]), 2, fpCode1);
                        td = Public.DBManagement.MainAction.PublicSelect("select * from daryaftCheque where daryaftPK = " + tf.Rows[0]["pk"] + " and fpCode = " + fpCode1);
                        if (td.Rows.Count > 0)
                        {
                            for (int ii = 0; ii < td.Rows.Count; ii++)
                            {
                                tb = Public.DBManagement.MainAction.PublicSelect("select max(bargashtChequeCustomer.pk) as maxPK,shenavar from bargashtChequeCustomer where chequePK = " + td.Rows[ii]["chequePK"] + " and fpCode = " + fpCode1 + " GROUP BY pk, shenavar");
                                if (tb.Rows.Count > 0)
                                {
                                    for (int jj = 0; jj < tb.Rows.Count; jj++)
                                    {
                                        Public.SodooreAsnad.Delete(Convert.ToInt64(tb.Rows[jj]["maxPK"]), 34, fpCode1);
                                    }
                                }
                            }
                        }
                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tf.Rows[0]["pk"]), 24, fpCode1);
                        Public.SodooreAsnad.Delete(Convert.ToInt64(tf.Rows[0]["pk"]), 24, fpCode1);
                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tf.Rows[0]["pk"]), 25, fpCode1);
                        Public.SodooreAsnad.Delete(Convert.ToInt64(tf.Rows[0]["pk"]), 25, fpCode1);
                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tf.Rows[0]["pk"]), 43, fpCode1);
                        Public.SodooreAsnad.Delete(Convert.ToInt64(tf.Rows[0]["pk"]), 43, fpCode1);
                        Public.DBManagement.MainAction.PublicIUD("delete from daryaft where pk = " + tf.Rows[0]["pk"] + " and fpCode = " + fpCode1);
                    }
                    tf.Dispose();
                    td.Dispose();
                    tb.Dispose();
                }
            }

            // The payment-side types use the SourceType enum for most codes and literal ints for
            // 34, 36 and 40.
            if ((factorType == "kharid" || factorType == "bforoosh"))
            {

                if (factorType == "kharid")
                {
                    DataTable tf = new DataTable();
                    DataTable td = new DataTable();
                    DataTable tb = new DataTable();
                    // The linked payment is found the same way as the receipt, by source literal
                    // and header key, and only Rows[0] is used.
                    tf = Public.DBManagement.MainAction.PublicSelect("select pk,shenavar from pardakht where relatedFactorSource = 'kharid' and relatedFactorPK = " + headerPK + " and fpCode = " + fpCode1);
                    if (tf.Rows.Count > 0)
                    {
                        // Entries for the PardakhtCheque source type are cleared before any of the
                        // payment's cheque tables are read.
                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tf.Rows[0]["pk"]), (int)Public.SourceType.PardakhtCheque, fpCode1);
                        Public.SodooreAsnad.Delete(Convert.ToInt64(tf.Rows[0]["pk"]), (int)Public.SourceType.PardakhtCheque, fpCode1);
                        td = Public.DBManagement.MainAction.PublicSelect("select * from daryaftCheque where daryaftPK = " + tf.Rows[0]["pk"] + " and fpCode = " + fpCode1);

                        // Customer cheques passed on in this payment are loaded from
                        // PardakhtChequeCustomer, and their bounce rows are cleared with code 34
                        // as on the receipt side.
                        td = Public.DBManagement.MainAction.PublicSelect("select * from PardakhtChequeCustomer where pardakhtPK = " + tf.Rows[0]["pk"] + " and fpCode = " + fpCode1);
                        if (td.Rows.Count > 0)
                        {
                            for (int ii = 0; ii < td.Rows.Count; ii++)
                            {
                                tb = Public.DBManagement.MainAction.PublicSelect("select max(bargashtChequeCustomer.pk) as maxPK,shenavar from bargashtChequeCustomer where chequePK = " + td.Rows[ii]["chequePK"] + " and fpCode = " + fpCode1 + " GROUP BY pk, shenavar");
                                if (tb.Rows.Count > 0)
                                {
                                    for (int jj = 0; jj < tb.Rows.Count; jj++)
                                    {
                                        Public.SodooreAsnad.Delete(Convert.ToInt64(tb.Rows[jj]["maxPK"]), 34, fpCode1);
                                    }
                                }
                            }
                        }
                        // Entries for the PardakhtChequeOut source type are removed between the
                        // customer-cheque and own-cheque steps.
                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tf.Rows[0]["pk"]), (int)Public.SourceType.PardakhtChequeOut, fpCode1);
                        Public.SodooreAsnad.Delete(Convert.ToInt64(tf.Rows[0]["pk"]), (int)Public.SourceType.PardakhtChequeOut, fpCode1);
                        // Cheques issued by the business itself come from PardakhtChequeUs. Their
                        // bounce records live in bargashtChequeUs rather than
                        // bargashtChequeCustomer.
                        td = Public.DBManagement.MainAction.PublicSelect("select * from PardakhtChequeUs where pardakhtPK = " + tf.Rows[0]["pk"] + " and fpCode = " + fpCode1);
                        if (td.Rows.Count > 0)
                        {
                            for (int ii = 0; ii < td.Rows.Count; ii++)
                            {
                                DataTable t = new DataTable();
                                // Only the first bounce row per cheque is taken. Both its shenavar
                                // and its entry are removed with code 36.
                                t = Public.DBManagement.MainAction.PublicSelect("select pk,shenavar from bargashtChequeUs where chequePK = " + td.Rows[ii]["chequePK"] + " and fpCode = " + fpCode1);
                                if (t.Rows.Count > 0)
                                {
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(t.Rows[0]["pk"]), 36, fpCode1);
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(t.Rows[0]["pk"]), 36, fpCode1);
                                }
                            }
                        }
                        // The plain payment and bank-payment source types are cleared next,
                        // followed by code 40.
                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tf.Rows[0]["pk"]), (int)Public.SourceType.Pardakht, fpCode1);
                        Public.SodooreAsnad.Delete(Convert.ToInt64(tf.Rows[0]["pk"]), (int)Public.SourceType.Pardakht, fpCode1);
                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tf.Rows[0]["pk"]), (int)Public.SourceType.PardakhtBank, fpCode1);
                        Public.SodooreAsnad.Delete(Convert.ToInt64(tf.Rows[0]["pk"]), (int)Public.SourceType.PardakhtBank, fpCode1);
                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tf.Rows[0]["pk"]), 40, fpCode1);
                        Public.SodooreAsnad.Delete(Convert.ToInt64(tf.Rows[0]["pk"]), 40, fpCode1);
                        // The payment row is removed only after all entries keyed by its pk have
                        // been cleared.
                        Public.DBManagement.MainAction.PublicIUD("delete from pardakht where pk = " + tf.Rows[0]["pk"] + " and fpCode = " + fpCode1);
                    }
                    tf.Dispose();
                    td.Dispose();
                    tb.Dispose();
                }
                // Identical to the purchase branch except for the 'bforoosh' source literal, so a
                // change to one branch needs the same change in the other.
                if (factorType == "bforoosh")
                {
                    DataTable tf = new DataTable();
                    DataTable td = new DataTable();
                    DataTable tb = new DataTable();
                    // Sales returns pay out through pardakht, so the payment-side code list
                    // applies here.
                    tf = Public.DBManagement.MainAction.PublicSelect("select pk,shenavar from pardakht where relatedFactorSource = 'bforoosh' and relatedFactorPK = " + headerPK + " and fpCode = " + fpCode1);
                    if (tf.Rows.Count > 0)
                    {
                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tf.Rows[0]["pk"]), (int)Public.SourceType.PardakhtCheque, fpCode1);
                        Public.SodooreAsnad.Delete(Convert.ToInt64(tf.Rows[0]["pk"]), (int)Public.SourceType.PardakhtCheque, fpCode1);
                        td = Public.DBManagement.MainAction.PublicSelect("select * from daryaftCheque where daryaftPK = " + tf.Rows[0]["pk"] + " and fpCode = " + fpCode1);

                        td = Public.DBManagement.MainAction.PublicSelect("select * from PardakhtChequeCustomer where pardakhtPK = " + tf.Rows[0]["pk"] + " and fpCode = " + fpCode1);
                        if (td.Rows.Count > 0)
                        {
                            for (int ii = 0; ii < td.Rows.Count; ii++)
                            {
                                tb = Public.DBManagement.MainAction.PublicSelect("select max(bargashtChequeCustomer.pk) as maxPK,shenavar from bargashtChequeCustomer where chequePK = " + td.Rows[ii]["chequePK"] + " and fpCode = " + fpCode1 + " GROUP BY pk, shenavar");
                                if (tb.Rows.Count > 0)
                                {
                                    for (int jj = 0; jj < tb.Rows.Count; jj++)
                                    {
                                        Public.SodooreAsnad.Delete(Convert.ToInt64(tb.Rows[jj]["maxPK"]), 34, fpCode1);
                                    }
                                }
                            }
                        }
                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tf.Rows[0]["pk"]), (int)Public.SourceType.PardakhtChequeOut, fpCode1);
                        Public.SodooreAsnad.Delete(Convert.ToInt64(tf.Rows[0]["pk"]), (int)Public.SourceType.PardakhtChequeOut, fpCode1);
                        td = Public.DBManagement.MainAction.PublicSelect("select * from PardakhtChequeUs where pardakhtPK = " + tf.Rows[0]["pk"] + " and fpCode = " + fpCode1);
                        if (td.Rows.Count > 0)
                        {
                            for (int ii = 0; ii < td.Rows.Count; ii++)
                            {
                                DataTable t = new DataTable();
                                t = Public.DBManagement.MainAction.PublicSelect("select pk,shenavar from bargashtChequeUs where chequePK = " + td.Rows[ii]["chequePK"] + " and fpCode = " + fpCode1);
                                if (t.Rows.Count > 0)
                                {
                                    Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(t.Rows[0]["pk"]), 36, fpCode1);
                                    Public.SodooreAsnad.Delete(Convert.ToInt64(t.Rows[0]["pk"]), 36, fpCode1);
                                }
                            }
                        }
                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tf.Rows[0]["pk"]), (int)Public.SourceType.Pardakht, fpCode1);
                        Public.SodooreAsnad.Delete(Convert.ToInt64(tf.Rows[0]["pk"]), (int)Public.SourceType.Pardakht, fpCode1);
                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tf.Rows[0]["pk"]), (int)Public.SourceType.PardakhtBank, fpCode1);
                        Public.SodooreAsnad.Delete(Convert.ToInt64(tf.Rows[0]["pk"]), (int)Public.SourceType.PardakhtBank, fpCode1);
                        Public.SodooreAsnad.DeleteShenavar(Convert.ToInt64(tf.Rows[0]["pk"]), 40, fpCode1);
                        Public.SodooreAsnad.Delete(Convert.ToInt64(tf.Rows[0]["pk"]), 40, fpCode1);
                        Public.DBManagement.MainAction.PublicIUD("delete from pardakht where pk = " + tf.Rows[0]["pk"] + " and fpCode = " + fpCode1);
                    }
                    tf.Dispose();
                    td.Dispose();
                    tb.Dispose();


                }
            }

        }

        /// <summary>
        /// Locks the customer selection by disabling two buttons and comboBox1. Nothing in this
        /// file enables them again.
        /// </summary>
        public void DisableCustomer()
        {
            buttonX7.Enabled = false;
            buttonX1.Enabled = false;
            comboBox1.Enabled = false;
        }
        /// <summary>
        /// Locks the document-list combo box, and nothing in this file enables it again.
        /// </summary>
        public void DisableFactorsList()
        {
            comboBox2.Enabled = false;
        }
        private void FindFactor(long code)
        {
        }
    }
}
