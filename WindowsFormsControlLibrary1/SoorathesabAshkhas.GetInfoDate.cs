/*
 * Works out a carried-forward balance for the contact `contactPK` in the current
 * `PublicVars.fpCode`, covering the period between the two given dates. It clears `tbl1` and fills
 * it one row per amount, each amount in either `bedehkar` or `bestankar`. The amounts come from
 * `daryaft` and `pardakht` receipts, bounced-cheque records, `shbody`/`shHeader` voucher lines,
 * the contact's `avaleDore` opening values and `factorHeader`/`factorBody` invoices of many
 * `factorType` values. After all sources are read, the rows are folded into one signed total, and
 * a single `mandeh` row is appended to `tbl` when that total is not zero. Every query is
 * concatenated SQL run through `MainAction.PublicSelect`. Any exception along the way is shown in
 * a message box instead of being thrown to the caller.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Data.SqlClient;
using Public;
using Hesabdari;
using Dossiers;
using CarFix;
using Khazaneh;
using Sandoq;
using Email;
using CRM;
using System.Windows;
using DBManagement = Public.DBManagement;
using MainAction = Public.DBManagement.MainAction;
namespace WindowsFormsControlLibrary1
{
    public partial class SoorathesabAshkhas : UserControl
    {
        /// <summary>
        /// Before calling, `contactPK` and `PublicVars.fpCode` must already be set. `tbl1` needs
        /// `bedehkar`, `bestankar` and `baseCode` columns. `tbl` needs `date`, `description`,
        /// `uniqPrice`, `bedehkar`, `bestankar`, `mandeh` and `source`. The method returns nothing;
        /// its only lasting output is the row it may append to `tbl`, which it never clears, so
        /// earlier rows there stay in place.
        /// </summary>
        private  void GetInfoDate(string firstDate1, string secondDate1)
        {
            try
            {
                // The date is copied before the quote doubling below, so the summary row shows the
                // caller's `secondDate1` text unchanged rather than the escaped form used inside
                // SQL.
                string mandehDate = secondDate1;
                // Each single quote is doubled so the date text stays inside the quoted SQL
                // literal in every concatenated query below; a null argument stays null.
                firstDate1 = firstDate1 == null ? null : firstDate1.Replace("'", "''");
                secondDate1 = secondDate1 == null ? null : secondDate1.Replace("'", "''");

                // `tbl1` is cleared because every section only appends to it; without this, a
                // second call would fold the previous call's rows into the new total. `grid1` is
                // cleared as well, and nothing below refills it.
                tbl1 .Rows.Clear();
                grid1 .Rows.Clear();
                DataTable dtDaryaft = new DataTable();
                // The date bounds here are strict, so a `daryaft` row dated exactly on
                // `firstDate1` or `secondDate1` is not counted. Most invoice and voucher queries
                // below use the same strict bounds.
                dtDaryaft = Public.DBManagement.MainAction.PublicSelect("select * from daryaft where fpCode = " + Public.PublicVars.fpCode + " and date >'" + firstDate1 + "' and date < '" + secondDate1 + "' and customerPK = " + this.contactPK + "");
                //حسابداری دریافت بابت فاکتور فروش
                if (dtDaryaft.Rows.Count < 1)
                {
                }
                else
                {
                    // One `daryaft` row can add up to four `tbl1` rows, one for each of its
                    // positive columns `naqd`, `asnad`, `bankPrice` and `takhfifPrice`, always on
                    // the `bestankar` side.
                    for (int i = 0; i < dtDaryaft.Rows.Count; i++)
                    {
                       
                       

                        // A column that is zero or negative adds no row. For example, `naqd` 500,
                        // `asnad` 0, `bankPrice` 300 and `takhfifPrice` 0 give two rows, (0, 500)
                        // and (0, 300), which later add 800 to the total.
                        if (Convert.ToDouble(dtDaryaft.Rows[i]["naqd"]) > 0)
                        {
                            DataRow dr = tbl1.NewRow();
                            dr["bedehkar"] = 0;
                            dr["bestankar"] = Convert.ToDouble(dtDaryaft.Rows[i]["naqd"]);

                            tbl1.Rows.Add(dr);
                        }
                        if (Convert.ToDouble(dtDaryaft.Rows[i]["asnad"]) > 0)
                        {
                            DataRow dr = tbl1.NewRow();
                            dr["bedehkar"] = 0;
                            dr["bestankar"] = Convert.ToDouble(dtDaryaft.Rows[i]["asnad"]);
                            tbl1.Rows.Add(dr);
                        }
                        
                        if (Convert.ToDouble(dtDaryaft.Rows[i]["bankPrice"]) > 0)
                        {
                            DataRow dr = tbl1.NewRow();
                            dr["bedehkar"] = 0;
                            dr["bestankar"] = Convert.ToDouble(dtDaryaft.Rows[i]["bankPrice"]);

                            tbl1.Rows.Add(dr);
                        }
                        // `takhfifPrice` on a `daryaft` row is treated like the paid amounts: it
                        // becomes its own `bestankar` row.
                        if (Convert.ToDouble(dtDaryaft.Rows[i]["takhfifPrice"]) > 0)
                        {
                            DataRow dr = tbl1.NewRow();
                            dr["bedehkar"] = 0;
                            dr["bestankar"] = Convert.ToDouble(dtDaryaft.Rows[i]["takhfifPrice"]);

                            tbl1.Rows.Add(dr);
                        }
                     
                    }
                }

                DataTable dtPardakht = new DataTable();
                // This mirrors the `daryaft` section on the `bedehkar` side. It uses the same
                // strict date bounds and the same contact and `fpCode` filter.
                dtPardakht = Public.DBManagement.MainAction.PublicSelect("select * from pardakht where (fpCode = " + Public.PublicVars.fpCode + ") and (date >'" + firstDate1 + "') and (date < '" + secondDate1 + "') and (customerPK = " + this.contactPK + ")");
                if (dtPardakht.Rows.Count < 1)
                {
                }
                else
                {
                    // Each `pardakht` row can add up to five rows, for `naqd`, `asnad1`, `asnad2`,
                    // `bankPrice` and `takhfifPrice`. Only positive values produce a row.
                    for (int i = 0; i < dtPardakht.Rows.Count; i++)
                    {
                        if (Convert.ToDouble(dtPardakht.Rows[i]["naqd"]) > 0)
                        {
                            DataRow dr = tbl1.NewRow();
                            dr["bedehkar"] = Convert.ToDouble(dtPardakht.Rows[i]["naqd"]);
                            dr["bestankar"] = 0;

                            tbl1.Rows.Add(dr);
                        }
                        // `asnad1` and `asnad2` are checked separately, so a payment with both
                        // filled adds two `bedehkar` rows.
                        if (Convert.ToDouble(dtPardakht.Rows[i]["asnad1"]) > 0)
                        {
                            DataRow dr = tbl1.NewRow();
                            dr["bedehkar"] = Convert.ToDouble(dtPardakht.Rows[i]["asnad1"]);
                            dr["bestankar"] = 0;
                            tbl1.Rows.Add(dr);
                        }

                        if (Convert.ToDouble(dtPardakht.Rows[i]["asnad2"]) > 0)
                        {
                            DataRow dr = tbl1.NewRow();
                            dr["bedehkar"] = Convert.ToDouble(dtPardakht.Rows[i]["asnad2"]);
                            dr["bestankar"] = 0;
                            tbl1.Rows.Add(dr);
                        }
                        if (Convert.ToDouble(dtPardakht.Rows[i]["bankPrice"]) > 0)
                        {

                            DataRow dr = tbl1.NewRow();
                            dr["bedehkar"] = Convert.ToDouble(dtPardakht.Rows[i]["bankPrice"]);
                            dr["bestankar"] = 0;
                            tbl1.Rows.Add(dr);
                        }
                        if (Convert.ToDouble(dtPardakht.Rows[i]["takhfifPrice"]) > 0)
                        {

                            DataRow dr = tbl1.NewRow();
                            dr["bedehkar"] = Convert.ToDouble(dtPardakht.Rows[i]["takhfifPrice"]);
                            dr["bestankar"] = 0;
                            tbl1.Rows.Add(dr);
                        }
                       


                    }
                }
                //Pardakht Cheque
                DataTable dtChPk = new DataTable();
                // Collects, with no date filter, each distinct cheque that was both paid out
                // through this contact's `pardakht` rows and later recorded in
                // `BargashtChequeCustomer`. The date limit is applied per cheque in the next
                // query.
                dtChPk = MainAction.PublicSelect("SELECT DISTINCT BargashtChequeCustomer.chequePK FROM BargashtChequeCustomer INNER JOIN PardakhtChequeCustomer ON PardakhtChequeCustomer.chequePK = BargashtChequeCustomer.chequePK INNER JOIN Pardakht ON PardakhtChequeCustomer.pardakhtPK = Pardakht.pk INNER JOIN Cheque ON Cheque.pk = PardakhtChequeCustomer.chequePK where Pardakht.customerpk = " + contactPK + " and pardakht.fpCode = " + PublicVars.fpCode + "");
                // `am` indexes `dtChPk`. It is also used further down to read the cheque's
                // `price`, so it must stay in step with the outer loop.
                int am = 0;
                for (; am < dtChPk.Rows.Count; am++)
                {
                    DataTable dtChPardakht = new DataTable();

                  

                    // Finds the payments of this cheque to this contact. Unlike most queries here,
                    // the date bounds are inclusive (`>=` and `<=`). `pDate` and `pTime` are
                    // aliased so the payment's own date and time can be read apart from columns of
                    // the joined table.
                    dtChPardakht = MainAction.PublicSelect("select *,pardakht.date as pDate,pardakht.time as pTime from pardakht inner join pardakhtchequeCustomer on pardakht.PK = pardakhtChequeCustomer.pardakhtPK  where pardakhtChequeCustomer.chequePk = " + dtChPk.Rows[am]["chequePK"] + " and pardakht.date >= '" + firstDate1 + "' and pardakht.date <= '" + secondDate1 + "' and pardakht.customerPK = " + contactPK + " and pardakht.fpCode = " + PublicVars.fpCode + "");
                    if (dtChPardakht.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        for (int g = 0; g < dtChPardakht.Rows.Count; g++)
                        {
                          

                            DataTable dt1 = new DataTable();
                            // Looks for bounce records of the same cheque whose `date + ' ' +
                            // time` text is at or after the payment's date and time. The
                            // comparison is on the joined text, so it depends on both tables
                            // storing date and time in the same sortable format. The `ptime`
                            // lookup finds `pTime` because `DataRow` column names are matched
                            // without regard to case when no exact match exists.
                            dt1 = MainAction.PublicSelect("select *,(date + ' ' + time) as dt from bargashtChequeCustomer where (date + ' ' + time) >= '" + dtChPardakht.Rows[g]["pDate"] + " " + dtChPardakht.Rows[g]["ptime"] + "' and chequePK = " + dtChPardakht.Rows[g]["chequePK"] + " and bargashtChequeCustomer.fpCode = " + PublicVars.fpCode + " order by pk");
                            // One bounce after the payment is enough. However many bounce rows
                            // match, the payment adds exactly one `bestankar` row.
                            if (dt1.Rows.Count<1)
                            {
                            }
                            else
                            {
                                DataTable cheque = new DataTable();
                                // The cheque is read by the `chequePK` from `dtChPk`, which is the
                                // same cheque the payment query was filtered on. If no `cheque`
                                // row exists for it in this `fpCode`, `Rows[0]` throws, and the
                                // catch block ends the whole calculation.
                                cheque = MainAction.PublicSelect("select * from cheque where pk = " + dtChPk.Rows[am]["chequePK"] + " and fpCode = " + PublicVars.fpCode + "");
                                double chPrice;
                                // The cheque's full `price` is used; no partial amount from the
                                // payment row is taken.
                                chPrice = Convert.ToDouble(cheque.Rows[0]["price"]);
                                DataRow dr = tbl1.NewRow();
                                dr["bedehkar"] = "0";
                                dr["bestankar"] = chPrice;
                                tbl1.Rows.Add(dr);
                            }
                        }
                    }

                }
                //Sanad Rozaneh
                DataTable moeenDT = new DataTable();
                DataTable shbody = new DataTable();
                // The contact's six account codes (`kol`, `moeen`, `tafsili1` to `tafsili4`) are
                // needed to match voucher lines. If the contact row is missing, `Rows[0]` throws,
                // and no summary row is produced.
                moeenDT = MainAction.PublicSelect("select kol,moeen,tafsili1,tafsili2,tafsili3,tafsili4 from contacts where pk = " + contactPK + " and fpCode = " + PublicVars.fpCode + "");
                // Voucher lines are picked by `type` (1 or 56 to 61) and by header date with
                // strict bounds. All six account codes must match exactly. The codes are inserted
                // unquoted, so they are compared as the numbers or expressions stored in
                // `contacts`.
                shbody = MainAction.PublicSelect("select shheader.pk as headerpk, shbody.description as bodyDescription,* from shbody inner join shHeader on shbody.headerpk = shheader.pk where (SHBODY.type = 1 or SHBODY.type = 56 or SHBODY.type = 57 or SHBODY.type = 58 or SHBODY.type = 59 or SHBODY.type = 60 or SHBODY.type = 61) and (shheader.fpCode = " + PublicVars.fpCode + ") and (shheader.date >'" + firstDate1 + "') and (shheader.date < '" + secondDate1 + "') and (kol = " + moeenDT.Rows[0]["kol"] + ") and (moeen = " + moeenDT.Rows[0]["moeen"] + ") and (tafsili1 = " + moeenDT.Rows[0]["tafsili1"] + ") and (tafsili2 = " + moeenDT.Rows[0]["tafsili2"] + ") and (tafsili3 = " + moeenDT.Rows[0]["tafsili3"] + ") and (tafsili4 = " + moeenDT.Rows[0]["tafsili4"] + ")");
                if (shbody.Rows.Count > 0)
                {
                    // Both `bedehkar` and `bestankar` are copied as they are. In the final fold,
                    // though, a row whose `bedehkar` is positive counts only that column.
                    for (int s = 0; s < shbody.Rows.Count; s++)
                    {
                        DataRow dr = tbl1.NewRow();
                        dr["bedehkar"] = Convert.ToDouble(shbody.Rows[s]["bedehkar"]);
                        dr["bestankar"] = Convert.ToDouble(shbody.Rows[s]["bestankar"]);
                        tbl1.Rows.Add(dr);
                    }
                }

                DataTable dt99 = new DataTable();
                DataTable dt99ch = new DataTable();

                // Takes every bounced cheque in the `fpCode`, whatever its contact. The contact
                // and date filters are applied per cheque in the next query.
                dt99ch = MainAction.PublicSelect("select distinct chequePK from bargashtchequeCustomer where bargashtchequeCustomer.fpCode = " + PublicVars.fpCode + "");
                for (int g = 0; g < dt99ch.Rows.Count; g++)
                {
                    // Keeps only cheques in `state = 7` with `source` `avaledore` whose `Dahandeh`
                    // is this contact, bounced within the period. These bounds are inclusive,
                    // unlike the strict bounds used for invoices.
                    dt99 = MainAction.PublicSelect("select cheque.number,cheque.PK,bargashtchequeCustomer.date,bargashtchequeCustomer.time,cheque.Price from bargashtchequeCustomer inner join Cheque on bargashtchequeCustomer.chequePK = Cheque.pk where (cheque.state = 7) and cheque.pk = " + dt99ch.Rows[g]["chequePK"] + " and cheque.source = 'avaledore' and cheque.Dahandeh = " + contactPK + " and bargashtchequeCustomer.date >='" + firstDate1 + "' and bargashtchequeCustomer.date <='" + secondDate1 + "' and cheque.fpCode = " + PublicVars.fpCode + "");
                    if (dt99.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        // Only the first matching row's `price` is used. A cheque bounced several
                        // times inside the period still adds a single `bedehkar` row.
                        DataRow dr = tbl1.NewRow();
                        dr["bedehkar"] = Convert.ToDouble(dt99.Rows[0]["price"]);
                        dr["bestankar"] = "0";
                        tbl1.Rows.Add(dr);
                    }
                }

                //cheques daryaft
                dt99 = MainAction.PublicSelect("select distinct cheque.PK from bargashtchequeCustomer inner join daryaftCheque on bargashtchequeCustomer.chequePK = daryaftCheque.chequepk inner join daryaft on daryaftcheque.daryaftPK = daryaft.pk inner join cheque on bargashtchequeCustomer.chequePK = cheque.pk where (cheque.state = 7) and daryaft.customerpk = " + contactPK + " and bargashtchequeCustomer.date >='" + firstDate1 + "' and bargashtchequeCustomer.date <'" + secondDate1 + "' and cheque.fpCode = " + PublicVars.fpCode + "");
                // `dt99` now holds distinct cheques received through this contact's `daryaft`
                // rows, in `state = 7`, whose bounce date is `>= firstDate1` and `< secondDate1`.
                // The earlier per-cheque contents of `dt99` are no longer needed at this point.
                if (dt99.Rows.Count < 1)
                {
                }
                else
                {
                    for (int g = 0; g < dt99.Rows.Count; g++)
                    {
                        DataTable dt100 = new DataTable();
                        // Finds the newest bounce record (the highest `pk`) for the cheque. This
                        // lookup has no date filter, so the record chosen may fall outside the
                        // period even though some bounce of the cheque was inside it.
                        dt100 = MainAction.PublicSelect("select max(bargashtchequeCustomer.pk) as maxpk from bargashtchequeCustomer inner join daryaftCheque on bargashtchequeCustomer.chequePK = daryaftCheque.chequepk inner join daryaft on daryaftcheque.daryaftPK = daryaft.pk inner join cheque on bargashtchequeCustomer.chequePK = cheque.pk where bargashtchequeCustomer.chequePK = " + dt99.Rows[g]["PK"] + " and (cheque.state = 7) and daryaft.customerpk = " + contactPK + " and cheque.fpCode = " + PublicVars.fpCode + "");
                        if (dt100.Rows.Count < 1)
                        {
                        }
                        else
                        {
                            DataTable dt101 = new DataTable();
                            // Reads that bounce record joined with its cheque. The cheque's
                            // `price` becomes one `bedehkar` row per cheque.
                            dt101 = MainAction.PublicSelect("select * from bargashtchequeCustomer inner join cheque on bargashtchequeCustomer.chequePK = cheque.pk where bargashtchequeCustomer.pk = " + dt100.Rows[0]["maxpk"] + " and cheque.fpCode = " + PublicVars.fpCode + "");
                            DataRow dr = tbl1.NewRow();
                            dr["bedehkar"] = Convert.ToDouble(dt101.Rows[0]["price"]);
                            dr["bestankar"] = "0";
                            tbl1.Rows.Add(dr);
                        }
                    }
                }
                //CarFix & kharidkhadamat
                DataTable dt2 = new DataTable();
                // This repeats the account-code lookup already held in `moeenDT`. It has the same
                // filter and the same failure if the contact row is missing.
                dt2 = MainAction.PublicSelect("select kol,moeen,tafsili1,tafsili2,tafsili3,tafsili4 from contacts where pk = " + this.contactPK + " and fpCode = " + PublicVars.fpCode + "");
                DataTable dt3 = new DataTable();
                // The same voucher match as above, but only for `type = 36`. Both columns are
                // copied as they are.
                dt3 = MainAction.PublicSelect("select shheader.pk as headerpk, shbody.description as bodyDescription,* from shbody inner join shHeader on shbody.headerpk = shheader.pk where (SHBODY.type = 36) and (shheader.fpCode = " + PublicVars.fpCode + ") and (shheader.date >'" + firstDate1 + "') and (shheader.date < '" + secondDate1 + "') and (kol = " + dt2.Rows[0]["kol"] + ") and (moeen = " + dt2.Rows[0]["moeen"] + ") and (tafsili1 = " + dt2.Rows[0]["tafsili1"] + ") and (tafsili2 = " + dt2.Rows[0]["tafsili2"] + ") and (tafsili3 = " + dt2.Rows[0]["tafsili3"] + ") and (tafsili4 = " + dt2.Rows[0]["tafsili4"] + ")");
                if (dt3.Rows.Count < 1)
                {
                }
                else
                {
                    for (int s = 0; s < dt3.Rows.Count; s++)
                    {
                        DataRow dr = tbl1.NewRow();
                        dr["bedehkar"] = Convert.ToDouble(dt3.Rows[s]["bedehkar"]);
                        dr["bestankar"] = Convert.ToDouble(dt3.Rows[s]["bestankar"]);
                        tbl1.Rows.Add(dr);
                    }
                }

                DataTable dt43 = new DataTable();
                // Looks for headers of `type = 41` in the inclusive period for the whole `fpCode`,
                // not just this contact. This check only decides whether the contact's opening
                // value is counted at all.
                dt43 = MainAction.PublicSelect("select date,time from shheader where date >='" + firstDate1 + "' and date <='" + secondDate1 + "' and fpCode = " + PublicVars.fpCode + " and type = 41");
                if (dt43.Rows.Count > 0)
                {
                    DataTable dt44 = new DataTable();
                    // The contact's opening value is used only when `avaleDorePrice` is positive.
                    dt44 = MainAction.PublicSelect("select * from contacts where PK = " + contactPK + " and fpCode = " + PublicVars.fpCode + " and avaleDorePrice > 0");

                    if (dt44.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        for (int u = 0; u < dt44.Rows.Count; u++)
                        {
                            DataRow rt = tbl1.NewRow();
                            // `avaledoremahiat` decides the side of the opening value: "1" puts it
                            // in `bedehkar` and "2" puts it in `bestankar`.
                            if (dt44.Rows[u]["avaledoremahiat"].ToString() == "1")
                            {
                                rt["bedehkar"] = Convert.ToDouble(dt44.Rows[u]["avaledoreprice"]);
                                rt["bestankar"] = 0;
                            }
                            else if (dt44.Rows[u]["avaledoremahiat"].ToString() == "2")
                            {
                                rt["bedehkar"] = 0;
                                rt["bestankar"] = Convert.ToDouble(dt44.Rows[u]["avaledorePrice"]);
                            }
                            tbl1.Rows.Add(rt);
                        }
                    }
                    dt44.Dispose();
                }

                dt2 = new DataTable();
                // Lines of `avaledore` invoices are counted whatever `kharidPriceAccess` is set
                // to. The join with `factorBody` and `products` gives one row per invoice line,
                // and a line without a matching product drops out of the join.
                dt2 = MainAction.PublicSelect("select factorHeader.pk,factorHeader.date,factorHeader.time,factorHeader.code,unitpk,bigUnitQuantity,littleUnitQuantity,totalPrice3,uniqPrice from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and factorHeader.date >'" + firstDate1 + "' and factorHeader.date < '" + secondDate1 + "' and factorType = 'avaledore' and factorHeader.customerPK = " + this.contactPK + "");
                if (dt2.Rows.Count < 1)
                {
                }
                else
                {
                    for (int k = 0; k < dt2.Rows.Count; k++)
                    {
                        DataRow dr = tbl1.NewRow();
                        dr["bedehkar"] = 0;
                        dr["bestankar"] = Convert.ToDouble(dt2.Rows[k]["totalPrice3"]);
                        tbl1.Rows.Add(dr);
                    }
                }


                // Line totals of `bforoosh` invoices are counted only when
                // `PublicVars.kharidPriceAccess` is set; without it they are left out of the
                // balance entirely.
                if (PublicVars.kharidPriceAccess)
                {
                    dt2 = Public.DBManagement.MainAction.PublicSelect("select factorHeader.description as headerDescription,* from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >'" + firstDate1 + "' and factorHeader.date < '" + secondDate1 + "' and factorType = 'bforoosh' and factorHeader.customerPK = " + this.contactPK + "");
                    if (dt2.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        for (int k = 0; k < dt2.Rows.Count; k++)
                        {
                            DataRow dr = tbl1.NewRow();
                            dr["bedehkar"] = 0;
                            dr["bestankar"] = Convert.ToDouble(dt2.Rows[k]["totalPrice3"]);
                            tbl1.Rows.Add(dr);
                        }
                    }
                }
                //                of khedmat kharid
                if (PublicVars.kharidPriceAccess)
                {
                    // The same handling for `bkhadamatcarfix` invoices: each line's `totalPrice3`
                    // goes to `bestankar` only when `kharidPriceAccess` is set.
                    dt2 = Public.DBManagement.MainAction.PublicSelect("select factorHeader.description as headerDescription,* from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + PublicVars.fpCode + " and factorHeader.date >'" + firstDate1 + "' and factorHeader.date < '" + secondDate1 + "' and factorType = 'bkhadamatcarfix' and factorHeader.customerPK = " + this.contactPK + "");
                    if (dt2.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        for (int k = 0; k < dt2.Rows.Count; k++)
                        {
                            DataRow dr = tbl1.NewRow();
                            dr["bedehkar"] = 0;
                            dr["bestankar"] = Convert.ToDouble(dt2.Rows[k]["totalPrice3"]);
                            tbl1.Rows.Add(dr);
                        }
                    }
                }

                //دیتای فاکتور خرید
                DataTable dt8 = new DataTable();
                if (PublicVars.kharidPriceAccess)
                {
                    // Header-level discounts of `bforoosh` invoices. Without the body join, this
                    // query gives one row per invoice.
                    dt8 = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and factorHeader.date >'" + firstDate1 + "' and factorHeader.date < '" + secondDate1 + "' and factorType = 'bforoosh' and factorHeader.customerPK = " + this.contactPK + "");
                    if (dt8.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        for (int k = 0; k < dt8.Rows.Count; k++)
                        {
                            // `takhfifTypeAll` decides how the discount is worked out. "2" means a
                            // percentage of the summed `totalPrice3` of the invoice's lines, and
                            // "1" means the fixed amount in `takhfifPriceAll`. Any other positive
                            // type leaves `takhfif` at 0, yet a zero row is still added.
                            if (Convert.ToInt64(dt8.Rows[k]["takhfiftypeAll"]) > 0)
                            {
                                double takhfif = 0;
                                if (dt8.Rows[k]["takhfifTypeAll"].ToString() == "2")
                                {
                                    DataTable dtTotalPrice = new DataTable();
                                    dtTotalPrice = Public.DBManagement.MainAction.PublicSelect("select sum(totalPrice3) as totalPrice from factorBody where headercode = " + dt8.Rows[k]["pk"] + "");
                                    // Example: lines summing to 2,000,000 with `takhfifPriceAll`
                                    // 15 give 2,000,000 × 15 / 100 = 300,000.
                                    takhfif = (Convert.ToDouble(dtTotalPrice.Rows[0]["totalPrice"]) * Convert.ToDouble(dt8.Rows[k]["takhfifPriceAll"])) / 100;
                                    dtTotalPrice.Dispose();
                                }
                                else if (dt8.Rows[k]["takhfifTypeAll"].ToString() == "1")
                                {
                                    takhfif = Convert.ToDouble(dt8.Rows[k]["takhfifPriceAll"]);
                                }

                                DataRow dr = tbl1.NewRow();
                                // `Math.Round` with no mode rounds halves to the nearest even
                                // number, so 12.5 becomes 12 and 13.5 becomes 14.
                                dr["bedehkar"] = Math.Round(takhfif);
                                dr["bestankar"] = 0;

                                tbl1.Rows.Add(dr);
                            }
                        }
                    }
                }
                if (PublicVars.kharidPriceAccess)
                {
                    // The same header-level discount logic for `bkhadamatcarfix` invoices, placed
                    // on the `bedehkar` side and gated by `kharidPriceAccess`.
                    dt8 = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and factorHeader.date >'" + firstDate1 + "' and factorHeader.date < '" + secondDate1 + "' and factorType = 'bkhadamatcarfix' and factorHeader.customerPK = " + this.contactPK + "");
                    if (dt8.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        for (int k = 0; k < dt8.Rows.Count; k++)
                        {
                            if (Convert.ToInt64(dt8.Rows[k]["takhfiftypeAll"]) > 0)
                            {
                                double takhfif = 0;
                                if (dt8.Rows[k]["takhfifTypeAll"].ToString() == "2")
                                {
                                    DataTable dtTotalPrice = new DataTable();
                                    dtTotalPrice = Public.DBManagement.MainAction.PublicSelect("select sum(totalPrice3) as totalPrice from factorBody where headercode = " + dt8.Rows[k]["pk"] + "");
                                    takhfif = (Convert.ToDouble(dtTotalPrice.Rows[0]["totalPrice"]) * Convert.ToDouble(dt8.Rows[k]["takhfifPriceAll"])) / 100;
                                    dtTotalPrice.Dispose();

                                }
                                else if (dt8.Rows[k]["takhfifTypeAll"].ToString() == "1")
                                {
                                    takhfif = Convert.ToDouble(dt8.Rows[k]["takhfifPriceAll"]);
                                }

                                DataRow dr = tbl1.NewRow();
                                dr["bedehkar"] = Math.Round(takhfif);
                                dr["bestankar"] = 0;

                                tbl1.Rows.Add(dr);
                            }
                        }
                    }
                }




                //دیتای مربوط به همه فاکتور های فروش تک به تک
                dt8 = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and factorHeader.date >'" + firstDate1 + "' and factorHeader.date < '" + secondDate1 + "' and factorType = 'foroosh' and factorHeader.customerPK = " + this.contactPK + "");
                // Each line of a `foroosh` invoice adds its `totalPrice3` as a `bedehkar` row.
                // This section has no access check.
                if (dt8.Rows.Count < 1)
                {
                }
                else
                {
                    for (int k = 0; k < dt8.Rows.Count; k++)
                    {
                        DataRow dr = tbl1.NewRow();
                        dr["bedehkar"] = Convert.ToDouble(dt8.Rows[k]["totalPrice3"]);
                        dr["bestankar"] = 0;
                        tbl1.Rows.Add(dr);
                    }
                }

                // Lines of `pishfactorforoosh` and `pishfactorquick` invoices add rows with 0 on
                // both sides, so they change the row count but not the total.
                dt8 = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and factorHeader.date >'" + firstDate1 + "' and factorHeader.date < '" + secondDate1 + "' and (factorType = 'pishfactorforoosh' or factorType = 'pishfactorquick') and factorHeader.customerPK = " + this.contactPK + "");
                if (dt8.Rows.Count < 1)
                {
                }
                else
                {
                    for (int k = 0; k < dt8.Rows.Count; k++)
                    {
                        DataRow dr = tbl1.NewRow();
                        dr["bedehkar"] = 0;
                        dr["bestankar"] = 0;
                        tbl1.Rows.Add(dr);
                    }
                }
                // Lines of `order` invoices are also added with 0 on both sides and do not move
                // the total.
                dt8 = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and factorHeader.date >'" + firstDate1 + "' and factorHeader.date < '" + secondDate1 + "' and factorType = 'order' and factorHeader.customerPK = " + this.contactPK + "");
                if (dt8.Rows.Count < 1)
                {
                }
                else
                {
                    for (int k = 0; k < dt8.Rows.Count; k++)
                    {
                        DataRow dr = tbl1.NewRow();
                        dr["bedehkar"] = 0;
                        dr["bestankar"] = 0;
                        tbl1.Rows.Add(dr);
                    }
                }


                // Lines of `sandoq` invoices are handled like `foroosh`: each line's `totalPrice3`
                // goes to `bedehkar`.
                dt8 = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and factorHeader.date >'" + firstDate1 + "' and factorHeader.date < '" + secondDate1 + "' and factorType = 'sandoq' and factorHeader.customerPK = " + this.contactPK + "");
                if (dt8.Rows.Count < 1)
                {
                }
                else
                {
                    for (int k = 0; k < dt8.Rows.Count; k++)
                    {
                        DataRow dr = tbl1.NewRow();
                        dr["bedehkar"] = Convert.ToDouble(dt8.Rows[k]["totalPrice3"]);
                        dr["bestankar"] = 0;

                        tbl1.Rows.Add(dr);
                    }
                }





                // Header-level discounts of `foroosh` and `sandoq` invoices, placed on the
                // `bestankar` side, opposite to the purchase-type discounts above. The percentage
                // and fixed cases work the same way.
                dt8 = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and factorHeader.date >'" + firstDate1 + "' and factorHeader.date < '" + secondDate1 + "' and (factorType = 'foroosh' or factorType = 'sandoq') and factorHeader.customerPK = " + this.contactPK + "");
                if (dt8.Rows.Count < 1)
                {
                }
                else
                {
                    for (int k = 0; k < dt8.Rows.Count; k++)
                    {
                        if (Convert.ToInt64(dt8.Rows[k]["takhfiftypeAll"]) > 0)
                        {
                            double takhfif = 0;
                            if (dt8.Rows[k]["takhfifTypeAll"].ToString() == "2")
                            {
                                DataTable dtTotalPrice = new DataTable();
                                dtTotalPrice = Public.DBManagement.MainAction.PublicSelect("select sum(totalPrice3) as totalPrice from factorBody where headercode = " + dt8.Rows[k]["pk"] + "");
                                takhfif = (Convert.ToDouble(dtTotalPrice.Rows[0]["totalPrice"]) * Convert.ToDouble(dt8.Rows[k]["takhfifPriceAll"])) / 100;
                                dtTotalPrice.Dispose();
                            }
                            else if (dt8.Rows[k]["takhfifTypeAll"].ToString() == "1")
                            {
                                takhfif = Convert.ToDouble(dt8.Rows[k]["takhfifPriceAll"]);
                            }

                            DataRow dr = tbl1.NewRow();
                            dr["bedehkar"] = 0;
                            dr["bestankar"] = Math.Round(takhfif);
                            tbl1.Rows.Add(dr);
                        }
                    }
                }
                // `carfix` invoices are read line by line. `recordType` "factor" and "khadamat"
                // are both put into `bedehkar`, and lines with any other `recordType` add nothing.
                dt8 = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and factorHeader.date >'" + firstDate1 + "' and factorHeader.date < '" + secondDate1 + "' and factorType = 'carfix' and factorHeader.customerPK = " + this.contactPK + "");
                if (dt8.Rows.Count < 1)
                {
                }
                else
                {
                    for (int k = 0; k < dt8.Rows.Count; k++)
                    {
                        if (dt8.Rows[k]["recordType"].ToString() == "factor")
                        {
                            DataRow dr = tbl1.NewRow();
                            dr["bedehkar"] = Convert.ToDouble(dt8.Rows[k]["totalPrice3"]);
                            dr["bestankar"] = 0;
                            tbl1.Rows.Add(dr);
                        }
                        if (dt8.Rows[k]["recordType"].ToString() == "khadamat")
                        {
                            DataRow dr = tbl1.NewRow();
                            dr["bedehkar"] = Convert.ToDouble(dt8.Rows[k]["totalPrice3"]);
                            dr["bestankar"] = 0;
                            tbl1.Rows.Add(dr);
                        }
                    }
                }


                // Header-level discounts of `carfix` invoices go to `bestankar`, with the same "2"
                // percentage and "1" fixed rules.
                dt8 = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and factorHeader.date >'" + firstDate1 + "' and factorHeader.date < '" + secondDate1 + "' and factorType = 'carfix' and factorHeader.customerPK = " + this.contactPK + "");
                if (dt8.Rows.Count < 1)
                {
                }
                else
                {
                    for (int k = 0; k < dt8.Rows.Count; k++)
                    {
                        if (Convert.ToInt64(dt8.Rows[k]["takhfiftypeAll"]) > 0)
                        {
                            double takhfif = 0;
                            if (dt8.Rows[k]["takhfifTypeAll"].ToString() == "2")
                            {
                                DataTable dtTotalPrice = new DataTable();
                                dtTotalPrice = Public.DBManagement.MainAction.PublicSelect("select sum(totalPrice3) as totalPrice from factorBody where headercode = " + dt8.Rows[k]["pk"] + "");
                                takhfif = (Convert.ToDouble(dtTotalPrice.Rows[0]["totalPrice"]) * Convert.ToDouble(dt8.Rows[k]["takhfifPriceAll"])) / 100;
                                dtTotalPrice.Dispose();
                            }
                            else if (dt8.Rows[k]["takhfifTypeAll"].ToString() == "1")
                            {
                                takhfif = Convert.ToDouble(dt8.Rows[k]["takhfifPriceAll"]);
                            }
                            DataRow dr = tbl1.NewRow();
                            dr["bedehkar"] = 0;
                            dr["bestankar"] = Math.Round(takhfif);
                            tbl1.Rows.Add(dr);
                        }
                    }
                }
                //Avarez

                dt8 = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and factorHeader.date >'" + firstDate1 + "' and factorHeader.date < '" + secondDate1 + "' and (factorType = 'foroosh' or factorType = 'sandoq' or factorType = 'bkharid' or factorType = 'carfix' or factorType = 'pamani') and factorHeader.customerPK = " + this.contactPK + "");
                // `afPrice` is counted only for invoices whose `aftypeAll` is positive. For
                // `foroosh`, `sandoq`, `bkharid`, `carfix` and `pamani` it is rounded and placed
                // in `bedehkar`.
                if (dt8.Rows.Count < 1)
                {
                }
                else
                {
                    for (int k = 0; k < dt8.Rows.Count; k++)
                    {
                        if (Convert.ToInt64(dt8.Rows[k]["aftypeAll"]) > 0)
                        {
                            DataRow dr = tbl1.NewRow();
                            dr["bedehkar"] = Math.Round(Convert.ToDouble(dt8.Rows[k]["afPrice"]));
                            dr["bestankar"] = 0;
                            tbl1.Rows.Add(dr);
                        }
                    }
                }

                // For `kharid`, `bforoosh` and `damani` the same rounded `afPrice` goes to the
                // opposite side, `bestankar`.
                dt8 = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and factorHeader.date >'" + firstDate1 + "' and factorHeader.date < '" + secondDate1 + "' and (factorType = 'kharid' or factorType = 'bforoosh' or factorType = 'damani') and factorHeader.customerPK = " + this.contactPK + "");
                if (dt8.Rows.Count < 1)
                {
                }
                else
                {
                    for (int k = 0; k < dt8.Rows.Count; k++)
                    {
                        if (Convert.ToInt64(dt8.Rows[k]["aftypeAll"]) > 0)
                        {
                            DataRow dr = tbl1.NewRow();
                            dr["bestankar"] = Math.Round(Convert.ToDouble(dt8.Rows[k]["afPrice"]));
                            dr["bedehkar"] = 0;

                            tbl1.Rows.Add(dr);
                        }
                    }
                }




                // Every invoice of this contact except `pishfactorforoosh` adds its `hazinehPrice`
                // here, when both `hazinehPrice` and `hazinehType` are positive. Unlike the other
                // sections, this one filters on no fixed list of `factorType` values.
                dt8 = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and factorHeader.date >'" + firstDate1 + "' and factorHeader.date < '" + secondDate1 + "' and factorHeader.customerPK = " + this.contactPK + " and factorType <> 'pishfactorforoosh' and hazinehPrice > 0 and hazinehType > 0");
                if (dt8.Rows.Count < 1)
                {
                }
                else
                {
                    for (int k = 0; k < dt8.Rows.Count; k++)
                    {
                        DataRow dr = tbl1.NewRow();
                        // `foroosh`, `bkharid`, `carfix` and `pamani` put the cost in `bedehkar`.
                        // Every other type, `sandoq` included, puts it in `bestankar`.
                        if (dt8.Rows[k]["factorType"].ToString() == "foroosh" || dt8.Rows[k]["factorType"].ToString() == "bkharid" || dt8.Rows[k]["factorType"].ToString() == "carfix" || dt8.Rows[k]["factorType"].ToString() == "pamani")
                        {
                            dr["bedehkar"] = Math.Round(Convert.ToDouble(dt8.Rows[k]["hazinehPrice"]));
                            dr["bestankar"] = 0;
                        }
                        else
                        {
                            dr["bedehkar"] = 0;
                            dr["bestankar"] = Math.Round(Convert.ToDouble(dt8.Rows[k]["hazinehPrice"]));
                        }
                        tbl1.Rows.Add(dr);
                    }
                }
                if (PublicVars.kharidPriceAccess)
                {
                    DataTable dt81 = new DataTable();
                    // Lines of `kharid` invoices, gated by `kharidPriceAccess`, each add
                    // `totalPrice3` to `bestankar`. The `bodyTakhfifPrice` alias is selected but
                    // not read in this method.
                    dt81 = Public.DBManagement.MainAction.PublicSelect("select *,factorBody.takhfifPrice as bodyTakhfifPrice from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and factorHeader.date >'" + firstDate1 + "' and factorHeader.date < '" + secondDate1 + "' and factorType = 'kharid' and factorHeader.customerPK = " + this.contactPK + "");
                    if (dt81.Rows.Count < 1)
                    {

                    }
                    else
                    {
                        for (int k = 0; k < dt81.Rows.Count; k++)
                        {

                            DataRow dr = tbl1.NewRow();
                            dr["bedehkar"] = 0;
                            dr["bestankar"] = Convert.ToDouble(dt81.Rows[k]["totalPrice3"]);
                            tbl1.Rows.Add(dr);

                        }



                    }
                    dt81.Dispose();
                }
                //دیتای فاکتور خرید
                if (PublicVars.kharidPriceAccess)
                {
                    // Header-level discounts of `kharid` invoices go to `bedehkar`, again only
                    // with `kharidPriceAccess` set.
                    dt8 = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and factorHeader.date >'" + firstDate1 + "' and factorHeader.date < '" + secondDate1 + "' and factorType = 'kharid' and factorHeader.customerPK = " + this.contactPK + "");
                    if (dt8.Rows.Count < 1)
                    {
                    }
                    else
                    {
                        for (int k = 0; k < dt8.Rows.Count; k++)
                        {
                            if (Convert.ToInt64(dt8.Rows[k]["takhfiftypeAll"]) > 0)
                            {
                                double takhfif = 0;
                                if (dt8.Rows[k]["takhfifTypeAll"].ToString() == "2")
                                {
                                    DataTable dtTotalPrice = new DataTable();
                                    dtTotalPrice = Public.DBManagement.MainAction.PublicSelect("select sum(totalPrice3) as totalPrice from factorBody where headercode = " + dt8.Rows[k]["pk"] + "");
                                    takhfif = (Convert.ToDouble(dtTotalPrice.Rows[0]["totalPrice"]) * Convert.ToDouble(dt8.Rows[k]["takhfifPriceAll"])) / 100;
                                    dtTotalPrice.Dispose();
                                }
                                else if (dt8.Rows[k]["takhfifTypeAll"].ToString() == "1")
                                {
                                    takhfif = Convert.ToDouble(dt8.Rows[k]["takhfifPriceAll"]);
                                }

                                DataRow dr = tbl1.NewRow();
                                dr["bedehkar"] = Math.Round(takhfif);
                                dr["bestankar"] = 0;

                                tbl1.Rows.Add(dr);
                            }
                        }
                    }
                }
                DataTable dt111 = new DataTable();
                // Lines of `bkharid` invoices add `totalPrice3` to `bedehkar`. This section is not
                // gated by `kharidPriceAccess`.
                dt111 = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and factorHeader.date >'" + firstDate1 + "' and factorHeader.date < '" + secondDate1 + "' and factorType = 'bkharid' and factorHeader.customerPK = " + this.contactPK + "");
                if (dt111.Rows.Count < 1)
                {
                }
                else
                {
                    for (int k = 0; k < dt111.Rows.Count; k++)
                    {

                        DataRow dr = tbl1.NewRow();
                        dr["bedehkar"] = Convert.ToDouble(dt111.Rows[k]["totalPrice3"]);
                        dr["bestankar"] = 0;
                        tbl1.Rows.Add(dr);

                    }
                }
                // Header-level discounts of `bkharid` invoices go to `bestankar`.
                dt8 = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and factorHeader.date >'" + firstDate1 + "' and factorHeader.date < '" + secondDate1 + "' and factorType = 'bkharid' and factorHeader.customerPK = " + this.contactPK + "");
                if (dt8.Rows.Count < 1)
                {
                }
                else
                {
                    for (int k = 0; k < dt8.Rows.Count; k++)
                    {
                        if (Convert.ToInt64(dt8.Rows[k]["takhfiftypeAll"]) > 0)
                        {
                            double takhfif = 0;
                            if (dt8.Rows[k]["takhfifTypeAll"].ToString() == "2")
                            {
                                DataTable dtTotalPrice = new DataTable();
                                dtTotalPrice = Public.DBManagement.MainAction.PublicSelect("select sum(totalPrice3) as totalPrice from factorBody where headercode = " + dt8.Rows[k]["pk"] + "");
                                takhfif = (Convert.ToDouble(dtTotalPrice.Rows[0]["totalPrice"]) * Convert.ToDouble(dt8.Rows[k]["takhfifPriceAll"])) / 100;
                                dtTotalPrice.Dispose();
                            }
                            else if (dt8.Rows[k]["takhfifTypeAll"].ToString() == "1")
                            {
                                takhfif = Convert.ToDouble(dt8.Rows[k]["takhfifPriceAll"]);
                            }
                            DataRow dr = tbl1.NewRow();
                            dr["bedehkar"] = 0;
                            dr["bestankar"] = Math.Round(takhfif);
                            // This is the only place that fills `baseCode` in `tbl1`. The final
                            // fold ignores it.
                            dr["baseCode"] = dt8.Rows[k]["baseCode"];
                            tbl1.Rows.Add(dr);
                        }
                    }
                }

                // Lines of `pamani` invoices add `totalPrice3` to `bedehkar`.
                dt8 = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and factorHeader.date >'" + firstDate1 + "' and factorHeader.date < '" + secondDate1 + "' and (factorType = 'pamani') and factorHeader.customerPK = " + this.contactPK + "");
                if (dt8.Rows.Count < 1)
                {
                }
                else
                {
                    for (int k = 0; k < dt8.Rows.Count; k++)
                    {

                        DataRow dr = tbl1.NewRow();
                        dr["bedehkar"] = Convert.ToDouble(dt8.Rows[k]["totalPrice3"]);
                        dr["bestankar"] = 0;
                        tbl1.Rows.Add(dr);
                    }
                }

                // Lines of `damani` invoices add `totalPrice3` to `bestankar`, the mirror of
                // `pamani`.
                dt8 = Public.DBManagement.MainAction.PublicSelect("select * from factorHeader inner join factorBody on factorHeader.pk = factorBody.headercode inner join products on products.pk = factorBody.productPK  where factorHeader.fpCode = " + Public.PublicVars.fpCode + " and factorHeader.date >'" + firstDate1 + "' and factorHeader.date < '" + secondDate1 + "' and factorType = 'damani' and factorHeader.customerPK = " + this.contactPK + "");
                if (dt8.Rows.Count < 1)
                {
                }
                else
                {
                    for (int k = 0; k < dt8.Rows.Count; k++)
                    {
                        DataRow dr = tbl1.NewRow();
                        dr["bedehkar"] = 0;
                        dr["bestankar"] = Convert.ToDouble(dt8.Rows[k]["totalPrice3"]);
                        tbl1.Rows.Add(dr);
                    }
                }
                // `result` is kept so that `bestankar` amounts raise it and `bedehkar` amounts
                // lower it.
                double result = 0;
                //mojodi
                if (tbl1.Rows.Count > 0)
                {
                    for (int i = 0; i < tbl1.Rows.Count; i++)
                    {
                        // Each row counts one side only. If `bedehkar` is positive it is
                        // subtracted and `bestankar` is ignored; otherwise `bestankar` is added.
                        // For example, rows (0, 100), (40, 0) and (0, 0) give 100 − 40 + 0 = 60.
                        if (Convert.ToDouble(tbl1.Rows[i]["bedehkar"]) > 0)
                        {
                            result = result - Convert.ToDouble(tbl1.Rows[i]["bedehkar"]);
                        }
                        else
                        {
                            result = result + Convert.ToDouble(tbl1.Rows[i]["bestankar"]);
                        }
                    }
                }

                // A positive total becomes a `bestankar` amount on the summary row. A total of
                // exactly 0 adds no row to `tbl` at all.
                if (result > 0)
                {
                    DataRow dr = tbl.NewRow();
                    // The summary row is dated with the unescaped end date captured at the start
                    // of the method.
                    dr["date"] = mandehDate;
                    dr["description"] = "مانده از قبل";
                    dr["uniqPrice"] = 0;
                    dr["bedehkar"] = 0;
                    dr["bestankar"] = result;
                    // `mandeh` is written as 0, and `source` is set to "mandeh" to mark this row
                    // as the carried-forward balance, separate from the period's entries.
                    dr["mandeh"] = 0;
                    dr["source"] = "mandeh";

                    tbl.Rows.Add(dr);
                }
                // A negative total is written into bedehkar as a positive amount. For example, -60
                // is stored as 60.
                if (result < 0)
                {
                    DataRow dr = tbl.NewRow();
                    dr["date"] = mandehDate;
                    dr["description"] = "مانده از قبل";
                    dr["uniqPrice"] = 0;
                    dr["bedehkar"] = -result;
                    dr["bestankar"] = 0;
                    dr["mandeh"] = 0;
                    dr["source"] = "mandeh";

                    tbl.Rows.Add(dr);
                }
                // `dt2` and `dt8` were reassigned many times, so only the tables they hold last
                // are disposed here. Tables that only some branches created were disposed inside
                // those branches.
                dt2.Dispose();
                dt111.Dispose();
                dt99ch.Dispose();
                dt99.Dispose();
                moeenDT.Dispose();
                dtDaryaft.Dispose();
                dt43.Dispose();
                dt8.Dispose();
                shbody.Dispose();
                dt3.Dispose();
                dtPardakht.Dispose();


            }
            catch (Exception ex)
            {
                // On any failure, such as a missing contact or cheque row or a value `Convert`
                // cannot parse, only the message is shown. `tbl1` keeps whatever rows were added
                // so far, and no summary row is appended to `tbl`.
                MessageBox.Show(ex.Message);
            }
        }

    }
}
