/*
 * Deletes a formula header together with its tolidFormuleBody and tolidFormuleReplace rows, and
 * holds the form's grid sizing, row-numbering, row-moving, focus-colour and dispose handlers.
 * Deletion runs in a fixed order: permission check, confirmation, a UsersHistory record, a check
 * against TolidDastoorHeader, then child-first deletes keyed by sanadPK1. That shared static key
 * identifies the formula throughout the delete.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Microsoft.Win32;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq.Expressions;
using DevComponents.Editors;
using NumericTextBox;
using Public;

namespace Tolid
{
    public partial class TolidFormule : Form
    {
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            // The delete goes ahead only when the access check returns exactly true; any other
            // result shows a message and stops.
            if(Public.Class1.HasAccessIUD("tolidformuledelete") != true)
            {
                MessageBox.Show("شما اجازه حذف ندارید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            // Button2 (No) is the default, so pressing Enter does not confirm deletion.
            if(MessageBox.Show("آیا مطمئن به حذف هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign) == System.Windows.Forms.DialogResult.Yes)
            {
                // Reset clears the shared history record before its fields are set and inserted.
                Public.DBManagement.MainDB.UsersHistory.Reset();
                Public.DBManagement.MainDB.UsersHistory.UsersHistory_date = Class1.GetCurrentDate();
                // radDropDownList1.SelectedItem must be non-null here, or reading its Text throws
                // before anything is deleted.
                Public.DBManagement.MainDB.UsersHistory.UsersHistory_description = "حذف فرمول ساخت " + nTextBox5.SimpleText + "-" + textBox1.Text.Trim() + " | " + textBox2.Text.Trim() + " | انبار : " + radDropDownList1.SelectedItem.Text + " | تعداد : " + nTextBox1.SimpleText + " | سربار : " + nTextBox2.SimpleText + " | حقوق : " + nTextBox3.SimpleText + " | تعداد کالاهای اصلی : " + tolidFormuleBody.Count;
                Public.DBManagement.MainDB.UsersHistory.UsersHistory_time = Class1.GetCurrentTime();
                Public.DBManagement.MainDB.UsersHistory.UsersHistory_userName = Public.PublicVars.userName;
                Public.DBManagement.MainDB.UsersHistory.UsersHistory_userPK = Public.PublicVars.userPK;
                Public.DBManagement.MainDB.UsersHistory.UsersHistory_fpCode = Public.PublicVars.fpCode;
                Public.DBManagement.MainDB.UsersHistory.UsersHistory_source = "tolidFormuleDelete";
                Public.DBManagement.MainDB.UsersHistory.Insert(Public.PublicVars.publicConString);

                DataTable ordersUsingFormula = new DataTable();
                // If any TolidDastoorHeader row has formulePK equal to sanadPK1, nothing is
                // deleted.
                ordersUsingFormula = Public.DBManagement.MainAction.PublicSelect("select * from TolidDastoorHeader where formulePK = " + sanadPK1);
                if (ordersUsingFormula.Rows.Count > 0)
                {
                    MessageBox.Show("از این فرمول در دستور تولید استفاده شده و بنابراین قابل حذف نیست", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                }
                else
                {
                    DataTable dt = new DataTable();
                    dt = Public.DBManagement.MainAction.PublicSelect("select * from tolidFormuleBody where headerPK = " + sanadPK1);
                    if (dt.Rows.Count > 0)
                    {
                        // For a formula with 3 body rows, Maximum is 3 and the loop sets Value to
                        // 0, 1 and 2, which stays within range.
                        progressBar1.Maximum = dt.Rows.Count;
                        progressBar1.Visible = true;
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            progressBar1.Value = i;
                            DataTable dt2 = new DataTable();
                            // Each body row's replacement rows are fetched by its pk so they can
                            // be deleted before the body row itself.
                            dt2 = Public.DBManagement.MainAction.PublicSelect("select * from tolidFormuleReplace where bodyPK = " + dt.Rows[i]["pk"]);
                            if (dt2.Rows.Count > 0)
                            {
                                for (int i2 = 0; i2 < dt2.Rows.Count; i2++)
                                {
                                    // Every delete also filters on the current fpCode, so a row
                                    // with a different fpCode is left in place.
                                    Public.DBManagement.MainAction.PublicIUD("delete from tolidFormulereplace where pk = " + dt2.Rows[i2]["pk"] + " and fpCode = " + Public.PublicVars.fpCode);
                                }
                            }
                            // The body row is removed only after its replacement rows, keeping
                            // child rows from outliving their parent.
                            Public.DBManagement.MainAction.PublicIUD("delete from tolidFormuleBody where pk = " + dt.Rows[i]["pk"] + " and fpCode = " + Public.PublicVars.fpCode);

                        }
                    }
                    // The header goes last, after all its body and replacement rows.
                    Public.DBManagement.MainAction.PublicIUD("delete from tolidFormuleHeader where pk = " + TolidFormule.sanadPK1 + " and fpCode = " + Public.PublicVars.fpCode);
                    progressBar1.Visible = false;
                    Class1.SuccessMessage();
                    // Running toolStripButton1's click handler continues the flow once deletion
                    // has finished.
                    toolStripButton1.PerformClick();
                }
            }
        }

        private void TolidFormule_SizeChanged(object sender, EventArgs e)
        {

            // At 1030 pixels or less both grids stop filling and keep their own column widths,
            // which lets the columns extend past the visible area.
            if(this.Width > 1030)
            {
                grid1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                grid2.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            }
            else
            {
                grid1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                grid2.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            }
            
        }

        private void grid1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Only grid1 swallows exceptions from SetRowNo; grid2's handlers let SetRowNo2
            // exceptions propagate.
            try
            {
                SetRowNo();
            }
            catch
            {
            }
        }
        private void grid2_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            SetRowNo2();
        }
        /// <summary>
        /// Sorting by header click reorders rows, so row numbers are recomputed.
        /// </summary>
        private void grid1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            SetRowNo();
        }
        private void grid2_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            SetRowNo2();
        }

        /// <summary>
        /// Moving rows is done by moveUp2 and moveDown2.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            moveUp2();
        }

        private void toolStripButton9_Click(object sender, EventArgs e)
        {
            moveDown2();
        }

        /// <summary>
        /// The yellow background marks the focused list and is reset to white on Leave.
        /// </summary>
        private void radDropDownList1_Enter(object sender, EventArgs e)
        {
            radDropDownList1.BackColor = Color.Yellow;
        }

        private void radDropDownList1_Leave(object sender, EventArgs e)
        {
            radDropDownList1.BackColor = Color.White;
        }

        private void grid2_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // wichFocus2 changes only when a product2 cell is entered; other columns keep its
            // previous value.
            if(grid2.Columns[e.ColumnIndex].Name == "product2")
            {
                wichFocus2 = "product2";
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose, not during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
