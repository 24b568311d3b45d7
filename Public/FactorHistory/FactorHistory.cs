/*
 * Fills a read-only grid with the tablesRec entries for the invoice headers of this fp that have
 * the given code and invoice type, in pk order; the left join keeps entries whose user row is
 * missing, with an empty user name.
 */
using System.Windows.Forms;
using Public.DBManagement;

namespace Public.FactorHistory
{
    /// <summary>The recorded changes of one invoice (tablesRec rows that TablesRec.factorHeaderRec writes on insert, update and delete).</summary>
    public partial class FactorHistory : Form
    {
        public FactorHistory(long code, string factorType)
        {
            InitializeComponent();
            grid1.DataSource = MainAction.PublicSelectParams("select tablesRec.action, tablesRec.date, tablesRec.time, users.userName, tablesRec.data from tablesRec " +
                "left join users on users.pk = tablesRec.userPK where tablesRec.tableName = 'factorHeader' and tablesRec.fpCode = @fp " +
                "and tablesRec.recordPK in (select pk from factorHeader where code = @c and factorType = @t and fpCode = @fp) order by tablesRec.pk",
                "@c", code, "@t", factorType, "@fp", PublicVars.fpCode);
        }
    }
}
