/*
 * Starts the application. Main opens the database and fills the shared session fields in
 * PublicVars through Start, installs the activation filter, and then runs the main form. Start has
 * to come first because the menu lambdas read PublicVars.fpCode and the stored connection string.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace MainForm
{
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Start(PublicVars.GetDatabaseFile());
            // The filter is added before Application.Run so that it sees the activation messages
            // of the windows the main form opens.
            Application.AddMessageFilter(new ModalActivation());
            Application.Run(new MainForm());
        }

        /// <summary>Opens (or creates) the database, signs in as the first user of fiscal period 1 and checks the licence.</summary>
        public static void Start(string databaseFile)
        {
            PublicVars.publicConString = MainAction.OpenDatabase(databaseFile);
            // At least one companyFp row, and a user in that period, must exist, because row 0 is
            // read directly. The period with the lowest code and its user with the lowest pk are
            // chosen.
            DataTable fp = MainAction.PublicSelect("select code, name from companyFp order by code limit 1");
            PublicVars.fpCode = Convert.ToInt64(fp.Rows[0]["code"]);
            PublicVars.fpName = fp.Rows[0]["name"].ToString();
            DataTable user = MainAction.PublicSelect("select pk, userName from users where fpCode = " + PublicVars.fpCode + " order by pk limit 1");
            PublicVars.userPK = Convert.ToInt64(user.Rows[0]["pk"]);
            PublicVars.userName = user.Rows[0]["userName"].ToString();
            Security.Lock.CheckLock();
        }
    }
}
