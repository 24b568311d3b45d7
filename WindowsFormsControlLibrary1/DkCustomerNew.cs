using System.Windows.Forms;

namespace WindowsFormsControlLibrary1
{
    /// <summary>
    /// The customer panel ContactsSimple1 hosts: when it holds a customer being added or edited
    /// ("new"/"edit" with its pk), the contact form's save also saves it.
    /// </summary>
    public class DkCustomerNew : UserControl
    {
        string status = string.Empty;
        long customerPK;

        public string GetCurrentStatus()
        {
            return status;
        }

        public long GetCurrentCustomerPK()
        {
            return customerPK;
        }

        /// <summary>Ends the edit once the contact form has saved.</summary>
        public void SaveAction()
        {
            status = string.Empty;
        }
    }
}
