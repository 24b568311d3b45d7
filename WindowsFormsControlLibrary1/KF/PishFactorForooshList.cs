/*
 * Lists the sale pre-invoices of the current fiscal period in a read-only grid, newest first;
 * StartGetInfo and GetInfo both refill it from the database.
 */
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1.KF
{
    /// <summary>The sale pre-invoices of the fiscal period, newest first, with their customer and total.</summary>
    public class PishFactorForooshList : UserControl
    {
        readonly DataGridView grid1;

        public PishFactorForooshList()
        {
            grid1 = new DataGridView { Name = "grid1", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            Controls.Add(grid1);
        }

        public void StartGetInfo()
        {
            GetInfo();
        }

        public void GetInfo()
        {
            // The customer is the three name parts joined and trimmed, left-joined so a header
            // with no contact still shows; the amount sums its lines' totalPrice3 and is empty
            // when it has none.
            grid1.DataSource = MainAction.PublicSelectParams("select FactorHeader.code as [شماره], FactorHeader.date as [تاریخ], trim(ifnull(contacts.HAFamily, '') || ' ' || ifnull(contacts.HAName, '') || ' ' || ifnull(contacts.HOName, '')) as [مشتری], (select sum(FactorBody.totalPrice3) from FactorBody where FactorBody.headerCode = FactorHeader.pk) as [مبلغ], FactorHeader.description as [توضیحات] from FactorHeader left join contacts on contacts.pk = FactorHeader.customerPK where FactorHeader.factorType = 'pishfactorforoosh' and FactorHeader.fpCode = @fp order by FactorHeader.code desc",
                "@fp", PublicVars.fpCode);
        }
    }
}
