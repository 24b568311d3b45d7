using System.IO;

namespace Tests
{
    /// <summary>Starts the program's own way (database created from schema.sql and seed.sql, admin signed in, licence checked) on a new temporary file.</summary>
    public static class TestDatabase
    {
        public static string Start()
        {
            string file = Path.Combine(Path.GetTempPath(), "enterprise-test-" + System.Guid.NewGuid().ToString("N") + ".db");
            MainForm.Program.Start(file);
            return file;
        }
    }
}
