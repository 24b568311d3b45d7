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
            Timer dialogWatch = new Timer { Interval = 200, Enabled = true };
            dialogWatch.Tick += ActivateAfterDialog;
            Application.Run(new MainForm());
        }

        static Form lastActive;
        static bool dialogOpen;

        /// <summary>Windows raises Activated on a form when a modal dialog over it closes, and the forms read their
        /// pickers' choices there; Mono does not, so it is raised here once the last modal window is gone.</summary>
        static void ActivateAfterDialog(object sender, EventArgs e)
        {
            bool modal = false;
            foreach (Form form in Application.OpenForms)
                modal |= form != null && form.Modal && form.Visible;
            if (!modal && dialogOpen && lastActive != null && !lastActive.IsDisposed)
                typeof(Form).GetMethod("OnActivated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(lastActive, new object[] { EventArgs.Empty });
            dialogOpen = modal;
            if (!modal && Form.ActiveForm != null)
                lastActive = Form.ActiveForm;
        }

        /// <summary>Opens (or creates) the database, signs in as the first user of fiscal period 1 and checks the licence.</summary>
        public static void Start(string databaseFile)
        {
            PublicVars.publicConString = MainAction.OpenDatabase(databaseFile);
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
