using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Public
{
    /// <summary>Edits a date and a time and hands them to the caller named by source: to a PutDateTime method of the caller's open instance, or to its static factorDate and factorTime.</summary>
    public partial class DateTimeCP : Form
    {
        /// <summary>Source -> the caller's type and the instance method (date, time) that takes the choice.</summary>
        static readonly Dictionary<string, string> methods = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "managementreport11", "Reports.ManagementReport1.PutDateTime1" },
            { "managementreport12", "Reports.ManagementReport1.PutDateTime2" }
        };
        static readonly Dictionary<string, string> fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "MainFormFactor", "Kharidforoosh.MainFormFactor" }
        };

        string source;

        public DateTimeCP(string source, string date, string time)
        {
            InitializeComponent();
            this.source = source;
            calendar1.SetDate(date);
            time1.SetTime(time);
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            string date = calendar1.GetDate(), time = time1.GetTime();
            if (date == string.Empty || time == string.Empty)
                return;
            string path;
            if (methods.TryGetValue(source, out path))
            {
                // The report keeps its open window in its static _instance.
                Type type = Assembly.GetExecutingAssembly().GetType(path.Substring(0, path.LastIndexOf('.')));
                object instance = type == null ? null : type.GetField("_instance").GetValue(null);
                if (instance != null)
                    type.GetMethod(path.Substring(path.LastIndexOf('.') + 1)).Invoke(instance, new object[] { date, time });
            }
            if (fields.TryGetValue(source, out path))
            {
                DialogData.SetCaller(date, path + ".factorDate");
                DialogData.SetCaller(time, path + ".factorTime");
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
