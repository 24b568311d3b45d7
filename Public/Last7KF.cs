/*
 * Fills a read-only grid with up to seven invoice rows for one product in the current fiscal
 * period, newest date and time first. Each row shows the customer's full name from contacts when
 * one is linked.
 */
using System.Windows.Forms;
using Public.DBManagement;

namespace Public
{
    /// <summary>The product's last seven sales and/or purchases.</summary>
    public partial class Last7KF : Form
    {
        public Last7KF(long productPK, bool sales, bool purchases)
        {
            InitializeComponent();
            // Each flag puts foroosh or kharid into the in list, or empty text when that flag is
            // off.
            grid1.DataSource = MainAction.PublicSelectParams("select factorHeader.factorType, factorHeader.code, factorHeader.date, contacts.haName || ' ' || contacts.haFamily as customer, " +
                "factorBody.quantity, factorBody.uniqPrice from factorBody inner join factorHeader on factorHeader.pk = factorBody.headerCode " +
                "left join contacts on contacts.pk = factorHeader.customerPK where factorBody.productPK = @p and factorHeader.fpCode = @fp " +
                "and factorHeader.factorType in (@s, @k) order by factorHeader.date desc, factorHeader.time desc limit 7",
                "@p", productPK, "@fp", PublicVars.fpCode, "@s", sales ? "foroosh" : "", "@k", purchases ? "kharid" : "");
        }
    }
}
