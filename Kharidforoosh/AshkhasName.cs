/*
 * A small dialog with a multiline box and a confirm button. On confirm, the trimmed text is handed
 * through DialogData.SetCaller to each form type listed for the source key, under the field name
 * the constructor chose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Public;

namespace Kharidforoosh
{
    /// <summary>Edits the names of the people an invoice is for; the text goes to the static (or open form's) ashkhasName of the caller named by source.</summary>
    public class AshkhasName : Form
    {
        /// <summary>
        /// Keys match without regard to case. MainFormFactor lists two form types, so both of them
        /// receive the value.
        /// </summary>
        static readonly Dictionary<string, string[]> callers = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "MainFormFactor", new[] { "Kharidforoosh.MainFormFactor", "Customization.CylaNo.MainFormFactor" } },
            { "pishfactorquick", new[] { "WindowsFormsControlLibrary1.KF.PishFactorQuick" } }
        };

        protected TextBox textBox1 = new TextBox();
        protected Button buttonX1 = new Button();
        string source;
        string field;

        public AshkhasName(string source, string text)
            : this(source, text, "ashkhasName", "نام اشخاص")
        {
        }

        /// <summary>
        /// Protected so that a subclass can reuse the dialog for another field and title; the
        /// public constructor uses ashkhasName.
        /// </summary>
        protected AshkhasName(string source, string text, string field, string title)
        {
            this.source = source;
            this.field = field;
            Text = title;
            RightToLeft = RightToLeft.Yes;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 160);
            textBox1.Multiline = true;
            textBox1.SetBounds(10, 10, 400, 100);
            textBox1.Text = text;
            buttonX1.SetBounds(10, 120, 100, 30);
            buttonX1.Text = "تایید";
            buttonX1.Click += buttonX1_Click;
            Controls.AddRange(new Control[] { textBox1, buttonX1 });
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            string[] types;
            // An unknown source sets nothing, yet the dialog still closes with OK.
            if (callers.TryGetValue(source, out types))
                foreach (string type in types)
                    DialogData.SetCaller(textBox1.Text.Trim(), type + "." + field);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
