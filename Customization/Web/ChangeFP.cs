/*
 * Lists how many web-shop products sit in each fiscal period code. On OK or a row double-click, it
 * sets every product's fpCode to the period chosen in the combo.
 */
using System;
using Public;
using Public.DBManagement;

namespace Customization.Web
{
    /// <summary>Moves the shop's products to the accounting fiscal period chosen above (products.fpCode of the web database).</summary>
    public class ChangeFP : TableDialog
    {
        public ChangeFP(string conStringWeb)
        {
            conString = conStringWeb;
            Text = "تغییر دوره مالی";
            panel1.Controls.Remove(textBox1);
            buttonX1.Visible = buttonX2.Visible = label1.Visible = false;
            // The period list comes from MainAction.PublicSelect, which is not given this dialog's
            // web conString.
            Load += (s, e) => FillParents(MainAction.PublicSelect("select companyFp.code as pk, company.name || '-' || companyFp.name as name from company inner join companyFp on company.pk = companyFp.companyid order by company.name, companyFp.name"));
        }

        protected override void RefreshRows()
        {
            Fill("select fpCode, count(*) as products from products group by fpCode");
        }

        protected override void Accept()
        {
            if (comboBox1.SelectedValue == null)
            {
                return;
            }
            // The update has no where clause, so all product rows move at once.
            Execute("update products set fpCode = @fp", "@fp", ParentPK);
            CommonHelpers.SuccessMessage();
            Close();
        }
    }
}
