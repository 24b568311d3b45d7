using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>Runs a step of a screen while closing each modal window (MessageBox or ShowDialog form) that it opens,
    /// recording the text of each, so that no test blocks. Answer is the result a MessageBox gets.</summary>
    public static class Ui
    {
        public static readonly List<string> Shown = new List<string>();
        public static DialogResult Answer = DialogResult.OK;
        /// <summary>Called with each modal form before it is closed, for a test that fills a dialog in.</summary>
        public static Action<Form> OnDialog;

        public static void Run(Action step)
        {
            List<Form> closed = new List<Form>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form form in new List<Form>(GetOpenForms()))
                {
                    if (!form.Modal || !form.Visible)
                        continue;
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Shown.Add(text != null ? (string)text.GetValue(form) : form.GetType().Name + ": " + form.Text);
                    if (text == null && OnDialog != null)
                        OnDialog(form);
                    // A dialog that OnDialog answered (its OK button) keeps its own result.
                    if (text != null || form.DialogResult == DialogResult.None)
                        form.DialogResult = text != null ? Answer : DialogResult.Cancel;
                    form.Close();
                    closed.Add(form);
                }
            };
            timer.Start();
            try
            {
                step();
                Application.DoEvents();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
                // Mono fails when it finalizes a dialog that was never disposed.
                foreach (Form form in closed)
                    form.Dispose();
                Settle();
            }
        }

        /// <summary>Finalizes now, while the test waits and nothing draws, what the forms left to the collector: Mono runs
        /// finalizers on a thread of its own (each new form leaves it the Graphics it was measured with, and fonts, images,
        /// tool strip text boxes), and libgdiplus, cairo and pango are not safe for that while a test draws.</summary>
        public static void Settle()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        static IEnumerable<Form> GetOpenForms()
        {
            foreach (Form form in Application.OpenForms)
                yield return form;
        }
    }
}
