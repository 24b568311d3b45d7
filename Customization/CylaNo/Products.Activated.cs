/*
 * Applies, when the product form regains focus, requests that other code leaves in static fields
 * of Products and in the instance field wichCom. Products_Activated handles them in order: a
 * pending save, a width and length pattern copy, a motor, haml or box product label, picked
 * account codes, and reselection of a grid row. It then resets doSave, bazooProductPK and dPK, and
 * resets cylaNoProductPK in edit mode, so a later activation does not repeat that work.
 * buttonX1_Click_1 sets wichCom before it opens the modal picker, which ties the picker to the row
 * of code boxes that activation fills. GetPatternFromOtherProduct copies width and length rows
 * between products in the current fpCode. The kol MouseEnter handlers read account PKs back from
 * the boxes' Tag values to show their descriptions.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Excel = Microsoft.Office.Interop.Excel;
using Public;
using MainAction = Public.DBManagement.MainAction;
using MainDB = Public.DBManagement.MainDB;
using System;
using System.Data;
using System.Windows.Forms;
namespace Customization.CylaNo
{
	public partial class Products : Form
	{
		/// <summary>
		/// Makes the first grid row whose pk cell text equals productPK's text selected and
		/// current. The match compares strings, so a pk of 42 matches only the text "42". If no row
		/// matches, the grid is left as it was.
		/// </summary>
		private void GotoSpecificProduct(long productPK)
		{
			for (int i = 0; i < this.grid1.Rows.Count; i++)
			{
				if (this.grid1.Rows[i].Cells["pk"].Value.ToString() == productPK.ToString())
				{
					this.grid1.Rows[i].IsSelected = true;
					this.grid1.Rows[i].IsCurrent = true;
					// Returning here stops at the first match, so a later row with the same pk is
					// never selected.
					return;
				}
			}
		}
		/// <summary>
		/// Returns one more than the highest revisionCode stored for productPK in the current
		/// fpCode, or 1 when there is none. For example, stored revisions 1, 2 and 5 give a max of
		/// 5, so the result is 6.
		/// </summary>
		private static long GetMaxRevisionCode(long productPK)
		{
			long result = 0L;
			DataTable dataTable = new DataTable();
			dataTable = MainAction.PublicSelect(string.Concat(new object[]
			{
				"select max (revisionCode) as maxNum from CylaNoProductsOrders where productPK = ",
				productPK,
				" and fpCode = ",
				PublicVars.fpCode
			}));
			// With no matching rows MAX yields NULL, and Convert.ToInt64 of DBNull throws. A
			// missing row makes Rows[0] throw. Both cases land in the catch and give 1, as does
			// any other conversion failure.
			try
			{
				result = Convert.ToInt64(dataTable.Rows[0]["maxNum"]);
				result += 1L;
			}
			catch
			{
				result = 1L;
			}
			return result;
		}
		private void label7_Click(object sender, EventArgs e)
		{
		}
		private void buttonX1_Click(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Marks the first (foroosh) posting row as the picker's target and then shows CodesSelect
		/// modally. ShowDialog blocks until the picker closes. When this form is activated again,
		/// Products_Activated fills txtkol1 through txtTafsili4_1 from Products.kolPK through
		/// tafsili4PK.
		/// </summary>
		private void buttonX1_Click_1(object sender, EventArgs e)
		{
			this.wichCom = "foroosh";
			new CodesSelect("Products").ShowDialog();
		}
		/// <summary>
		/// Copies the width and length rows of the product held in Products.cylaNoProductPK onto
		/// the product in the grid's current row. It copies only when the target has neither widths
		/// nor lengths yet in this fpCode, so existing patterns are never merged or duplicated.
		/// </summary>
		private void GetPatternFromOtherProduct()
		{
			// flag turns true if the target already has any width row or any length row; either
			// table alone is enough to block the copy.
			bool flag = false;
			DataTable dataTable = new DataTable();
			// The target product is the grid's current row, found through its index. The source
			// product is Products.cylaNoProductPK.
			dataTable = MainAction.PublicSelect(string.Concat(new object[]
			{
				"select * from cylaNoWidth where productPK = ",
				this.grid1.Rows[this.grid1.CurrentRow.Index].Cells["pk"].Value,
				" and fpCode = ",
				PublicVars.fpCode
			}));
			if (dataTable.Rows.Count >= 1)
			{
				flag = true;
			}
			dataTable = MainAction.PublicSelect(string.Concat(new object[]
			{
				"select * from cylaNoLength where productPK = ",
				this.grid1.Rows[this.grid1.CurrentRow.Index].Cells["pk"].Value,
				" and fpCode = ",
				PublicVars.fpCode
			}));
			if (dataTable.Rows.Count >= 1)
			{
				flag = true;
			}
			if (flag)
			{
				// Clearing the source PK here stops the refusal message from coming back at the
				// next activation.
				Products.cylaNoProductPK = 0L;
				MessageBox.Show(string.Concat(new object[]
				{
					"برای کالای ",
					Environment.NewLine,
					this.grid1.Rows[this.grid1.CurrentRow.Index].Cells["name"].Value,
					Environment.NewLine,
					" قبلا ابعاد درج  شده است "
				}), "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
			}
			else
			{
				// One history entry is written before any rows are copied. It records the source
				// and target product names, the current user and the fpCode under the source
				// "products". If a later insert fails, the entry has already been stored.
				MainDB.UsersHistory.Reset();
				MainDB.UsersHistory.UsersHistory_date = CommonHelpers.GetCurrentDate();
				MainDB.UsersHistory.UsersHistory_description = string.Concat(new object[]
				{
					"الگو گیری ابعاد کالا از  ",
					CommonHelpers.GetProductName(Products.cylaNoProductPK),
					"به کالای ",
					this.grid1.Rows[this.grid1.CurrentRow.Index].Cells["name"].Value
				});
				MainDB.UsersHistory.UsersHistory_time = CommonHelpers.GetCurrentTime();
				MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
				MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
				MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
				MainDB.UsersHistory.UsersHistory_source = "products";
				MainDB.UsersHistory.Insert(PublicVars.publicConString);
				// Widths are copied row by row. Each copy keeps the source's order, width text and
				// widthNum; productPK becomes the target's PK and fpCode stays the current one.
				dataTable = MainAction.PublicSelect(string.Concat(new object[]
				{
					"select * from cylaNoWidth where productPK = ",
					Products.cylaNoProductPK,
					" and fpCode = ",
					PublicVars.fpCode
				}));
				if (dataTable.Rows.Count >= 1)
				{
					for (int i = 0; i < dataTable.Rows.Count; i++)
					{
						// The same MainDB.CylaNoWidth object is filled again for every row, so
						// Reset comes first in each pass.
						MainDB.CylaNoWidth.Reset();
						MainDB.CylaNoWidth.CylaNoWidth_fpCode = PublicVars.fpCode;
						MainDB.CylaNoWidth.CylaNoWidth_order = Convert.ToInt64(dataTable.Rows[i]["order"]);
						MainDB.CylaNoWidth.CylaNoWidth_productPK = Convert.ToInt64(this.grid1.Rows[this.grid1.CurrentRow.Index].Cells["pk"].Value);
						MainDB.CylaNoWidth.CylaNoWidth_width = dataTable.Rows[i]["width"].ToString();
						MainDB.CylaNoWidth.CylaNoWidth_widthNum = Convert.ToDouble(dataTable.Rows[i]["widthNum"]);
						MainDB.CylaNoWidth.Insert(PublicVars.publicConString);
					}
				}
				// Lengths are copied the same way, using length and lengthNum. They are copied
				// even when the source product had no widths, and in that case the target ends up
				// with lengths only.
				dataTable = MainAction.PublicSelect(string.Concat(new object[]
				{
					"select * from cylaNoLength where productPK = ",
					Products.cylaNoProductPK,
					" and fpCode = ",
					PublicVars.fpCode
				}));
				if (dataTable.Rows.Count >= 1)
				{
					for (int i = 0; i < dataTable.Rows.Count; i++)
					{
						// Like the width loop, the shared MainDB.CylaNoLength object is reset
						// before each row's fields are set and inserted.
						MainDB.CylaNoLength.Reset();
						MainDB.CylaNoLength.CylaNoLength_fpCode = PublicVars.fpCode;
						MainDB.CylaNoLength.CylaNoLength_order = Convert.ToInt64(dataTable.Rows[i]["order"]);
						MainDB.CylaNoLength.CylaNoLength_productPK = Convert.ToInt64(this.grid1.Rows[this.grid1.CurrentRow.Index].Cells["pk"].Value);
						MainDB.CylaNoLength.CylaNoLength_length = dataTable.Rows[i]["length"].ToString();
						MainDB.CylaNoLength.CylaNoLength_lengthNum = Convert.ToDouble(dataTable.Rows[i]["lengthNum"]);
						MainDB.CylaNoLength.Insert(PublicVars.publicConString);
					}
				}
			}
		}
		/// <summary>
		/// Runs on every activation of the form, including the return from a modal dialog such as
		/// CodesSelect. The steps run in a fixed order: a pending save, a pattern copy, the bazoo
		/// product label, picked account codes, then row reselection. Any exception is caught and
		/// its message is shown, so a failure in one step skips the later steps for that
		/// activation.
		/// </summary>
		private void Products_Activated(object sender, EventArgs e)
		{
			try
			{
				// doSave is cleared before the click, so the save runs once per request even if
				// the click leads to another activation.
				if (Products.doSave)
				{
					Products.doSave = false;
					this.toolStripButton2.PerformClick();
				}
				// The pattern copy runs only in edit mode. Outside edit mode cylaNoProductPK keeps
				// its value, and the copy happens at a later activation once the form is in edit
				// mode.
				if (this.status == "edit")
				{
					if (Products.cylaNoProductPK > 0L)
					{
						this.GetPatternFromOtherProduct();
						Products.cylaNoProductPK = 0L;
					}
				}
				// wichProduct chooses which of the three labels gets the bazoo product; the label
				// shows the product name and its Tag holds the PK. For any other wichProduct value
				// no label changes, but bazooProductPK is still cleared.
				if (Products.bazooProductPK != 0L)
				{
					if (Products.wichProduct == "motor")
					{
						this.label207.Text = CommonHelpers.GetProductName(Products.bazooProductPK);
						this.label207.Tag = Products.bazooProductPK;
					}
					if (Products.wichProduct == "haml")
					{
						this.label208.Text = CommonHelpers.GetProductName(Products.bazooProductPK);
						this.label208.Tag = Products.bazooProductPK;
					}
					if (Products.wichProduct == "box")
					{
						this.label209.Text = CommonHelpers.GetProductName(Products.bazooProductPK);
						this.label209.Tag = Products.bazooProductPK;
					}
					Products.bazooProductPK = 0L;
				}
				// wichCom records which posting row opened the code picker, for example "foroosh"
				// in buttonX1_Click_1. The twelve blocks differ only in the suffix of the text
				// boxes they fill. The Tag of each box holds the PK, and the hover handlers read
				// that PK back. wichCom is reset after these blocks, so a later activation does
				// not rewrite the same row again.
				if (this.wichCom == "foroosh")
				{
					this.txtkol1.Text = CommonHelpers.GetKolCode(Products.kolPK, PublicVars.fpCode);
					this.txtMoeen1.Text = CommonHelpers.GetMoeenCode(Products.moeenPK, PublicVars.fpCode);
					this.txtTafsili1_1.Text = CommonHelpers.GetTafsili1Code(Products.tafsili1PK, PublicVars.fpCode);
					this.txtTafsili2_1.Text = CommonHelpers.GetTafsili2Code(Products.tafsili2PK, PublicVars.fpCode);
					this.txtTafsili3_1.Text = CommonHelpers.GetTafsili3Code(Products.tafsili3PK, PublicVars.fpCode);
					this.txtTafsili4_1.Text = CommonHelpers.GetTafsili4Code(Products.tafsili4PK, PublicVars.fpCode);
					this.txtkol1.Tag = Products.kolPK.ToString();
					this.txtMoeen1.Tag = Products.moeenPK.ToString();
					this.txtTafsili1_1.Tag = Products.tafsili1PK.ToString();
					this.txtTafsili2_1.Tag = Products.tafsili2PK.ToString();
					this.txtTafsili3_1.Tag = Products.tafsili3PK.ToString();
					this.txtTafsili4_1.Tag = Products.tafsili4PK.ToString();
				}
				// This block sets Tag before Text, while the other blocks set Text first. The
				// values written are the same in either order.
				if (this.wichCom == "bforoosh")
				{
					this.txtkol2.Tag = Products.kolPK.ToString();
					this.txtMoeen2.Tag = Products.moeenPK.ToString();
					this.txtTafsili1_2.Tag = Products.tafsili1PK.ToString();
					this.txtTafsili2_2.Tag = Products.tafsili2PK.ToString();
					this.txtTafsili3_2.Tag = Products.tafsili3PK.ToString();
					this.txtTafsili4_2.Tag = Products.tafsili4PK.ToString();
					this.txtkol2.Text = CommonHelpers.GetKolCode(Products.kolPK, PublicVars.fpCode);
					this.txtMoeen2.Text = CommonHelpers.GetMoeenCode(Products.moeenPK, PublicVars.fpCode);
					this.txtTafsili1_2.Text = CommonHelpers.GetTafsili1Code(Products.tafsili1PK, PublicVars.fpCode);
					this.txtTafsili2_2.Text = CommonHelpers.GetTafsili2Code(Products.tafsili2PK, PublicVars.fpCode);
					this.txtTafsili3_2.Text = CommonHelpers.GetTafsili3Code(Products.tafsili3PK, PublicVars.fpCode);
					this.txtTafsili4_2.Text = CommonHelpers.GetTafsili4Code(Products.tafsili4PK, PublicVars.fpCode);
				}
				if (this.wichCom == "kharid")
				{
					this.txtkol3.Text = CommonHelpers.GetKolCode(Products.kolPK, PublicVars.fpCode);
					this.txtMoeen3.Text = CommonHelpers.GetMoeenCode(Products.moeenPK, PublicVars.fpCode);
					this.txtTafsili1_3.Text = CommonHelpers.GetTafsili1Code(Products.tafsili1PK, PublicVars.fpCode);
					this.txtTafsili2_3.Text = CommonHelpers.GetTafsili2Code(Products.tafsili2PK, PublicVars.fpCode);
					this.txtTafsili3_3.Text = CommonHelpers.GetTafsili3Code(Products.tafsili3PK, PublicVars.fpCode);
					this.txtTafsili4_3.Text = CommonHelpers.GetTafsili4Code(Products.tafsili4PK, PublicVars.fpCode);
					this.txtkol3.Tag = Products.kolPK.ToString();
					this.txtMoeen3.Tag = Products.moeenPK.ToString();
					this.txtTafsili1_3.Tag = Products.tafsili1PK.ToString();
					this.txtTafsili2_3.Tag = Products.tafsili2PK.ToString();
					this.txtTafsili3_3.Tag = Products.tafsili3PK.ToString();
					this.txtTafsili4_3.Tag = Products.tafsili4PK.ToString();
				}
				if (this.wichCom == "bkharid")
				{
					this.txtkol4.Text = CommonHelpers.GetKolCode(Products.kolPK, PublicVars.fpCode);
					this.txtMoeen4.Text = CommonHelpers.GetMoeenCode(Products.moeenPK, PublicVars.fpCode);
					this.txtTafsili1_4.Text = CommonHelpers.GetTafsili1Code(Products.tafsili1PK, PublicVars.fpCode);
					this.txtTafsili2_4.Text = CommonHelpers.GetTafsili2Code(Products.tafsili2PK, PublicVars.fpCode);
					this.txtTafsili3_4.Text = CommonHelpers.GetTafsili3Code(Products.tafsili3PK, PublicVars.fpCode);
					this.txtTafsili4_4.Text = CommonHelpers.GetTafsili4Code(Products.tafsili4PK, PublicVars.fpCode);
					this.txtkol4.Tag = Products.kolPK.ToString();
					this.txtMoeen4.Tag = Products.moeenPK.ToString();
					this.txtTafsili1_4.Tag = Products.tafsili1PK.ToString();
					this.txtTafsili2_4.Tag = Products.tafsili2PK.ToString();
					this.txtTafsili3_4.Tag = Products.tafsili3PK.ToString();
					this.txtTafsili4_4.Tag = Products.tafsili4PK.ToString();
				}
				if (this.wichCom == "tforoosh")
				{
					this.txtkol5.Text = CommonHelpers.GetKolCode(Products.kolPK, PublicVars.fpCode);
					this.txtMoeen5.Text = CommonHelpers.GetMoeenCode(Products.moeenPK, PublicVars.fpCode);
					this.txtTafsili1_5.Text = CommonHelpers.GetTafsili1Code(Products.tafsili1PK, PublicVars.fpCode);
					this.txtTafsili2_5.Text = CommonHelpers.GetTafsili2Code(Products.tafsili2PK, PublicVars.fpCode);
					this.txtTafsili3_5.Text = CommonHelpers.GetTafsili3Code(Products.tafsili3PK, PublicVars.fpCode);
					this.txtTafsili4_5.Text = CommonHelpers.GetTafsili4Code(Products.tafsili4PK, PublicVars.fpCode);
					this.txtkol5.Tag = Products.kolPK.ToString();
					this.txtMoeen5.Tag = Products.moeenPK.ToString();
					this.txtTafsili1_5.Tag = Products.tafsili1PK.ToString();
					this.txtTafsili2_5.Tag = Products.tafsili2PK.ToString();
					this.txtTafsili3_5.Tag = Products.tafsili3PK.ToString();
					this.txtTafsili4_5.Tag = Products.tafsili4PK.ToString();
				}
				if (this.wichCom == "tbforoosh")
				{
					this.txtkol6.Text = CommonHelpers.GetKolCode(Products.kolPK, PublicVars.fpCode);
					this.txtMoeen6.Text = CommonHelpers.GetMoeenCode(Products.moeenPK, PublicVars.fpCode);
					this.txtTafsili1_6.Text = CommonHelpers.GetTafsili1Code(Products.tafsili1PK, PublicVars.fpCode);
					this.txtTafsili2_6.Text = CommonHelpers.GetTafsili2Code(Products.tafsili2PK, PublicVars.fpCode);
					this.txtTafsili3_6.Text = CommonHelpers.GetTafsili3Code(Products.tafsili3PK, PublicVars.fpCode);
					this.txtTafsili4_6.Text = CommonHelpers.GetTafsili4Code(Products.tafsili4PK, PublicVars.fpCode);
					this.txtkol6.Tag = Products.kolPK.ToString();
					this.txtMoeen6.Tag = Products.moeenPK.ToString();
					this.txtTafsili1_6.Tag = Products.tafsili1PK.ToString();
					this.txtTafsili2_6.Tag = Products.tafsili2PK.ToString();
					this.txtTafsili3_6.Tag = Products.tafsili3PK.ToString();
					this.txtTafsili4_6.Tag = Products.tafsili4PK.ToString();
				}
				if (this.wichCom == "tkharid")
				{
					this.txtkol7.Text = CommonHelpers.GetKolCode(Products.kolPK, PublicVars.fpCode);
					this.txtMoeen7.Text = CommonHelpers.GetMoeenCode(Products.moeenPK, PublicVars.fpCode);
					this.txtTafsili1_7.Text = CommonHelpers.GetTafsili1Code(Products.tafsili1PK, PublicVars.fpCode);
					this.txtTafsili2_7.Text = CommonHelpers.GetTafsili2Code(Products.tafsili2PK, PublicVars.fpCode);
					this.txtTafsili3_7.Text = CommonHelpers.GetTafsili3Code(Products.tafsili3PK, PublicVars.fpCode);
					this.txtTafsili4_7.Text = CommonHelpers.GetTafsili4Code(Products.tafsili4PK, PublicVars.fpCode);
					this.txtkol7.Tag = Products.kolPK.ToString();
					this.txtMoeen7.Tag = Products.moeenPK.ToString();
					this.txtTafsili1_7.Tag = Products.tafsili1PK.ToString();
					this.txtTafsili2_7.Tag = Products.tafsili2PK.ToString();
					this.txtTafsili3_7.Tag = Products.tafsili3PK.ToString();
					this.txtTafsili4_7.Tag = Products.tafsili4PK.ToString();
				}
				if (this.wichCom == "tbkharid")
				{
					this.txtkol8.Text = CommonHelpers.GetKolCode(Products.kolPK, PublicVars.fpCode);
					this.txtMoeen8.Text = CommonHelpers.GetMoeenCode(Products.moeenPK, PublicVars.fpCode);
					this.txtTafsili1_8.Text = CommonHelpers.GetTafsili1Code(Products.tafsili1PK, PublicVars.fpCode);
					this.txtTafsili2_8.Text = CommonHelpers.GetTafsili2Code(Products.tafsili2PK, PublicVars.fpCode);
					this.txtTafsili3_8.Text = CommonHelpers.GetTafsili3Code(Products.tafsili3PK, PublicVars.fpCode);
					this.txtTafsili4_8.Text = CommonHelpers.GetTafsili4Code(Products.tafsili4PK, PublicVars.fpCode);
					this.txtkol8.Tag = Products.kolPK.ToString();
					this.txtMoeen8.Tag = Products.moeenPK.ToString();
					this.txtTafsili1_8.Tag = Products.tafsili1PK.ToString();
					this.txtTafsili2_8.Tag = Products.tafsili2PK.ToString();
					this.txtTafsili3_8.Tag = Products.tafsili3PK.ToString();
					this.txtTafsili4_8.Tag = Products.tafsili4PK.ToString();
				}
				if (this.wichCom == "afforoosh")
				{
					this.txtkol9.Text = CommonHelpers.GetKolCode(Products.kolPK, PublicVars.fpCode);
					this.txtMoeen9.Text = CommonHelpers.GetMoeenCode(Products.moeenPK, PublicVars.fpCode);
					this.txtTafsili1_9.Text = CommonHelpers.GetTafsili1Code(Products.tafsili1PK, PublicVars.fpCode);
					this.txtTafsili2_9.Text = CommonHelpers.GetTafsili2Code(Products.tafsili2PK, PublicVars.fpCode);
					this.txtTafsili3_9.Text = CommonHelpers.GetTafsili3Code(Products.tafsili3PK, PublicVars.fpCode);
					this.txtTafsili4_9.Text = CommonHelpers.GetTafsili4Code(Products.tafsili4PK, PublicVars.fpCode);
					this.txtkol9.Tag = Products.kolPK.ToString();
					this.txtMoeen9.Tag = Products.moeenPK.ToString();
					this.txtTafsili1_9.Tag = Products.tafsili1PK.ToString();
					this.txtTafsili2_9.Tag = Products.tafsili2PK.ToString();
					this.txtTafsili3_9.Tag = Products.tafsili3PK.ToString();
					this.txtTafsili4_9.Tag = Products.tafsili4PK.ToString();
				}
				if (this.wichCom == "afbforoosh")
				{
					this.txtkol10.Text = CommonHelpers.GetKolCode(Products.kolPK, PublicVars.fpCode);
					this.txtMoeen10.Text = CommonHelpers.GetMoeenCode(Products.moeenPK, PublicVars.fpCode);
					this.txtTafsili1_10.Text = CommonHelpers.GetTafsili1Code(Products.tafsili1PK, PublicVars.fpCode);
					this.txtTafsili2_10.Text = CommonHelpers.GetTafsili2Code(Products.tafsili2PK, PublicVars.fpCode);
					this.txtTafsili3_10.Text = CommonHelpers.GetTafsili3Code(Products.tafsili3PK, PublicVars.fpCode);
					this.txtTafsili4_10.Text = CommonHelpers.GetTafsili4Code(Products.tafsili4PK, PublicVars.fpCode);
					this.txtkol10.Tag = Products.kolPK.ToString();
					this.txtMoeen10.Tag = Products.moeenPK.ToString();
					this.txtTafsili1_10.Tag = Products.tafsili1PK.ToString();
					this.txtTafsili2_10.Tag = Products.tafsili2PK.ToString();
					this.txtTafsili3_10.Tag = Products.tafsili3PK.ToString();
					this.txtTafsili4_10.Tag = Products.tafsili4PK.ToString();
				}
				if (this.wichCom == "afkharid")
				{
					this.txtkol11.Text = CommonHelpers.GetKolCode(Products.kolPK, PublicVars.fpCode);
					this.txtMoeen11.Text = CommonHelpers.GetMoeenCode(Products.moeenPK, PublicVars.fpCode);
					this.txtTafsili1_11.Text = CommonHelpers.GetTafsili1Code(Products.tafsili1PK, PublicVars.fpCode);
					this.txtTafsili2_11.Text = CommonHelpers.GetTafsili2Code(Products.tafsili2PK, PublicVars.fpCode);
					this.txtTafsili3_11.Text = CommonHelpers.GetTafsili3Code(Products.tafsili3PK, PublicVars.fpCode);
					this.txtTafsili4_11.Text = CommonHelpers.GetTafsili4Code(Products.tafsili4PK, PublicVars.fpCode);
					this.txtkol11.Tag = Products.kolPK.ToString();
					this.txtMoeen11.Tag = Products.moeenPK.ToString();
					this.txtTafsili1_11.Tag = Products.tafsili1PK.ToString();
					this.txtTafsili2_11.Tag = Products.tafsili2PK.ToString();
					this.txtTafsili3_11.Tag = Products.tafsili3PK.ToString();
					this.txtTafsili4_11.Tag = Products.tafsili4PK.ToString();
				}
				if (this.wichCom == "afbkharid")
				{
					this.txtkol12.Text = CommonHelpers.GetKolCode(Products.kolPK, PublicVars.fpCode);
					this.txtMoeen12.Text = CommonHelpers.GetMoeenCode(Products.moeenPK, PublicVars.fpCode);
					this.txtTafsili1_12.Text = CommonHelpers.GetTafsili1Code(Products.tafsili1PK, PublicVars.fpCode);
					this.txtTafsili2_12.Text = CommonHelpers.GetTafsili2Code(Products.tafsili2PK, PublicVars.fpCode);
					this.txtTafsili3_12.Text = CommonHelpers.GetTafsili3Code(Products.tafsili3PK, PublicVars.fpCode);
					this.txtTafsili4_12.Text = CommonHelpers.GetTafsili4Code(Products.tafsili4PK, PublicVars.fpCode);
					this.txtkol12.Tag = Products.kolPK.ToString();
					this.txtMoeen12.Tag = Products.moeenPK.ToString();
					this.txtTafsili1_12.Tag = Products.tafsili1PK.ToString();
					this.txtTafsili2_12.Tag = Products.tafsili2PK.ToString();
					this.txtTafsili3_12.Tag = Products.tafsili3PK.ToString();
					this.txtTafsili4_12.Tag = Products.tafsili4PK.ToString();
				}
				this.wichCom = "";
				// dPK asks for a product to be reselected. The first grid row whose pk equals dPK
				// becomes current and selected, its name cell is selected, and beNew is set to
				// false. If no row matches, beNew is left unchanged, and dPK is still cleared.
				if (Products.dPK > 0L)
				{
					for (int i = 0; i < this.grid1.Rows.Count; i++)
					{
						// This check compares numbers, unlike GotoSpecificProduct. A pk cell that
						// cannot be converted throws and ends the activation through the catch.
						if (Convert.ToInt64(this.grid1.Rows[i].Cells["pk"].Value) == Products.dPK)
						{
							Products.beNew = false;
							// The grid is given selection and focus both before and after the
							// current row changes, so it ends up focused on the chosen row.
							this.grid1.Select();
							this.grid1.Focus();
							this.grid1.Rows[i].IsCurrent = true;
							this.grid1.Rows[i].IsSelected = true;
							this.grid1.Rows[i].Cells["name"].IsSelected = true;
							this.grid1.Select();
							this.grid1.Focus();
							break;
						}
					}
					Products.dPK = 0L;
				}
			}
			catch (Exception ex)
			{
				// Only the message is shown. Requests that were not reached, such as wichCom or
				// dPK, stay set and are tried again at the next activation.
				MessageBox.Show(ex.Message);
			}
		}
		/// <summary>
		/// Shows the description of the kol account whose PK is in txtkol4.Tag, both in label7 and
		/// as a gray tooltip, which fetches the description twice. Convert.ToInt64 turns a null Tag
		/// into 0 before the lookup.
		/// </summary>
		private void txtkol4_MouseEnter(object sender, EventArgs e)
		{
			this.label7.Text = CommonHelpers.GetKolDescription(Convert.ToInt64(this.txtkol4.Tag), PublicVars.fpCode);
			// The tooltip is set again on every hover, so it follows the PK that
			// Products_Activated last stored in the Tag.
			this.superTooltip1.SetSuperTooltip(this.txtkol4, new SuperTooltipInfo("شرح حساب :", "", CommonHelpers.GetKolDescription(Convert.ToInt64(this.txtkol4.Tag), PublicVars.fpCode), null, null, eTooltipColor.Gray));
		}
		/// <summary>
		/// Works like txtkol4_MouseEnter for txtkol3, the box that Products_Activated fills when
		/// wichCom is "kharid".
		/// </summary>
		private void txtkol3_MouseEnter(object sender, EventArgs e)
		{
			this.label7.Text = CommonHelpers.GetKolDescription(Convert.ToInt64(this.txtkol3.Tag), PublicVars.fpCode);
			this.superTooltip1.SetSuperTooltip(this.txtkol3, new SuperTooltipInfo("شرح حساب :", "", CommonHelpers.GetKolDescription(Convert.ToInt64(this.txtkol3.Tag), PublicVars.fpCode), null, null, eTooltipColor.Gray));
		}
		/// <summary>
		/// Works like txtkol4_MouseEnter for txtkol2, the box that Products_Activated fills when
		/// wichCom is "bforoosh".
		/// </summary>
		private void txtkol2_MouseEnter(object sender, EventArgs e)
		{
			this.label7.Text = CommonHelpers.GetKolDescription(Convert.ToInt64(this.txtkol2.Tag), PublicVars.fpCode);
			this.superTooltip1.SetSuperTooltip(this.txtkol2, new SuperTooltipInfo("شرح حساب :", "", CommonHelpers.GetKolDescription(Convert.ToInt64(this.txtkol2.Tag), PublicVars.fpCode), null, null, eTooltipColor.Gray));
		}
		/// <summary>
		/// Works like txtkol4_MouseEnter for txtkol1, the box that Products_Activated fills when
		/// wichCom is "foroosh", which buttonX1_Click_1 sets.
		/// </summary>
		private void txtkol1_MouseEnter(object sender, EventArgs e)
		{
			this.label7.Text = CommonHelpers.GetKolDescription(Convert.ToInt64(this.txtkol1.Tag), PublicVars.fpCode);
			this.superTooltip1.SetSuperTooltip(this.txtkol1, new SuperTooltipInfo("شرح حساب :", "", CommonHelpers.GetKolDescription(Convert.ToInt64(this.txtkol1.Tag), PublicVars.fpCode), null, null, eTooltipColor.Gray));
		}
	}
}
