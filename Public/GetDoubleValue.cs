/*
 * Shows a prompt and reads a number typed by the user. When source is a key of the values map, the
 * number is passed as text to DialogData.SetCaller with that key's target fields. Input that does
 * not parse keeps the form open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Public
{
    /// <summary>Asks for a number (a discount amount or percent); it goes to the takhfifValue of the caller named by source.</summary>
    public partial class GetDoubleValue : Form
    {
        /// <summary>
        /// Maps each source to every field the value is written to; MainForm has two targets, and a
        /// source not listed here gets nothing written.
        /// </summary>
        static readonly Dictionary<string, string[]> values = new Dictionary<string, string[]>
        {
            { "MainForm", new[] { "Kharidforoosh.MainFormFactor.takhfifValue", "Customization.CylaNo.MainFormFactor.takhfifValue" } },
            { "KhadamatFactor", new[] { "CarFix.KhadamatFactor.takhfifValue" } }
        };

        string source;

        public GetDoubleValue(string prompt, string source)
        {
            InitializeComponent();
            label1.Text = prompt;
            this.source = source;
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            double value;
            // Commas are stripped first, so 1,250 parses as 1250; on a parse failure the click
            // returns and the form stays open.
            if (!double.TryParse(textBox1.Text.Replace(",", ""), out value))
                return;
            if (values.ContainsKey(source))
                DialogData.SetCaller(value.ToString(), values[source]);
            Close();
        }
    }
}
