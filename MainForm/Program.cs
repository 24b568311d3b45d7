using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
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
            // Mono raises no Activated on the form a modal dialog returns to, as Windows does when
            // the dialog closes, and the forms read their pickers' choices there.
            Form last = null;
            List<Form> dialogs = new List<Form>();
            Application.Idle += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (!form.Modal || !form.Visible || dialogs.Contains(form) || Type.GetType("Mono.Runtime") == null)
                        continue;
                    Form dialog = form, back = last;
                    dialogs.Add(dialog);
                    dialog.FormClosed += delegate
                    {
                        dialogs.Remove(dialog);
                        if (back != null && !back.IsDisposed)
                            typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(back, new object[] { EventArgs.Empty });
                    };
                }
                last = Form.ActiveForm;
            };
            Application.Run(new MainForm());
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
