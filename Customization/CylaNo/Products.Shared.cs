/*
 * Static fields shared by every Products form instance: a save flag and two long values, both
 * starting at zero.
 */
using System.Data.Odbc;
using System.Windows.Forms;


namespace Customization.CylaNo
{
    public partial class Products : System.Windows.Forms.Form
    {
        public static bool doSave = false;
        public static long cylaNoProductPK = 0;
        public static long bazooProductPK = 0;
    }
}
