/*
 * Saves a cash-box sale invoice from the form to the database, either as a new invoice or by
 * replacing an existing one. One click handler checks the grid and the selections, then writes a
 * factor header, a user-history row and one body row per grid line. It adds a receipt with its
 * bank lines when money was taken, and finally has SodooreAsnad issue the accounting documents for
 * the receipt and the invoice. The form field status picks the path: "new" inserts afresh and then
 * resets the form through toolStripButton1. "edit" first deletes the documents, body rows, header
 * and receipt tied to headerPK, then rebuilds them and keeps the old invoice code. The pks
 * returned by the header and receipt inserts chain the later rows together.
 */
using System;
using System.Data;
using System.Windows.Forms;
using WindowsFormsControlLibrary1;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Sandoq
{
    public partial class SandoqMain : Form
	{

		#region Form Specific Area

		/// <summary>
		/// Handles the save action. Nothing is written until every check above the status branches
		/// passes. Each failed check shows a message, focuses the named control where there is one,
		/// and returns. The handler reads form state held in grid2, bankPrices, combo1PK,
		/// afPercent, status and headerPK.
		/// </summary>
		private void buttonX72_Click(object sender, EventArgs e)
		{
			// Any exception in either path lands in the catch at the end, which only shows its
			// message. Rows inserted before the failure are not removed by this method.
			try
			{
				// When hasLock is false, the number of saved sandoq invoices for the current
				// fpCode is capped. At a count of 16 or more, the ExamVersion dialog is shown
				// modally and the save stops. For example, with 15 saved a new save goes ahead and
				// the next attempt is blocked. An empty result from the count query lets the save
				// through.
				if (Public.PublicVars.hasLock == false)
				{
					DataTable wdt = new DataTable();
					wdt = Public.DBManagement.MainAction.PublicSelect("select count(pk) as co from factorHeader where factorType = 'sandoq' and fpCode = " + Public.PublicVars.fpCode + "");
					if (wdt.Rows.Count < 1)
					{
					}
					else
					{
						if (Convert.ToInt64(wdt.Rows[0]["co"]) < 16)
						{
						}
						else
						{
							Public.ExamVersion wfrm = new Public.ExamVersion();
							wfrm.ShowDialog();
							return;
						}
					}
				}
				if (grid2.Rows.Count < 1)
				{
					MessageBox.Show("فاکتور ناقص است . بدنه فاکتور هنوز وارد نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					grid2.Focus();
					return;
				}
				if (radDropDownList5.SelectedIndex == -1)
				{
					MessageBox.Show("صندوق انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					radDropDownList5.Focus();
					return;
				}
				// radDropDownList1 must have a selection only when a positive cash amount is
				// entered. An empty cash box or a zero amount skips this check.
				if (naqdPriceTXT.Text != string.Empty)
				{
					if (Number(naqdPriceTXT.SimpleText) > 0)
					{
						if (radDropDownList1.SelectedIndex == -1)
						{
							MessageBox.Show("بانک انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
							radDropDownList1.Focus();
							return;
						}
					}
				}
				if (comboBox1.SelectedIndex == -1)
				{
					MessageBox.Show("مشتری را انتخاب نمائید ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					comboBox1.Focus();
					return;
				}

				for (int i = 0; i < grid2.Rows.Count; i++)
				{
					if (grid2["quantity2", i].Value == null || grid2["uniqPrice2", i].Value == null)
					{
						MessageBox.Show("تعداد یا مبلغ واحد در خط شماره " + (i + 1) + " وارد نشده است ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
						return;
					}
				}
				// The two branches are separate ifs, not if/else. The new branch clears status
				// before it finishes, so a new save never falls into the edit branch below. Any
				// other status value passes the checks but saves nothing.
				if (status == "new") // صدور فاکتور فروش جدید
				{
					DataTable custInfo = new DataTable();
					// Customer details are copied onto the header from the contacts row of the
					// selected customer, and combo1PK maps the combo index to that pk. If no row
					// comes back, Rows[0] throws and the save stops before anything is inserted.
					custInfo = Public.DBManagement.MainAction.PublicSelect("select * from contacts where pk = " + combo1PK[comboBox1.SelectedIndex] + " and fpCode = " + Public.PublicVars.fpCode);
					//****** Insert Factor Header ******
					Public.DBManagement.MainDB.FactorHeader.Reset();
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_dailyCode = Public.Class1.maxNumberDailyCode("dailyCode", "factorHeader", calendar2.GetDate());
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_address = custInfo.Rows[0]["HAHomeAddress"].ToString();
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_afPercent = afPercent;
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_afPrice = Number(nTextBox5.SimpleText);
					// afTypeAll is 1 whenever the header-level af amount in nTextBox5 is positive,
					// otherwise 0. takhfifTypeAll below follows the same rule for the discount in
					// nTextBox2.
					if (Number(nTextBox5.SimpleText) > 0)
					{
						Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_afTypeAll = 1;
					}
					else
					{
						Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_afTypeAll = 0;
					}
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_baseCode = "0";
					// code comes from maxNumberFactor for sandoq and this fpCode. dailyCode above
					// comes from maxNumberDailyCode, keyed on the chosen calendar date.
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_code = Public.Class1.maxNumberFactor("sandoq", Public.PublicVars.fpCode);
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_customerPK = Convert.ToInt64(combo1PK[comboBox1.SelectedIndex]);
					// A new invoice stores the calendar date plus the current time in date, and
					// the time again in time.
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_date = calendar2.GetDate() + " " + Public.Class1.GetCurrentTime();
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_description = "فاکتور صادره از صندوق فروشگاهی" ;
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_eqtesadiCode = custInfo.Rows[0]["HOEQtesadiCode"].ToString();
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_factorType = "sandoq";
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_fpCode = Public.PublicVars.fpCode;
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_nationalCode = custInfo.Rows[0]["HANationalCode"].ToString();
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_takhfifPriceAll = Number(nTextBox2.SimpleText);
					if (Number(nTextBox2.SimpleText) > 0)
					{
						Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_takhfifTypeAll = 1;
					}
					else
					{
						Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_takhfifTypeAll = 0;
					}
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_tel = custInfo.Rows[0]["HAhomeTel"].ToString();
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_time = Public.Class1.GetCurrentTime();
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_hamlPrice = Number(nTextBox4.SimpleText);
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_servicePrice = Number(nTextBox3.SimpleText);
					// The pk of the header just inserted is the one its insert returns, and every
					// body row below links to this value through headerCode.
					long maxFactorHPK = Public.DBManagement.MainDB.FactorHeader.Insert(Public.PublicVars.publicConString);
					//****** Insert UsreHistory ******
					Public.DBManagement.MainDB.UsersHistory.Reset();
					Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
					// The invoice number in the log comes from calling maxNumberFactor again after
					// the header insert and subtracting one. It is therefore one below whatever
					// that call now returns, not the code read into the header above.
					Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "ایجاد فاکتور فروش صندوق شماره " + (Public.Class1.maxNumberFactor("sandoq", Public.PublicVars.fpCode) - 1) + " مربوط به " + comboBox1.SelectedItem ;
					Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
					Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
					Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
					Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
					Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "sandoq";
					Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);
					//****** Insert Factor Body ******
					for (int i = 0; i < grid2.Rows.Count; i++)
					{
						Public.DBManagement.MainDB.FactorBody.Reset();
						Public.DBManagement.MainDB.FactorBody.FactorBody_af = 0;
						Public.DBManagement.MainDB.FactorBody.FactorBody_afPercent = 0;
						Public.DBManagement.MainDB.FactorBody.FactorBody_afPrice = 0;
                        // Each line is saved in little units only. The per-line af fields are
                        // zeroed, while the header carries afPrice and afPercent.
                        Public.DBManagement.MainDB.FactorBody.FactorBody_bigUnitquantity = 0;

						DataTable dt = new DataTable();
						// Depot choice: the product's defualtDepo is used if a depo row with that
						// pk exists for this fpCode. Otherwise the first depo row returned for the
						// fpCode is used. A missing product row, or no depo rows at all, makes
						// Rows[0] throw partway through the inserts.
						dt = Public.DBManagement.MainAction.PublicSelect("select defualtDepo from products where pk = " + grid2["pk2", i].Value + " and fpcode = " + Public.PublicVars.fpCode + "");

						DataTable dt1 = new DataTable();
						dt1 = Public.DBManagement.MainAction.PublicSelect("select pk from depo where pk = " + dt.Rows[0]["defualtDepo"] + " and fpCode = " + Public.PublicVars.fpCode + "");
						if (dt1.Rows.Count < 1)
						{
							DataTable dt2 = new DataTable();
							dt2 = Public.DBManagement.MainAction.PublicSelect("select * from depo where fpCode = " + Public.PublicVars.fpCode + "");
							Public.DBManagement.MainDB.FactorBody.FactorBody_depoPK = Convert.ToInt64(dt2.Rows[0]["pk"]);
						}
						else
						{
							Public.DBManagement.MainDB.FactorBody.FactorBody_depoPK = Convert.ToInt64(dt.Rows[0]["defualtDepo"]);
						}
						Public.DBManagement.MainDB.FactorBody.FactorBody_description = "صادره از صندوق فروشگاهی";
						Public.DBManagement.MainDB.FactorBody.FactorBody_fpCode = Public.PublicVars.fpCode;
						Public.DBManagement.MainDB.FactorBody.FactorBody_headerCode = maxFactorHPK;
						// Quantities and prices are read from cell Tag, while the checks and the
						// discount inputs read Value. The quantity is stored in both
						// littleUnitQuantity and quantity.
						Public.DBManagement.MainDB.FactorBody.FactorBody_littleUnitQuantity = Convert.ToDouble(grid2["quantity2", i].Tag);
						Public.DBManagement.MainDB.FactorBody.FactorBody_productPK = Convert.ToInt64(grid2["pk2", i].Value);
						Public.DBManagement.MainDB.FactorBody.FactorBody_quantity = Convert.ToDouble(grid2["quantity2", i].Tag);
						Public.DBManagement.MainDB.FactorBody.FactorBody_recordType = "sandoq";
						double takhfifUnitPrice = 0;
						// Discount rule per line: if both percent and amount are zero, the type is
						// 0. A positive percent gives type 2 and wins even when an amount is also
						// set. Otherwise a positive amount gives type 1. takhfifUnitPrice is the
						// discount on one unit: the amount, or the percent of the unit price.
						if (Convert.ToDouble(grid2["takhfifPercent2", i].Value) == 0 && Convert.ToDouble(grid2["takhfifPrice2", i].Value) == 0)
						{
							Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifPrice = 0;
							Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifType = 0;
							takhfifUnitPrice = 0;
						}
						if (Convert.ToDouble(grid2["takhfifPercent2", i].Value) > 0)
						{
							// For type 2 the percent itself goes into takhfifPrice.
							// Convert.ToInt64 rounds to the nearest value with ties to even, so
							// 2.5 is stored as 2 while takhfifUnitPrice uses the exact 2.5.
							Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifPrice = Convert.ToInt64(grid2["takhfifPercent2", i].Value);
							Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifType = 2;
							takhfifUnitPrice = Convert.ToDouble(grid2["uniqPrice2", i].Tag) * Convert.ToDouble(grid2["takhfifPercent2", i].Value) / 100;
						}
						else if (Convert.ToDouble(grid2["takhfifPrice2", i].Value) > 0)
						{
							Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifPrice = Convert.ToInt64(grid2["takhfifPrice2", i].Value);
							Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifType = 1;
							// For type 1 the unit discount is read back from the stored long, so a
							// fractional amount is rounded the same way before it is subtracted.
							takhfifUnitPrice = Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifPrice;
						}
						Public.DBManagement.MainDB.FactorBody.FactorBody_uniqPrice = Convert.ToInt64(grid2["uniqPrice2", i].Tag);
						Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice1 = Convert.ToInt64(grid2["totalPrice1_2", i].Tag);
						// totalPrice2 is the line total after the line discount. Example: quantity
						// 3, uniqPriceWoutTakhfif 10000 and 5 percent on a uniqPrice2 Tag of 10000
						// give takhfifUnitPrice 500, so (10000 - 500) * 3 = 28500. With no
						// discount it is quantity times the uniqPrice2 Tag, 3 * 10000 = 30000.
						if (Convert.ToDouble(grid2["takhfifPercent2", i].Value) == 0 && Convert.ToDouble(grid2["takhfifPrice2", i].Value) == 0)
						{
							Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice2 = Convert.ToInt64((Convert.ToDouble(grid2["quantity2", i].Tag) * Convert.ToInt64(grid2["uniqPrice2", i].Tag)));
						}
						else
						{
							Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice2 = Convert.ToInt64((Convert.ToDouble(grid2["uniqPriceWoutTakhfif", i].Value) - takhfifUnitPrice) * Convert.ToDouble(grid2["quantity2", i].Tag));
						}
						// totalPrice3 comes straight from the Tag of the totalPrice2 cell. unitPK
						// comes from the product's scale column, read by a second query on the
						// same product.
						Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice3 = Convert.ToInt64(grid2["totalPrice2", i].Tag);
						dt = Public.DBManagement.MainAction.PublicSelect("select scale from products where products.pk = " + grid2["pk2", i].Value + " and products.fpCode = " + Public.PublicVars.fpCode + "");
						Public.DBManagement.MainDB.FactorBody.FactorBody_unitPK = Convert.ToInt64(dt.Rows[0]["scale"]);
						Public.DBManagement.MainDB.FactorBody.Insert(Public.PublicVars.publicConString);
					}
					//****** END - Insert Factor Body ******
					//****** Insert Daryaft ******
					Boolean isInserted = false;
					if (naqdPriceTXT.Text != string.Empty)
					{
						if (Number(naqdPriceTXT.SimpleText) > 0)
						{
							isInserted = true;
						}
					}
					double bankPricesTotal = 0;
					for (int i = 0; i < bankPrices.Rows.Count; i++)
					{
						if (Number(bankPrices.Rows[i]["price"]) > 0)
						{
							bankPricesTotal = bankPricesTotal + Number(bankPrices.Rows[i]["price"]);
							isInserted = true;
						}
					}
					// maxDaryaftPK stays 0 when no receipt is written. The receipt document calls
					// below are guarded by the same cash and bank conditions, so they only run
					// once a receipt pk exists.
					long maxDaryaftPK = 0;
					if (isInserted == true)
					{
						Public.DBManagement.MainDB.Daryaft.Reset();
						Public.DBManagement.MainDB.Daryaft.Daryaft_asnad = 0;
						Public.DBManagement.MainDB.Daryaft.Daryaft_bankBank = 0;
						Public.DBManagement.MainDB.Daryaft.Daryaft_bankPrice = bankPricesTotal;
						Public.DBManagement.MainDB.Daryaft.Daryaft_code = Public.Class1.maxNumber("code", "daryaft", Public.PublicVars.fpCode);
						Public.DBManagement.MainDB.Daryaft.Daryaft_createDate = Public.Class1.GetCurrentDate();
						Public.DBManagement.MainDB.Daryaft.Daryaft_customerPK = combo1PK[comboBox1.SelectedIndex];
						Public.DBManagement.MainDB.Daryaft.Daryaft_date = Public.Class1.GetCurrentDate();
						Public.DBManagement.MainDB.Daryaft.Daryaft_fpCode = Public.PublicVars.fpCode;
						Public.DBManagement.MainDB.Daryaft.Daryaft_naqd = Number(naqdPriceTXT.SimpleText);
						Public.DBManagement.MainDB.Daryaft.Daryaft_naqdDescription = "سند دریافت صندوق فروشگاهی";
						Public.DBManagement.MainDB.Daryaft.Daryaft_relatedFactorPK = maxFactorHPK;
						Public.DBManagement.MainDB.Daryaft.Daryaft_relatedFactorSource = "sandoq";
						// The cash box is the Tag of the item chosen in radDropDownList5, whose
						// selection was checked earlier.
						Public.DBManagement.MainDB.Daryaft.Daryaft_sandoqPK = Convert.ToInt64(radDropDownList5.SelectedItem.Tag);
						Public.DBManagement.MainDB.Daryaft.Daryaft_shenavar = "";
						Public.DBManagement.MainDB.Daryaft.Daryaft_takhfifPrice = 0;
						Public.DBManagement.MainDB.Daryaft.Daryaft_time = Public.Class1.GetCurrentTime();
						Public.DBManagement.MainDB.Daryaft.Daryaft_userPKCreate = Public.PublicVars.userPK;
						// Insert returns the new receipt's pk. Each bank line below points at it.
						maxDaryaftPK = Public.DBManagement.MainDB.Daryaft.Insert(Public.PublicVars.publicConString);
						// Bank lines are written after the receipt because each one needs its pk.
						// Only rows with a positive price get a line, which matches what went into
						// bankPricesTotal.
						for (int i = 0; i < bankPrices.Rows.Count; i++)
						{
							if (Number(bankPrices.Rows[i]["price"]) > 0)
							{
								Public.DBManagement.MainDB.DaryaftBank.Reset();
								Public.DBManagement.MainDB.DaryaftBank.DaryaftBank_bankPK = Convert.ToInt64(bankPrices.Rows[i]["bankPK"]);
								Public.DBManagement.MainDB.DaryaftBank.DaryaftBank_daryaftPK = maxDaryaftPK;
								Public.DBManagement.MainDB.DaryaftBank.DaryaftBank_fpCode = Public.PublicVars.fpCode;
								Public.DBManagement.MainDB.DaryaftBank.DaryaftBank_price = Number(bankPrices.Rows[i]["price"]);
								Public.DBManagement.MainDB.DaryaftBank.Insert(Public.PublicVars.publicConString);
							}
						}
					}
					//****** END - Insert Daryaft ******
					//****** Sodoor Asnad ******
					DataTable dt3 = new DataTable();

					if (naqdPriceTXT.Text != string.Empty)
					{
						if (Number(naqdPriceTXT.SimpleText) > 0)
						{
							Public.SodooreAsnad.DaryaftNaqd(maxDaryaftPK, dt3, Public.PublicVars.fpCode);
						}
					}
					if (bankPricesTotal > 0)
					{
						Public.SodooreAsnad.DaryaftBank(maxDaryaftPK, dt3, Public.PublicVars.fpCode);
					}
					Public.SodooreAsnad.Foroosh(maxFactorHPK.ToString(), dt3, Public.PublicVars.fpCode);
					Public.SodooreAsnad.TakhfifatForoosh(maxFactorHPK.ToString(), dt3, Public.PublicVars.fpCode);
					Public.SodooreAsnad.TakhfifatForooshTotal(maxFactorHPK.ToString(), dt3, Public.PublicVars.fpCode);
					Public.SodooreAsnad.AFForooshTotal(maxFactorHPK.ToString(), dt3, Public.PublicVars.fpCode);
					Public.SodooreAsnad.HazinehHamlTotal(maxFactorHPK.ToString(), Public.PublicVars.fpCode);
					Public.SodooreAsnad.HazinehServiceTotal(maxFactorHPK.ToString(), Public.PublicVars.fpCode);
					//****** END - Sodoor Asnad ******
					Public.Class1.SuccessMessage();
					status = string.Empty;
					// After success, status is cleared and the click handler of toolStripButton1
					// runs through PerformClick.
					toolStripButton1.PerformClick();
				}
				//****** Editing Factor******
				if (status == "edit") // اصلاح فاکتور فروش
				{
					DataTable dt = new DataTable();
					// Seven document kinds tied to the header pk are removed by their numeric
					// kind. The receipt's two kinds are removed further down, using the receipt
					// pk.
					Public.SodooreAsnad.Delete(headerPK, 4, Public.PublicVars.fpCode);
					Public.SodooreAsnad.Delete(headerPK, 8, Public.PublicVars.fpCode);
					Public.SodooreAsnad.Delete(headerPK, 12, Public.PublicVars.fpCode);
					Public.SodooreAsnad.Delete(headerPK, 16, Public.PublicVars.fpCode);
					Public.SodooreAsnad.Delete(headerPK, 20, Public.PublicVars.fpCode);
					Public.SodooreAsnad.Delete(headerPK, 46, Public.PublicVars.fpCode);
					Public.SodooreAsnad.Delete(headerPK, 47, Public.PublicVars.fpCode);
					// The code must be read before the header is deleted, because it is reused for
					// the rebuilt header and the log text. If the header is missing, Rows[0]
					// throws after the document deletes above have already run.
					dt = Public.DBManagement.MainAction.PublicSelect("select code from factorHeader where pk = " + headerPK + " and fpCode = " + Public.PublicVars.fpCode + " ");
					long code = Convert.ToInt64(dt.Rows[0]["code"]);
					dt = Public.DBManagement.MainAction.PublicSelect("select pk from factorbody where headerCode = " + headerPK + " and fpCode = " + Public.PublicVars.fpCode + "");
					// Body rows are deleted one at a time by pk. The header delete sits inside the
					// same else, so a header with no body rows is left in place.
					if (dt.Rows.Count < 1)
					{
						//no row ....
					}
					else
					{
						for (int j = 0; j < dt.Rows.Count; j++)
						{
							Public.DBManagement.MainAction.PublicIUD("delete from factorbody where pk = " + dt.Rows[j]["pk"] + " and fpCode  = " + Public.PublicVars.fpCode + "");
						}
						Public.DBManagement.MainAction.PublicIUD("delete from factorheader where pk = " + headerPK + " and fpCode  = " + Public.PublicVars.fpCode + "");
					}
					// Only the first receipt linked to this header with source sandoq is handled.
					// Its two document kinds go first, then its bank lines, then the receipt row
					// itself.
					dt = Public.DBManagement.MainAction.PublicSelect("select * from daryaft where relatedFactorSource = 'sandoq' and relatedFactorPK = " + headerPK + " and fpCode = " + Public.PublicVars.fpCode + " ");
					if (dt.Rows.Count < 1)
					{
						//no row ....
					}
					else
					{
						Public.SodooreAsnad.Delete(Convert.ToInt64(dt.Rows[0]["pk"]), 24, Public.PublicVars.fpCode);
						Public.SodooreAsnad.Delete(Convert.ToInt64(dt.Rows[0]["pk"]), 25, Public.PublicVars.fpCode);
						Public.DBManagement.MainAction.PublicIUD("delete from DaryaftBank where daryaftPK = " + dt.Rows[0]["pk"] + " and fpCode  = " + Public.PublicVars.fpCode + "");
						Public.DBManagement.MainAction.PublicIUD("delete from daryaft where pk = " + dt.Rows[0]["pk"] + " and fpCode  = " + Public.PublicVars.fpCode + "");
					}
					DataTable custInfo = new DataTable();
					custInfo = Public.DBManagement.MainAction.PublicSelect("select * from contacts where pk = " + combo1PK[comboBox1.SelectedIndex] + " and fpCode = " + Public.PublicVars.fpCode);
					//****** Insert Factor Header ******
					Public.DBManagement.MainDB.FactorHeader.Reset();
					// The daily code is drawn anew from the calendar date, so an edited invoice
					// can get a different dailyCode while code stays the same.
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_dailyCode = Public.Class1.maxNumberDailyCode("dailyCode", "factorHeader", calendar2.GetDate());
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_address = custInfo.Rows[0]["HAHomeAddress"].ToString();
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_afPercent = afPercent;
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_afPrice = Number(nTextBox5.SimpleText);
					if (Number(nTextBox5.SimpleText) > 0)
					{
						Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_afTypeAll = 1;
					}
					else
					{
						Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_afTypeAll = 0;
					}
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_baseCode = "0";
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_code = code;
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_customerPK = Convert.ToInt64(combo1PK[comboBox1.SelectedIndex]);
					// Unlike the new path, date here holds only the calendar date, without the
					// time.
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_date = calendar2.GetDate();
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_description = "فاکتور صادره از صندوق فروشگاهی";
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_eqtesadiCode = custInfo.Rows[0]["HOEQtesadiCode"].ToString();
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_factorType = "sandoq";
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_fpCode = Public.PublicVars.fpCode;
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_nationalCode = custInfo.Rows[0]["HANationalCode"].ToString();
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_takhfifPriceAll = Number(nTextBox2.SimpleText);
					if (Number(nTextBox2.SimpleText) > 0)
					{
						Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_takhfifTypeAll = 1;
					}
					else
					{
						Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_takhfifTypeAll = 0;
					}
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_tel = custInfo.Rows[0]["HAhomeTel"].ToString();
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_time = Public.Class1.GetCurrentTime();
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_hamlPrice = Number(nTextBox4.SimpleText);
					Public.DBManagement.MainDB.FactorHeader.FACTORHEADER_servicePrice = Number(nTextBox3.SimpleText);
					// This is the new header pk. The body rows and any new receipt below link to
					// it, and headerPK is moved to it at the end.
					long maxFactorHPK = Public.DBManagement.MainDB.FactorHeader.Insert(Public.PublicVars.publicConString);
					//****** Insert UsreHistory ******
					Public.DBManagement.MainDB.UsersHistory.Reset();
					Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
					Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "اصلاح فاکتور فروش صندوق شماره " + code + " مربوط به " + comboBox1.SelectedItem;
					Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
					Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
					Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
					Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
					Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "sandoq";
					Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);
					//****** Insert Factor Body ******
					for (int i = 0; i < grid2.Rows.Count; i++)
					{
						Public.DBManagement.MainDB.FactorBody.Reset();
						Public.DBManagement.MainDB.FactorBody.FactorBody_af = 0;
						Public.DBManagement.MainDB.FactorBody.FactorBody_afPercent = 0;
						Public.DBManagement.MainDB.FactorBody.FactorBody_afPrice = 0;
                        Public.DBManagement.MainDB.FactorBody.FactorBody_bigUnitquantity = 0;

						DataTable dt1 = new DataTable();
						dt1 = Public.DBManagement.MainAction.PublicSelect("select defualtDepo from products where pk = " + grid2["pk2", i].Value + " and fpcode = " + Public.PublicVars.fpCode + "");

						DataTable dt2 = new DataTable();
						dt2 = Public.DBManagement.MainAction.PublicSelect("select pk from depo where pk = " + dt1.Rows[0]["defualtDepo"] + " and fpCode = " + Public.PublicVars.fpCode + "");
						if (dt2.Rows.Count < 1)
						{
							DataTable dt3 = new DataTable();
							dt3 = Public.DBManagement.MainAction.PublicSelect("select * from depo where fpCode = " + Public.PublicVars.fpCode + "");
							Public.DBManagement.MainDB.FactorBody.FactorBody_depoPK = Convert.ToInt64(dt3.Rows[0]["pk"]);
						}
						else
						{
							Public.DBManagement.MainDB.FactorBody.FactorBody_depoPK = Convert.ToInt64(dt1.Rows[0]["defualtDepo"]);
						}
						Public.DBManagement.MainDB.FactorBody.FactorBody_description = "صادره از فاکتور فروشگاهی";
						Public.DBManagement.MainDB.FactorBody.FactorBody_fpCode = Public.PublicVars.fpCode;
						Public.DBManagement.MainDB.FactorBody.FactorBody_headerCode = maxFactorHPK;
						Public.DBManagement.MainDB.FactorBody.FactorBody_littleUnitQuantity = Convert.ToDouble(grid2["quantity2", i].Tag);
						Public.DBManagement.MainDB.FactorBody.FactorBody_productPK = Convert.ToInt64(grid2["pk2", i].Value);
						Public.DBManagement.MainDB.FactorBody.FactorBody_quantity = Convert.ToDouble(grid2["quantity2", i].Tag);
						Public.DBManagement.MainDB.FactorBody.FactorBody_recordType = "sandoq";
						double takhfifUnitPrice = 0;
						if (Convert.ToDouble(grid2["takhfifPercent2", i].Value) == 0 && Convert.ToDouble(grid2["takhfifPrice2", i].Value) == 0)
						{
							Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifPrice = 0;
							Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifType = 0;
							takhfifUnitPrice = 0;
						}
						if (Convert.ToDouble(grid2["takhfifPercent2", i].Value) > 0)
						{
							Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifPrice = Convert.ToInt64(grid2["takhfifPercent2", i].Value);
							Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifType = 2;
							takhfifUnitPrice = Convert.ToDouble(grid2["uniqPrice2", i].Tag) * Convert.ToDouble(grid2["takhfifPercent2", i].Value) / 100;
						}
						else if (Convert.ToDouble(grid2["takhfifPrice2", i].Value) > 0)
						{
							Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifPrice = Convert.ToInt64(grid2["takhfifPrice2", i].Value);
							Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifType = 1;
							takhfifUnitPrice = Public.DBManagement.MainDB.FactorBody.FactorBody_takhfifPrice;
						}
						Public.DBManagement.MainDB.FactorBody.FactorBody_uniqPrice = Convert.ToInt64(grid2["uniqPrice2", i].Tag);
						Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice1 = Convert.ToInt64(grid2["totalPrice1_2", i].Tag);
						// In this path totalPrice2 always uses the uniqPrice2 Tag minus the unit
						// discount, even with no discount, where it reduces to quantity times unit
						// price. For example, 3 at 10000 with 200 off each gives (10000 - 200) * 3
						// = 29400.
						Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice2 = Convert.ToInt64((Convert.ToDouble(grid2["uniqPrice2", i].Tag) - takhfifUnitPrice) * Convert.ToDouble(grid2["quantity2", i].Tag));
						Public.DBManagement.MainDB.FactorBody.FactorBody_totalPrice3 = Convert.ToInt64(grid2["totalPrice2", i].Tag);
						dt1 = Public.DBManagement.MainAction.PublicSelect("select scale from products where products.pk = " + grid2["pk2", i].Value + " and products.fpCode = " + Public.PublicVars.fpCode + "");
						Public.DBManagement.MainDB.FactorBody.FactorBody_unitPK = Convert.ToInt64(dt1.Rows[0]["scale"]);
						Public.DBManagement.MainDB.FactorBody.Insert(Public.PublicVars.publicConString);
					}
					//****** END - Insert Factor Body ******
					//****** Insert Daryaft ******
					Boolean isInserted = false;
					if (naqdPriceTXT.Text != string.Empty)
					{
						if (Number(naqdPriceTXT.SimpleText) > 0)
						{
							isInserted = true;
						}
					}
					double bankPricesTotal = 0;
					for (int i = 0; i < bankPrices.Rows.Count; i++)
					{
						if (Number(bankPrices.Rows[i]["price"]) > 0)
						{
							bankPricesTotal = bankPricesTotal + Number(bankPrices.Rows[i]["price"]);
							isInserted = true;
						}
					}
					long maxDaryaftPK = 0;
					if (isInserted == true)
					{
						Public.DBManagement.MainDB.Daryaft.Reset();
						Public.DBManagement.MainDB.Daryaft.Daryaft_asnad = 0;
						Public.DBManagement.MainDB.Daryaft.Daryaft_bankBank = 0;
						Public.DBManagement.MainDB.Daryaft.Daryaft_bankPrice = bankPricesTotal;
						Public.DBManagement.MainDB.Daryaft.Daryaft_code = Public.Class1.maxNumber("code", "daryaft", Public.PublicVars.fpCode);
						Public.DBManagement.MainDB.Daryaft.Daryaft_createDate = Public.Class1.GetCurrentDate();
						Public.DBManagement.MainDB.Daryaft.Daryaft_customerPK = combo1PK[comboBox1.SelectedIndex];
						Public.DBManagement.MainDB.Daryaft.Daryaft_date = Public.Class1.GetCurrentDate();
						Public.DBManagement.MainDB.Daryaft.Daryaft_fpCode = Public.PublicVars.fpCode;
						Public.DBManagement.MainDB.Daryaft.Daryaft_naqd = Number(naqdPriceTXT.SimpleText);
						Public.DBManagement.MainDB.Daryaft.Daryaft_naqdDescription = "سند دریافت صندوق فروشگاهی";
						Public.DBManagement.MainDB.Daryaft.Daryaft_relatedFactorPK = maxFactorHPK;
						Public.DBManagement.MainDB.Daryaft.Daryaft_relatedFactorSource = "sandoq";
						Public.DBManagement.MainDB.Daryaft.Daryaft_sandoqPK = Convert.ToInt64(radDropDownList5.SelectedItem.Tag);
						Public.DBManagement.MainDB.Daryaft.Daryaft_shenavar = "";
						Public.DBManagement.MainDB.Daryaft.Daryaft_takhfifPrice = 0;
						Public.DBManagement.MainDB.Daryaft.Daryaft_time = Public.Class1.GetCurrentTime();
						Public.DBManagement.MainDB.Daryaft.Daryaft_userPKCreate = Public.PublicVars.userPK;
						maxDaryaftPK = Public.DBManagement.MainDB.Daryaft.Insert(Public.PublicVars.publicConString);
						for (int i = 0; i < bankPrices.Rows.Count; i++)
						{
							if (Number(bankPrices.Rows[i]["price"]) > 0)
							{
								Public.DBManagement.MainDB.DaryaftBank.Reset();
								Public.DBManagement.MainDB.DaryaftBank.DaryaftBank_bankPK = Convert.ToInt64(bankPrices.Rows[i]["bankPK"]);
								Public.DBManagement.MainDB.DaryaftBank.DaryaftBank_daryaftPK = maxDaryaftPK;
								Public.DBManagement.MainDB.DaryaftBank.DaryaftBank_fpCode = Public.PublicVars.fpCode;
								Public.DBManagement.MainDB.DaryaftBank.DaryaftBank_price = Number(bankPrices.Rows[i]["price"]);
								Public.DBManagement.MainDB.DaryaftBank.Insert(Public.PublicVars.publicConString);
							}
						}
					}
					//****** END - Insert Daryaft ******
					//****** Sodoor Asnad ******
					DataTable emptyShenavar = new DataTable();
					if (naqdPriceTXT.Text != string.Empty)
					{
						if (Number(naqdPriceTXT.SimpleText) > 0)
						{
							Public.SodooreAsnad.DaryaftNaqd(maxDaryaftPK, emptyShenavar, Public.PublicVars.fpCode);
						}
					}
					if (bankPricesTotal > 0)
					{
						Public.SodooreAsnad.DaryaftBank(maxDaryaftPK, emptyShenavar, Public.PublicVars.fpCode);
					}
					Public.SodooreAsnad.Foroosh(maxFactorHPK.ToString(), emptyShenavar, Public.PublicVars.fpCode);
					Public.SodooreAsnad.TakhfifatForoosh(maxFactorHPK.ToString(), emptyShenavar, Public.PublicVars.fpCode);
					Public.SodooreAsnad.TakhfifatForooshTotal(maxFactorHPK.ToString(), emptyShenavar, Public.PublicVars.fpCode);
					Public.SodooreAsnad.AFForooshTotal(maxFactorHPK.ToString(), emptyShenavar, Public.PublicVars.fpCode);
					Public.SodooreAsnad.HazinehHamlTotal(maxFactorHPK.ToString(), Public.PublicVars.fpCode);
					Public.SodooreAsnad.HazinehServiceTotal(maxFactorHPK.ToString(), Public.PublicVars.fpCode);
					//****** END - Sodoor Asnad ******
					Public.Class1.SuccessMessage();
					status = string.Empty;
					// headerPK now points at the re-inserted header, so a second edit without
					// reloading deletes and rebuilds this one. status is cleared, but unlike the
					// new path the form is not reset.
					headerPK = maxFactorHPK;
				}
				//****** END - Editing Factor******
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message);
			}
		}


		#endregion Form Specific Area
	}
}
