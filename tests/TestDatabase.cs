using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>Starts the program's own way (database created from schema.sql and seed.sql, admin signed in, licence checked) on a new temporary file.</summary>
    public static class TestDatabase
    {
        public static string Start()
        {
            // The forms the last test left open are disposed on this thread, and what they leave is finalized now (Ui.Settle).
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                form.Dispose();
            Ui.Settle();
            string file = Path.Combine(Path.GetTempPath(), "enterprise-test-" + System.Guid.NewGuid().ToString("N") + ".db");
            MainForm.Program.Start(file);
            return file;
        }
    }
}
