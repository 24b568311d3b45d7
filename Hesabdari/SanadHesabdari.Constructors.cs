using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace Hesabdari
{
    /// <summary>The voucher form's constructors, its state and the helpers its pieces call.</summary>
    public partial class SanadHesabdari : Form
    {
        /// <summary>The voucher to open on activation: "-1" for none (see SanadHesabdari_Activated).</summary>
        string sanadPK = "-1";
        /// <summary>A voucher number to open on activation, chosen in AsnadList; "-1" for none.</summary>
        public static string sanadCode = "-1";
        /// <summary>The vouchers found by SHSearch, listed on activation; null for none.</summary>
        public static long[] searchResult;
        List<long> asnadListPK = new List<long>();
        /// <summary>"new", "edit" or empty.</summary>
        string status = string.Empty;
        /// <summary>The voucher list's query, kept so the list can be reloaded with the same filter.</summary>
        string query;
        /// <summary>The highest voucher status the lists show (4, the last one, shows all).</summary>
        int shLevel = 4;
        string wichCol = string.Empty;
        string wichFocus = string.Empty;
        ArrayList deletedRows = new ArrayList();
        bool dontDoAnything;
        bool isLoadingSanad;
        long firstSanadCode;
        int nextIndex = -1;
        int nextRow = -1;
        int lastRow;

        public SanadHesabdari()
        {
            InitializeComponent();
            تماماسنادToolStripMenuItem_Click(this, EventArgs.Empty);
        }

        public SanadHesabdari(string pk) : this()
        {
            sanadPK = pk;
        }

        /// <summary>Shows the vouchers the query lists: pk1 is the header's pk, hesabdariCode its number.</summary>
        private void grid2_Refresh(string query)
        {
            grid2.Rows.Clear();
            DataTable dt = MainAction.PublicSelect(query);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                grid2.Rows.Add();
                grid2["pk1", i].Value = dt.Rows[i]["pk"];
                grid2["hesabdariCode", i].Value = dt.Rows[i]["code"];
                grid2["mabna", i].Value = dt.Rows[i]["mabna"];
                grid2["date", i].Value = dt.Rows[i]["date"];
                grid2["type", i].Value = dt.Rows[i]["typeName"];
                grid2["description", i].Value = dt.Rows[i]["description"];
            }
            dt.Dispose();
        }

        /// <summary>The totals of the lines' debit and credit, from the raw amounts kept in Tag.</summary>
        private void TotalBedBes()
        {
            double bed = 0, bes = 0;
            for (int i = 0; i < grid1.Rows.Count; i++)
            {
                bed += Amount(grid1["bedehkar", i].Tag);
                bes += Amount(grid1["bestankar", i].Tag);
            }
            totalBedLBL.Text = Class1.money(bed.ToString());
            totalBesLBL.Text = Class1.money(bes.ToString());
        }

        static double Amount(object tag)
        {
            double amount;
            return double.TryParse(Convert.ToString(tag).Replace(",", ""), out amount) ? amount : 0;
        }

        private void moveUp()
        {
            try
            {
                int index = grid1.CurrentCell.RowIndex;
                if (index == 0 || grid1.Rows[index].IsNewRow)
                    return;
                MoveRow(index, index - 1);
            }
            catch
            {
            }
        }

        private void moveDown()
        {
            try
            {
                int index = grid1.CurrentCell.RowIndex;
                if (grid1.Rows[index].IsNewRow || grid1.Rows[index + 1].IsNewRow)
                    return;
                MoveRow(index, index + 1);
            }
            catch
            {
            }
        }

        void MoveRow(int from, int to)
        {
            int col = grid1.CurrentCell.ColumnIndex;
            grid1.EndEdit();
            DataGridViewRow row = grid1.Rows[from];
            grid1.Rows.Remove(row);
            grid1.Rows.Insert(to, row);
            grid1.CurrentCell = grid1[col, to];
            SetRadif();
        }

        private bool CheckTafsili1HasTafsili2(long tafsili1PK)
        {
            return HasChildren("tafsili2Related", "tafsili1PK", tafsili1PK);
        }

        private bool CheckTafsili2HasTafsili3(long tafsili2PK)
        {
            return HasChildren("tafsili3Related", "tafsili2PK", tafsili2PK);
        }

        private bool CheckTafsili3HasTafsili4(long tafsili3PK)
        {
            return HasChildren("tafsili4Related", "tafsili3PK", tafsili3PK);
        }

        static bool HasChildren(string table, string parentColumn, long parentPK)
        {
            return MainAction.PublicSelectParams("select pk from " + table + " where " + parentColumn + " = @pk", "@pk", parentPK).Rows.Count > 0;
        }

        /// <summary>The next visible column after the given one; 0 when there is none.</summary>
        public int getNextVisibleColIndex(int currentColIndex)
        {
            for (int i = currentColIndex + 1; i < grid1.Columns.Count; i++)
            {
                if (grid1.Columns[i].Visible)
                    return i;
            }
            return 0;
        }
    }
}
