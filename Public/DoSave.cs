using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Public
{
    /// <summary>Asks whether an unsaved new record is to be saved; Yes sets the doSave flag of the caller named by source.</summary>
    public partial class DoSave : Form
    {
        static readonly Dictionary<string, string> flags = new Dictionary<string, string>
        {
            { "Products", "Dossiers.Product.Products.doSave" },
            { "ContactsSimple1", "Dossiers.Contacts.ContactsSimple1.doSave" }
        };

        string source;

        public DoSave(string source)
        {
            InitializeComponent();
            this.source = source;
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            if (flags.ContainsKey(source))
                DialogData.SetCaller(true, flags[source]);
            Close();
        }

        private void buttonX2_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
