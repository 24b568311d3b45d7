/*
 * Asks for a from and to date, both starting at Class1.GetCurrentDate. It then opens the report
 * form mapped to source and passes the two date strings to that form's constructor.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Public
{
    /// <summary>Asks for a date range and opens the report named by source with it.</summary>
    public partial class PublicSelectDate : Form
    {
        /// <summary>Source -> the report form opened with (date1, date2).</summary>
        static readonly Dictionary<string, string> reports = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "contactsAshnaeeChart1", "Dossiers.Contacts.AshnaeeChart1" },
            { "forooshReport", "CarFix.Reports1.ForooshReport" }
        };

        string source;

        public PublicSelectDate(string source)
        {
            InitializeComponent();
            this.source = source;
            calendar1.SetDate(Class1.GetCurrentDate());
            calendar2.SetDate(Class1.GetCurrentDate());
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            // If either calendar returns an empty date, the dialog stays open.
            if (calendar1.GetDate() == string.Empty || calendar2.GetDate() == string.Empty)
                return;
            string name;
            // The type is looked up in the executing assembly only. An unmapped source or a name
            // with no type there opens nothing, but the dialog still closes.
            Type report = reports.TryGetValue(source, out name) ? Assembly.GetExecutingAssembly().GetType(name) : null;
            if (report != null)
                ((Form)Activator.CreateInstance(report, calendar1.GetDate(), calendar2.GetDate())).Show();
            Close();
        }
    }
}
