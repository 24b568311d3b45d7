/*
 * Deletes the invoice currently shown on MainFormFactor, and adds keyboard shortcuts for the date
 * and customer fields. The delete handler first maps factorType to a permission module and checks
 * access. It blocks pre-invoices that already have a transfer, then confirms with the user and
 * shows a password dialog. Next it removes the accounting documents tied to each body row and to
 * the header, reactivates a linked receipt, clears export links and logs the action. It then
 * passes the header to TablesRec, sends an SMS and starts the background worker, and only after
 * that deletes the body and header rows, reloads comboBox2 and blanks the form. headerPK, fpCode1,
 * factorType, shenavarTbl and hasPermitToDeleteFactor are fields shared with the rest of the
 * partial class.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Public;
using System.Data.Odbc;
using System.Globalization;
using Public.DBManagement;
using MainDB = Public.DBManagement.MainDB;
using NumericTextBox;
using Telerik.WinControls.UI;

namespace Kharidforoosh
{
	public partial class MainFormFactor : System.Windows.Forms.Form
	{
		#region Toolstrip Events

		/// <summary>
		/// Delete button handler. Every SQL statement built below filters by fpCode1 as well as by
		/// headerPK or another pk, so rows with the same pk under a different fpCode are not
		/// touched.
		/// </summary>
		private void toolStripButton3_Click(object sender, EventArgs e)
		{
			// Nothing is selected in comboBox2, so there is no invoice to delete.
			if (comboBox2.SelectedIndex == -1) { return; }
			#region Define Variable
			// Each factorType maps to its own delete-permission module name. The ifs are
			// independent but all compare the same string, so at most one of them can match.
			string moduleName = string.Empty;
			if (factorType == "foroosh")
			{
				moduleName = "mainformforooshdel";
			}
			if (factorType == "kharid")
			{
				moduleName = "mainformkhariddel";
			}
			if (factorType == "bforoosh")
			{
				moduleName = "mainformbforooshdel";
			}
			if (factorType == "bkharid")
			{
				moduleName = "mainformbkhariddel";
			}
			if (factorType == "pishfactorforoosh")
			{
				moduleName = "mainformpishfactorforooshdel";
			}
			if (factorType == "pamani")
			{
				moduleName = "mainformpamanidel";
			}
			if (factorType == "damani")
			{
				moduleName = "mainformdamanidel";
			}
			if (factorType == "bkhadamatcarfix")
			{
				moduleName = "mainformbKhadamatCarfixDel";
			}
			#endregion
			
			// A user without delete access gets the else-branch message at the end. A zero
			// headerPK passes the access check but then does nothing and shows no message.
			if(Public.Class1.HasAccessIUD(moduleName) == true)
			{
				if(headerPK != 0)
				{
					// Pre-invoices are checked before any confirmation. If PishFactorRH has a row
					// for this pre-invoice, the handler shows a message that a transfer was issued
					// from it, so it cannot be deleted, and returns.
					if (factorType == "pishfactorforoosh")
					{
						DataTable pishToHavalehTbl = new DataTable();
						// The lookup matches on both pishfactorPK and fpCode, so a link from
						// another fpCode does not block the delete.
						pishToHavalehTbl = Public.DBManagement.MainAction.PublicSelect("select * from PishFactorRH where pishfactorPK = " + headerPK + " and fpCode = " + fpCode1);

						if (pishToHavalehTbl.Rows.Count > 0)
						{
							MessageBox.Show("برای این پیش فاکتور حواله صادر شده و بنابراین قابل حذف نیست","توجه",MessageBoxButtons.OK,MessageBoxIcon.Question);
							return;
						}
						else
						{
							pishToHavalehTbl.Dispose();
						}
					}

					// Asks whether the user is sure they want to delete this document. Answering
					// No ends the handler with nothing changed.
					if(MessageBox.Show("آیا مطمئن هستید که می خواهید این سند را حذف کنید؟","توجه",MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
					{
						// Modal password prompt. After ShowDialog returns, the handler reads
						// hasPermitToDeleteFactor and deleteDescription, and whatever they hold at
						// that moment decides whether the delete goes ahead and what reason is
						// recorded.
						Public.GetPassword getPasswordFrom = new Public.GetPassword("MainFormFactor",0);
						getPasswordFrom.ShowDialog();

						// If the permit is false, the handler falls through and changes nothing,
						// even though the user confirmed.
						if(hasPermitToDeleteFactor == true)
						{
							// A non-empty reason is appended to the header description. For
							// example, with an empty textBox1 and the reason "typo", the joined
							// text " | علت حذف : typo" is trimmed to "| علت حذف : typo".
							if (deleteDescription != string.Empty)
							{
								string description = textBox1.Text.Trim() + " | " + "علت حذف : " + deleteDescription;
								description = description.Trim();

								// Single quotes are doubled so the description stays a valid SQL
								// string literal.
								MainAction.PublicIUD("update factorHeader set description = '" + description.Replace("'", "''") + "' where fpCode = " + fpCode1 + " and pk = " + headerPK);
							}

							#region حذف اسناد حسابداری
							// Accounting documents are removed per body row first, keyed by each
							// row's pk. The second argument selects which document kind is removed
							// for this factorType. For every kind, DeleteShenavar is called before
							// Delete.
							DataTable factorBodyTbl = new DataTable();
							factorBodyTbl = Public.DBManagement.MainAction.PublicSelect("select * from factorbody where fpcode = " + fpCode1 + " and headercode = " + headerPK);
							// If the invoice has no body rows the loop is skipped, and only the
							// header-level blocks below apply.
							for(int i=0; i<factorBodyTbl.Rows.Count; i++)
							{
								// bkhadamatcarfix uses kind 61 only. It is handled at row level
								// alone, since no header-level block for it follows the loop.
								if(factorType == "bkhadamatcarfix")
								{
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]), 61, fpCode1);
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]), 61, fpCode1);
								}

								// Sales invoices clear eight kinds per row. pishfactorforoosh
								// matches none of these branches, so no accounting documents are
								// removed for pre-invoices.
								if(factorType == "foroosh")
								{
									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),4,fpCode1);
									//هزینه متغیر خرید جنس
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),4,fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),8,fpCode1);
									//ظرف پلاستیکی و کارتن
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),8,fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),12,fpCode1);
									//حمل کالای خرید
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),12,fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),16,fpCode1);
									//ضایعات
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),16,fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),20,fpCode1);
									//ظرف سبز
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),20,fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),44,fpCode1);
									//کاهش سود بازرگانی
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),44,fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),49,fpCode1);
									//تخفیف نقدی به مشتریان
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),49,fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),59,fpCode1);
									//حواله های انجام نشده
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),59,fpCode1);
								}

								// Purchase invoices clear six kinds per row. The same six kinds
								// are cleared again for the header after the loop.
								if(factorType == "kharid")
								{
									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),5,fpCode1);
									//خالص ارزشی موجودی ها
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),5,fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),10,fpCode1);
									//ظرف پلاستیکی و کارتن
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),10,fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),14,fpCode1);
									//حمل موجودی کالا
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),14,fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),18,fpCode1);
									//ضایعات
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),18,fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),22,fpCode1);
									//ظرف سبز
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),22,fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),50,fpCode1);
									//تخفیفات همکاری در فروش
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),50,fpCode1);
								}

								// This factorType clears six kinds per row, mirrored by its
								// header-level block below.
								if(factorType == "bforoosh")
								{
									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),6,fpCode1);
									//افزایش سود بازرگانی
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),6,fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),9,fpCode1);
									//ظرف پلاستیکی و کارتن
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),9,fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),13,fpCode1);
									//حمل موجودی کالا
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),13,fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),17,fpCode1);
									//ضایعات
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),17,fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),21,fpCode1);
									//ظرف سبز
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),21,fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),51,fpCode1);
									//تخفیفات همکاری در فروش
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),51,fpCode1);
								}

								// This factorType clears six kinds per row, mirrored by its
								// header-level block below.
								if(factorType == "bkharid")
								{
									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),7,fpCode1);
									//کاهش خالص ارزشی موجودی ها
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),7,fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),11,fpCode1);
									//ظرف پلاستیکی و کارتن
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),11,fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),15,fpCode1);
									//حمل موجودی کالا
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),15,fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),19,fpCode1);
									//ضایعات
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),19,fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),23,fpCode1);
									//ظرف سبز
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),23,fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),52,fpCode1);
									//کاهش تخفیفات همکاری در فروش
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]),52,fpCode1);
								}

								// This factorType clears two kinds per row. The header-level block
								// below repeats the same two.
								if (factorType == "pamani")
								{
									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]), 38, fpCode1);
									//هزینه های حمل و نقل و بارگیری
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]), 38, fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]), 54, fpCode1);
									//هزینه های متفرقه فروشندگان
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]), 54, fpCode1);
								}

								// This factorType clears two kinds per row, paired with the same
								// two at header level.
								if (factorType == "damani")
								{
									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]), 39, fpCode1);
									//هزینه های حمل و نقل و بارگیری
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]), 39, fpCode1);

									//شناور
									SodooreAsnad.DeleteShenavar(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]), 53, fpCode1);
									//هزینه های متفرقه فروشندگان
									SodooreAsnad.Delete(Convert.ToInt64(factorBodyTbl.Rows[i]["pk"]), 53, fpCode1);
								}
							}

							// Header-level documents are keyed by headerPK instead of a body pk.
							// The list of kinds matches the per-row foroosh branch exactly, so a
							// kind added in one place needs the same addition in the other.
							if(factorType == "foroosh")
							{
								#region حذف سند حسابداری از سرفاکتور
								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,4,fpCode1);
								//هزینه متغیر خرید جنس
								SodooreAsnad.Delete(headerPK,4,fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,8,fpCode1);
								//ظرف پلاستیکی و کارتن
								SodooreAsnad.Delete(headerPK,8,fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,12,fpCode1);
								//حمل کالای خرید
								SodooreAsnad.Delete(headerPK,12,fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,16,fpCode1);
								//ضایعات
								SodooreAsnad.Delete(headerPK,16,fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,20,fpCode1);
								//ظرف سبز
								SodooreAsnad.Delete(headerPK,20,fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,44,fpCode1);
								//کاهش سود بازرگانی
								SodooreAsnad.Delete(headerPK,44,fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,49,fpCode1);
								//تخفیف نقدی به مشتریان
								SodooreAsnad.Delete(headerPK,49,fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,59,fpCode1);
								//حواله های انجام نشده
								SodooreAsnad.Delete(headerPK,59,fpCode1);
								#endregion
							}

							// Header-level cleanup for kharid, using the same six kinds as its
							// per-row branch.
							if(factorType == "kharid")
							{
								#region حذف سند حسابداری از سرفاکتور
								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,5,fpCode1);
								//خالص ارزشی موجودی ها
								SodooreAsnad.Delete(headerPK,5,fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,10,fpCode1);
								//ظرف پلاستیکی و کارتن
								SodooreAsnad.Delete(headerPK,10,fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,14,fpCode1);
								//حمل موجودی کالا
								SodooreAsnad.Delete(headerPK,14,fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,18,fpCode1);
								//ضایعات
								SodooreAsnad.Delete(headerPK,18,fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,22,fpCode1);
								//ظرف سبز
								SodooreAsnad.Delete(headerPK,22,fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,50,fpCode1);
								//تخفیفات همکاری در فروش
								SodooreAsnad.Delete(headerPK,50,fpCode1);
								#endregion
							}

							// Header-level cleanup for bforoosh, using the same six kinds as its
							// per-row branch.
							if(factorType == "bforoosh")
							{
								#region حذف سند حسابداری از سرفاکتور
								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,6,fpCode1);
								//افزایش سود بازرگانی
								SodooreAsnad.Delete(headerPK,6,fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,9,fpCode1);
								//ظرف پلاستیکی و کارتن
								SodooreAsnad.Delete(headerPK,9,fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,13,fpCode1);
								//حمل موجودی کالا
								SodooreAsnad.Delete(headerPK,13,fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,17,fpCode1);
								//ضایعات
								SodooreAsnad.Delete(headerPK,17,fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,21,fpCode1);
								//ظرف سبز
								SodooreAsnad.Delete(headerPK,21,fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,51,fpCode1);
								//تخفیفات همکاری در فروش
								SodooreAsnad.Delete(headerPK,51,fpCode1);
								#endregion
							}

							// Header-level cleanup for bkharid, using the same six kinds as its
							// per-row branch.
							if(factorType == "bkharid")
							{
								#region حذف سند حسابداری از سرفاکتور
								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,7,fpCode1);
								//کاهش خالص ارزشی موجودی ها
								SodooreAsnad.Delete(headerPK,7,fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,11,fpCode1);
								//ظرف پلاستیکی و کارتن
								SodooreAsnad.Delete(headerPK,11,fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,15,fpCode1);
								//حمل موجودی کالا
								SodooreAsnad.Delete(headerPK,15,fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,19,fpCode1);
								//ضایعات
								SodooreAsnad.Delete(headerPK,19,fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,23,fpCode1);
								//ظرف سبز
								SodooreAsnad.Delete(headerPK,23,fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK,52,fpCode1);
								//کاهش تخفیفات همکاری در فروش
								SodooreAsnad.Delete(headerPK,52,fpCode1);
								#endregion
							}

							// Header-level cleanup for pamani, using kinds 38 and 54 as in its
							// per-row branch.
							if (factorType == "pamani")
							{
								#region حذف سند حسابداری از سرفاکتور
								//شناور
								SodooreAsnad.DeleteShenavar(headerPK, 38, fpCode1);
								//هزینه های حمل و نقل و بارگیری
								SodooreAsnad.Delete(headerPK, 38, fpCode1);

								//شناور
								SodooreAsnad.DeleteShenavar(headerPK, 54, fpCode1);
								//هزینه های متفرقه فروشندگان
								SodooreAsnad.Delete(headerPK, 54, fpCode1);
								#endregion
							}

							// Header-level cleanup for damani, using kinds 39 and 53 as in its
							// per-row branch.
							if (factorType == "damani")
							{
								#region حذف سند حسابداری از سرفاکتور
								//شناور
								SodooreAsnad.DeleteShenavar(headerPK, 39, fpCode1);
								//هزینه های حمل و نقل و بارگیری
								SodooreAsnad.Delete(headerPK, 39, fpCode1);
								
								//شناور
								SodooreAsnad.DeleteShenavar(headerPK, 53, fpCode1);
								//هزینه های متفرقه فروشندگان
								SodooreAsnad.Delete(headerPK, 53, fpCode1);
								#endregion
							}

							// shenavarTbl is a form-level table. It is emptied once the documents
							// are removed, so none of its rows carry over to the next invoice
							// shown.
							shenavarTbl.Rows.Clear();
							#endregion

							//برای اینکه رسید پرداخت/دریافت برای فاکتوری را که پاک شده فعال کند
							DataTable isRsidTbl = new DataTable();
							// factorRH links this invoice to a receipt header through rhPK. Only
							// the first matching row is read.
							isRsidTbl = Public.DBManagement.MainAction.PublicSelect("select rhPK from factorRH where factorpk = " + headerPK + " and fpCode = " + fpCode1);
							// If there is no link row, this step is skipped.
							if (isRsidTbl.Rows.Count < 1) { } else
							{
								// A positive rhPK sets that receipt header back to active = 1,
								// then deletes this invoice's link rows. An rhPK of zero or less
								// leaves both the receipt and the links untouched.
								if (Convert.ToInt64(isRsidTbl.Rows[0]["rhPK"]) > 0)
								{
									Public.DBManagement.MainAction.PublicIUD("update factorHeader set active = 1 where pk = " + isRsidTbl.Rows[0]["rhpk"] + " and fpCode = " + fpCode1);
									Public.DBManagement.MainAction.PublicIUD("delete from factorrh where factorPK = " + headerPK + " and fpCode = " + fpCode1);
								}
							}

							//حواله خرجی برای اینکه این فاکتور هی صادر نشده باشه
							Public.DBManagement.MainAction.PublicIUD("update factorHeader set expk = 0,extype = '' where expk = " + headerPK + " and exType = '" + factorType + "' and fpCode = " + fpCode1);

							#region ثبت در گزارش کاربران
							// The invoice code is read here, before the header row is deleted
							// further down. Rows[0] relies on the header still existing at this
							// point.
							DataTable factorCodeTbl = new DataTable();
							factorCodeTbl = Public.DBManagement.MainAction.PublicSelect("select code from factorHeader where factorType = '" + factorType + "' and pk = " + headerPK + " and fpCode = " + fpCode1);

							// The shared UsersHistory record is reset, filled field by field and
							// then written with Insert, in that order.
							MainDB.UsersHistory.Reset();
							MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
							// Builds the log text from the invoice code, the customer name looked
							// up from comboBox1.Tag, the calendar2 date and the notes. For code
							// 125 it starts "حذف فاکتور شماره 125 مربوط به" followed by the
							// customer name.
							MainDB.UsersHistory.UsersHistory_description = "حذف فاکتور شماره " + factorCodeTbl.Rows[0]["code"] + " مربوط به " + Class1.GetCustomerName(Convert.ToInt64(comboBox1.Tag)) + " تاریخ " + calendar2.GetDate() + " " + textBox1.Text.Trim();
							MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
							MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
							MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
							MainDB.UsersHistory.UsersHistory_fpCode = fpCode1;
							// Source tag "kfFactor" records that this history entry came from this
							// invoice form.
							MainDB.UsersHistory.UsersHistory_source = "kfFactor";
							MainDB.UsersHistory.Insert(PublicVars.publicConString);
							#endregion

							#region ارسال سند به طرف مقابل
							// Calls TablesRec with the action "delete" while the header and body
							// rows still exist in the database.
							TablesRec.factorHeaderRec(headerPK, "delete",fpCode1);
							#endregion

							// The SMS is sent for headerPK before the rows are deleted.
							SendSMSDelete(headerPK);//ارسال پیامک به مشتری

							// winFactorPK hands the pk to backgroundWorker1. The worker is started
							// before the body and header deletes that follow.
							winFactorPK = headerPK;
							backgroundWorker1.RunWorkerAsync();

							// Body rows are deleted first, then the header. The header delete also
							// matches on factorType, so it removes nothing if the stored type
							// differs.
							MainAction.PublicIUD("delete from factorBody where headerCode = " + headerPK + " and fpCode= " + fpCode1);
							MainAction.PublicIUD("delete from factorHeader where factortype = '" + factorType + "' and fpcode = " + fpCode1 + " and pk = " + headerPK);

							//پر کردن کامبوباکس
							DataTable comboTbl = new DataTable();
							// Rebuilds the comboBox2 list for the same factorType. The branches
							// differ only in the factorType literal. factorUserQuery is appended
							// after the type filter, and the list is sorted by code descending, so
							// the newest codes come first.
							string comboQuery = string.Empty;
							// The eight types here are the same eight that have a delete module
							// above. For any other value comboQuery stays empty.
							if(factorType == "foroosh")
							{
								comboQuery = "SELECT  FactorHeader.pk,   FactorHeader.fpCode, FactorHeader.code, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN  Contacts ON FactorHeader.customerPK = Contacts.PK  WHERE (FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'foroosh')  " + factorUserQuery + " ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName";
							}
							if(factorType == "kharid")
							{
								comboQuery = "SELECT   FactorHeader.pk,  FactorHeader.fpCode, FactorHeader.code, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN  Contacts ON FactorHeader.customerPK = Contacts.PK  WHERE(FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'kharid')  " + factorUserQuery + " ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName";
							}
							if(factorType == "bforoosh")
							{
								comboQuery = "SELECT   FactorHeader.pk,  FactorHeader.fpCode, FactorHeader.code, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN  Contacts ON FactorHeader.customerPK = Contacts.PK  WHERE(FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'bforoosh')  " + factorUserQuery + " ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName";
							}
							if(factorType == "bkhadamatcarfix")
							{
								comboQuery = "SELECT   FactorHeader.pk,  FactorHeader.fpCode, FactorHeader.code, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN  Contacts ON FactorHeader.customerPK = Contacts.PK  WHERE(FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'bkhadamatcarfix') " + factorUserQuery + " ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName";
							}
							if(factorType == "bkharid")
							{
								comboQuery = "SELECT   FactorHeader.pk,  FactorHeader.fpCode, FactorHeader.code, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN  Contacts ON FactorHeader.customerPK = Contacts.PK  WHERE(FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'bkharid')  " + factorUserQuery + " ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName";
							}
							if(factorType == "pamani")
							{
								comboQuery = "SELECT   FactorHeader.pk,  FactorHeader.fpCode, FactorHeader.code, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN  Contacts ON FactorHeader.customerPK = Contacts.PK  WHERE(FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'pamani')  " + factorUserQuery + " ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName";
							}
							if(factorType == "damani")
							{
								comboQuery = "SELECT   FactorHeader.pk,  FactorHeader.fpCode, FactorHeader.code, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN  Contacts ON FactorHeader.customerPK = Contacts.PK  WHERE(FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'damani')  " + factorUserQuery + " ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName";
							}
							if(factorType == "pishfactorforoosh")
							{
								comboQuery = "SELECT   FactorHeader.pk,  FactorHeader.fpCode, FactorHeader.code, FactorHeader.customerPK, FactorHeader.date, Contacts.HAName, Contacts.HAFamily, Contacts.HOName FROM FactorHeader INNER JOIN  Contacts ON FactorHeader.customerPK = Contacts.PK  WHERE(FactorHeader.fpCode = " + fpCode1 + ") AND (FactorHeader.factorType = 'pishfactorforoosh')  " + factorUserQuery + " ORDER BY FactorHeader.code desc, FactorHeader.date, Contacts.HAFamily, Contacts.HAName";
							}
							combo2_Refresh(comboQuery);

							#region نمایش فاکتور بعدی در صورت وجود
							// Clears the grid and header fields so the deleted invoice no longer
							// appears on screen.
							grid1.Rows.Clear();

							#region غیرفعال کردن اطلاعات
							textBox1.Text = string.Empty;
							nTextBox1.Text = string.Empty;
							label6.Text = string.Empty;
							label6.Tag = string.Empty;
							label8.Text = string.Empty;
							label8.Tag = string.Empty;
							label9.Text = string.Empty;
							label9.Tag = string.Empty;
							nTextBox3.Text = string.Empty;
							// hesabdariCodeTxt keeps its linked value in Tag, which is reset to 0
							// along with its text.
							hesabdariCodeTxt.Tag = 0;
							hesabdariCodeTxt.Text = string.Empty;
							// With the permit reset to false, the next delete goes ahead only if
							// the permit is set to true again.
							hasPermitToDeleteFactor = false;
							#endregion
							#endregion

							#region Dispose
							// Disposes the tables created in this branch.
							factorBodyTbl.Dispose();
							factorCodeTbl.Dispose();
							comboTbl.Dispose();
							#endregion
						}
					}
				}
			}
			else
			{
				// Shown when HasAccessIUD returns false. It tells the user they are not allowed to
				// perform this action.
				MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
		#endregion
		
		#region ShoppingCart
		/// <summary>
		/// Empty handler, so key presses in comboBox2 get the control's default behaviour.
		/// </summary>
		private void comboBox2_KeyPress(object sender,KeyPressEventArgs e)
		{
		}
		#endregion

		#region Calendar
		/// <summary>
		/// F5 opens the DateTimeCP picker with the current calendar2 date and calendar2.Tag. Enter
		/// moves focus to nTextBox3.
		/// </summary>
		private void calendar2_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F5)
			{
				// calendar2.Tag.ToString() is called directly, so F5 throws if Tag is null.
				Public.DateTimeCP getDate = new Public.DateTimeCP("MainFormFactor", calendar2.GetDate(), calendar2.Tag.ToString());
				getDate.ShowDialog();
			}

			if (e.KeyCode == Keys.Enter)
			{
				nTextBox3.Focus();
			}
		}
		#endregion

		#region ComboBox1
		/// <summary>
		/// F5 opens CustomerSelect for the "customer" kind and disposes it once the modal dialog
		/// closes. Enter moves into grid1.
		/// </summary>
		private void comboBox1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F5)
			{
				string[] custDetail = { "customer" };
				Public.CustomerSelect getCustomerPK = new Public.CustomerSelect("MainFormFactor", custDetail);
				getCustomerPK.ShowDialog();
				getCustomerPK.Dispose();
			}
			if (e.KeyCode == Keys.Enter)
			{
				// Focus and Select are both called on grid1, so the grid takes keyboard input
				// right after Enter.
				grid1.Focus();
				grid1.Select();
			}
		}
		#endregion

		/// <summary>
		/// Empty handler, so visibility changes on comboBoxEx1 trigger no action here.
		/// </summary>
		private void comboBoxEx1_VisibleChanged(object sender, EventArgs e)
		{
		}
	}
}
