using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Public
{
    /// <summary>Edits, in place, the shenavar (floating tag) table it is given; callers that read the result from another static get it there too.</summary>
    public partial class Shenavar : Form
    {
        public static long newCustomerPK;
        public static long oldCustomerPK;

        static readonly Dictionary<string, string> tables = new Dictionary<string, string>
        {
            { "SanadHesabdariLine", "Hesabdari.SanadHesabdari.shenavarTblLine" },
            { "MainFormFactor", "Customization.CylaNo.MainFormFactor.shenavarTbl" }
        };

        DataTable tbl;
        string source;

        public Shenavar(DataTable tbl, string source)
        {
            InitializeComponent();
            this.tbl = tbl ?? new DataTable();
            this.source = source;
            grid1.DataSource = this.tbl;
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            grid1.EndEdit();
            BindingContext[tbl].EndCurrentEdit();
            if (tables.ContainsKey(source))
                DialogData.SetCaller(tbl, tables[source]);
            Close();
        }
    }
}
