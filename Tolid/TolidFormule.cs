/*
 * Saves a production recipe from the form into three tables: the header in tolidFormuleHeader, its
 * main-item rows in tolidFormuleBody, and each main item's substitutes in tolidFormuleReplace. The
 * save handler checks the permission for the current status and moves grid focus. It then
 * validates the header fields, runs CheckUnit and CheckDepo, and deletes rows the user removed
 * before writing. In new mode the header is inserted first, then each body row with the header's
 * returned key, then that row's replace rows with the body's returned key. In edit mode the header
 * is updated by sanadPK1, and each row is inserted when its pk is zero or updated in place
 * otherwise. A UsersHistory row is logged before the writes, and toolStripButton1 is clicked at
 * the end to reload the form.
 */
using Public;
using DBManagement = Public.DBManagement;
using System;
using System.Windows.Forms;

namespace Tolid
{
	public partial class TolidFormule : Form
	{
		/// <summary>
		/// Saves the recipe in the mode held in status ("new" or "edit"). Any exception along the
		/// way is caught at the end and its message is shown.
		/// </summary>
		private void toolStripButton8_Click(object sender, EventArgs e)
		{
			try
			{
				// The permission checked depends on the mode. Lacking it, the method returns
				// before any validation or database write.
				if (this.status == "new")
				{
					if (!Class1.HasAccessIUD("tolidformulenew"))
					{
						MessageBox.Show("شما اجازه ایجاد ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
						return;
					}
				}
				if (this.status == "edit")
				{
					if (!Class1.HasAccessIUD("tolidformuleedit"))
					{
						MessageBox.Show("شما اجازه ویرایش ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
						return;
					}
				}
				// Moving the current cell to the code column of the current row ends any cell edit
				// in progress. A value still being typed therefore reaches the grid's data before
				// it is read. Errors, such as when no cell is current, are ignored.
				if (this.grid1.Rows.Count > 0)
				{
					try
					{
						DataGridView grid = this.grid1;
						string columnName = "code";
						grid.CurrentCell = this.grid1[columnName, this.grid1.CurrentCell.RowIndex];
					}
					catch
					{
					}
				}
				// Same as above for the substitutes grid, using its code2 column.
				if (this.grid2.Rows.Count > 0)
				{
					try
					{
						DataGridView grid = this.grid2;
						string columnName = "code2";
						grid.CurrentCell = this.grid2[columnName, this.grid2.CurrentCell.RowIndex];
					}
					catch
					{
					}
				}
				// Only the first failing check in this chain shows its message and focuses its
				// field. Nothing else happens on that click.
				if (this.textBox1.Text == string.Empty)
				{
					MessageBox.Show("لطفا عنوان را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					this.textBox1.Focus();
				}
				else if (this.nTextBox5.Text == string.Empty || Convert.ToInt64(this.nTextBox5.SimpleText) == 0L)
				{
					MessageBox.Show("لطفا کد را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					this.nTextBox5.Focus();
				}
				else if (this.textBox2.Tag.ToString() == string.Empty)
				{
					MessageBox.Show("لطفا محصول نهایی را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					this.buttonX1.Focus();
				}
				else if (Convert.ToInt64(this.textBox2.Tag) == 0L)
				{
					MessageBox.Show("لطفا محصول نهایی را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					this.buttonX1.Focus();
				}
				else if (this.radDropDownList1.SelectedIndex == -1)
				{
					MessageBox.Show("لطفا انبار محصول نهایی را مشخص نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					this.radDropDownList1.Focus();
				}
				else if (this.nTextBox1.Text == string.Empty || Convert.ToInt64(this.nTextBox1.SimpleText) == 0L)
				{
					MessageBox.Show("لطفا مقدار را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					this.nTextBox1.Focus();
				}
				else
				{
					// CheckUnit and CheckDepo run only after the field checks pass. Either one
					// returning false ends the save before any delete or write.
					bool flag = true;
					flag = this.CheckUnit();
					if (!flag)
					{
						return;
					}
					bool flag2 = true;
					flag2 = this.CheckDepo();
					if (!flag2)
					{
						return;
					}
					// Body rows the user removed are deleted only when checkDataStatus is true.
					// Their substitute rows are deleted first by bodypk, then the body row itself
					// by pk.
					if (this.checkDataStatus && this.deletedRowsBodyPK.Count > 0)
					{
						for (int i = 0; i < this.deletedRowsBodyPK.Count; i++)
						{
							DBManagement.MainAction.PublicIUD("delete from tolidFormuleReplace where bodypk =" + this.deletedRowsBodyPK[i]);
							DBManagement.MainAction.PublicIUD("delete from tolidFormuleBody where pk =" + this.deletedRowsBodyPK[i]);
						}
					}
					// Substitute rows removed on their own are deleted by their own pk.
					if (this.checkDataStatus && this.deletedRowsReplacePK.Count > 0)
					{
						for (int j = 0; j < this.deletedRowsReplacePK.Count; j++)
						{
							DBManagement.MainAction.PublicIUD("delete from tolidFormuleReplace where pk =" + this.deletedRowsReplacePK[j]);
						}
					}
					// In new mode, a code that differs from firstCode and already exists under
					// this fpCode is replaced with the value Class1.maxNumber returns. For
					// example, with firstCode 12, typing 7 when 7 is taken changes the field.
					// Keeping 12 skips the lookup.
					if (this.status == "new" && Convert.ToInt64(this.nTextBox5.SimpleText) != this.firstCode && DBManagement.MainAction.PublicSelect(string.Concat(new object[]
					{
						"select code from tolidFormuleHeader where code =",
						this.nTextBox5.SimpleText,
						" and fpCode = ",
						PublicVars.fpCode
					})).Rows.Count > 0)
					{
						this.nTextBox5.Text = Class1.maxNumber("code", "tolidFormuleHeader", PublicVars.fpCode).ToString();
					}
					// In edit mode, a changed code that clashes with an existing header is
					// silently set back to firstCode. For example, firstCode 12, typed 7, 7 taken:
					// 12 is saved.
					if (this.status == "edit" && Convert.ToInt64(this.nTextBox5.SimpleText) != this.firstCode && DBManagement.MainAction.PublicSelect(string.Concat(new object[]
					{
						"select code from tolidFormuleHeader where code =",
						this.nTextBox5.SimpleText,
						" and fpCode = ",
						PublicVars.fpCode
					})).Rows.Count > 0)
					{
						this.nTextBox5.Text = this.firstCode.ToString();
					}
					// Empty or zero overhead and salary fields are written as "0". The later
					// Convert.ToInt64 calls and the SQL text therefore always get a number.
					if (this.nTextBox2.Text == string.Empty || Convert.ToInt64(this.nTextBox2.SimpleText) == 0L)
					{
						this.nTextBox2.Text = "0";
					}
					if (this.nTextBox3.Text == string.Empty || Convert.ToInt64(this.nTextBox3.SimpleText) == 0L)
					{
						this.nTextBox3.Text = "0";
					}
					// When checkDataStatus is false, only this message is shown and nothing is
					// saved. Any code, overhead or salary adjustments made just above stay in the
					// form fields.
					if (!this.checkDataStatus)
					{
						MessageBox.Show("اطلاعات صحیح وارد نشده اند", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
					}
					else
					{
						// The active column gets 1 when checkBox1 is ticked and 0 otherwise.
						int num = 0;
						if (this.checkBox1.Checked)
						{
							num = 1;
						}
						if (this.status == "new")
						{
							// The history row is written before the header, so it is logged even
							// if a later insert throws.
							DBManagement.MainDB.UsersHistory.Reset();
							DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
							DBManagement.MainDB.UsersHistory.UsersHistory_description = string.Concat(new object[]
							{
								"ایجاد فرمول ساخت ",
								this.nTextBox5.SimpleText,
								"-",
								this.textBox1.Text.Trim(),
								" | ",
								this.textBox2.Text.Trim(),
								" | انبار : ",
								this.radDropDownList1.SelectedItem.Text,
								" | تعداد : ",
								this.nTextBox1.SimpleText,
								" | سربار : ",
								this.nTextBox2.SimpleText,
								" | حقوق : ",
								this.nTextBox3.SimpleText,
								" | تعداد کالاهای اصلی : ",
								this.tolidFormuleBody.Count
							});
							DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
							DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
							DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
							DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
							DBManagement.MainDB.UsersHistory.UsersHistory_source = "tolidFormuleNew";
							DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);
							// Overhead and salary are parsed as whole numbers and then cast to
							// double.
							DBManagement.MainDB.TolidFormuleHeader tolidFormuleHeader = new DBManagement.MainDB.TolidFormuleHeader();
							tolidFormuleHeader.code = Convert.ToInt64(this.nTextBox5.SimpleText);
							tolidFormuleHeader.depoPK = Convert.ToInt64(this.radDropDownList1.SelectedItem.Tag);
							tolidFormuleHeader.hoquq = (double)Convert.ToInt64(this.nTextBox3.SimpleText);
							tolidFormuleHeader.name = this.textBox1.Text.Trim();
							tolidFormuleHeader.productPK = Convert.ToInt64(this.textBox2.Tag);
							tolidFormuleHeader.quantity = Convert.ToDouble(this.nTextBox1.SimpleText);
							tolidFormuleHeader.sarbar = (double)Convert.ToInt64(this.nTextBox2.SimpleText);
							tolidFormuleHeader.fpCode = PublicVars.fpCode;
							// The stored date joins the current date and time with one space
							// between them.
							tolidFormuleHeader.date = Class1.GetCurrentDate() + " " + Class1.GetCurrentTime();
							tolidFormuleHeader.active = (long)num;
							// The value Insert returns becomes headerPK for every body row below,
							// so the header must be inserted first.
							long num2 = tolidFormuleHeader.Insert(PublicVars.publicConString);
							// For N body rows the bar's maximum is N and its value runs 0 to N-1.
							// For example, 3 rows give values 0, 1 and 2.
							this.progressBar1.Maximum = this.tolidFormuleBody.Count;
							this.progressBar1.Visible = true;
							for (int k = 0; k < this.tolidFormuleBody.Count; k++)
							{
								this.progressBar1.Value = k;
								// Each in-memory body row is copied field by field onto a fresh
								// record. Reset is called first so that no earlier values carry
								// over.
								DBManagement.MainDB.TolidFormuleBody tolidFormuleBody = new DBManagement.MainDB.TolidFormuleBody();
								tolidFormuleBody.Reset();
								tolidFormuleBody.bigUnitQuantity = this.tolidFormuleBody[k].bigUnitQuantity;
								tolidFormuleBody.depoName = this.tolidFormuleBody[k].depoName;
								tolidFormuleBody.depoPK = this.tolidFormuleBody[k].depoPK;
								tolidFormuleBody.description = this.tolidFormuleBody[k].description;
								tolidFormuleBody.headerPK = num2;
								tolidFormuleBody.littleUnitQuantity = this.tolidFormuleBody[k].littleUnitQuantity;
								tolidFormuleBody.productCode = this.tolidFormuleBody[k].productCode;
								tolidFormuleBody.productName = this.tolidFormuleBody[k].productName;
								tolidFormuleBody.productPK = this.tolidFormuleBody[k].productPK;
								tolidFormuleBody.productSerial = this.tolidFormuleBody[k].productSerial;
								tolidFormuleBody.quan = this.tolidFormuleBody[k].quan;
								tolidFormuleBody.unitName = this.tolidFormuleBody[k].unitName;
								tolidFormuleBody.unitPK = this.tolidFormuleBody[k].unitPK;
								tolidFormuleBody.unitScale = this.tolidFormuleBody[k].unitScale;
								tolidFormuleBody.unitType = this.tolidFormuleBody[k].unitType;
								tolidFormuleBody.unitNameBig = this.tolidFormuleBody[k].unitNameBig;
								tolidFormuleBody.unitPKBig = this.tolidFormuleBody[k].unitPKBig;
								tolidFormuleBody.unitScaleBig = this.tolidFormuleBody[k].unitScaleBig;
								tolidFormuleBody.unitTypeBig = this.tolidFormuleBody[k].unitTypeBig;
								tolidFormuleBody.fpCode = PublicVars.fpCode;
								// num3, returned by the body insert, becomes bodyPK for this row's
								// substitutes. Each body row is therefore written before its
								// replace rows.
								long num3 = tolidFormuleBody.Insert(PublicVars.publicConString);
								// The substitutes nested in this body row are inserted in list
								// order, each carrying its priority.
								for (int l = 0; l < this.tolidFormuleBody[k].tolidFormuleReplace.Count; l++)
								{
									DBManagement.MainDB.TolidFormuleReplace tolidFormuleReplace = new DBManagement.MainDB.TolidFormuleReplace();
									tolidFormuleReplace.Reset();
									tolidFormuleReplace.bigUnitQuantity = this.tolidFormuleBody[k].tolidFormuleReplace[l].bigUnitQuantity;
									tolidFormuleReplace.bodyPK = num3;
									tolidFormuleReplace.depoName = this.tolidFormuleBody[k].tolidFormuleReplace[l].depoName;
									tolidFormuleReplace.depoPK = this.tolidFormuleBody[k].tolidFormuleReplace[l].depoPK;
									tolidFormuleReplace.description = this.tolidFormuleBody[k].tolidFormuleReplace[l].description;
									tolidFormuleReplace.littleUnitQuantity = this.tolidFormuleBody[k].tolidFormuleReplace[l].littleUnitQuantity;
									tolidFormuleReplace.productCode = this.tolidFormuleBody[k].tolidFormuleReplace[l].productCode;
									tolidFormuleReplace.productName = this.tolidFormuleBody[k].tolidFormuleReplace[l].productName;
									tolidFormuleReplace.productPK = this.tolidFormuleBody[k].tolidFormuleReplace[l].productPK;
									tolidFormuleReplace.productSerial = this.tolidFormuleBody[k].tolidFormuleReplace[l].productSerial;
									tolidFormuleReplace.unitName = this.tolidFormuleBody[k].tolidFormuleReplace[l].unitName;
									tolidFormuleReplace.unitPK = this.tolidFormuleBody[k].tolidFormuleReplace[l].unitPK;
									tolidFormuleReplace.unitScale = this.tolidFormuleBody[k].tolidFormuleReplace[l].unitScale;
									tolidFormuleReplace.unitType = this.tolidFormuleBody[k].tolidFormuleReplace[l].unitType;
									tolidFormuleReplace.unitNameBig = this.tolidFormuleBody[k].tolidFormuleReplace[l].unitNameBig;
									tolidFormuleReplace.unitPKBig = this.tolidFormuleBody[k].tolidFormuleReplace[l].unitPKBig;
									tolidFormuleReplace.unitScaleBig = this.tolidFormuleBody[k].tolidFormuleReplace[l].unitScaleBig;
									tolidFormuleReplace.unitTypeBig = this.tolidFormuleBody[k].tolidFormuleReplace[l].unitTypeBig;
									tolidFormuleReplace.quan = this.tolidFormuleBody[k].tolidFormuleReplace[l].quan;
									tolidFormuleReplace.priority = this.tolidFormuleBody[k].tolidFormuleReplace[l].priority;
									tolidFormuleReplace.fpCode = PublicVars.fpCode;
									tolidFormuleReplace.Insert(PublicVars.publicConString);
								}
							}
							// Clearing status ends new mode before the reload click.
							this.status = string.Empty;
							this.progressBar1.Visible = false;
							Class1.SuccessMessage();
							this.toolStripButton1.PerformClick();
						}
						if (this.status == "edit")
						{
							// Same history pattern as new mode, with an edit description and
							// source "tolidFormuleEdit".
							DBManagement.MainDB.UsersHistory.Reset();
							DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
							DBManagement.MainDB.UsersHistory.UsersHistory_description = string.Concat(new object[]
							{
								"ویرایش فرمول ساخت ",
								this.nTextBox5.SimpleText,
								"-",
								this.textBox1.Text.Trim(),
								" | ",
								this.textBox2.Text.Trim(),
								" | انبار : ",
								this.radDropDownList1.SelectedItem.Text,
								" | تعداد : ",
								this.nTextBox1.SimpleText,
								" | سربار : ",
								this.nTextBox2.SimpleText,
								" | حقوق : ",
								this.nTextBox3.SimpleText,
								" | تعداد کالاهای اصلی : ",
								this.tolidFormuleBody.Count
							});
							DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
							DBManagement.MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
							DBManagement.MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
							DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
							DBManagement.MainDB.UsersHistory.UsersHistory_source = "tolidFormuleEdit";
							DBManagement.MainDB.UsersHistory.Insert(PublicVars.publicConString);
							// Numeric fields go into the statement as their SimpleText. Only the
							// name passes through SqlText, because it sits inside quotes. The row
							// is chosen by the static sanadPK1.
							DBManagement.MainAction.PublicIUD(string.Concat(new object[]
							{
								"update tolidFormuleHeader set code = ",
								this.nTextBox5.SimpleText,
								",name = '",
								SqlText(this.textBox1.Text.Trim()),
								"',active = ",
								num,
								",productPK = ",
								this.textBox2.Tag,
								",depoPK = ",
								this.radDropDownList1.SelectedItem.Tag,
								",quantity = ",
								this.nTextBox1.SimpleText,
								",sarbar = ",
								this.nTextBox2.SimpleText,
								", hoquq = ",
								this.nTextBox3.SimpleText,
								" where pk = ",
								Tolid.TolidFormule.sanadPK1
							}));
							// The edit loop walks the in-memory body rows. Rows removed by the
							// user were already deleted above.
							this.progressBar1.Maximum = this.tolidFormuleBody.Count;
							this.progressBar1.Visible = true;
							for (int m = 0; m < this.tolidFormuleBody.Count; m++)
							{
								this.progressBar1.Value = m;
								// A pk of zero marks a body row that is not yet in the database.
								// It is inserted under sanadPK1, and all its substitutes are
								// inserted under the key it returns.
								if (this.tolidFormuleBody[m].pk == 0L)
								{
									DBManagement.MainDB.TolidFormuleBody tolidFormuleBody2 = new DBManagement.MainDB.TolidFormuleBody();
									tolidFormuleBody2.Reset();
									tolidFormuleBody2.bigUnitQuantity = this.tolidFormuleBody[m].bigUnitQuantity;
									tolidFormuleBody2.depoName = this.tolidFormuleBody[m].depoName;
									tolidFormuleBody2.depoPK = this.tolidFormuleBody[m].depoPK;
									tolidFormuleBody2.description = this.tolidFormuleBody[m].description;
									tolidFormuleBody2.headerPK = Tolid.TolidFormule.sanadPK1;
									tolidFormuleBody2.littleUnitQuantity = this.tolidFormuleBody[m].littleUnitQuantity;
									tolidFormuleBody2.productCode = this.tolidFormuleBody[m].productCode;
									tolidFormuleBody2.productName = this.tolidFormuleBody[m].productName;
									tolidFormuleBody2.productPK = this.tolidFormuleBody[m].productPK;
									tolidFormuleBody2.productSerial = this.tolidFormuleBody[m].productSerial;
									tolidFormuleBody2.quan = this.tolidFormuleBody[m].quan;
									tolidFormuleBody2.unitName = this.tolidFormuleBody[m].unitName;
									tolidFormuleBody2.unitPK = this.tolidFormuleBody[m].unitPK;
									tolidFormuleBody2.unitScale = this.tolidFormuleBody[m].unitScale;
									tolidFormuleBody2.unitType = this.tolidFormuleBody[m].unitType;
									tolidFormuleBody2.unitNameBig = this.tolidFormuleBody[m].unitNameBig;
									tolidFormuleBody2.unitPKBig = this.tolidFormuleBody[m].unitPKBig;
									tolidFormuleBody2.unitScaleBig = this.tolidFormuleBody[m].unitScaleBig;
									tolidFormuleBody2.unitTypeBig = this.tolidFormuleBody[m].unitTypeBig;
									tolidFormuleBody2.fpCode = PublicVars.fpCode;
									// num4 plays the role num3 plays in new mode: it links each
									// new substitute to this new body row.
									long num4 = tolidFormuleBody2.Insert(PublicVars.publicConString);
									for (int n = 0; n < this.tolidFormuleBody[m].tolidFormuleReplace.Count; n++)
									{
										DBManagement.MainDB.TolidFormuleReplace tolidFormuleReplace2 = new DBManagement.MainDB.TolidFormuleReplace();
										tolidFormuleReplace2.Reset();
										tolidFormuleReplace2.bigUnitQuantity = this.tolidFormuleBody[m].tolidFormuleReplace[n].bigUnitQuantity;
										tolidFormuleReplace2.bodyPK = num4;
										tolidFormuleReplace2.depoName = this.tolidFormuleBody[m].tolidFormuleReplace[n].depoName;
										tolidFormuleReplace2.depoPK = this.tolidFormuleBody[m].tolidFormuleReplace[n].depoPK;
										tolidFormuleReplace2.description = this.tolidFormuleBody[m].tolidFormuleReplace[n].description;
										tolidFormuleReplace2.littleUnitQuantity = this.tolidFormuleBody[m].tolidFormuleReplace[n].littleUnitQuantity;
										tolidFormuleReplace2.productCode = this.tolidFormuleBody[m].tolidFormuleReplace[n].productCode;
										tolidFormuleReplace2.productName = this.tolidFormuleBody[m].tolidFormuleReplace[n].productName;
										tolidFormuleReplace2.productPK = this.tolidFormuleBody[m].tolidFormuleReplace[n].productPK;
										tolidFormuleReplace2.productSerial = this.tolidFormuleBody[m].tolidFormuleReplace[n].productSerial;
										tolidFormuleReplace2.unitName = this.tolidFormuleBody[m].tolidFormuleReplace[n].unitName;
										tolidFormuleReplace2.unitPK = this.tolidFormuleBody[m].tolidFormuleReplace[n].unitPK;
										tolidFormuleReplace2.unitScale = this.tolidFormuleBody[m].tolidFormuleReplace[n].unitScale;
										tolidFormuleReplace2.unitType = this.tolidFormuleBody[m].tolidFormuleReplace[n].unitType;
										tolidFormuleReplace2.unitNameBig = this.tolidFormuleBody[m].tolidFormuleReplace[n].unitNameBig;
										tolidFormuleReplace2.unitPKBig = this.tolidFormuleBody[m].tolidFormuleReplace[n].unitPKBig;
										tolidFormuleReplace2.unitScaleBig = this.tolidFormuleBody[m].tolidFormuleReplace[n].unitScaleBig;
										tolidFormuleReplace2.unitTypeBig = this.tolidFormuleBody[m].tolidFormuleReplace[n].unitTypeBig;
										tolidFormuleReplace2.quan = this.tolidFormuleBody[m].tolidFormuleReplace[n].quan;
										tolidFormuleReplace2.priority = this.tolidFormuleBody[m].tolidFormuleReplace[n].priority;
										tolidFormuleReplace2.fpCode = PublicVars.fpCode;
										tolidFormuleReplace2.Insert(PublicVars.publicConString);
									}
								}
								else
								{
									// An existing body row is updated in place. Only the listed
									// columns are written, so productCode, productName,
									// productSerial and depoName keep their stored values. Text
									// columns pass through SqlText.
									DBManagement.MainAction.PublicIUD(string.Concat(new object[]
									{
										"update tolidFormuleBody set productPK = ",
										this.tolidFormuleBody[m].productPK,
										",depoPK = ",
										this.tolidFormuleBody[m].depoPK,
										",unitPK = ",
										this.tolidFormuleBody[m].unitPK,
										",unitType = '",
										SqlText(this.tolidFormuleBody[m].unitType),
										"',unitName = '",
										SqlText(this.tolidFormuleBody[m].unitName),
										"',unitScale = ",
										this.tolidFormuleBody[m].unitScale,
										",unitPKBig = ",
										this.tolidFormuleBody[m].unitPKBig,
										",unitTypeBig = '",
										SqlText(this.tolidFormuleBody[m].unitTypeBig),
										"',unitNameBig = '",
										SqlText(this.tolidFormuleBody[m].unitNameBig),
										"',unitScaleBig = ",
										this.tolidFormuleBody[m].unitScaleBig,
										",bigUnitQuantity = ",
										this.tolidFormuleBody[m].bigUnitQuantity,
										",littleUnitQuantity = ",
										this.tolidFormuleBody[m].littleUnitQuantity,
										",quan = ",
										this.tolidFormuleBody[m].quan,
										",description = '",
										SqlText(this.tolidFormuleBody[m].description),
										"' where pk = ",
										this.tolidFormuleBody[m].pk
									}));
									// Substitutes of an existing body row are handled one by one.
									// Those with pk zero are inserted under the body's own pk, and
									// the others are updated by their pk.
									for (int num5 = 0; num5 < this.tolidFormuleBody[m].tolidFormuleReplace.Count; num5++)
									{
										if (this.tolidFormuleBody[m].tolidFormuleReplace[num5].pk == 0L)
										{
											DBManagement.MainDB.TolidFormuleReplace tolidFormuleReplace3 = new DBManagement.MainDB.TolidFormuleReplace();
											tolidFormuleReplace3.Reset();
											tolidFormuleReplace3.bigUnitQuantity = this.tolidFormuleBody[m].tolidFormuleReplace[num5].bigUnitQuantity;
											tolidFormuleReplace3.bodyPK = this.tolidFormuleBody[m].pk;
											tolidFormuleReplace3.depoName = this.tolidFormuleBody[m].tolidFormuleReplace[num5].depoName;
											tolidFormuleReplace3.depoPK = this.tolidFormuleBody[m].tolidFormuleReplace[num5].depoPK;
											tolidFormuleReplace3.description = this.tolidFormuleBody[m].tolidFormuleReplace[num5].description;
											tolidFormuleReplace3.littleUnitQuantity = this.tolidFormuleBody[m].tolidFormuleReplace[num5].littleUnitQuantity;
											tolidFormuleReplace3.productCode = this.tolidFormuleBody[m].tolidFormuleReplace[num5].productCode;
											tolidFormuleReplace3.productName = this.tolidFormuleBody[m].tolidFormuleReplace[num5].productName;
											tolidFormuleReplace3.productPK = this.tolidFormuleBody[m].tolidFormuleReplace[num5].productPK;
											tolidFormuleReplace3.productSerial = this.tolidFormuleBody[m].tolidFormuleReplace[num5].productSerial;
											tolidFormuleReplace3.unitName = this.tolidFormuleBody[m].tolidFormuleReplace[num5].unitName;
											tolidFormuleReplace3.unitPK = this.tolidFormuleBody[m].tolidFormuleReplace[num5].unitPK;
											tolidFormuleReplace3.unitScale = this.tolidFormuleBody[m].tolidFormuleReplace[num5].unitScale;
											tolidFormuleReplace3.unitType = this.tolidFormuleBody[m].tolidFormuleReplace[num5].unitType;
											tolidFormuleReplace3.unitNameBig = this.tolidFormuleBody[m].tolidFormuleReplace[num5].unitNameBig;
											tolidFormuleReplace3.unitPKBig = this.tolidFormuleBody[m].tolidFormuleReplace[num5].unitPKBig;
											tolidFormuleReplace3.unitScaleBig = this.tolidFormuleBody[m].tolidFormuleReplace[num5].unitScaleBig;
											tolidFormuleReplace3.unitTypeBig = this.tolidFormuleBody[m].tolidFormuleReplace[num5].unitTypeBig;
											tolidFormuleReplace3.quan = this.tolidFormuleBody[m].tolidFormuleReplace[num5].quan;
											tolidFormuleReplace3.priority = this.tolidFormuleBody[m].tolidFormuleReplace[num5].priority;
											tolidFormuleReplace3.fpCode = PublicVars.fpCode;
											tolidFormuleReplace3.Insert(PublicVars.publicConString);
										}
										else
										{
											// Same column set as the body update, plus priority,
											// so a change in substitute order is saved.
											DBManagement.MainAction.PublicIUD(string.Concat(new object[]
											{
												"update tolidFormuleReplace set productPK = ",
												this.tolidFormuleBody[m].tolidFormuleReplace[num5].productPK,
												",depoPK = ",
												this.tolidFormuleBody[m].tolidFormuleReplace[num5].depoPK,
												",unitPK = ",
												this.tolidFormuleBody[m].tolidFormuleReplace[num5].unitPK,
												",unitType = '",
												SqlText(this.tolidFormuleBody[m].tolidFormuleReplace[num5].unitType),
												"',unitName = '",
												SqlText(this.tolidFormuleBody[m].tolidFormuleReplace[num5].unitName),
												"',unitScale = ",
												this.tolidFormuleBody[m].tolidFormuleReplace[num5].unitScale,
												",unitPKBig = ",
												this.tolidFormuleBody[m].tolidFormuleReplace[num5].unitPKBig,
												",unitTypeBig = '",
												SqlText(this.tolidFormuleBody[m].tolidFormuleReplace[num5].unitTypeBig),
												"',unitNameBig = '",
												SqlText(this.tolidFormuleBody[m].tolidFormuleReplace[num5].unitNameBig),
												"',unitScaleBig = ",
												this.tolidFormuleBody[m].tolidFormuleReplace[num5].unitScaleBig,
												",bigUnitQuantity = ",
												this.tolidFormuleBody[m].tolidFormuleReplace[num5].bigUnitQuantity,
												",littleUnitQuantity = ",
												this.tolidFormuleBody[m].tolidFormuleReplace[num5].littleUnitQuantity,
												",quan = ",
												this.tolidFormuleBody[m].tolidFormuleReplace[num5].quan,
												",description = '",
												SqlText(this.tolidFormuleBody[m].tolidFormuleReplace[num5].description),
												"',priority = ",
												this.tolidFormuleBody[m].tolidFormuleReplace[num5].priority,
												" where pk = ",
												this.tolidFormuleBody[m].tolidFormuleReplace[num5].pk
											}));
										}
									}
								}
							}
							// Reached after every body row has been processed. Status is cleared
							// and the form reloaded as in new mode.
							this.status = string.Empty;
							this.progressBar1.Visible = false;
							Class1.SuccessMessage();
							this.toolStripButton1.PerformClick();
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception from validation parsing or database calls ends up here and only
				// its message is shown. Writes already made by earlier calls are not reversed
				// here.
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Opens the list form modally with "TolidFormule" as its argument. After it closes,
		/// firstLoad is set and the rows of grid1 are renumbered.
		/// </summary>
		private void toolStripButton10_Click(object sender, EventArgs e)
		{
			FormuleList formuleList = new FormuleList("TolidFormule");
			formuleList.ShowDialog();
			this.firstLoad = true;
			this.SetRowNo();
		}

		/// <summary>
		/// Turns any value into text and doubles each single quote so it stays inside a quoted SQL
		/// literal. For example, O'Neil becomes O''Neil, and a null value gives an empty string.
		/// </summary>
		private static string SqlText(object value)
		{
			return Convert.ToString(value).Replace("'", "''");
		}
	}
}
