using System;
using System.Data;
using Public;
using Public.DBManagement;

namespace UserManagement
{
    /// <summary>Sends a document (an order, receipt, invoice ...) to the chosen users: each gets a task (CRMTasks) that names the document, its amount and the text given.</summary>
    public class UsersList1 : PickerForm
    {
        /// <summary>The cartable item the document was opened from, when it is passed on; set by the caller before ShowDialog.</summary>
        public static string ctSource = string.Empty;
        public static long ctPK;
        public static DataTable ctdt = new DataTable();

        string type, description;
        long pk, customerPK;
        double price;

        public UsersList1(string type, long pk, double price, long customerPK, string description)
        {
            this.type = type;
            this.pk = pk;
            this.price = price;
            this.customerPK = customerPK;
            this.description = description;
            checkable = true;
            Text = "ارسال به کاربران";
            Fill("select pk, userName, trim(ifnull(name, '') || ' ' || ifnull(family, '')) as name from users where fpCode = @fp and active = 1 order by pk", "@fp", PublicVars.fpCode);
        }

        protected override bool Accept()
        {
            string now = Class1.GetCurrentDate() + " " + Class1.GetCurrentTime();
            string text = type + " " + pk + (price != 0 ? " : " + price : "") + " " + PublicVars.userName + Environment.NewLine + description;
            foreach (DataRow row in CheckedRows())
                MainAction.Execute("insert into CRMTasks (userPK, contactPK, description, createDateTime, startDateTime, finished, FpCode) values (@u, @c, @d, @t, @t, 0, @fp)",
                    PublicVars.publicConString, "@u", row["pk"], "@c", customerPK, "@d", text.Trim(), "@t", now, "@fp", PublicVars.fpCode);
            return true;
        }
    }
}
