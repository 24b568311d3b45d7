/*
 * Saves what is entered on the form into the pardakht table when buttonX1 is clicked, then offers
 * to print a receipt. It either inserts a new record with its child rows or rewrites an existing
 * one. Control first passes through a chain of guards: the date permission, a row-count limit when
 * hasLock is false, required fields, and the bank and cheque grids. Each guard can show a message
 * and return. Only then does the status field pick the "new" or the "edit" path. Both paths share
 * form state: pardakhtPK, sanadCode, source, hesabListTbl, imageTbl and grids grid1, grid2 and
 * grid3. Order matters: the pardakht row is written first so its pk can key the hesabList,
 * pardakhtBank, cheque-link and history rows, and the SodooreAsnad calls come after those rows
 * exist. EscapeSqlText doubles single quotes in text pasted into the hand-built UPDATE statements.
 */
using DevComponents.DotNetBar;
using System;
using System.Data;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;


namespace Khazaneh
{
    public partial class Pardakht : Form
    {
        private void buttonX1_Click(object sender, EventArgs e)
        {
            try
            {
               // SetShenavarElements runs before any check, so it runs even when the save is later
               // refused.
               SetShenavarElements();
               if (nTextBox10.Text == string.Empty)
               {
                  nTextBox10.Text = "0";
               }

               DataTable tbl = new DataTable();
               // PrevDateUsers works as a per-fpCode switch. With no row for the fiscal code, the
               // calendar is just enabled. With any row, the chosen date must pass
               // UsrtCanModifyPreviousDate for the current userPK. The Shamsi string from
               // calendar1 is first turned into a Gregorian date by ConvertShamsiDateToMiladiDate.
               tbl = Public.DBManagement.MainAction.PublicSelect("select * from PrevDateUsers where fpCode = " + Public.PublicVars.fpCode);
               if(tbl.Rows.Count == 0)
               {
                  calendar1.Enabled = true;
               }
               else
               {
                   if (!Public.Class1.UsrtCanModifyPreviousDate(Public.Class1.ConvertShamsiDateToMiladiDate(calendar1.GetDate()) , Public.PublicVars.userPK))
                  {
                     // A refused date is cleared here, not reported. What happens next depends on
                     // the later checks of calendar1.GetDate().
                     calendar1.ClearDate();
                  }
               }
      

               // Without hasLock, a save is refused once pardakht already holds 100 or more rows
               // for this fpCode. With 99 rows the check passes and this save becomes the 100th.
               // With 100 rows the ExamVersion dialog is shown modally and the method returns
               // before anything is written.
               if(!Public.PublicVars.hasLock)
               {
                  DataTable tbl2 = new DataTable();
                  tbl2 = Public.DBManagement.MainAction.PublicSelect("select count(pk) as co from pardakht where fpCode = " + Public.PublicVars.fpCode);
                  if(tbl2.Rows.Count < 1)
                  {

                  }
                  else
                  {
                    // The count comes back in the alias column "co". Convert.ToInt64 handles
                    // whatever numeric type the database returns for count(pk).
                    if(Convert.ToInt64(tbl2.Rows[0]["co"]) >= 100)
                    {
                        Public.ExamVersion ExamVer = new Public.ExamVersion();
                        ExamVer.ShowDialog();
                        return;
                    }
                  }
               }

               if(textBox3.Text == string.Empty)
               {
                  textBox3.Text = "";
               }

               // bankTxt gets one segment per grid3 row, each beginning with " | ", built from the
               // displayed cell Values and not from the Tags used when saving. Two rows give two
               // segments joined end to end. The text is appended to the main history description
               // in both the new and the edit path. A null Value in bank3 or price3 throws at
               // ToString and ends in the outer catch.
               string bankTxt = string.Empty;
               if(grid3.Rows.Count > 0)
               {
                  for(int mh = 0 ; mh < grid3.Rows.Count ; mh++)
                  {
                     bankTxt += " | بانک: " + grid3["bank3" , mh].Value.ToString()+ " , مبلغ: " + grid3["price3" , mh].Value.ToString();
                  }
               }


               // When all five amounts (nTextBox1, nTextBox2, nTextBox3, nTextBox4 and nTextBox6)
               // are zero, nothing is validated or saved. Control falls through to the reset of
               // the related-factor fields at the end. nTextBox8 is not part of this test.
               if (Convert.ToDouble(nTextBox1.SimpleText) == 0 && Convert.ToDouble(nTextBox2.SimpleText) == 0 && Convert.ToDouble(nTextBox3.SimpleText) == 0 && Convert.ToDouble(nTextBox4.SimpleText) == 0 && Convert.ToDouble(nTextBox6.SimpleText) == 0)
               {

               }
               else
               {

                  // The date is checked before IsDateInFPRange, which is given the calendar string
                  // directly.
                  if (calendar1.GetDate() == string.Empty)
                  {
                     MessageBox.Show("کاربر گرامی ، لطفا تاریخ را وارد نمائید" , "توجه" , MessageBoxButtons.OK , MessageBoxIcon.Information);
                  }
                  else
                  {
                     // If IsDateInFPRange says the date is outside the fiscal period for this
                     // fpCode, the whole save body is skipped. This method shows no message for
                     // that case.
                     if (Public.Class1.IsDateInFPRange(calendar1.GetDate(), Public.PublicVars.fpCode))
                     {

                        // A bank must be chosen only when nTextBox3 holds a non-empty, non-zero
                        // amount. The "bank" tab is selected before focusing comboBox2, so the
                        // combo is on screen when it takes focus.
                        if(nTextBox3.SimpleText != "0")
                        {
                           if(nTextBox3.Text != string.Empty)
                           {
                              if (comboBox2.SelectedIndex == -1)
                              {
                                 MessageBox.Show("لطفا بانک را انتخاب نمائید" , "توجه" , MessageBoxButtons.OK , MessageBoxIcon.Information);
                                 tabControl1.SelectedTab = tabControl1.Tabs["bank"];
                                 comboBox2.Focus();
                                 return;
                              }
                           }
                        }

                        // A positive nTextBox2 amount needs at least one row in grid1. The user is
                        // sent to the "asnad" tab and textBox2 to enter one.
                        if (Convert.ToDouble(nTextBox2.Text) > 0)
                        {
                           if (grid1.Rows.Count == 0)
                           {
                              MessageBox.Show("مشخصات هیچ چکی وارد نشده است" , "توجه" , MessageBoxButtons.OK , MessageBoxIcon.Information);
                              tabControl1.SelectedTab = tabControl1.Tabs["asnad"];
                              textBox2.Focus();
                              return;
                           }
                        }

                        // The code in nTextBox5 is required. In the new path it may still be
                        // replaced if it is already taken for this fpCode.
                        if (nTextBox5.Text == string.Empty)
                        {
                           MessageBox.Show("شماره سند را وارد نمائید" , "توجه" , MessageBoxButtons.OK , MessageBoxIcon.Information);
                           nTextBox5.Focus();
                           return;
                        }

                        if (calendar1.GetDate() == string.Empty)
                        {
                           MessageBox.Show("لطفا تاریخ سند را وارد نمائید" , "توجه" , MessageBoxButtons.OK , MessageBoxIcon.Information);
                           calendar1.Focus();
                           return;
                        }

                        // textBox5 must show a name. Its Tag is what is saved as customerPK and
                        // girandeh further down, so the Tag must hold a number.
                        if (textBox5.Text == string.Empty)
                        {
                           MessageBox.Show("لطفا نام مشتری را وارد نمائید" , "توجه" , MessageBoxButtons.OK , MessageBoxIcon.Information);
                           textBox5.Focus();
                           return;
                        }

                        // From here on comboBox2 has a selection. The check above already returned
                        // when a non-zero nTextBox3 had no bank. This line fills in index 0 in the
                        // remaining cases so combo2PK can be indexed.
                        if (comboBox2.SelectedIndex == -1)
                        {
                           comboBox2.SelectedIndex = 0;
                        }

                        // A positive nTextBox3 amount also needs at least one row in grid3,
                        // because the pardakhtBank rows are built from that grid.
                        if(Convert.ToDouble(nTextBox3.SimpleText) > 0)
                        {
                           if(grid3.Rows.Count == 0)
                           {
                              MessageBox.Show("هیچ پرداخت بانکی وارد نشده است","توجه",MessageBoxButtons.OK,MessageBoxIcon.Information);
                              tabControl1.SelectedTab = tabControl1.Tabs["bank"];
                              nTextBox3.Focus();
                              return;
                           }
                        }
                        long bank = 0;
                        // status is compared twice, once with "new" and once with "edit". Any
                        // other value saves nothing but still reaches the print prompt and the
                        // final message.
                        if (status == "new")
                        {

                           // Writing a new record needs the "pardakhtnew" right from HasAccessIUD.
                           // Without it, a message is shown at the else branch.
                           if (Public.Class1.HasAccessIUD("pardakhtnew"))
                           {
                              // MainDB.Pardakht is a shared object accessed through its type.
                              // Reset is called before any field is set, so each save starts from
                              // the reset state and not from the previous save's values.
                              Public.DBManagement.MainDB.Pardakht.Reset();


                              if (comboBox2.SelectedIndex == -1)
                              {
                                 bank = 0;
                              }
                              else
                              {
                                 // combo2PK is indexed by the combo's position, so it must list
                                 // the bank pks in the same order as comboBox2's items.
                                 bank = combo2PK[comboBox2.SelectedIndex];
                              }
                              long sandoq;
                              // With no cash-box selection, sandoqPK is saved as 0. Otherwise it
                              // is looked up in combo4PK by position, in the same way as the bank.
                              if (comboBox4.SelectedIndex == -1)
                              {
                                 sandoq = 0;
                              }
                              else
                              {
                                 sandoq = combo4PK[comboBox4.SelectedIndex];
                              }



                              if (nTextBox5.Text != string.Empty)
                              {
                                 DataTable asnadNo = new DataTable();
                                 // The code is pasted unquoted into the SQL, so SimpleText must be
                                 // numeric. If the code already exists for this fpCode, it is
                                 // replaced. For example, typing 15 when 15 exists makes nTextBox5
                                 // show whatever maxNumber returns for the Code column of pardakht
                                 // in this fpCode.
                                 asnadNo = Public.DBManagement.MainAction.PublicSelect("select Code from pardakht where code = " + nTextBox5.SimpleText + " and fpcode = " + Public.PublicVars.fpCode);
                                 if (asnadNo.Rows.Count < 1)
                                 {

                                 }
                                 else
                                 {
                                    nTextBox5.Text = Public.Class1.maxNumber("Code", "pardakht", Public.PublicVars.fpCode).ToString();
                                 }
                              }

                              // sanadCode is taken after any replacement, so the final message at
                              // the end shows the code actually saved.
                              sanadCode = nTextBox5.Text;



                              // The customer pk comes from textBox5.Tag. Convert.ToInt64 throws if
                              // the Tag is null-free but not numeric, and that aborts the save
                              // before the insert.
                              Public.DBManagement.MainDB.Pardakht.Pardakht_customerPK = Convert.ToInt64(textBox5.Tag);
                              Public.DBManagement.MainDB.Pardakht.Pardakht_bankBank = bank;
                              Public.DBManagement.MainDB.Pardakht.Pardakht_bankPrice = Convert.ToDouble(nTextBox3.SimpleText);
                              Public.DBManagement.MainDB.Pardakht.Pardakht_code = Convert.ToInt64(nTextBox5.SimpleText);
                              // date stores the calendar string and calendar1.Tag joined by one
                              // space, and time stores the Tag alone. So a calendar value D with
                              // Tag T gives date "D T" and time "T".
                              Public.DBManagement.MainDB.Pardakht.Pardakht_date = calendar1.GetDate() + " " + calendar1.Tag.ToString();
                              Public.DBManagement.MainDB.Pardakht.Pardakht_time = calendar1.Tag.ToString();
                              Public.DBManagement.MainDB.Pardakht.Pardakht_fpCode = Public.PublicVars.fpCode;
                              Public.DBManagement.MainDB.Pardakht.Pardakht_naqd = Convert.ToDouble(nTextBox1.SimpleText);
                              Public.DBManagement.MainDB.Pardakht.Pardakht_naqdDescription = textBox1.Text.Trim();
                              Public.DBManagement.MainDB.Pardakht.Pardakht_asnad1 = Convert.ToDouble(nTextBox2.SimpleText);
                              Public.DBManagement.MainDB.Pardakht.Pardakht_asnad2 = Convert.ToDouble(nTextBox6.SimpleText);
                              Public.DBManagement.MainDB.Pardakht.Pardakht_takhfifPrice = Convert.ToDouble(nTextBox4.SimpleText);
                              Public.DBManagement.MainDB.Pardakht.Pardakht_sandoqPK = sandoq;
                              Public.DBManagement.MainDB.Pardakht.Pardakht_userPKCreate = Public.PublicVars.userPK;
                              // The shenavar column gets tShenavar1.GetData() flattened by
                              // MakeShenavarToString. Each SodooreAsnad call below receives the
                              // unflattened GetData() result.
                              Public.DBManagement.MainDB.Pardakht.Pardakht_shenavar = Public.Class1.MakeShenavarToString(tShenavar1.GetData());
                              Public.DBManagement.MainDB.Pardakht.Pardakht_createDate = Public.Class1.GetCurrentDate() + " " + Public.Class1.GetCurrentTime();
                              // relatedFactorSource and relatedFactorPK are form fields. They are
                              // cleared at the end of the method once a save runs through.
                              Public.DBManagement.MainDB.Pardakht.Pardakht_relatedFactorSource = relatedFactorSource;
                              Public.DBManagement.MainDB.Pardakht.Pardakht_relatedFactorPK = relatedFactorPK;

                              // Insert returns the new row's pk into the pardakhtPK field. Every
                              // child row below uses it, so this insert must come before them.
                              pardakhtPK = Public.DBManagement.MainDB.Pardakht.Insert(Public.PublicVars.publicConString);

                              // SaveImage gets "new" here and "edit" in the edit path, with the
                              // same table name and fiscal code.
                              Public.Class1.SaveImage(imageTbl, pardakhtPK, "pardakht", Public.PublicVars.fpCode, "new");


                              if (hesabListTbl.Rows.Count > 0)
                              {
                                 for (int m = 0; m < hesabListTbl.Rows.Count; m++)
                                 {
                                    Public.DBManagement.MainDB.HesabList hlist = new Public.DBManagement.MainDB.HesabList();
                                    hlist.Reset();
                                    hlist.fpCode = Public.PublicVars.fpCode;
                                    hlist.kolPK = Convert.ToInt64(hesabListTbl.Rows[m]["kolPK"]);
                                    hlist.moeenPK = Convert.ToInt64(hesabListTbl.Rows[m]["moeenPK"]);
                                    hlist.price = Convert.ToDouble(hesabListTbl.Rows[m]["price"]);
                                    hlist.sanadPK = pardakhtPK;
                                    hlist.source = "pardakht";
                                    hlist.tafsili1PK = Convert.ToInt64(hesabListTbl.Rows[m]["tafsili1PK"]);
                                    hlist.tafsili2PK = Convert.ToInt64(hesabListTbl.Rows[m]["tafsili2PK"]);
                                    hlist.tafsili3PK = Convert.ToInt64(hesabListTbl.Rows[m]["tafsili3PK"]);
                                    hlist.tafsili4PK = Convert.ToInt64(hesabListTbl.Rows[m]["tafsili4PK"]);
                                    hlist.Insert(Public.PublicVars.publicConString);

                                 }
                              }


                              // pardakhtBank rows are written only for a positive nTextBox3. There
                              // is one row per grid3 line.
                              if(Convert.ToDouble(nTextBox3.SimpleText) > 0)
                              {
                                 for(int z = 0 ; z < grid3.Rows.Count ; z++)
                                 {
                                    Public.DBManagement.MainDB.PardakhtBank.Reset();
                                    // The saved values come from the cell Tags, while bankTxt
                                    // above used the displayed Values. The Tags must hold the bank
                                    // pk, the raw price and the karmozd amount.
                                    Public.DBManagement.MainDB.PardakhtBank.PardakhtBank_bankPK = Convert.ToInt64(grid3["bank3",z].Tag);
                                    Public.DBManagement.MainDB.PardakhtBank.PardakhtBank_pardakhtPK = pardakhtPK;
                                    Public.DBManagement.MainDB.PardakhtBank.PardakhtBank_fpCode = Public.PublicVars.fpCode;
                                    Public.DBManagement.MainDB.PardakhtBank.PardakhtBank_price = Convert.ToDouble(grid3["price3",z].Tag);
                                    Public.DBManagement.MainDB.PardakhtBank.PardakhtBank_karmozd = Convert.ToDouble(grid3["karmozd3" , z].Tag);
                                    Public.DBManagement.MainDB.PardakhtBank.Insert(Public.PublicVars.publicConString);
                                 }
                              }

                              // SendSMSNew runs once the pardakht header and its bank rows are
                              // stored, and before the history and cheque rows are written.
                              SendSMSNew(pardakhtPK , Public.PublicVars.fpCode);





                              Public.DBManagement.MainDB.UsersHistory.Reset();
                              Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                              // The history line joins the code, the customer name and the
                              // displayed amount texts, with bankTxt at the end. The amounts are
                              // copied as shown, including any formatting the boxes apply.
                              Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "ثبت سند پرداخت به شماره  " + nTextBox5.SimpleText + " به " + textBox5.Text.Trim() + " | مبلغ نقدی " + nTextBox1.Text + " کارتخوان " + nTextBox3.Text + " اسناد مشتری" + nTextBox2.Text + "  اسناد خودمان " + nTextBox6.Text + " دریافت تخفیف " + nTextBox7.Text + bankTxt;
                              Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                              Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                              Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                              Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                              Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "pardakht";
                              Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);


                              // Own cheques in grid2 are processed only when nTextBox6 is
                              // positive. Each row's edited2 marker decides its fate: "add"
                              // inserts, "edited" updates, and any other marker leaves the row
                              // alone.
                              if(Convert.ToDouble(nTextBox6.SimpleText) > 0)
                              {
                                 long chequePK = 0;
                                 for(int z = 0 ; z < grid2.Rows.Count ; z++)
                                 {
                                    if(grid2["edited2" , z].Value.ToString() == "add")
                                    {
                                       Public.DBManagement.MainDB.Cheque.Reset();
                                       Public.DBManagement.MainDB.Cheque.Cheque_bank = Convert.ToInt64(grid2["bank2" , z].Tag);
                                       Public.DBManagement.MainDB.Cheque.Cheque_girandeh = Convert.ToInt64(textBox5.Tag);
                                       Public.DBManagement.MainDB.Cheque.Cheque_fpCode = Public.PublicVars.fpCode;
                                       Public.DBManagement.MainDB.Cheque.Cheque_hesab = grid2["hesabNo2" , z].Value.ToString();
                                       Public.DBManagement.MainDB.Cheque.Cheque_poshtNo = grid2["poshtNo" , z].Value.ToString();
                                       Public.DBManagement.MainDB.Cheque.Cheque_description = grid2["chequeDescription" , z].Value.ToString().Trim();
                                       Public.DBManagement.MainDB.Cheque.Cheque_number = grid2["checkNo2" , z].Value.ToString();
                                       Public.DBManagement.MainDB.Cheque.Cheque_price = Convert.ToDouble(grid2["price2" , z].Tag);
                                       Public.DBManagement.MainDB.Cheque.Cheque_sarresidDate = grid2["sarresidDate2" , z].Value.ToString();
                                       Public.DBManagement.MainDB.Cheque.Cheque_source = "pardakht";
                                       Public.DBManagement.MainDB.Cheque.Cheque_sourcePK = pardakhtPK;
                                       // New own cheques are stored with state "6", girandeh set
                                       // to the customer pk, and source "pardakht" with sourcePK
                                       // pointing back to this record.
                                       Public.DBManagement.MainDB.Cheque.Cheque_state = "6";
                                       // Insert returns the cheque pk. The PardakhtChequeUS link
                                       // row below needs it, so the link must be written after the
                                       // cheque insert.
                                       chequePK = Public.DBManagement.MainDB.Cheque.Insert(Public.PublicVars.publicConString);


                                       Public.DBManagement.MainDB.UsersHistory.Reset();
                                       Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                                       Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "ثبت سند پرداخت به شماره  " + nTextBox5.SimpleText + " به " + textBox5.Text.Trim() + " | چک خودمان به شماره " + grid2["checkNo2" , z].Value.ToString() + " شماره حساب " + grid2["hesabNo2" , z].Value.ToString() + " سررسید " + grid2["sarresidDate2" , z].Value.ToString() + " مبلغ " + Public.Class1.money(grid2["price2" , z].Tag.ToString());
                                       Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                                       Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                                       Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                                       Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                                       Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "pardakht";
                                       Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);



                                       Public.DBManagement.MainDB.PardakhtChequeUS.Reset();
                                       Public.DBManagement.MainDB.PardakhtChequeUS.PardakhtChequeUS_chequePK = chequePK;
                                       Public.DBManagement.MainDB.PardakhtChequeUS.PardakhtChequeUS_pardakhtPK = pardakhtPK;
                                       Public.DBManagement.MainDB.PardakhtChequeUS.PardakhtChequeUS_fpCode = Public.PublicVars.fpCode;
                                       Public.DBManagement.MainDB.PardakhtChequeUS.Insert(Public.PublicVars.publicConString);



                                    }

                                    if(grid2["edited2" , z].Value.ToString() == "edited")
                                    {
                                       // Text cells go through EscapeSqlText, while the numeric
                                       // Tags (bank2, price2), textBox5.Tag, nTextBox5.Tag and pk2
                                       // are pasted as they are. Those must therefore be numbers,
                                       // or the statement fails and the outer catch shows the
                                       // error.
                                       Public.DBManagement.MainAction.PublicIUD("update cheque set number = '"+EscapeSqlText(grid2["checkNo2" , z].Value)+"', hesab = '"+EscapeSqlText(grid2["hesabNo2" , z].Value)+"',sarresidDate = '"+EscapeSqlText(grid2["sarresidDate2" , z].Value)+"', bank = " + grid2["bank2" , z].Tag + " ,shobe = '" + EscapeSqlText(grid2["shobe2" , z].Value) + "' ,poshtNo = '"+EscapeSqlText(grid2["poshtNo" , z].Value)+"', price = "+grid2["price2" , z].Tag+" ,state = '"+EscapeSqlText(grid2["state2" , z].Value)+"', girandeh = "+textBox5.Tag+" ,description = '"+EscapeSqlText(grid2["chequeDescription" , z].Value.ToString().Trim())+"',dahandeh = 0,source = 'pardakht' ,sourcePK = "+nTextBox5.Tag+" where pk = "+grid2["pk2" , z].Value);

                                    }
                                 }

                                 // PardakhtChequeUs is called once after all own-cheque rows and
                                 // links exist, not once per cheque.
                                 Public.SodooreAsnad.PardakhtChequeUs(pardakhtPK , tShenavar1.GetData() , Public.PublicVars.fpCode );
                              }

                              if(Convert.ToDouble(nTextBox2.SimpleText) > 0)
                              {
                                 for(int z = 0 ; z < grid1.Rows.Count ; z++)
                                 {
                                    // Every grid1 row is updated to state 5 with the customer as
                                    // girandeh, whatever its edited marker says. Each row also
                                    // gets a history line and a PardakhtChequeCustomer link.
                                    Public.DBManagement.MainAction.PublicIUD("update cheque set state = 5 ,girandeh = "+textBox5.Tag+" where pk = "+grid1["pk" , z].Value);

                                    Public.DBManagement.MainDB.UsersHistory.Reset();
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                                    // Here the history text reads the bank and branch from the
                                    // displayed cells bank1 and shobe. The price is passed through
                                    // Public.Class1.money from the price cell's Tag.
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "ثبت سند پرداخت به شماره  " + nTextBox5.SimpleText + " به " + textBox5.Text.Trim() + " | پرداخت چک مشتری به شماره " + grid1["checkNo" , z].Value.ToString() + " شماره حساب " + grid1["hesabNo" , z].Value.ToString() + " سررسید " + grid1["sarresidDate" , z].Value.ToString() + " بانک " + grid1["bank1" , z].Value.ToString() + " شعبه " + grid1["shobe" , z].Value.ToString() + " مبلغ " + Public.Class1.money(grid1["price" , z].Tag.ToString());
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "pardakht";
                                    Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);



                                    Public.DBManagement.MainDB.PardakhtChequeCustomer.Reset();
                                    Public.DBManagement.MainDB.PardakhtChequeCustomer.PardakhtChequeCustomer_chequePK = Convert.ToInt64(grid1["pk" , z].Value);
                                    Public.DBManagement.MainDB.PardakhtChequeCustomer.PardakhtChequeCustomer_pardakhtPK = pardakhtPK;
                                    Public.DBManagement.MainDB.PardakhtChequeCustomer.PardakhtChequeCustomer_fpCode = Public.PublicVars.fpCode;
                                    Public.DBManagement.MainDB.PardakhtChequeCustomer.Insert(Public.PublicVars.publicConString);
                                 }

                                 // The customer-cheque posting is built once, after all links to
                                 // this record are stored.
                                 Public.SodooreAsnad.PardakhtChequeCustomer(pardakhtPK , tShenavar1.GetData() , Public.PublicVars.fpCode );
                              }


                              // Each further SodooreAsnad call is made only when its own amount is
                              // positive. A zero nTextBox1 adds no PardakhtNaqd entry, and so on
                              // for bank and takhfif.
                              if(Convert.ToDouble(nTextBox1.Text) > 0)
                              {
                                 Public.SodooreAsnad.PardakhtNaqd(pardakhtPK , tShenavar1.GetData() , Public.PublicVars.fpCode );
                              }


                              if(Convert.ToDouble(nTextBox3.Text) > 0)
                              {
                                 Public.SodooreAsnad.PardakhtBank(pardakhtPK , tShenavar1.GetData() , Public.PublicVars.fpCode );
                              }

                              if(Convert.ToDouble(nTextBox4.Text) > 0)
                              {
                                 Public.SodooreAsnad.PardakhtTakhfif(pardakhtPK , tShenavar1.GetData() , Public.PublicVars.fpCode );
                              }

                              // PardakhtHesab needs both a positive nTextBox8 and at least one
                              // hesabListTbl row. A positive total with an empty list produces
                              // nothing.
                              if (Convert.ToDouble(nTextBox8.Text) > 0)
                              {
                                 if (hesabListTbl.Rows.Count > 0)
                                 {
                                    Public.SodooreAsnad.PardakhtHesab(pardakhtPK, tShenavar1.GetData(), Public.PublicVars.fpCode);
                                 }
                              }





                              // When the form was opened with source "hazineh", no success message
                              // is shown from here.
                              if(source != "hazineh")
                              {
                                 Public.Class1.SuccessMessage();
                              }
                              
                              if(source == "hazineh")
                              {
                                 // The results go back through Hazineh's static members: price
                                 // from nTextBox8, customer pk, the new pardakhtPK and the cash
                                 // description. source is then emptied.
                                 Hazineh.price = Convert.ToDouble(nTextBox8.SimpleText);
                                 Hazineh.customerPK = Convert.ToInt64(textBox5.Tag);
                                 Hazineh.pardakhtPK = pardakhtPK;
                                 Hazineh.description = textBox1.Text.Trim();
                                 source = string.Empty;
                              }
                           }
                           else
                           {
                              MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید" , "توجه" , MessageBoxButtons.OK , MessageBoxIcon.Information);
                           }
                        }

                        if (status == "edit")
                        {
                           // Editing needs the "pardakhtEdit" right. The edit path works on the
                           // existing pardakhtPK and never inserts a new pardakht row.
                           if (Public.Class1.HasAccessIUD("pardakhtEdit"))
                           {
                              // Both combos are forced to a selection because the UPDATE below
                              // indexes combo2PK and combo4PK directly. An index of -1 would throw
                              // there.
                              if (comboBox2.SelectedIndex == -1)
                              {
                                 comboBox2.SelectedIndex = 0;
                              }
                              if (comboBox4.SelectedIndex == -1)
                              {
                                 comboBox4.SelectedIndex = 0;
                              }


                              // deletedCheques1 holds pks of customer cheques removed from grid1.
                              // Each one found in this fpCode is logged, set back to state 1, and
                              // unlinked from pardakhtchequecustomer. A pk with no matching cheque
                              // row is skipped silently.
                              if (deletedCheques1.Count > 0)
                              {
                                 for (int n = 0; n < deletedCheques1.Count; n++)
                                 {
                                    DataTable chequeDetail1 = new DataTable();
                                    chequeDetail1 = Public.DBManagement.MainAction.PublicSelect("select * from cheque where pk = " + deletedCheques1[n] + " and fpCode = " + Public.PublicVars.fpCode);
                                    if (chequeDetail1.Rows.Count > 0)
                                    {
                                       Public.DBManagement.MainDB.UsersHistory.Reset();
                                       Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                                       Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "اصلاح سند پرداخت به شماره " + nTextBox5.SimpleText + " | حذف چک مشتری به شماره  " + chequeDetail1.Rows[0]["number"].ToString() + " شماره حساب " + chequeDetail1.Rows[0]["hesab"].ToString() + " سررسید " + chequeDetail1.Rows[0]["sarresidDate"].ToString() + " بانک " + Public.Class1.GetBankName(Convert.ToInt64(chequeDetail1.Rows[0]["bank"])) + " شعبه " + chequeDetail1.Rows[0]["shobe"].ToString() + " مبلغ " + Public.Class1.money(chequeDetail1.Rows[0]["price"].ToString());
                                       Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                                       Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                                       Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                                       Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                                       Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "daryaft";
                                       Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);

                                       Public.DBManagement.MainAction.PublicIUD("update cheque set state = 1 where pk = " + deletedCheques1[n]);
                                       Public.DBManagement.MainAction.PublicIUD("delete from pardakhtchequecustomer where chequepk =  " + deletedCheques1[n] + " and fpCode = " + Public.PublicVars.fpCode);
                                    }
                                 }
                                 // TotalPriceGrid1 is called once after all removals, and only
                                 // when the list had entries.
                                 TotalPriceGrid1();
                              }


                              // deletedCheques2 holds own cheques removed from grid2. These are
                              // deleted outright along with their pardakhtchequeus link, not
                              // returned to an earlier state.
                              if (deletedCheques2.Count > 0)
                              {
                                 for(int fg = 0 ; fg < deletedCheques2.Count ; fg++)
                                 {
                                    DataTable chequeDetail = new DataTable();
                                    chequeDetail = Public.DBManagement.MainAction.PublicSelect("select * from cheque where pk = " + deletedCheques2[fg] + " and fpCode = " + Public.PublicVars.fpCode);
                                    // This loop does not check the row count. A pk with no cheque
                                    // row in this fpCode throws at Rows[0], which the outer catch
                                    // reports, and later deletions are not reached.
                                    Public.DBManagement.MainDB.UsersHistory.Reset();
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "اصلاح سند پرداخت به شماره " + nTextBox5.SimpleText + " | حذف چک  خودمان به شماره  " + chequeDetail.Rows[0]["number"].ToString() + " شماره حساب " + chequeDetail.Rows[0]["hesab"].ToString() + " سررسید " + chequeDetail.Rows[0]["sarresidDate"].ToString() + " بانک " + Public.Class1.GetBankUSName(Convert.ToInt64(chequeDetail.Rows[0]["bank"])) + " شعبه " + chequeDetail.Rows[0]["shobe"].ToString() + " مبلغ " + Public.Class1.money(chequeDetail.Rows[0]["price"].ToString());
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "daryaft";
                                    Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);

                                    Public.DBManagement.MainAction.PublicIUD("delete from cheque where pk =  " + deletedCheques2[fg]);
                                    Public.DBManagement.MainAction.PublicIUD("delete from pardakhtchequeus where chequepk =  " + deletedCheques2[fg] + " and fpCode = " + Public.PublicVars.fpCode);
                                 }
                                 TotalPriceCheck();
                              }




                              string historyTxt;
                              historyTxt = string.Empty;
                              // HistorySubmit is called with "new" before the UPDATE and with
                              // "edit" after it. Only the second return value reaches the history
                              // text, because historyTxt is overwritten at that call.
                              historyTxt = Public.Class1.HistorySubmit("pardakht", pardakhtPK, "new");

                              sanadCode = nTextBox5.Text;

                              // All header columns are rewritten in one hand-built UPDATE. Only
                              // naqdDescription is escaped. The amounts, the Tags and the combo
                              // pks are pasted unquoted. relatedFactorSource and relatedFactorPK
                              // come from buttonX16.Tag and factorCodeTxt.Tag here, not from the
                              // fields used in the new path.
                              Public.DBManagement.MainAction.PublicIUD("update pardakht set date ='" + calendar1.GetDate() + " " + calendar1.Tag + "' ,time = '" + calendar1.Tag + "',naqd = " + nTextBox1.SimpleText + " , naqdDescription = '" + EscapeSqlText(textBox1.Text.Trim()) + "',bankPrice = " + nTextBox3.SimpleText + " , bankbank = " + combo2PK[comboBox2.SelectedIndex] + ",customerPK = " + textBox5.Tag + ",shenavar = '" + Public.Class1.MakeShenavarToString(tShenavar1.GetData()) + "' , sandoqPK = " + combo4PK[comboBox4.SelectedIndex] + ",asnad1 = " + nTextBox2.SimpleText + " , asnad2 = " + nTextBox6.SimpleText + ",relatedFactorSource = '"+buttonX16.Tag+"',relatedFactorPK = "+factorCodeTxt.Tag+", takhfifPrice = " + nTextBox4.SimpleText + " where pk = " + pardakhtPK);
                              
                              // hesabList rows for this record are all deleted and then
                              // re-inserted from hesabListTbl. Rows removed from the table
                              // disappear, and an empty table leaves none.
                              Public.DBManagement.MainAction.PublicIUD("delete from hesabList where fpCode = " + Public.PublicVars.fpCode + " and sanadPk = "+ pardakhtPK + " and source = 'pardakht'");
                              if (hesabListTbl.Rows.Count > 0)
                              {
                                 for (int m = 0; m < hesabListTbl.Rows.Count; m++)
                                 {
                                    Public.DBManagement.MainDB.HesabList hlist = new Public.DBManagement.MainDB.HesabList();
                                    hlist.Reset();
                                    hlist.fpCode = Public.PublicVars.fpCode;
                                    hlist.kolPK = Convert.ToInt64(hesabListTbl.Rows[m]["kolPK"]);
                                    hlist.moeenPK = Convert.ToInt64(hesabListTbl.Rows[m]["moeenPK"]);
                                    hlist.price = Convert.ToDouble(hesabListTbl.Rows[m]["price"]);
                                    hlist.sanadPK = pardakhtPK;
                                    hlist.source = "pardakht";
                                    hlist.tafsili1PK = Convert.ToInt64(hesabListTbl.Rows[m]["tafsili1PK"]);
                                    hlist.tafsili2PK = Convert.ToInt64(hesabListTbl.Rows[m]["tafsili2PK"]);
                                    hlist.tafsili3PK = Convert.ToInt64(hesabListTbl.Rows[m]["tafsili3PK"]);
                                    hlist.tafsili4PK = Convert.ToInt64(hesabListTbl.Rows[m]["tafsili4PK"]);
                                    hlist.Insert(Public.PublicVars.publicConString);
                                    
                                 }
                              }
                              



                              Public.Class1.SaveImage(imageTbl, pardakhtPK, "pardakht", Public.PublicVars.fpCode, "edit");

                              historyTxt = Public.Class1.HistorySubmit("pardakht" , pardakhtPK , "edit");
                              // pardakhtBank rows are also replaced wholesale. If nTextBox3 is now
                              // zero, the old rows are deleted and none are written back.
                              Public.DBManagement.MainAction.PublicIUD("delete from pardakhtBank where pardakhtPK = "+pardakhtPK+" and fpCode = "+Public.PublicVars.fpCode);
                              if(Convert.ToDouble(nTextBox3.SimpleText) > 0)
                              {
                                 for(int z = 0 ; z < grid3.Rows.Count ; z++)
                                 {
                                    Public.DBManagement.MainDB.PardakhtBank.Reset();
                                    Public.DBManagement.MainDB.PardakhtBank.PardakhtBank_bankPK = Convert.ToInt64(grid3["bank3",z].Tag);
                                    Public.DBManagement.MainDB.PardakhtBank.PardakhtBank_pardakhtPK = pardakhtPK;
                                    Public.DBManagement.MainDB.PardakhtBank.PardakhtBank_fpCode = Public.PublicVars.fpCode;
                                    Public.DBManagement.MainDB.PardakhtBank.PardakhtBank_price = Convert.ToDouble(grid3["price3",z].Tag);
                                    Public.DBManagement.MainDB.PardakhtBank.PardakhtBank_karmozd = Convert.ToDouble(grid3["karmozd3" , z].Tag);
                                    Public.DBManagement.MainDB.PardakhtBank.Insert(Public.PublicVars.publicConString);
                                 }
                              }


                              Public.DBManagement.MainDB.UsersHistory.Reset();
                              Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                              // The edit history line carries the HistorySubmit result between the
                              // amounts and bankTxt.
                              Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "اصلاح سند پرداخت به شماره  " + nTextBox5.SimpleText + " | مبلغ نقدی " + nTextBox1.Text + " کارتخوان " + nTextBox3.Text + " اسناد مشتری" + nTextBox2.Text + "  اسناد خودمان " + nTextBox6.Text + " دریافت تخفیف " + nTextBox7.Text + " | " + historyTxt + bankTxt;
                              Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                              Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                              Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                              Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                              Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "پرداخت";
                              Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);




                              long chequePK = 0;
                              // In the edit path grid2 is walked whether or not nTextBox6 is
                              // positive. New rows are inserted and linked, and edited rows are
                              // updated as in the new path.
                              for(int z = 0 ; z < grid2.Rows.Count ; z++)
                              {
                                 if (grid2["edited2" , z].Value.ToString() == "add")
                                 {
                                    Public.DBManagement.MainDB.Cheque.Reset();
                                    Public.DBManagement.MainDB.Cheque.Cheque_bank = Convert.ToInt64(grid2["bank2" , z].Tag);
                                    Public.DBManagement.MainDB.Cheque.Cheque_girandeh = Convert.ToInt64(textBox5.Tag);
                                    Public.DBManagement.MainDB.Cheque.Cheque_fpCode = Public.PublicVars.fpCode;
                                    Public.DBManagement.MainDB.Cheque.Cheque_hesab = grid2["hesabNo2" , z].Value.ToString();
                                    Public.DBManagement.MainDB.Cheque.Cheque_number = grid2["checkNo2" , z].Value.ToString();
                                    Public.DBManagement.MainDB.Cheque.Cheque_poshtNo = grid2["poshtNo" , z].Value.ToString();
                                    // Unlike the new path, the description is stored here without
                                    // Trim.
                                    Public.DBManagement.MainDB.Cheque.Cheque_description = grid2["chequeDescription" , z].Value.ToString();
                                    Public.DBManagement.MainDB.Cheque.Cheque_price = Convert.ToDouble(grid2["price2" , z].Tag);
                                    Public.DBManagement.MainDB.Cheque.Cheque_sarresidDate = grid2["sarresidDate2" , z].Value.ToString();
                                    Public.DBManagement.MainDB.Cheque.Cheque_state = "6";
                                    Public.DBManagement.MainDB.Cheque.Cheque_source = "pardakht";
                                    Public.DBManagement.MainDB.Cheque.Cheque_sourcePK = pardakhtPK;
                                    chequePK = Public.DBManagement.MainDB.Cheque.Insert(Public.PublicVars.publicConString);


                                    Public.DBManagement.MainDB.UsersHistory.Reset();
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "اصلاح سند پرداخت به شماره  " + nTextBox5.SimpleText + " به " + textBox5.Text.Trim() + " | ثبت چک خودمان به شماره " + grid2["checkNo2" , z].Value.ToString() + " شماره حساب " + grid2["hesabNo2" , z].Value.ToString() + " سررسید " + grid2["sarresidDate2" , z].Value.ToString() + " مبلغ " + Public.Class1.money(grid2["price2" , z].Tag.ToString());
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "pardakht";
                                    Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);




                                    Public.DBManagement.MainDB.PardakhtChequeUS.Reset();
                                    Public.DBManagement.MainDB.PardakhtChequeUS.PardakhtChequeUS_chequePK = chequePK;
                                    Public.DBManagement.MainDB.PardakhtChequeUS.PardakhtChequeUS_pardakhtPK = pardakhtPK;
                                    Public.DBManagement.MainDB.PardakhtChequeUS.PardakhtChequeUS_fpCode = Public.PublicVars.fpCode;
                                    Public.DBManagement.MainDB.PardakhtChequeUS.Insert(Public.PublicVars.publicConString);
                                 }

                                 if(grid2["edited2" , z].Value.ToString() == "edited")
                                 {
                                    Public.DBManagement.MainAction.PublicIUD("update cheque set number = '" + EscapeSqlText(grid2["checkNo2" , z].Value) + "', hesab = '" + EscapeSqlText(grid2["hesabNo2" , z].Value) + "',sarresidDate = '" + EscapeSqlText(grid2["sarresidDate2" , z].Value)+"', bank = " + grid2["bank2" , z].Tag + ", poshtNo = '" + EscapeSqlText(grid2["poshtNo" , z].Value) + "', price = " + grid2["price2" , z].Tag+" ,state = '"+EscapeSqlText(grid2["state2" , z].Value)+"', girandeh = "+textBox5.Tag+",description = '"+EscapeSqlText(grid2["chequeDescription" , z].Value.ToString().Trim())+"' ,dahandeh = 0,source = 'pardakht' ,sourcePK = "+nTextBox5.Tag+" where pk = "+grid2["pk2" , z].Value);
                                 }
                              }



                              // grid1 rows marked "edited" get only a new girandeh. Rows marked
                              // "add" are logged, set to state 5, given the customer as girandeh,
                              // and linked to this record.
                              for(int z = 0 ; z < grid1.Rows.Count ; z++)
                              {
                                 if (grid1["edited" , z].Value.ToString() == "edited")
                                 {
                                    Public.DBManagement.MainAction.PublicIUD("update cheque set girandeh = " + textBox5.Tag + " where pk = " + grid1["pk" , z].Value);
                                 }


                                 if(grid1["edited" , z].Value.ToString() == "add")
                                 {
                                    Public.DBManagement.MainDB.UsersHistory.Reset();
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "اصلاح سند پرداخت به شماره  " + nTextBox5.SimpleText + " به " + textBox5.Text.Trim() + " | پرداخت چک مشتری به شماره " + grid1["checkNo" , z].Value.ToString() + " شماره حساب " + grid1["hesabNo" , z].Value.ToString() + " سررسید " + grid1["sarresidDate" , z].Value.ToString() + " مبلغ " + Public.Class1.money(grid1["price" , z].Tag.ToString());
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                                    Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "pardakht";
                                    Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);




                                    Public.DBManagement.MainAction.PublicIUD("update cheque set state = 5 , girandeh = "+textBox5.Tag+" where pk = "+grid1["pk" , z].Value);



                                    Public.DBManagement.MainDB.PardakhtChequeCustomer.Reset();
                                    Public.DBManagement.MainDB.PardakhtChequeCustomer.PardakhtChequeCustomer_chequePK = Convert.ToInt64(grid1["pk" , z].Value);
                                    Public.DBManagement.MainDB.PardakhtChequeCustomer.PardakhtChequeCustomer_pardakhtPK = pardakhtPK;
                                    Public.DBManagement.MainDB.PardakhtChequeCustomer.PardakhtChequeCustomer_fpCode = Public.PublicVars.fpCode;
                                    Public.DBManagement.MainDB.PardakhtChequeCustomer.Insert(Public.PublicVars.publicConString);

                                    // Setting the marker to "0" stops a second save without
                                    // reloading from linking the same cheque again, because only
                                    // "add" triggers the insert.
                                    grid1["edited" , z].Value = "0";
                                 }

                              }

                              // The postings for each source type are deleted (shenavar first,
                              // then the entries) and then rebuilt from current data. The cheque
                              // types are always rebuilt. The other types are rebuilt only when
                              // their amount is positive, so a zero amount leaves no entry of that
                              // type behind.
                              Public.SodooreAsnad.DeleteShenavar(pardakhtPK, (int)Public.SourceType.PardakhtCheque , Public.PublicVars.fpCode);
                              Public.SodooreAsnad.Delete(pardakhtPK , (int)Public.SourceType.PardakhtCheque, Public.PublicVars.fpCode);
                              Public.SodooreAsnad.PardakhtChequeCustomer(pardakhtPK , tShenavar1.GetData() , Public.PublicVars.fpCode );

                              Public.SodooreAsnad.DeleteShenavar(pardakhtPK , (int)Public.SourceType.PardakhtChequeOut , Public.PublicVars.fpCode);
                              Public.SodooreAsnad.Delete(pardakhtPK , (int)Public.SourceType.PardakhtChequeOut , Public.PublicVars.fpCode);
                              Public.SodooreAsnad.PardakhtChequeUs(pardakhtPK , tShenavar1.GetData() , Public.PublicVars.fpCode );


                              Public.SodooreAsnad.DeleteShenavar(pardakhtPK , (int)Public.SourceType.Pardakht , Public.PublicVars.fpCode);
                              Public.SodooreAsnad.Delete(pardakhtPK , (int)Public.SourceType.Pardakht , Public.PublicVars.fpCode);
                              if(Convert.ToDouble(nTextBox1.SimpleText) > 0)
                              {
                                 Public.SodooreAsnad.PardakhtNaqd(pardakhtPK , tShenavar1.GetData() , Public.PublicVars.fpCode );
                              }

                              // PardakhtBank and ChequeOutReciveCost are both cleared before
                              // PardakhtBank is rebuilt. ChequeOutReciveCost has no rebuild call
                              // of its own in this method.
                              Public.SodooreAsnad.DeleteShenavar(pardakhtPK , (int)Public.SourceType.PardakhtBank , Public.PublicVars.fpCode);
                              Public.SodooreAsnad.DeleteShenavar(pardakhtPK , (int)Public.SourceType.ChequeOutReciveCost , Public.PublicVars.fpCode);
                              Public.SodooreAsnad.Delete(pardakhtPK , (int)Public.SourceType.PardakhtBank , Public.PublicVars.fpCode);
                              Public.SodooreAsnad.Delete(pardakhtPK , (int)Public.SourceType.ChequeOutReciveCost , Public.PublicVars.fpCode);

                              if(Convert.ToDouble(nTextBox3.SimpleText) > 0)
                              {
                                 Public.SodooreAsnad.PardakhtBank(pardakhtPK , tShenavar1.GetData() , Public.PublicVars.fpCode );
                              }

                              // Source types 40 and 68 are passed as bare numbers. Entries of type
                              // 40 are followed by PardakhtTakhfif when nTextBox4 is positive.
                              // Type 68 is cleared before the PardakhtHesab check.
                              Public.SodooreAsnad.DeleteShenavar(pardakhtPK , 40 , Public.PublicVars.fpCode);
                              Public.SodooreAsnad.Delete(pardakhtPK , 40 , Public.PublicVars.fpCode);
                              if(Convert.ToDouble(nTextBox4.SimpleText) > 0)
                              {
                                 Public.SodooreAsnad.PardakhtTakhfif(pardakhtPK , tShenavar1.GetData() , Public.PublicVars.fpCode );
                              }
                              Public.SodooreAsnad.DeleteShenavar(pardakhtPK , 68 , Public.PublicVars.fpCode);
                              Public.SodooreAsnad.Delete(pardakhtPK , 68 , Public.PublicVars.fpCode);

                              if (Convert.ToDouble(nTextBox8.SimpleText) > 0)
                              {
                                 if (hesabListTbl.Rows.Count > 0)
                                 {
                                    Public.SodooreAsnad.PardakhtHesab(pardakhtPK, tShenavar1.GetData(), Public.PublicVars.fpCode);
                                 }
                              }





                              // The same "hazineh" handoff as in the new path. Here pardakhtPK is
                              // the record being edited.
                              if(source != "hazineh")
                              {
                                 Public.Class1.SuccessMessage();
                              }

                              if(source == "hazineh")
                              {
                                 Hazineh.price = Convert.ToDouble(nTextBox8.SimpleText);
                                 Hazineh.pardakhtPK = pardakhtPK;
                                 Hazineh.customerPK = Convert.ToInt64(textBox5.Tag);
                                 Hazineh.description = textBox1.Text.Trim();
                                 source = string.Empty;
                              }
                           }
                           else
                           {
                              MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید" , "توجه" , MessageBoxButtons.OK , MessageBoxIcon.Information);
                           }
                        }










                        // The print question defaults to No (Button2). Answering No goes straight
                        // to the final message.
                        if(MessageBox.Show("آیا می خواهید رسید چاپ شود" , "توجه" , MessageBoxButtons.YesNo , MessageBoxIcon.Question , MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                           long quantity;
                           DataTable settingTbl = new DataTable();
                           // printPardakhtQuantity from settingkhazaneh is the copy count. With no
                           // settings row or a null value, quantity becomes 0 and nothing is
                           // printed, because the printing code sits only in the branch that read
                           // a value.
                           settingTbl = Public.DBManagement.MainAction.PublicSelect("select * from settingkhazaneh where fpCode = " + Public.PublicVars.fpCode);
                           if(settingTbl.Rows.Count < 1)
                           {
                              quantity = 0;
                           }
                           else
                           {
                              if(settingTbl.Rows[0]["printPardakhtQuantity"] == DBNull.Value)
                              {
                                 quantity = 0;
                              }
                              else
                              {
                                 // The value goes through Convert.ToInt16 here. It is narrowed
                                 // further at the Print call, where anything outside 0 to 255
                                 // throws in Convert.ToByte.
                                 quantity = Convert.ToInt16(settingTbl.Rows[0]["printPardakhtQuantity"]);
                                 DataTable sanadTbl = new DataTable();
                                 // The saved record is read back by code and fpCode. This works
                                 // for both paths and takes the values from the database rather
                                 // than the form.
                                 sanadTbl = Public.DBManagement.MainAction.PublicSelect("select * from Pardakht where code = " + nTextBox5.SimpleText + " and fpCode = " + Public.PublicVars.fpCode);
                                 if(sanadTbl.Rows.Count < 1)
                                 {
                                    MessageBox.Show("شماره سند معتبر نیست" , "توجه" , MessageBoxButtons.OK , MessageBoxIcon.Information);
                                 }
                                 else
                                 {

                                    // printTbl is the report's data source. It has one row per
                                    // cheque, with type, serial, account, due date, bank, branch
                                    // and price.
                                    DataTable printTbl = new DataTable();
                                    printTbl.Columns.Add("type" , typeof(string));
                                    printTbl.Columns.Add("serialNo" , typeof(string));
                                    printTbl.Columns.Add("hesabNo" , typeof(string));
                                    printTbl.Columns.Add("sarresidDate" , typeof(string));
                                    printTbl.Columns.Add("bank" , typeof(string));
                                    printTbl.Columns.Add("shobe" , typeof(string));
                                    printTbl.Columns.Add("price" , typeof(double));




                                    // m counts real cheque rows for chequeQuantity. Placeholder
                                    // rows are not counted. With two own cheques and no customer
                                    // cheques, printTbl has three rows (two cheques plus one
                                    // blank) and m is 2.
                                    int m = 0;
                                    DataTable chequeTbl = new DataTable();
                                    chequeTbl = Public.DBManagement.MainAction.PublicSelect("select * from pardakhtchequeUS inner join cheque on pardakhtchequeUS.chequePK = cheque.pk where pardakhtchequeUS.pardakhtPK = " + sanadTbl.Rows[0]["pk"] + " and pardakhtchequeUS.fpCode = " + Public.PublicVars.fpCode);

                                    // When no own cheque is linked, one blank row with price 0 is
                                    // added in its place.
                                    if(chequeTbl.Rows.Count < 1)
                                    {
                                       DataRow printRow = printTbl.NewRow();
                                       printRow["type"] = "";
                                       printRow["serialNo"] = "";
                                       printRow["hesabNo"] = "";
                                       printRow["sarresidDate"] = "";
                                       printRow["bank"] = "";
                                       printRow["shobe"] = "";
                                       printRow["price"] = 0;
                                       printTbl.Rows.Add(printRow);
                                       m = 0;
                                    }
                                    else
                                    {
                                       for(int z = 0 ; z < chequeTbl.Rows.Count ; z++)
                                       {
                                          DataRow printRow = printTbl.NewRow();
                                          printRow["type"] = "چک خودمان";
                                          printRow["serialNo"] = chequeTbl.Rows[z]["number"].ToString();
                                          printRow["hesabNo"] = chequeTbl.Rows[z]["hesab"].ToString();
                                          printRow["sarresidDate"] = chequeTbl.Rows[z]["sarresidDate"].ToString();
                                          DataTable bankTbl = new DataTable();
                                          // Own cheques are named from bank1 and customer cheques
                                          // from bank2. Rows[0] is read without a count check,
                                          // outside the inner try, so a missing bank row goes to
                                          // the outer catch.
                                          bankTbl = Public.DBManagement.MainAction.PublicSelect("select * from bank1 where pk = " + chequeTbl.Rows[z]["bank"] + " and fpCode = " + Public.PublicVars.fpCode);
                                          printRow["bank"] = bankTbl.Rows[0]["name"].ToString();
                                          printRow["shobe"] = chequeTbl.Rows[z]["shobe"].ToString();
                                          printRow["price"] = Convert.ToDouble(chequeTbl.Rows[z]["price"]);
                                          printTbl.Rows.Add(printRow);
                                          m += 1;
                                          bankTbl.Dispose();
                                       }
                                    }

                                    // The same chequeTbl variable is reused for customer cheques
                                    // linked through pardakhtchequeCustomer. An empty result again
                                    // adds one blank row.
                                    chequeTbl = Public.DBManagement.MainAction.PublicSelect("select * from pardakhtchequeCustomer inner join cheque on pardakhtchequeCustomer.chequePK = cheque.pk where pardakhtchequeCustomer.pardakhtPK = " + sanadTbl.Rows[0]["pk"] + " and pardakhtchequeCustomer.fpCode = " + Public.PublicVars.fpCode);
                                    if(chequeTbl.Rows.Count < 1)
                                    {
                                       DataRow printRow = printTbl.NewRow();
                                       printRow["type"] = "";
                                       printRow["serialNo"] = "";
                                       printRow["hesabNo"] = "";
                                       printRow["sarresidDate"] = "";
                                       printRow["bank"] = "";
                                       printRow["shobe"] = "";
                                       printRow["price"] = 0;
                                       printTbl.Rows.Add(printRow);
                                    }
                                    else
                                    {
                                       for(int z = 0 ; z < chequeTbl.Rows.Count ; z++)
                                       {
                                          DataRow printRow = printTbl.NewRow();
                                          printRow["type"] = "چک مشتری";
                                          printRow["serialNo"] = chequeTbl.Rows[z]["number"].ToString();
                                          printRow["hesabNo"] = chequeTbl.Rows[z]["hesab"].ToString();
                                          printRow["sarresidDate"] = chequeTbl.Rows[z]["sarresidDate"].ToString();
                                          DataTable bankTbl = new DataTable();
                                          bankTbl = Public.DBManagement.MainAction.PublicSelect("select * from bank2 where pk = " + chequeTbl.Rows[z]["bank"] + " and fpCode = " + Public.PublicVars.fpCode);
                                          printRow["bank"] = bankTbl.Rows[0]["name"].ToString();
                                          printRow["shobe"] = chequeTbl.Rows[z]["shobe"].ToString();
                                          printRow["price"] = Convert.ToDouble(chequeTbl.Rows[z]["price"]);
                                          printTbl.Rows.Add(printRow);
                                          m += 1;
                                       }
                                    }

                                    // Failures while building or printing the report are shown
                                    // here and do not reach the outer catch. The final success
                                    // message still follows.
                                    try
                                    {
                                       // The data is registered, the PardakhtA5Landscape.mrt
                                       // template under the startup folder is loaded, and the
                                       // report is compiled. The named variables are then assigned
                                       // on the compiled report.
                                       Stimulsoft.Report.StiReport print = new Stimulsoft.Report.StiReport();
                                       print.RegData(printTbl);
                                       Stimulsoft.Report.Viewer.StiViewerControl viewer = new Stimulsoft.Report.Viewer.StiViewerControl();
                                       viewer.Report = print;
                                       print.Load(Application.StartupPath + "\\print\\Khazaneh\\PardakhtA5Landscape.mrt");
                                       print.Compile();
                                       // date, createDate and sanadNo come from the stored
                                       // pardakht row. The user name is looked up from
                                       // userPKCreate.
                                       print["date"] = sanadTbl.Rows[0]["date"];
                                       print["user"] = Public.Class1.GetUserName(Convert.ToInt64(sanadTbl.Rows[0]["userPKCreate"]));
                                       print["createDate"] = sanadTbl.Rows[0]["createdate"];
                                       print["sanadNo"] = sanadTbl.Rows[0]["code"].ToString();
                                       DataTable customer = new DataTable();
                                       customer = Public.DBManagement.MainAction.PublicSelect("select * from contacts where pk = " + sanadTbl.Rows[0]["customerPk"] + " and fpCode = " + Public.PublicVars.fpCode);
                                       // The customer name joins HAFamily, HAName and HOName with
                                       // spaces. A missing contacts row throws at Rows[0] and is
                                       // caught just below.
                                       print["customerName"] = customer.Rows[0]["HAFamily"].ToString() + " " + customer.Rows[0]["HAName"].ToString() + " " + customer.Rows[0]["HOName"].ToString();
                                       print["naqdPrice"] = Convert.ToDouble(sanadTbl.Rows[0]["naqd"]);
                                       print["bankPrice"] = Convert.ToDouble(sanadTbl.Rows[0]["bankPrice"]);
                                       print["takhfifPrice"] = Convert.ToDouble(sanadTbl.Rows[0]["takhfifPrice"]);
                                       print["description"] = sanadTbl.Rows[0]["naqdDescription"].ToString();
                                       // bankName is looked up in bank1 through bankbank only when
                                       // the stored bankPrice is positive. Without a match it is
                                       // set to an empty string. For a zero bankPrice it is not
                                       // assigned at all.
                                       if(Convert.ToDouble(sanadTbl.Rows[0]["bankPrice"]) > 0)
                                       {
                                          DataTable b = new DataTable();
                                          b = Public.DBManagement.MainAction.PublicSelect("select * from bank1 where pk = "+sanadTbl.Rows[0]["bankbank"]+" and fpCode = "+Public.PublicVars.fpCode);
                                          if(b.Rows.Count < 1)
                                          {
                                             print["bankName"] = "";
                                          }
                                          else
                                          {
                                             print["bankName"] = b.Rows[0]["name"].ToString();
                                          }
                                          b.Dispose();
                                       }
                                       // totalPrice is the form's nTextBox8 text, not a value read
                                       // back from the database.
                                       print["chequeQuantity"] = m.ToString();
                                       print["totalPrice"] = nTextBox8.Text.Trim();

                                       // quantity passes through Convert.ToByte and a short cast
                                       // as the second argument to Print. A value of 2 prints with
                                       // 2. A value of 300 throws OverflowException, which the
                                       // inner catch shows.
                                       viewer.Report.Print(false, (short)Convert.ToByte(quantity));



                                       customer.Dispose();
                                    }
                                    catch(Exception ex)
                                    {
                                       MessageBox.Show(ex.Message);
                                    }


                                    chequeTbl.Dispose();
                                 }
                                 sanadTbl.Dispose();
                              }
                           }
                           settingTbl.Dispose();
                        }

                        // The message shows sanadCode, which was set in whichever path ran and may
                        // differ from what the user typed. The RightAlign option lays out the
                        // right-to-left text.
                        MessageBox.Show("عملیات با موفقیت انجام شد \n شماره سند عبارت است از \n " + sanadCode,"توجه" , MessageBoxButtons.OK , MessageBoxIcon.Information , MessageBoxDefaultButton.Button1 , MessageBoxOptions.RightAlign);



                        // A "hazineh" form is closed and disposed. Otherwise buttonX2 is clicked
                        // through code.
                        if(source == "hazineh")
                        {
                           this.Close();
                           this.Dispose();
                        }
                        else
                        {
                           buttonX2.PerformClick();
                        }

                        // autoClose is cleared before Close, so the flag does not carry over if
                        // the form is reused.
                        if(autoClose)
                        {
                           autoClose = false;
                           Close();
                        }
                     }
                  }
               }

                // These resets run only when the try reaches its end, either after a full save or
                // when all amounts were zero. Returns and exceptions skip them.
                relatedFactorPK = 0;
                relatedFactorSource = "";
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Turns a grid cell value into text for a quoted SQL literal by doubling every single
        /// quote. For example, O'Neil becomes O''Neil. null gives an empty string, and DBNull.Value
        /// gives one too, because its ToString is empty.
        /// </summary>
        private static string EscapeSqlText(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            return value.ToString().Replace("'", "''");
        }
    }
}
