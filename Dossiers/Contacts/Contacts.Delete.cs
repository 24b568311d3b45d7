/*
 * Deletes contacts and handles a set of small UI events on the contacts form. A delete acts on the
 * grid's current row when no row is ticked, or on every ticked row otherwise. Each contact must
 * pass four usage checks before a user-history record is written and its rows are removed from
 * contacts, kol, moeen and tafsili1–4, together with the matching Related link rows. The other
 * handlers pass focus along on Enter, highlight fields while focused, and run field validation on
 * text changes. They also fill the country, ostan and city lists through parallel pk arrays and
 * open helper dialogs, refreshing the linked list after a modal dialog closes.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Telerik.WinControls.UI;
using Public;

namespace Dossiers.Contacts
{
	public partial class Contacts : Form
	{
		/// <summary>
		/// Deletes contacts after a confirmation and an access check, then refreshes the grid and
		/// tries to put the selection back near the row it was on.
		/// </summary>
		private void toolStripButton5_Click(object sender, EventArgs e)
		{
			try
			{
				// Moves the current cell to column 1 of the same row before the tick column is
				// read.
				grid11.CurrentCell = grid11[1, grid11.CurrentCell.RowIndex];
				ArrayList arrayList = new ArrayList();
				ArrayList nameList = new ArrayList();
				// Chooses the path: when no row is ticked, only the current row is deleted;
				// otherwise only the ticked rows are deleted and the current row is ignored.
				bool anyChecked = false;
				for (int i = 0; i < grid11.Rows.Count; i++)
				{
					// Convert.ToBoolean turns a null cell value into false, so an unset tick cell
					// counts as unticked.
					if (Convert.ToBoolean(grid11["tik11", i].Value))
					{
						anyChecked = true;
						// arrayList and nameList are filled together, so nameList[n] always names
						// the contact whose pk is arrayList[n] in the messages further down.
						arrayList.Add(grid11["pk11", i].Value);
						nameList.Add(grid11["name11", i].Value);
					}
				}
				// The confirmation is shown before the access check, so a user without the right
				// answers Yes and only then learns the action is not allowed.
				if (MessageBox.Show("کاربر گرامی ، آیا مطمئن هستید که می خواهید گزینه یا گزینه های انتخاب شده را حذف نمائید "
					, "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// Both delete paths depend on the "contactssimple1Del" permission; without it
					// nothing is read or deleted and only a message is shown.
					if (Public.Class1.HasAccessIUD("contactssimple1Del"))
					{
						if (!anyChecked)
						{
							// Four checks run in a fixed order: CheckFactor, CheckDaryaft,
							// CheckPardakht, then CheckCarReception. Each must return true to go
							// on. The first one that returns false shows its own message, naming
							// the contact and the kind of document that uses it, and stops the
							// delete for this row.
							if (CheckFactor(Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value)))
							{
								if (CheckDaryaft(Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value)))
								{
									if (CheckPardakht(Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value)))
									{
										if (CheckCarReception(Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value)))
										{
											// The shared UsersHistory object is reset, filled
											// field by field, and then inserted with
											// publicConString. The history record is written
											// before any delete runs, so it is stored even if a
											// later delete throws.
											Public.DBManagement.MainDB.UsersHistory.Reset();
											Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
											// The description is the delete label followed by the
											// trimmed name text boxes. The outer Trim removes the
											// separators left when some boxes are empty.
											Public.DBManagement.MainDB.UsersHistory.UsersHistory_description =
												"حذف اشخاص " + (TXTHOName.Text.Trim() + " " + TXTHAFamily.Text.Trim() + " " + TXTHOName.Text.Trim()).Trim();
											Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
											Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
											Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
											Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
											Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "contacts";
											Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);
											// DeleteCodes runs here with the form's firstCode and
											// firstName, while the ticked path looks up code and
											// name per pk. It runs before the contact row is
											// deleted.
											DeleteCodes(firstCode, firstName);
											// Every delete and select in this cascade also filters
											// on the current fpCode, so rows under another fpCode
											// are left alone.
											Public.DBManagement.MainAction.PublicIUD("DELETE from contacts where fpCode =  "
												+ Public.PublicVars.fpCode + " and pk = " + Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value));
											Public.DBManagement.MainAction.PublicIUD("delete from kol where source = 'contacts' and sourcepk = " + Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value) + " and fpCode = " + Public.PublicVars.fpCode);
											DataTable tbl = new DataTable();
											// The moeen pks are read before the moeen rows are
											// deleted. After that delete, this select would find
											// nothing and the Tafsili1Related rows pointing at
											// them could no longer be found. The same
											// read-then-delete order repeats for tafsili1,
											// tafsili2 and tafsili3.
											tbl = Public.DBManagement.MainAction.PublicSelect("select pk from moeen where source = 'contacts' and sourcepk = " + Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value) + " and fpCode = " + Public.PublicVars.fpCode);
											if (tbl.Rows.Count > 0)
											{
												// Removes every Tafsili1Related row that points at
												// one of this contact's moeen rows, one delete per
												// pk.
												for (int j = 0; j < tbl.Rows.Count; j++)
												{
													Public.DBManagement.MainAction.PublicIUD("delete from Tafsili1Related where moeenPK = " + Convert.ToInt64(tbl.Rows[j]["pk"]) + " and fpCode = " + Public.PublicVars.fpCode);
												}
											}
											Public.DBManagement.MainAction.PublicIUD("delete from moeen where source = 'contacts' and sourcepk = " + Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value) + " and fpCode = " + Public.PublicVars.fpCode);
											tbl = Public.DBManagement.MainAction.PublicSelect("select pk from tafsili1 where source = 'contacts' and sourcepk = " + Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value) + " and fpCode = " + Public.PublicVars.fpCode);
											if (tbl.Rows.Count > 0)
											{
												for (int k = 0; k < tbl.Rows.Count; k++)
												{
													// Tafsili2Related rows are found by tafsili1PK, one
													// level down from the moeen step above.
													Public.DBManagement.MainAction.PublicIUD("delete from Tafsili2Related where tafsili1PK = " + Convert.ToInt64(tbl.Rows[k]["pk"]) + " and fpCode = " + Public.PublicVars.fpCode);
												}
											}
											Public.DBManagement.MainAction.PublicIUD("delete from tafsili1 where source = 'contacts' and sourcepk = " + Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value) + " and fpCode = " + Public.PublicVars.fpCode);
											tbl = Public.DBManagement.MainAction.PublicSelect("select pk from tafsili2 where source = 'contacts' and sourcepk = " + Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value) + " and fpCode = " + Public.PublicVars.fpCode);
											if (tbl.Rows.Count > 0)
											{
												for (int l = 0; l < tbl.Rows.Count; l++)
												{
													Public.DBManagement.MainAction.PublicIUD("delete from Tafsili3Related where tafsili2PK = " + Convert.ToInt64(tbl.Rows[l]["pk"]) + " and fpCode = " + Public.PublicVars.fpCode);
												}
											}
											Public.DBManagement.MainAction.PublicIUD("delete from tafsili2 where source = 'contacts' and sourcepk = " + Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value) + " and fpCode = " + Public.PublicVars.fpCode);
											tbl = Public.DBManagement.MainAction.PublicSelect("select pk from tafsili3 where source = 'contacts' and sourcepk = " + Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value) + " and fpCode = " + Public.PublicVars.fpCode);
											if (tbl.Rows.Count > 0)
											{
												for (int m = 0; m < tbl.Rows.Count; m++)
												{
													// Tafsili4Related rows hang off tafsili3 pks. No
													// Related table is cleared for tafsili4 before it is
													// deleted.
													Public.DBManagement.MainAction.PublicIUD("delete from Tafsili4Related where tafsili3PK = " + Convert.ToInt64(tbl.Rows[m]["pk"]) + " and fpCode = " + Public.PublicVars.fpCode);
												}
											}
											Public.DBManagement.MainAction.PublicIUD("delete from tafsili3 where source = 'contacts' and sourcepk = " + Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value) + " and fpCode = " + Public.PublicVars.fpCode);
											Public.DBManagement.MainAction.PublicIUD("delete from tafsili4 where source = 'contacts' and sourcepk = " + Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value) + " and fpCode = " + Public.PublicVars.fpCode);
											// Reloads the grid so the deleted contact disappears.
											// The failure branches below do not refresh.
											grid11_Refresh();
										}
										else
										{
											// Uses the current row's name11 cell for the message,
											// because this path acts only on the current row.
											MessageBox.Show(
												"کاربر گرامی شخص با نام  " + grid11["name11", grid11.CurrentCell.RowIndex].Value.ToString() +
												" در سندهای پذیرش خودرو استفاده شده است و بنابراین قابل حذف نیست "
												, "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
										}
									}
									else
									{
										MessageBox.Show(
											"کاربر گرامی شخص با نام  " + grid11["name11", grid11.CurrentCell.RowIndex].Value.ToString() +
											" در سندهای پرداخت استفاده شده است و بنابراین قابل حذف نیست "
											, "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									}
								}
								else
								{
									MessageBox.Show("کاربر گرامی شخص با نام  " + grid11["name11", grid11.CurrentCell.RowIndex].Value.ToString() +
													" در سندهای دریافت استفاده شده است و بنابراین قابل حذف نیست "
										, "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								}
							}
							else
							{
								MessageBox.Show(
									"کاربر گرامی شخص با نام  " + grid11["name11", grid11.CurrentCell.RowIndex].Value.ToString() +
									" در فاکتورها استفاده شده است و بنابراین قابل حذف نیست "
									, "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							}
						}
						else
						{
							// Each ticked pk is handled on its own. A failed check shows a message
							// and the loop moves on, so a batch can be partly deleted. Example:
							// ticked A, B, C where B fails CheckPardakht. A and C are deleted and
							// one message names B.
							for (int n = 0; n < arrayList.Count; n++)
							{
								if (CheckFactor(Convert.ToInt64(arrayList[n])))
								{
									if (CheckDaryaft(Convert.ToInt64(arrayList[n])))
									{
										if (CheckPardakht(Convert.ToInt64(arrayList[n])))
										{
											if (CheckCarReception(Convert.ToInt64(arrayList[n])))
											{
												// Code and name are fetched from the pk because the
												// ticked row need not be the current one, so the
												// form's own fields cannot be used.
												long customerCode = Public.Class1.GetCustomerCode(Convert.ToInt64(arrayList[n]));
												string customerName = Public.Class1.GetCustomerName(Convert.ToInt64(arrayList[n]));
												// Writes one history record per deleted contact,
												// with that contact's looked-up name, before its
												// rows are removed.
												Public.DBManagement.MainDB.UsersHistory.Reset();
												Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Public.Class1.GetCurrentDate();
												Public.DBManagement.MainDB.UsersHistory.UsersHistory_description =
													"حذف اشخاص " + customerName;
												Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Public.Class1.GetCurrentTime();
												Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
												Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
												Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
												Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "contacts";
												Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);
												// Runs the same cascade as the single-row path,
												// keyed by arrayList[n] instead of the current row's
												// pk11.
												DeleteCodes(customerCode.ToString(), customerName);
												Public.DBManagement.MainAction.PublicIUD("DELETE from contacts where fpCode =  "
													+ Public.PublicVars.fpCode + " and pk = " + Convert.ToInt64(arrayList[n]));
												Public.DBManagement.MainAction.PublicIUD("delete from kol where source = 'contacts' and sourcepk = " + Convert.ToInt64(arrayList[n]) + " and fpCode = " + Public.PublicVars.fpCode);
												DataTable tbl2 = new DataTable();
												// The pks are read before the parent rows are
												// deleted, for the same reason as in the single-row
												// path.
												tbl2 = Public.DBManagement.MainAction.PublicSelect("select pk from moeen where source = 'contacts' and sourcepk = " + Convert.ToInt64(arrayList[n]) + " and fpCode = " + Public.PublicVars.fpCode);
												if (tbl2.Rows.Count > 0)
												{
													for (int j = 0; j < tbl2.Rows.Count; j++)
													{
														Public.DBManagement.MainAction.PublicIUD("delete from Tafsili1Related where moeenPK = " + Convert.ToInt64(tbl2.Rows[j]["pk"]) + " and fpCode = " + Public.PublicVars.fpCode);
													}
												}
												Public.DBManagement.MainAction.PublicIUD("delete from moeen where source = 'contacts' and sourcepk = " + Convert.ToInt64(arrayList[n]) + " and fpCode = " + Public.PublicVars.fpCode);
												tbl2 = Public.DBManagement.MainAction.PublicSelect("select pk from tafsili1 where source = 'contacts' and sourcepk = " + Convert.ToInt64(arrayList[n]) + " and fpCode = " + Public.PublicVars.fpCode);
												if (tbl2.Rows.Count > 0)
												{
													for (int k = 0; k < tbl2.Rows.Count; k++)
													{
														Public.DBManagement.MainAction.PublicIUD("delete from Tafsili2Related where tafsili1PK = " + Convert.ToInt64(tbl2.Rows[k]["pk"]) + " and fpCode = " + Public.PublicVars.fpCode);
													}
												}
												Public.DBManagement.MainAction.PublicIUD("delete from tafsili1 where source = 'contacts' and sourcepk = " + Convert.ToInt64(arrayList[n]) + " and fpCode = " + Public.PublicVars.fpCode);
												tbl2 = Public.DBManagement.MainAction.PublicSelect("select pk from tafsili2 where source = 'contacts' and sourcepk = " + Convert.ToInt64(arrayList[n]) + " and fpCode = " + Public.PublicVars.fpCode);
												if (tbl2.Rows.Count > 0)
												{
													for (int l = 0; l < tbl2.Rows.Count; l++)
													{
														Public.DBManagement.MainAction.PublicIUD("delete from Tafsili3Related where tafsili2PK = " + Convert.ToInt64(tbl2.Rows[l]["pk"]) + " and fpCode = " + Public.PublicVars.fpCode);
													}
												}
												Public.DBManagement.MainAction.PublicIUD("delete from tafsili2 where source = 'contacts' and sourcepk = " + Convert.ToInt64(arrayList[n]) + " and fpCode = " + Public.PublicVars.fpCode);
												tbl2 = Public.DBManagement.MainAction.PublicSelect("select pk from tafsili3 where source = 'contacts' and sourcepk = " + Convert.ToInt64(arrayList[n]) + " and fpCode = " + Public.PublicVars.fpCode);
												if (tbl2.Rows.Count > 0)
												{
													for (int m = 0; m < tbl2.Rows.Count; m++)
													{
														Public.DBManagement.MainAction.PublicIUD("delete from Tafsili4Related where tafsili3PK = " + Convert.ToInt64(tbl2.Rows[m]["pk"]) + " and fpCode = " + Public.PublicVars.fpCode);
													}
												}
												Public.DBManagement.MainAction.PublicIUD("delete from tafsili3 where source = 'contacts' and sourcepk = " + Convert.ToInt64(arrayList[n]) + " and fpCode = " + Public.PublicVars.fpCode);
												Public.DBManagement.MainAction.PublicIUD("delete from tafsili4 where source = 'contacts' and sourcepk = " + Convert.ToInt64(arrayList[n]) + " and fpCode = " + Public.PublicVars.fpCode);
											}
											else
											{
												MessageBox.Show(
													"کاربر گرامی شخص با نام  " + nameList[n].ToString() +
													" در سندهای پذیرش خودرو استفاده شده است و بنابراین قابل حذف نیست "
													, "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
											}
										}
										else
										{
											MessageBox.Show(
												"کاربر گرامی شخص با نام  " + nameList[n].ToString() +
												" در سندهای پرداخت استفاده شده است و بنابراین قابل حذف نیست "
												, "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
										}
									}
									else
									{
										MessageBox.Show("کاربر گرامی شخص با نام  " + nameList[n].ToString() +
														" در سندهای دریافت استفاده شده است و بنابراین قابل حذف نیست "
											, "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									}
								}
								else
								{
									MessageBox.Show(
										"کاربر گرامی شخص با نام  " + nameList[n].ToString() +
										" در فاکتورها استفاده شده است و بنابراین قابل حذف نیست "
										, "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								}
							}
							// The grid is refreshed once after the whole batch, not after each
							// contact.
							grid11_Refresh();
						}
					}
					else
					{
						MessageBox.Show("کاربر گرامی ، شما مجاز به انجام این عمل نیستید"
							, "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				}
				// Restores the selection using oldGrid11RowIndex. If that index now equals the row
				// count, it points one past the end, so the last row is chosen instead. Example:
				// the old index is 9 and a delete leaves 9 rows, so row 8 is selected. Any error,
				// such as an empty grid giving index -1, is swallowed so the selection step never
				// reports a failure.
				try
				{
					if (grid11.Rows.Count == oldGrid11RowIndex)
					{
						grid11.CurrentCell = grid11[1, grid11.Rows.Count - 1];
					}
					else
					{
						grid11.CurrentCell = grid11[1, oldGrid11RowIndex];
					}
				}
				catch
				{
				}
			}
			catch (Exception ex)
			{
				// Any other error in the delete, including a failed database call, is shown as its
				// raw message. Deletes that already ran are not undone.
				MessageBox.Show(ex.Message);
			}
		}

		private void textBox4_Enter(object sender, EventArgs e)
		{
			// Marks textBox4 yellow while it has focus; textBox4_Leave sets it back to white.
			textBox4.BackColor = Color.Yellow;
		}

		private void textBox2_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter passes focus along a fixed chain of inputs. The KeyDown handlers below each
			// name the next control in that chain.
			if (e.KeyCode == Keys.Return)
			{
				radDropDownList1.Focus();
			}
		}

		private void radDropDownList1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				nTextBox1.Focus();
			}
		}

		private void txtShenasehMelli_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				TXTHOWorkType.Focus();
			}
		}

		private void comboBoxEx8_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				radDropDownList2.Focus();
			}
		}

		private void buttonX14_Click(object sender, EventArgs e)
		{
			ContactsAshnaee contactsAshnaee = new ContactsAshnaee();
			contactsAshnaee.ShowDialog();
			Rad2_Refresh();
		}

		private void buttonX15_Click(object sender, EventArgs e)
		{
			// Opened with Show, not ShowDialog, so the form stays usable. The string names which
			// chart the date dialog is for.
			PublicSelectDate publicSelectDate = new PublicSelectDate("contactsAshnaeeChart1");
			publicSelectDate.Show();
		}

		private void خروجیToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Export export = new Export();
			export.ShowDialog();
		}

		private void ورودیToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// After the "contacts" import dialog closes, the grid is reloaded so imported rows
			// appear.
			DataImport dataImport = new DataImport("contacts");
			dataImport.ShowDialog();
			grid11_Refresh();
		}

		private void buttonX16_Click(object sender, EventArgs e)
		{
			// Opens the address dialog for the current row's pk.
			AddressDefine addressDefine = new AddressDefine(Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value));
			addressDefine.ShowDialog();
		}

		private void buttonX17_Click(object sender, EventArgs e)
		{
			ContactsJob contactsJob = new ContactsJob();
			contactsJob.ShowDialog();
			// Reloads RadChecked1 after the job dialog closes so new entries can be picked.
			RadChecked1_Refresh();
		}

		private void countryCBO_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				ostanCBO.Items.Clear();
				cityCBO.Items.Clear();
				DataTable dataTable = new DataTable();
				dataTable = Public.DBManagement.MainAction.PublicSelect("select * from ostan where countryPK =" + countryCBOPK[countryCBO.SelectedIndex] + " order by name");
				if (dataTable.Rows.Count <= 0)
				{
					return;
				}
				// ostanCBOPK is rebuilt at the size of the result, so ostanCBOPK[i] is the pk of
				// the i-th ostanCBO item. The next handler depends on this to look up cities.
				ostanCBOPK = new long[dataTable.Rows.Count];
				for (int i = 0; i < dataTable.Rows.Count; i++)
				{
					ostanCBO.Items.Add(dataTable.Rows[i]["name"].ToString());
					ostanCBOPK[i] = Convert.ToInt64(dataTable.Rows[i]["pk"]);
				}
			}
			catch
			{
			}
		}

		private void ostanCBO_SelectedIndexChanged(object sender, EventArgs e)
		{
			cityCBO.Items.Clear();
			DataTable dataTable = new DataTable();
			// Looks up the selected ostan's pk by index in ostanCBOPK and loads its cities, in the
			// same way and with no try block. cityCBOPK is rebuilt to stay aligned with the
			// cityCBO items.
			dataTable = Public.DBManagement.MainAction.PublicSelect("select * from city where ostanPK =" + ostanCBOPK[ostanCBO.SelectedIndex] + " order by name");
			if (dataTable.Rows.Count <= 0)
			{
				return;
			}
			cityCBOPK = new long[dataTable.Rows.Count];
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				cityCBO.Items.Add(dataTable.Rows[i]["name"].ToString());
				cityCBOPK[i] = Convert.ToInt64(dataTable.Rows[i]["pk"]);
			}
		}

		private void buttonX20_Click(object sender, EventArgs e)
		{
			// Only the country list is refreshed after its dialog. The ostan and city dialogs
			// below open without refreshing anything.
			Public.Country country = new Public.Country();
			country.ShowDialog();
			countryCBO_Refresh();
		}

		private void buttonX19_Click(object sender, EventArgs e)
		{
			Public.Ostan ostan = new Public.Ostan();
			ostan.ShowDialog();
		}

		private void buttonX18_Click(object sender, EventArgs e)
		{
			Public.City city = new Public.City();
			city.ShowDialog();
		}

		private void textBox1_KeyDown(object sender, KeyEventArgs e)
		{
			// Keys.Next is Page Down, so either Down or Page Down moves focus from the search box
			// into the grid.
			if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Next)
			{
				grid11.Focus();
			}
		}

		private void TXTHAFax_TextChanged(object sender, EventArgs e)
		{
		}

		private void pishNoWorkTxt_Enter(object sender, EventArgs e)
		{
			pishNoWorkTxt.BackColor = Color.Yellow;
		}

		private void pishNoWorkTxt_Leave(object sender, EventArgs e)
		{
			pishNoWorkTxt.BackColor = Color.White;
		}

		private void pishNoHomeTxt_Enter(object sender, EventArgs e)
		{
			pishNoHomeTxt.BackColor = Color.Yellow;
		}

		private void pishNoHomeTxt_Leave(object sender, EventArgs e)
		{
			pishNoHomeTxt.BackColor = Color.White;
		}

		private void TXTHAName_TextChanged(object sender, EventArgs e)
		{
			// Each text change re-runs FieldsValidation for the "contacts" form, with the
			// lowercase key of the field that changed.
			FieldsValidation("contacts", "haname");
		}

		private void TXTHAFamily_TextChanged(object sender, EventArgs e)
		{
			FieldsValidation("contacts", "hafamily");
		}

		private void TXTHANationalCode_TextChanged(object sender, EventArgs e)
		{
			FieldsValidation("contacts", "hanationalcode");
		}

		private void TXTHAHomeTel_TextChanged(object sender, EventArgs e)
		{
			FieldsValidation("contacts", "hahometel");
		}

		private void TXTHAMobile_TextChanged(object sender, EventArgs e)
		{
			FieldsValidation("contacts", "hamobile");
		}

		private void TXTHAWorkAddress_TextChanged(object sender, EventArgs e)
		{
		}

		private void TXTHAWorkTel_TextChanged(object sender, EventArgs e)
		{
			FieldsValidation("contacts", "haworktel");
		}

		private void TXTHOMainOfficeAddress_TextChanged(object sender, EventArgs e)
		{
			FieldsValidation("contacts", "homainofficeaddress");
		}

		private void txtShenasehMelli_TextChanged(object sender, EventArgs e)
		{
			FieldsValidation("contacts", "shenasehmelli");
		}

		private void TXTHOEqtesadiCode_TextChanged(object sender, EventArgs e)
		{
			FieldsValidation("contacts", "hoeqtesadicode");
		}

		private void TXTHAEmail_TextChanged(object sender, EventArgs e)
		{
			FieldsValidation("contacts", "haemail");
		}

		private void TXTHAWorkPostalCode_TextChanged(object sender, EventArgs e)
		{
			FieldsValidation("contacts", "haworkpostalcode");
		}

		private void richTextBox1_TextChanged(object sender, EventArgs e)
		{
			FieldsValidation("contacts", "description");
		}

		private void TXTHOName_TextChanged(object sender, EventArgs e)
		{
			FieldsValidation("contacts", "honame");
		}

		private void TXTHAHomePostalCode_TextChanged(object sender, EventArgs e)
		{
			FieldsValidation("contacts", "hahomepostalcode");
		}

		private void TXTHAHomeAddress_TextChanged(object sender, EventArgs e)
		{
			FieldsValidation("contacts", "hahomeaddress");
		}

		private void telegramTxt_Enter(object sender, EventArgs e)
		{
			telegramTxt.BackColor = Color.Yellow;
		}

		private void telegramTxt_Leave(object sender, EventArgs e)
		{
			telegramTxt.BackColor = Color.White;
		}

		private void cityCBO_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				telegramTxt.Focus();
			}
		}

		private void textBox4_Leave(object sender, EventArgs e)
		{
			textBox4.BackColor = Color.White;
		}

		private void comboBoxEx9_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				textBox4.Focus();
			}
		}

		private void toolStripButton11_Click(object sender, EventArgs e)
		{
			// Ticks every row, so the next delete takes the ticked-rows path for the whole grid.
			for (int i = 0; i < grid11.Rows.Count; i++)
			{
				grid11["tik11", i].Value = true;
			}
		}

		private void مشاهدهتاریخچهToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Works only when the grid has rows. It passes the current row's pk to the history
			// dialog.
			if (grid11.Rows.Count > 0)
			{
				Public.CustomersHistory.HistorySubmit historySubmit = new Public.CustomersHistory.HistorySubmit(Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value));
				historySubmit.ShowDialog();
			}
		}

		private void ثبتتاریخچهجدیدToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (grid11.Rows.Count > 0)
			{
				// An empty Hashtable is passed to GetCustomerPKsInSomeFpCodes together with the
				// public code and the current pk. The result and the pk go to the history dialog.
				Hashtable hashtable = new Hashtable();
				Public.CustomersHistory.CustomerHistory customerHistory = new Public.CustomersHistory.CustomerHistory(Public.Class1.GetCustomerPKsInSomeFpCodes(publicCode1.GetPublicCode(), Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value), hashtable), Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value));
				customerHistory.ShowDialog();
			}
		}

		private void tabControl1_SelectedTabChanged(object sender, TabStripTabChangedEventArgs e)
		{
			// Loads the tabItem21 panel only when it is not already showing the current contact,
			// so switching back to the tab does not reload the same data. The fixed date bounds
			// are passed as the range, and the form's Name is passed as the last argument.
			if (tabControl1.Tabs["tabItem21"].IsSelected && grid11.Rows.Count > 0 && soorathesabAshkhas1.GetCurrentContactPK() != grid11["pk11", grid11.CurrentCell.RowIndex].Value.ToString())
			{
				soorathesabAshkhas1.StartGetInfo(grid11["pk11", grid11.CurrentCell.RowIndex].Value.ToString(), "1300/01/01", "1450/01/01", Name.ToString());
			}
			// Unlike tabItem21, the tabItem22 history panel reloads each time the tab is selected.
			if (tabControl1.Tabs["tabItem22"].IsSelected && grid11.Rows.Count > 0)
			{
				Hashtable hashtable = new Hashtable();
				customerHistory1.StartGetInfo(Public.Class1.GetCustomerPKsInSomeFpCodes(publicCode1.GetPublicCode(), Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value), hashtable), Convert.ToInt64(grid11["pk11", grid11.CurrentCell.RowIndex].Value));
			}
		}

		private void grid11_KeyUp(object sender, KeyEventArgs e)
		{
			// Runs on KeyUp, after the grid has already moved its current row, so Grid11_Select
			// sees the newly reached row.
			if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
			{
				Grid11_Select();
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's components container when it exists, then lets the base Form
			// release the rest.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
