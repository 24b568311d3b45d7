/*
 * Event handlers for the factor form. They open dialogs that need access rights and run lookups
 * keyed by fpCode1, factorType, the party key in comboBox1.Tag and the current row's kalaPK. They
 * also filter grid rows, total a profit-or-loss label and choose a print layout. Each print
 * handler first stores its layout name in the settingKharidForoosh row for fpCode1, inserting the
 * row if it is absent. It then calls DefineDefaultPrint and previews the factor whose key is at
 * combo2PK[comboBox2.SelectedIndex]. toolStripButton14_ButtonClick reads that stored name back
 * later, so written and compared strings must match.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using Public.DBManagement;
using MainDB = Public.DBManagement.MainDB;
using Public.PrintCustomize;
using Stimulsoft.Report;
using Public;

namespace Kharidforoosh
{
	public partial class MainFormFactor : Form
	{
		/// <summary>
		/// Opens the Depo dialog modally only when Class1.HasAccess grants the "Depo" key, and
		/// disposes it once ShowDialog returns. Without that access a notice box is shown instead.
		/// </summary>
		private void معرفیانبارToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (Class1.HasAccess("Depo"))
			{
				Dossiers.Depo.Depo depoForm = new Dossiers.Depo.Depo();
				depoForm.ShowDialog();
				depoForm.Dispose();
			}
			else
			{
				MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// comboBox1.Tag holds the selected party's numeric key, and 0 or less means no party,
			// so PassNoCheque is skipped. A null Tag converts to 0. A non-numeric Tag throws here,
			// outside the try block.
			if (Convert.ToInt64(comboBox1.Tag) > 0)
			{
				PassNoCheque(Convert.ToInt64(comboBox1.Tag));
			}
			try
			{
				// On sale factors ("foroosh") this counts the cheques in bargashtChequeCustomer,
				// for this fpCode1, where the selected party is the cheque's dahandeh. The count
				// goes into the status label, which is cleared when there are none. Any failure is
				// swallowed and leaves the label as it was.
				if (factorType == "foroosh")
				{
					DataTable dataTable = new DataTable();
					dataTable = MainAction.PublicSelect(string.Concat("select cheque.pk from bargashtChequeCustomer inner join cheque on bargashtChequeCustomer.chequePK = cheque.pk where cheque.fpCode = ", fpCode1, " and dahandeh = ", Convert.ToInt64(comboBox1.Tag)));
					if (dataTable.Rows.Count < 1)
					{
						toolStripStatusLabel1.Text = string.Empty;
					}
					else
					{
						toolStripStatusLabel1.Text = "این مشتری تعداد "+dataTable.Rows.Count+ "  فقره چک برگشتی داشته است";
					}
					dataTable.Dispose();
				}
			}
			catch
			{
			}
		}

		private void خریدوفروشآخرToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}

		private void toolStripButton17_Click(object sender, EventArgs e)
		{
			// Sends an F5 keystroke to the focused control, so the form's existing F5 key handling
			// runs instead of being called directly.
			SendKeys.Send("{F5}");
		}

		private void toolStripMenuItem1_Click(object sender, EventArgs e)
		{
			// Same access-gated pattern as the Depo item, opening ContactsSimple1 with the
			// "customer" argument.
			if (Class1.HasAccess("ContactsSimple1"))
			{
				Dossiers.Contacts.ContactsSimple1 contactsForm = new Dossiers.Contacts.ContactsSimple1("customer");
				contactsForm.ShowDialog();
				contactsForm.Dispose();
			}
			else
			{
				MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void toolStripMenuItem2_Click(object sender, EventArgs e)
		{
			// Shows the last unit price of the current row's product with the selected party, in
			// three narrowing queries: latest date, latest time on that date, then uniqPrice at
			// that date and time. Sale-side factorTypes (foroosh, bkharid, pamani) search those
			// types. Purchase-side ones (kharid, bforoosh, damani) search theirs plus 'foroosh'.
			// Any other factorType leaves the first table empty and returns silently.
			try
			{
				DataTable dataTable = new DataTable();
				if (factorType == "foroosh" || factorType == "bkharid" || factorType == "pamani")
				{
					dataTable = MainAction.PublicSelect(string.Concat("SELECT MAX(FactorHeader.date) AS date FROM factorHeader INNER JOIN FactorBody ON FactorBody.headerCode = FactorHeader.pk WHERE (FactorBody.productPK = ", Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), ") AND (FactorHeader.customerPK = ", Convert.ToInt64(comboBox1.Tag), ") AND (FactorHeader.factorType = 'foroosh' or FactorHeader.factorType = 'bkharid' or FactorHeader.factorType = 'pamani')"));
				}
				if (factorType == "kharid" || factorType == "bforoosh" || factorType == "damani")
				{
					dataTable = MainAction.PublicSelect(string.Concat("SELECT MAX(FactorHeader.date) AS date FROM factorHeader INNER JOIN FactorBody ON FactorBody.headerCode = FactorHeader.pk WHERE (FactorBody.productPK = ", Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), ") AND (FactorHeader.customerPK = ", Convert.ToInt64(comboBox1.Tag), ") AND (FactorHeader.factorType = 'kharid' or FactorHeader.factorType = 'bforoosh' or FactorHeader.factorType = 'foroosh' or FactorHeader.factorType = 'damani')"));
				}
				// MAX without GROUP BY yields one row even when nothing matches. string.Concat
				// writes its null value as an empty string, so these row checks mainly catch an
				// unsupported factorType.
				if (dataTable.Rows.Count < 1)
				{
					return;
				}
				// The date found above is embedded as a quoted literal, so the time lookup covers
				// only that day. Date and time together pick the latest factor.
				DataTable dataTable2 = new DataTable();
				if (factorType == "foroosh" || factorType == "bkharid" || factorType == "pamani")
				{
					dataTable2 = MainAction.PublicSelect(string.Concat("SELECT MAX(FactorHeader.time) AS time  FROM FactorBody INNER JOIN FactorHeader ON FactorBody.headerCode = FactorHeader.pk  WHERE (FactorBody.productPK = ", Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), ") AND (FactorHeader.customerPK = ", Convert.ToInt64(comboBox1.Tag), ") AND (FactorHeader.factorType = 'foroosh' or FactorHeader.factorType = 'bkharid' or FactorHeader.factorType = 'foroosh' or FactorHeader.factorType = 'pamani') AND (FactorHeader.date = '", dataTable.Rows[0]["date"], "')"));
				}
				if (factorType == "kharid" || factorType == "bforoosh" || factorType == "damani")
				{
					dataTable2 = MainAction.PublicSelect(string.Concat("SELECT MAX(FactorHeader.time) AS time  FROM FactorBody INNER JOIN FactorHeader ON FactorBody.headerCode = FactorHeader.pk  WHERE (FactorBody.productPK = ", Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), ") AND (FactorHeader.customerPK = ", Convert.ToInt64(comboBox1.Tag), ") AND (FactorHeader.factorType = 'kharid' or FactorHeader.factorType = 'bforoosh' or FactorHeader.factorType = 'foroosh' or FactorHeader.factorType = 'damani') AND (FactorHeader.date = '", dataTable.Rows[0]["date"], "')"));
				}
				if (dataTable2.Rows.Count < 1)
				{
					return;
				}
				// If several rows share that date and time, only the first returned price is
				// shown.
				DataTable dataTable3 = new DataTable();
				if (factorType == "foroosh" || factorType == "bkharid" || factorType == "pamani")
				{
					dataTable3 = MainAction.PublicSelect(string.Concat("SELECT FactorBody.uniqPrice FROM FactorBody INNER JOIN  FactorHeader ON FactorBody.headerCode = FactorHeader.pk WHERE (FactorBody.productPK = ", Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), ") AND (FactorHeader.customerPK = ", Convert.ToInt64(comboBox1.Tag), ") AND (FactorHeader.factorType = 'foroosh' or FactorHeader.factorType = 'bkharid' or FactorHeader.factorType = 'pamani') AND (FactorHeader.date = '", dataTable.Rows[0]["date"], "') AND  (FactorHeader.time = '", dataTable2.Rows[0]["time"], "')"));
				}
				if (factorType == "kharid" || factorType == "bforoosh" || factorType == "damani")
				{
					dataTable3 = MainAction.PublicSelect(string.Concat("SELECT FactorBody.uniqPrice FROM FactorBody INNER JOIN  FactorHeader ON FactorBody.headerCode = FactorHeader.pk WHERE (FactorBody.productPK = ", Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), ") AND (FactorHeader.customerPK = ", Convert.ToInt64(comboBox1.Tag), ") AND (FactorHeader.factorType = 'kharid' or FactorHeader.factorType = 'bforoosh' or FactorHeader.factorType = 'foroosh' or FactorHeader.factorType = 'damani') AND (FactorHeader.date = '", dataTable.Rows[0]["date"], "') AND  (FactorHeader.time = '", dataTable2.Rows[0]["time"], "')"));
				}
				if (dataTable3.Rows.Count >= 1)
				{
					MessageBox.Show(Class1.money(dataTable3.Rows[0]["uniqPrice"].ToString()), "آخرین قیمت این مشتری", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				dataTable2.Dispose();
				dataTable.Dispose();
			}
			catch
			{
			}
		}

		private void toolStripButton10_TextChanged(object sender, EventArgs e)
		{

            // Clearing the text makes every row visible again, including the last one.
            if (toolStripButton10.Text == string.Empty)
            {
                for (int i = 0; i < grid1.Rows.Count; i++)
                {
                    grid1.Rows[i].Visible = true;
                }
            }
            else
            {
                // When the last typed character is the Persian yeh, every yeh in the text becomes
                // the Arabic yeh form, then the caret moves to the end. Assigning Text raises this
                // handler again with the converted text, which then does the filtering.
                if (toolStripButton10.Text.Substring(toolStripButton10.Text.Length - 1, 1) == "ی")
                {
                    toolStripButton10.Text = toolStripButton10.Text.Replace("ی", "ي");
                    toolStripButton10.Select(toolStripButton10.Text.Length, 1);
                }

                // The last grid row is never checked or hidden. A null cell in product, depo,
                // serial or unit is read as an empty string.
                for (int i = 0; i < grid1.Rows.Count - 1; i++)
                {
                    // The match is ordinal and case-sensitive on the trimmed text. A row stays
                    // visible when any of product, depo, serial or unit contains it, and is hidden
                    // otherwise.
                    if (Convert.ToString(grid1["product", i].Value).Contains(toolStripButton10.Text.Trim())
                        || Convert.ToString(grid1["depo", i].Value).Contains(toolStripButton10.Text.Trim())
                        || Convert.ToString(grid1["serial", i].Value).Contains(toolStripButton10.Text.Trim()))
                    {
                        grid1.Rows[i].Visible = true;
                    }
                    else if (Convert.ToString(grid1["unit", i].Value).Contains(toolStripButton10.Text.Trim()))
                    {
                        grid1.Rows[i].Visible = true;
                    }
                    else
                    {
                        grid1.Rows[i].Visible = false;
                    }
                }
            
            }
		}

		private void nTextBox3_KeyDown(object sender, KeyEventArgs e)
		{
			// Down or Enter moves focus forward: to the party combo when it is enabled, otherwise
			// straight to the grid.
			if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Return)
			{
				if (comboBox1.Enabled)
				{
					comboBox1.Focus();
				}
				else
				{
					grid1.Focus();
				}
			}
		}

		private void grid1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				// dontDoActions lets code that fills the grid suppress this recalculation.
				if (dontDoActions)
				{
					return;
				}
				// Only a change in a totalprice3 cell on a sale factor triggers the total. The
				// column name is compared lower-cased. label21.Tag carries the running number and
				// Text the shown result. Both are reset to 0 even when the label is hidden.
				if (factorType == "foroosh" && (grid1.Columns[e.ColumnIndex].Name.ToLower() == "totalprice3"))
				{
					label21.Tag = 0;
					label21.Text = "0";
					if (label21.Visible)
					{
						// Each row except the last adds Class1.SZCalc of its anbarPK, kalaPK, quan
						// and totalPrice2 at calendar2's date plus the time held in calendar2.Tag.
						// Example: row results 120 and -20 with nTextBox2 at 30 give 120 - 20 - 30
						// = 70, shown green.
						for (int i = 0; i < grid1.Rows.Count - 1; i++)
						{
							if (label21.Visible)
							{
								label21.Tag = Convert.ToDouble(label21.Tag) + Class1.SZCalc(false, Convert.ToInt64(grid1["anbarPK", i].Value), Convert.ToInt64(grid1["kalaPK", i].Value), Convert.ToDouble(grid1["quan", i].Value), Convert.ToDouble(grid1["totalPrice2", i].Value), calendar2.GetDate()+ " " + calendar2.Tag, factorType);
							}
						}
						label21.Tag = Convert.ToDouble(label21.Tag) - Convert.ToDouble(nTextBox2.SimpleText);
						// Exactly one of the three tests matches. Positive gets the green suffix,
						// negative the red one, and zero a fixed black message.
						if (Convert.ToDouble(label21.Tag) > 0.0)
						{
							label21.Text = Class1.money(label21.Tag.ToString()) + "   سود";
							label21.ForeColor = Color.Green;
						}
						if (Convert.ToDouble(label21.Tag) < 0.0)
						{
							label21.Text = Class1.money(label21.Tag.ToString()) + "   زیان";
							label21.ForeColor = Color.Red;
						}
						if (Convert.ToDouble(label21.Tag) == 0.0)
						{
							label21.Text = "فاقد سود و زیان";
							label21.ForeColor = Color.Black;
						}
					}
				}
			}
			catch
			{
			}
		}

		private void سودیازیاناینخطToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Shows the same SZCalc figure for the current row alone, with the same three-way
			// wording but no colour and no nTextBox2 deduction. Unlike most handlers here,
			// exceptions are not caught, so a missing current cell raises to the caller.
			double num = Class1.SZCalc(false, Convert.ToInt64(grid1["anbarPK", grid1.CurrentCell.RowIndex].Value), Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), Convert.ToDouble(grid1["quan", grid1.CurrentCell.RowIndex].Value), Convert.ToDouble(grid1["totalPrice2", grid1.CurrentCell.RowIndex].Value), calendar2.GetDate()+ " " + calendar2.Tag, factorType);
			if (num > 0.0)
			{
				MessageBox.Show(Class1.money(num.ToString()) + "   سود");
			}
			if (num < 0.0)
			{
				MessageBox.Show(Class1.money(num.ToString()) + "   زیان");
			}
			if (num == 0.0)
			{
				MessageBox.Show("فاقد سود و زیان");
			}
		}

		private void toolStripMenuItem3_Click(object sender, EventArgs e)
		{
			try
			{
				// Passes the current row's kalaPK with both flags true. The two similar menu items
				// near the end pass true,false and false,true.
				Last7KF last7KF = new Last7KF(Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), true, true);
				last7KF.ShowDialog();
				last7KF.Dispose();
			}
			catch
			{
			}
		}

		private void toolStripButton19_Click(object sender, EventArgs e)
		{
		}

		private void grid1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			SetRowNo();
		}

		private void toolStripButton14_ButtonClick(object sender, EventArgs e)
		{
			// Replays the stored layout by clicking its button. daraeeA4LandscapePrintBtn and
			// Simplea4LandscapePrint2 run the handlers below, which store the same type again and
			// preview it. Nothing happens with an empty grid, with no settings row, or while
			// status is "new". Only the printcustomize comparison ignores case. Every other stored
			// value must match exactly, e.g. 'simplea4Landscape2'.
			try
			{
				if (grid1.Rows.Count < 1)
				{
					return;
				}
				DataTable dataTable = new DataTable();
				dataTable = MainAction.PublicSelect("select * from settingKharidForoosh where fpCode = "+fpCode1);
				if (dataTable.Rows.Count >= 1)
				{
					if (dataTable.Rows[0]["printType"].ToString() == "simplea5portrate" && status != "new")
					{
						simpleA5PortratePrintBtn.PerformClick();
					}
					if (dataTable.Rows[0]["printType"].ToString() == "simplea5portrate2" && status != "new")
					{
						simpleA5PortratePrint2Btn.PerformClick();
					}
					if (dataTable.Rows[0]["printType"].ToString() == "fishprint" && status != "new")
					{
						FishPrintBtn.PerformClick();
					}
					if (dataTable.Rows[0]["printType"].ToString() == "simplea5portratewithserial" && status != "new")
					{
						simpleA5PortratePrintWithSerialBtn.PerformClick();
					}
					if (dataTable.Rows[0]["printType"].ToString() == "simplea5portratewithseriallandscape" && status != "new")
					{
						simpleA5PortrateWithSerialBtnLandScape1.PerformClick();
					}
					if (dataTable.Rows[0]["printType"].ToString() == "daraeea4landscape" && status != "new")
					{
						daraeeA4LandscapePrintBtn.PerformClick();
					}
					if (dataTable.Rows[0]["printType"].ToString() == "simplea4portrate" && status != "new")
					{
						simpleA4PortratePrintBtn.PerformClick();
					}
					if (dataTable.Rows[0]["printType"].ToString() == "simplea4Landscape2" && status != "new")
					{
						Simplea4LandscapePrint2.PerformClick();
					}
					if (dataTable.Rows[0]["printType"].ToString().ToLower() == "printcustomize" && status != "new")
					{
						// The printcustomize layout previews on the default printer through
						// PrintCustomize below, using the selected factor key.
						PrintCustomize(Convert.ToInt64(combo2PK[comboBox2.SelectedIndex]), "preview", "defPrinter");
					}
				}
				dataTable.Dispose();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Prints factorPK with the template key stored in settingKharidForoosh.printCustomizePK.
		/// Key 0 opens the PCMain dialog instead. One of six built-in .mrt names goes to its Class1
		/// print method with that key. Any other file's ReportFile bytes are written to the temp
		/// folder under the startup path, printed via Class1.PrintCustomize, then deleted. No
		/// settings row means nothing happens.
		/// </summary>
		private void PrintCustomize(long factorPK, string printType, string printerName)
		{
			DataTable dataTable = new DataTable();
			dataTable = MainAction.PublicSelect("select * from settingKharidForoosh where fpCode = "+fpCode1);
			if (dataTable.Rows.Count > 0)
			{
				if (Convert.ToInt64(dataTable.Rows[0]["printcustomizePK"]) == 0)
				{
					new PCMain("CylaNoFactor", factorPK).ShowDialog();
				}
				else
				{
					DataTable dataTable2 = new DataTable();
					dataTable2 = MainAction.PublicSelect(string.Concat(new object[]
					{
						"select * from printCustomize where pk= ",
						dataTable.Rows[0]["printCustomizePK"],
						" and fpCode = ",fpCode1
					}));
					// When the chosen template row no longer exists, the user picks one in the dialog.
					if (dataTable2.Rows.Count == 0)
					{
						new PCMain("CylaNoFactor", factorPK).ShowDialog();
						return;
					}
					// The stored file name is lower-cased before comparison, so the case it was
					// saved with does not matter.
					if (dataTable2.Rows[0]["fileName"].ToString().ToLower() == "simplea5portrate.mrt")
					{
						Class1.PrintFactorSimpleA5Portrate(factorPK, printType, fpCode1, "mainformfactor", 1, true, Convert.ToInt64(dataTable.Rows[0]["printCustomizePK"]), "", true, printerName);
					}
					else if (dataTable2.Rows[0]["fileName"].ToString().ToLower() == "simplea5portratewithserial.mrt")
					{
						Class1.PrintFactorSimpleA5PortrateWithSerial(factorPK, printType, fpCode1, "mainformfactor", 1, true, Convert.ToInt64(dataTable.Rows[0]["printCustomizePK"]), "", false, printerName);
					}
					else if (dataTable2.Rows[0]["fileName"].ToString().ToLower() == "simplea5portratewithseriallandscape.mrt")
					{
						Class1.PrintFactorSimpleA5PortrateWithSerialLandscape(factorPK, printType, fpCode1, "mainformfactor", 1, true, Convert.ToInt64(dataTable.Rows[0]["printCustomizePK"]), "", false, printerName);
					}
					else if (dataTable2.Rows[0]["fileName"].ToString().ToLower() == "daraeea4landscape.mrt")
					{
						Class1.PrintFactorDaraeeA4Landscape(factorPK, printType, fpCode1, "mainformfactor", 1, true, Convert.ToInt64(dataTable.Rows[0]["printCustomizePK"]), "", false, printerName);
					}
					else if (dataTable2.Rows[0]["fileName"].ToString().ToLower() == "simplea4portrate.mrt")
					{
						Class1.PrintFactorSimpleA4Portrate(factorPK, printType, fpCode1, "mainformfactor", 1, true, Convert.ToInt64(dataTable.Rows[0]["printCustomizePK"]), "", false, printerName);
					}
					else if (dataTable2.Rows[0]["fileName"].ToString().ToLower() == "simplea4landscape2.mrt")
					{
						Class1.PrintFactorSimpleA4Landscape2(factorPK, printType, fpCode1, "mainformfactor", 1, true, Convert.ToInt64(dataTable.Rows[0]["printCustomizePK"]), "", false, printerName);
					}
					else
					{
						Class1.ConvertByteToFile((Application.StartupPath + "\\temp\\"), dataTable2.Rows[0]["filename"].ToString(), (byte[])dataTable2.Rows[0]["ReportFile"]);
						if (PublicVars.customizeName.ToLower() == "cylano")
						{
							// The "cylano" customization passes a different report name to the
							// printer than the one used for everyone else.
							Class1.PrintCustomize(factorPK, printType, fpCode1, "CylaNoFactor", 1, Application.StartupPath + "\\temp\\" + dataTable2.Rows[0]["fileName"].ToString(), "");
						}
						else
						{
							Class1.PrintCustomize(factorPK, printType, fpCode1, "publicFactor", 1, Application.StartupPath + "\\temp\\" + dataTable2.Rows[0]["fileName"].ToString(), "");
						}
						// The temporary file exists only for this call and is deleted right after
						// the print request.
						System.IO.File.Delete(Application.StartupPath + "\\temp\\" + dataTable2.Rows[0]["fileName"].ToString());
					}
					dataTable2.Dispose();
				}
			}
			dataTable.Dispose();
		}

		private void چاپToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				DataTable dataTable = new DataTable();
				// Makes simplea5portrate the stored default for fpCode1, with template key 0. The
				// row is inserted through MainDB.SettingKharidForoosh when absent and updated
				// otherwise. DefineDefaultPrint then refreshes. Errors saving the setting are
				// ignored, so the preview below still runs.
				dataTable = MainAction.PublicSelect("select printType from settingkharidForoosh where fpCode = "+fpCode1);
				if (dataTable.Rows.Count < 1)
				{
					MainDB.SettingKharidForoosh.Reset();
					MainDB.SettingKharidForoosh.SettingKharidForoosh_printType = "simplea5portrate";
					MainDB.SettingKharidForoosh.SettingKharidForoosh_printCustomizePK = 0L;
					MainDB.SettingKharidForoosh.SettingKharidForoosh_fpCode = fpCode1;
					MainDB.SettingKharidForoosh.Insert(PublicVars.publicConString);
				}
				else
				{
					MainAction.PublicIUD("update settingkharidForoosh set printType = 'simplea5portrate',printCustomizePK = 0 where fpCode = "+fpCode1);
				}
				DefineDefaultPrint();
				dataTable.Dispose();
			}
			catch
			{
			}
			try
			{
				// combo2PK is indexed in step with comboBox2's items. -1 means no factor is
				// selected, and a notice is shown instead.
				if (comboBox2.SelectedIndex != -1)
				{
					Class1.PrintFactorSimpleA5Portrate(Convert.ToInt64(combo2PK[comboBox2.SelectedIndex]), "preview", fpCode1, "mainformfactor", 1, false, 0L, "", true, "defPrinter");
				}
				else
				{
					MessageBox.Show("هیچ فاکتوری انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch (Exception ex)
			{
				// Preview failures, unlike setting failures, are reported to the user with the
				// exception message.
				MessageBox.Show(ex.Message);
			}
		}

		private void daraeeA4LandscapePrintBtn_Click(object sender, EventArgs e)
		{
			// Same store-then-preview sequence as the A5 handler, with the daraeea4landscape
			// layout and its print method.
			try
			{
				DataTable dataTable = new DataTable();
				dataTable = MainAction.PublicSelect("select printType from settingkharidForoosh where fpCode = "+fpCode1);
				if (dataTable.Rows.Count < 1)
				{
					MainDB.SettingKharidForoosh.Reset();
					MainDB.SettingKharidForoosh.SettingKharidForoosh_printType = "daraeea4landscape";
					MainDB.SettingKharidForoosh.SettingKharidForoosh_printCustomizePK = 0L;
					MainDB.SettingKharidForoosh.SettingKharidForoosh_fpCode = fpCode1;
					MainDB.SettingKharidForoosh.Insert(PublicVars.publicConString);
				}
				else
				{
					MainAction.PublicIUD("update settingkharidForoosh set printType = 'daraeea4landscape',printCustomizePK = 0 where fpCode = "+fpCode1);
				}
				DefineDefaultPrint();
				dataTable.Dispose();
			}
			catch
			{
			}
			try
			{
				if (comboBox2.SelectedIndex != -1)
				{
					Class1.PrintFactorDaraeeA4Landscape(Convert.ToInt64(combo2PK[comboBox2.SelectedIndex]), "preview", fpCode1, "mainformfactor", 1, false, 0L, "", false, "defPrinter");
				}
				else
				{
					MessageBox.Show("هیچ فاکتوری انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same store-then-preview sequence for simplea4Landscape2, with the printer name passed
		/// in. Its preview call has no try block, so a print error propagates to the caller.
		/// </summary>
		private void simplea4Landscape2(string printerName)
		{
			try
			{
				DataTable dataTable = new DataTable();
				dataTable = MainAction.PublicSelect("select printType from settingkharidForoosh where fpCode = "+fpCode1);
				if (dataTable.Rows.Count < 1)
				{
					MainDB.SettingKharidForoosh.Reset();
					MainDB.SettingKharidForoosh.SettingKharidForoosh_printType = "simplea4Landscape2";
					MainDB.SettingKharidForoosh.SettingKharidForoosh_printCustomizePK = 0L;
					MainDB.SettingKharidForoosh.SettingKharidForoosh_fpCode = fpCode1;
					MainDB.SettingKharidForoosh.Insert(PublicVars.publicConString);
				}
				else
				{
					MainAction.PublicIUD("update settingkharidForoosh set printType = 'simplea4Landscape2',printCustomizePK = 0 where fpCode = "+fpCode1);
				}
				DefineDefaultPrint();
				dataTable.Dispose();
			}
			catch
			{
			}
			if (comboBox2.SelectedIndex != -1)
			{
				Class1.PrintFactorSimpleA4Landscape2(Convert.ToInt64(combo2PK[comboBox2.SelectedIndex]), "preview", fpCode1, "mainformfactor", 1, false, 0L, "", false, printerName);
				return;
			}
			MessageBox.Show("هیچ فاکتوری انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private void Simplea4LandscapePrint2_Click(object sender, EventArgs e)
		{
			// Passes the "defPrinter" name that the other preview calls use.
			simplea4Landscape2("defPrinter");
		}

		private void تنظیمپسزمینهToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Opens watermark settings for the simplea5portrate layout, keyed by this form's Name.
			// The next two watermark items do the same for daraeea4landscape and simplea4portrate.
			new SettingPrintWatermark(Name, "simplea5portrate").ShowDialog();
		}

		private void تنظیمپسزمینهToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			new SettingPrintWatermark(Name, "daraeea4landscape").ShowDialog();
		}

		private void تنظیمقلمToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Font settings are keyed by the literal "MainFormFactor" rather than Name, with
			// "a5portrate" for the A5 layout.
			new SettingPrintFonts("MainFormFactor", "a5portrate").ShowDialog();
		}

		private void تنظیمپسزمینهToolStripMenuItem2_Click(object sender, EventArgs e)
		{
			new SettingPrintWatermark(Name, "simplea4portrate").ShowDialog();
		}

		private void تنظیمقلمToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			new SettingPrintFonts("MainFormFactor", "simplea4portrate").ShowDialog();
		}

		private void چاپToolStripMenuItem_Click_1(object sender, EventArgs e)
		{
			// Same store-then-preview sequence with the simplea4portrate layout. It is the value
			// toolStripButton14_ButtonClick matches to replay simpleA4PortratePrintBtn.
			try
			{
				DataTable dataTable = new DataTable();
				dataTable = MainAction.PublicSelect("select printType from settingkharidForoosh where fpCode = "+fpCode1);
				if (dataTable.Rows.Count < 1)
				{
					MainDB.SettingKharidForoosh.Reset();
					MainDB.SettingKharidForoosh.SettingKharidForoosh_printType = "simplea4portrate";
					MainDB.SettingKharidForoosh.SettingKharidForoosh_printCustomizePK = 0L;
					MainDB.SettingKharidForoosh.SettingKharidForoosh_fpCode = fpCode1;
					MainDB.SettingKharidForoosh.Insert(PublicVars.publicConString);
				}
				else
				{
					MainAction.PublicIUD("update settingkharidForoosh set printType = 'simplea4portrate',printCustomizePK = 0 where fpCode = "+fpCode1);
				}
				DefineDefaultPrint();
				dataTable.Dispose();
			}
			catch
			{
			}
			try
			{
				if (comboBox2.SelectedIndex != -1)
				{
					Class1.PrintFactorSimpleA4Portrate(Convert.ToInt64(combo2PK[comboBox2.SelectedIndex]), "preview", fpCode1, "mainformfactor", 1, false, 0L, "", false, "defPrint");
				}
				else
				{
					MessageBox.Show("هیچ فاکتوری انتخاب نشده است", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void toolStripButton21_Click(object sender, EventArgs e)
		{
			// Opens FactorSearch for the current factorType only when the "factorsearch" access
			// key is granted, and shows the notice otherwise.
			if (Class1.HasAccess("factorsearch"))
			{
				new FactorSearch(factorType).ShowDialog();
			}
			else
			{
				MessageBox.Show("کاربر گرامی ، شما اجازه ورود به این صفحه را ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void tvaHiovToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}

		private void فروشآخرToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Any error, such as having no current cell, is swallowed. Unlike toolStripMenuItem3,
			// the dialog is not disposed explicitly.
			try
			{
				 new Last7KF(Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), true, false).ShowDialog();
			}
			catch
			{
			}
		}

		private void خریدآخرToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Same as the item above with the flags reversed (false, true). Errors are likewise
			// swallowed.
			try
			{
				new Last7KF(Convert.ToInt64(grid1["kalaPK", grid1.CurrentCell.RowIndex].Value), false, true).ShowDialog();
			}
			catch
			{
			}
		}
	}
}
