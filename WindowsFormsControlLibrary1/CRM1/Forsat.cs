/*
 * Keeps a list of sales opportunities in CRMForsat and lets the user add, edit and delete them.
 * The constructor only builds the layout, so the contact list and the grid stay empty until
 * GetInfoLoad is called. GetInfoLoad resets the boxes, loads a row when editing and refreshes the
 * grid. Double-clicking a grid row calls it in edit mode. Saving inserts or updates according to
 * status, and saving or deleting then reloads the form in new mode.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1.CRM1
{
    /// <summary>Sales opportunities (CRMForsat): a contact, a title, an estimated amount, a day and a note; new, edit (double-click in the list) and delete.</summary>
    public class Forsat : UserControl
    {
        readonly ComboBox comboBox1;
        readonly TextBox textBox1, textBox2;
        readonly NumericUpDown numericUpDown1;
        readonly Calendar calendar1;
        readonly Button buttonX1, buttonX2;
        readonly DataGridView grid1;
        /// <summary>
        /// status and pk hold what is being edited: "new" with pk 0 makes a save insert, and "edit"
        /// with a grid row's pk makes a save update that row and lets delete run.
        /// </summary>
        string status = "new";
        long pk;

        public Forsat()
        {
            TableLayoutPanel panel1 = new TableLayoutPanel { Dock = DockStyle.Top, Height = 230, ColumnCount = 2 };
            comboBox1 = new ComboBox { Name = "comboBox1", Width = 300, DropDownStyle = ComboBoxStyle.DropDownList };
            textBox1 = new TextBox { Name = "textBox1", Width = 300 };
            // Amounts run from 0 up to 10^12.
            numericUpDown1 = new NumericUpDown { Name = "numericUpDown1", Width = 200, Maximum = 1000000000000M };
            calendar1 = new Calendar { Name = "calendar1", Width = 250 };
            textBox2 = new TextBox { Name = "textBox2", Width = 300, Height = 50, Multiline = true };
            buttonX1 = new Button { Name = "buttonX1", Text = "ثبت", Width = 100 };
            buttonX2 = new Button { Name = "buttonX2", Text = "حذف", Width = 100 };
            string[] captions = { "مخاطب", "عنوان", "مبلغ", "تاریخ", "توضیحات" };
            Control[] boxes = { comboBox1, textBox1, numericUpDown1, calendar1, textBox2 };
            for (int i = 0; i < boxes.Length; i++)
            {
                panel1.Controls.Add(new Label { Text = captions[i], AutoSize = true }, 0, i);
                panel1.Controls.Add(boxes[i], 1, i);
            }
            panel1.Controls.Add(buttonX1, 0, 5);
            panel1.Controls.Add(buttonX2, 1, 5);
            grid1 = new DataGridView { Name = "grid1", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            // The pk column stays in the bound table because the double-click handler reads it, so
            // it is only hidden after each binding.
            grid1.DataBindingComplete += (s, e) => { if (grid1.Columns.Contains("pk")) { grid1.Columns["pk"].Visible = false; } };
            buttonX1.Click += buttonX1_Click;
            buttonX2.Click += buttonX2_Click;
            // A header double-click gives RowIndex -1, so it is ignored.
            grid1.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) GetInfoLoad("edit", Convert.ToInt64(grid1["pk", e.RowIndex].Value)); };
            // The Fill grid is added before the Top panel, so the panel takes the top and the grid
            // fills only the space left below it.
            Controls.Add(grid1);
            Controls.Add(panel1);
        }

        /// <summary>status "new" clears the boxes for a new opportunity; "edit" loads opportunity pk.</summary>
        public void GetInfoLoad(string status, long pk)
        {
            this.status = status;
            this.pk = pk;
            comboBox1.DisplayMember = "name";
            comboBox1.ValueMember = "pk";
            // The list holds contacts of the current fpCode plus leads of any fpCode, and leaves
            // out pk 0.
            comboBox1.DataSource = MainAction.PublicSelectParams("select pk, trim(ifnull(HAFamily, '') || ' ' || ifnull(HAName, '') || ' ' || ifnull(HOName, '')) as name from contacts where pk <> 0 and (fpCode = @fp or type = 'lead') order by HAFamily, HAName, HOName", "@fp", PublicVars.fpCode);
            // Nothing is preselected after binding, so a save is refused until a contact is
            // picked.
            comboBox1.SelectedIndex = -1;
            textBox1.Text = textBox2.Text = string.Empty;
            numericUpDown1.Value = 0;
            calendar1.SetDate(Class1.GetCurrentDate());
            // The row is read in either mode but is used only in edit mode, and only when it
            // exists.
            DataTable dt = MainAction.PublicSelectParams("select * from CRMForsat where pk = @pk", "@pk", pk);
            if (status == "edit" && dt.Rows.Count > 0)
            {
                comboBox1.SelectedValue = Convert.ToInt64(dt.Rows[0]["contactPK"]);
                textBox1.Text = dt.Rows[0]["title"].ToString();
                numericUpDown1.Value = Convert.ToDecimal(dt.Rows[0]["price"]);
                calendar1.SetDate(dt.Rows[0]["date"].ToString());
                textBox2.Text = dt.Rows[0]["description"].ToString();
            }
            // Only the current user's opportunities in this fpCode are listed, newest date first
            // and newest pk first within a day. The left join keeps rows whose contact is missing,
            // with an empty name.
            grid1.DataSource = MainAction.PublicSelectParams("select CRMForsat.pk, CRMForsat.date as [تاریخ], CRMForsat.title as [عنوان], trim(ifnull(contacts.HAFamily, '') || ' ' || ifnull(contacts.HAName, '') || ' ' || ifnull(contacts.HOName, '')) as [مخاطب], CRMForsat.price as [مبلغ], CRMForsat.description as [توضیحات] from CRMForsat left join contacts on contacts.pk = CRMForsat.contactPK where CRMForsat.fpCode = @fp and CRMForsat.userPK = @u order by CRMForsat.date desc, CRMForsat.pk desc",
                "@fp", PublicVars.fpCode, "@u", PublicVars.userPK);
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            if (comboBox1.SelectedIndex == -1 || textBox1.Text.Trim() == string.Empty)
            {
                MessageBox.Show("کاربر گرامی، لطفا مخاطب و عنوان فرصت را وارد نمائید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // One parameter array serves both statements. The update leaves fpCode and userPK
            // unchanged, so the owner of a row stays the same.
            object[] values = { "@c", comboBox1.SelectedValue, "@t", textBox1.Text.Trim(), "@p", numericUpDown1.Value, "@d", calendar1.GetDate(), "@s", textBox2.Text.Trim(), "@fp", PublicVars.fpCode, "@u", PublicVars.userPK, "@pk", pk };
            if (status == "edit")
                MainAction.Execute("update CRMForsat set contactPK = @c, title = @t, price = @p, date = @d, description = @s where pk = @pk", PublicVars.publicConString, values);
            else
                MainAction.Execute("insert into CRMForsat (contactPK, title, price, date, description, fpCode, userPK) values (@c, @t, @p, @d, @s, @fp, @u)", PublicVars.publicConString, values);
            Class1.SuccessMessage();
            // This reload resets status to "new" and pk to 0, so the next save inserts. It also
            // refreshes the grid.
            GetInfoLoad("new", 0L);
        }

        private void buttonX2_Click(object sender, EventArgs e)
        {
            // Without a loaded opportunity there is nothing to delete.
            if (status != "edit")
                return;
            if (MessageBox.Show("آیا مطمئن هستید", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            MainAction.Execute("delete from CRMForsat where pk = @pk", PublicVars.publicConString, "@pk", pk);
            GetInfoLoad("new", 0L);
        }
    }
}
