/*
 * Lets the user choose the cash register's default customer for the current fiscal period. Load
 * fills the combo with the contacts' names, keeps their pks at the same indexes in combo1PK, and
 * selects the stored customer. The button saves the chosen pk into settingSandoqMale, updating the
 * period's row if one exists or inserting a new one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace Sandoq
{
    /// <summary>The cash register's default customer (settingSandoqMale.customerPK), which a new sale in SandoqMain starts with.</summary>
    public partial class DefualtCustomer : Form
    {
        /// <summary>
        /// Runs parallel to comboBox1.Items, so combo index i is contact combo1PK[i]. Both are
        /// filled in the same loop and in the same order.
        /// </summary>
        List<long> combo1PK = new List<long>();

        public DefualtCustomer()
        {
            InitializeComponent();
        }

        private void DefualtCustomer_Load(object sender, EventArgs e)
        {
            // Each name joins the family name and the two name fields with spaces. Null parts
            // become empty and the result is trimmed, so a contact with no names shows as an empty
            // item.
            DataTable dt = MainAction.PublicSelectParams("select pk, trim(ifnull(HAFamily, '') || ' ' || ifnull(HAName, '') || ' ' || ifnull(HOName, '')) as name from contacts where fpCode = @fp order by pk", "@fp", PublicVars.fpCode);
            foreach (DataRow r in dt.Rows)
            {
                combo1PK.Add(Convert.ToInt64(r["pk"]));
                comboBox1.Items.Add(r["name"].ToString());
            }
            object customer = MainAction.PublicScalarParams("select customerPK from settingSandoqMale where fpCode = @fp", "@fp", PublicVars.fpCode);
            // If the stored pk is not among this period's contacts, IndexOf returns -1 and nothing
            // is selected.
            comboBox1.SelectedIndex = customer == null || customer == DBNull.Value ? -1 : combo1PK.IndexOf(Convert.ToInt64(customer));
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            // Index -1 means nothing is selected, so it cannot index combo1PK; the user is told
            // and nothing is saved.
            if (comboBox1.SelectedIndex == -1)
            {
                MessageBox.Show("مشتری را انتخاب نمائید ", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                return;
            }
            long pk = combo1PK[comboBox1.SelectedIndex];
            // The existence check chooses between update and insert, so a period that already has
            // a settings row does not get a second one. A newly inserted row gets priceTypePK 0.
            if (MainAction.PublicSelectParams("select pk from settingSandoqMale where fpCode = @fp", "@fp", PublicVars.fpCode).Rows.Count > 0)
            {
                MainAction.Execute("update settingSandoqMale set customerPK = @c where fpCode = @fp", PublicVars.publicConString, "@c", pk, "@fp", PublicVars.fpCode);
            }
            else
            {
                MainAction.Execute("insert into settingSandoqMale (fpCode, priceTypePK, customerPK) values (@fp, 0, @c)", PublicVars.publicConString, "@c", pk, "@fp", PublicVars.fpCode);
            }
            // The form closes only after the write, and only when a customer was chosen.
            Class1.SuccessMessage();
            Close();
        }
    }
}
