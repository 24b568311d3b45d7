using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace Dossiers.Mali
{
    /// <summary>
    /// The chart of accounts as a tree: groups, kol, moeen and tafsili1..4 (each tafsili under its
    /// parent through the tafsili[n]Related tables). New adds an account under the chosen one,
    /// Edit changes the chosen one; both go through HesabMng, which hands the saved pk back in retPK.
    /// </summary>
    public partial class Derakhtvareh : Form
    {
        /// <summary>The pk HesabMng saved last; 0 when it closed without saving.</summary>
        public static long retPK = 0;
        static readonly string[] levels = { "group", "kol", "moeen", "tafsili1", "tafsili2", "tafsili3", "tafsili4" };
        readonly int depth;

        public Derakhtvareh()
            : this(levels.Length)
        {
        }

        /// <summary>depth: how many levels the tree shows, from the groups down.</summary>
        protected Derakhtvareh(int depth)
        {
            this.depth = depth;
            InitializeComponent();
            Tree_Refresh();
        }

        void Tree_Refresh()
        {
            treeView1.Nodes.Clear();
            Fill(treeView1.Nodes, 0, 0);
        }

        void Fill(TreeNodeCollection nodes, int level, long parentPK)
        {
            if (level >= depth)
                return;
            string sql = level == 0 ? "select pk, code, name from groups where fpCode = @fp"
                : level == 1 ? "select pk, code, name from kol where groupPK = @parent and fpCode = @fp"
                : level == 2 ? "select pk, code, name from moeen where kolPK = @parent and fpCode = @fp"
                : "select " + levels[level] + ".pk, code, name from " + levels[level] + " inner join " + levels[level] + "Related on " + levels[level] + "Related." + levels[level] + "PK = " + levels[level] + ".pk where " + levels[level] + "Related." + levels[level - 1] + "PK = @parent and " + levels[level] + ".fpCode = @fp";
            foreach (DataRow r in MainAction.PublicSelectParams(sql + " order by code", "@parent", parentPK, "@fp", PublicVars.fpCode).Rows)
            {
                TreeNode node = nodes.Add(r["code"] + " - " + r["name"]);
                node.Tag = new long[] { level, Convert.ToInt64(r["pk"]), parentPK };
                Fill(node.Nodes, level + 1, Convert.ToInt64(r["pk"]));
            }
        }

        private void buttonNew_Click(object sender, EventArgs e)
        {
            long[] chosen = treeView1.SelectedNode == null ? null : (long[])treeView1.SelectedNode.Tag;
            int level = chosen == null ? 0 : (int)chosen[0] + 1;
            if (level >= depth)
                return;
            Open("new", level, chosen == null ? 0 : chosen[1], 0);
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode == null)
                return;
            long[] chosen = (long[])treeView1.SelectedNode.Tag;
            Open("edit", (int)chosen[0], chosen[2], chosen[1]);
        }

        void Open(string mode, int level, long parentPK, long currentPK)
        {
            retPK = 0;
            using (HesabMng form = new HesabMng(mode, levels[level], parentPK, currentPK))
                form.ShowDialog();
            if (retPK != 0 || mode == "edit")
                Tree_Refresh();
        }
    }
}
