/*
 * A small Windows Forms dialog that creates or edits one named price in the mehler table for the
 * current fpCode, alongside a partial form class that holds static fields. The constructor stores
 * the mode and row key, Load fills the two inputs from that row, and Return moves focus from name
 * to amount to the save button. Saving checks both inputs, writes a users history row, then
 * inserts through MainDB.Mehler for "new" or runs an SQL update for "edit". It then shows the
 * success message and closes.
 */
using MainDB = Public.DBManagement.MainDB;
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Public;
using Public.DBManagement;

namespace Customization.CylaNo
{
    #region MainFormFactor

    public partial class MainFormFactor : Form
    {
        /// <summary>
        /// These static fields belong to the type, not to a form instance, so every MainFormFactor
        /// and any other code in the process share one copy of each.
        /// </summary>
        public static long imageCode = 0;
        public static string defText = string.Empty;
        public static string productName = string.Empty;
        public static string depoName = string.Empty;
        public static string takhfifValue = string.Empty;
        public static double uPrice = 0;
        public static long dPK1 = 0;
        public static double priceTypePrice = 0;
        public static double priceTypeTakhfifPercent = 0;
        public static double priceTypeTakhfifPrice = 0;
        public static long customerPK = 0;
        public static long projectPK = 0;
        /// <summary>
        /// Both DataTable fields are created once when the type is initialized, so a change to
        /// their rows or columns is seen by every reader.
        /// </summary>
        public static DataTable selectGroupProducts = new DataTable();
        public static long selectGroupProductsDefDepo = 0;
        public static DataTable shenavarTbl = new DataTable();
        public static long darkhastKharidPK = 0;
        public static long bazooPK = 0;
    }

    #endregion

    #region Mehler

    public class Mehler : Form
    {
        /// <summary>
        /// The key set by the constructor and used by both the load query and the update condition.
        /// </summary>
        long pk = 0;
        private Label label1;
        private TextBox textBox1;
        private Label label2;
        private NumericTextBox.NTextBox nTextBox1;
        private DevComponents.DotNetBar.ButtonX buttonX2;
        /// <summary>
        /// Compared exactly, and case-sensitively, with "new" and "edit" when saving.
        /// </summary>
        string status = string.Empty;
        string oldName = string.Empty;
        /// <summary>
        /// Stays 0 and empty when Load finds no row, so an edit of a missing row records "from" an
        /// empty name at 0.
        /// </summary>
        double oldPrice = 0;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// status selects insert ("new") or update ("edit"), and pk identifies the row to load and
        /// update.
        /// </summary>
        public Mehler(string status, long pk)
        {
            this.status = status;
            this.pk = pk;
            // The fields are set before the controls are built. Load only runs later, when the
            // form is shown, so it already sees pk.
            InitializeComponent();
        }

        /// <summary>
        /// KeyPreview is set, so Escape closes the form whichever control has focus.
        /// </summary>
        private void Mehler_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Return moves focus from the name to the amount, then to the save button.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.nTextBox1.Focus();
            }
        }

        /// <summary>
        /// Return moves focus to the save button, the last step of the keyboard chain.
        /// </summary>
        private void nTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.buttonX2.Focus();
            }
        }

        /// <summary>
        /// The Enter and Leave handlers of both inputs turn a field yellow while it has focus and
        /// back to white when focus leaves.
        /// </summary>
        private void textBox1_Leave(object sender, EventArgs e)
        {
            textBox1.BackColor = Color.White;
        }

        private void nTextBox1_Leave(object sender, EventArgs e)
        {
            nTextBox1.BackColor = Color.White;
        }

        private void nTextBox1_Enter(object sender, EventArgs e)
        {
            nTextBox1.BackColor = Color.Yellow;
        }

        private void textBox1_Enter(object sender, EventArgs e)
        {
            textBox1.BackColor = Color.Yellow;
        }

        private void Mehler_Load(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            // The lookup is scoped to the current fpCode. With no matching row, for example for a
            // new entry, both fields stay empty.
            dt = MainAction.PublicSelect("select * from mehler where fpCode= " + PublicVars.fpCode + " and pk=" + this.pk);
            if (dt.Rows.Count > 0)
            {
                textBox1.Text = dt.Rows[0]["name"].ToString();
                nTextBox1.Text = dt.Rows[0]["price"].ToString();
                // Keeps the loaded values so the edit history can show what the entry was before
                // the change.
                oldName = dt.Rows[0]["name"].ToString();
                oldPrice = Convert.ToDouble(dt.Rows[0]["price"]);
            }
        }

        private void buttonX2_Click(object sender, EventArgs e)
        {
            // The check uses the raw text, while the saved name is trimmed.
            if (textBox1.Text == string.Empty || nTextBox1.Text == string.Empty)
            {
                // RightAlign lays the right-to-left message text out from the right edge.
                MessageBox.Show("لطفا نام و مبلغ را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                textBox1.Focus();
                return;
            }

            // Only "new" and "edit" write anything. Any other status still reaches the success
            // message and closes the form.
            if (status == "new")
            {
                // The history row follows a fixed order: Reset, set every field, then Insert with
                // the shared connection string. The Mehler insert below follows the same order.
                MainDB.UsersHistory.Reset();
                MainDB.UsersHistory.UsersHistory_date = CommonHelpers.GetCurrentDate();
                MainDB.UsersHistory.UsersHistory_description = "ایجاد mehler | " + this.textBox1.Text.Trim() + " " + "مبلغ : " + this.nTextBox1.Text.Trim();
                MainDB.UsersHistory.UsersHistory_time = CommonHelpers.GetCurrentTime();
                MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                MainDB.UsersHistory.UsersHistory_source = "mehler";
                // The history row is written before the entry itself, so it exists even if the
                // save after it fails.
                MainDB.UsersHistory.Insert(PublicVars.publicConString);
                // No pk is set here. The new row carries only the current fpCode, name and price.
                MainDB.Mehler.Reset();
                MainDB.Mehler.Mehler_fpCode = PublicVars.fpCode;
                MainDB.Mehler.Mehler_name = textBox1.Text.Trim();
                // The stored price comes from SimpleText, while the history description uses Text.
                MainDB.Mehler.Mehler_price = Convert.ToDouble(nTextBox1.SimpleText);
                MainDB.Mehler.Insert(PublicVars.publicConString);
            }

            // Updates the row picked by the constructor's pk, and only if it still belongs to the
            // current fpCode.
            if (status == "edit")
            {
                MainDB.UsersHistory.Reset();
                MainDB.UsersHistory.UsersHistory_date = CommonHelpers.GetCurrentDate();
                // Records the values captured at load next to the new ones. For example, oldName
                // "A" at 1500 changed to "B" at 2000 gives "...از A مبلغ : 1500 به B مبلغ : 2000".
                MainDB.UsersHistory.UsersHistory_description = "ویرایش mehler | از" + this.oldName + " " + "مبلغ : " + this.oldPrice + " " + "به" + " " + this.textBox1.Text.Trim() + " " + "مبلغ : " + this.nTextBox1.Text.Trim();
                MainDB.UsersHistory.UsersHistory_time = CommonHelpers.GetCurrentTime();
                MainDB.UsersHistory.UsersHistory_userName = PublicVars.userName;
                MainDB.UsersHistory.UsersHistory_userPK = PublicVars.userPK;
                MainDB.UsersHistory.UsersHistory_fpCode = PublicVars.fpCode;
                MainDB.UsersHistory.UsersHistory_source = "mehler";
                MainDB.UsersHistory.Insert(PublicVars.publicConString);
                // The name's single quotes are doubled so a quote typed in the name stays inside
                // the SQL string literal. The price is inserted unquoted as a number, and the
                // fpCode condition keeps the update to the current fpCode's row.
                MainAction.PublicIUD("update mehler set name = '" + this.textBox1.Text.Trim().Replace("'", "''") + "',price = " + this.nTextBox1.SimpleText + " where pk = " + this.pk + " and fpCode = " + PublicVars.fpCode);
            }
            // Reached after any status once validation passes.
            CommonHelpers.SuccessMessage();
            this.Close();
        }

        /// <summary>
        /// components is disposed only when it was created and disposing is true. The base call
        /// releases the form and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tab order runs from name (2) to amount (30) to save (31), the same order as the
        /// Return chain. Every input wires KeyDown, Enter and Leave, and the form wires Load and
        /// KeyDown.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Mehler));
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.label2 = new Label();
            this.nTextBox1 = new NumericTextBox.NTextBox();
            this.buttonX2 = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.label1.Location = new Point(27, 22);
            this.label1.Name = "label1";
            this.label1.Size = new Size(55, 18);
            this.label1.TabIndex = 1;
            this.label1.Text = "Mehler";
            // 
            // textBox1
            // 
            this.textBox1.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.textBox1.Location = new Point(88, 14);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(196, 26);
            this.textBox1.TabIndex = 2;
            this.textBox1.KeyDown += new KeyEventHandler(this.textBox1_KeyDown);
            this.textBox1.Leave += new EventHandler(this.textBox1_Leave);
            this.textBox1.Enter += new EventHandler(this.textBox1_Enter);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.label2.Location = new Point(27, 61);
            this.label2.Name = "label2";
            this.label2.Size = new Size(43, 18);
            this.label2.TabIndex = 3;
            this.label2.Text = "price";
            // 
            // nTextBox1
            // 
            this.nTextBox1.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
            this.nTextBox1.ForeColor = Color.Navy;
            this.nTextBox1.Location = new Point(88, 53);
            this.nTextBox1.Name = "nTextBox1";
            this.nTextBox1.Size = new Size(137, 26);
            this.nTextBox1.TabIndex = 30;
            this.nTextBox1.TextAlign = HorizontalAlignment.Center;
            this.nTextBox1.KeyDown += new KeyEventHandler(this.nTextBox1_KeyDown);
            this.nTextBox1.Leave += new EventHandler(this.nTextBox1_Leave);
            this.nTextBox1.Enter += new EventHandler(this.nTextBox1_Enter);
            // 
            // buttonX2
            // 
            this.buttonX2.AccessibleRole = AccessibleRole.PushButton;
            this.buttonX2.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonX2.Font = new Font("B Traffic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
            this.buttonX2.Image = ((Image)(resources.GetObject("buttonX2.Image")));
            this.buttonX2.ImageFixedSize = new Size(32, 32);
            this.buttonX2.Location = new Point(88, 94);
            this.buttonX2.Name = "buttonX2";
            this.buttonX2.Size = new Size(102, 35);
            this.buttonX2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonX2.TabIndex = 31;
            this.buttonX2.Text = "ثبت";
            this.buttonX2.Click += new EventHandler(this.buttonX2_Click);
            // 
            // Mehler
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(192, 192, 255);
            this.ClientSize = new Size(301, 141);
            this.Controls.Add(this.buttonX2);
            this.Controls.Add(this.nTextBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Mehler";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Mehler";
            this.Load += new EventHandler(this.Mehler_Load);
            this.KeyDown += new KeyEventHandler(this.Mehler_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
    #endregion
}
