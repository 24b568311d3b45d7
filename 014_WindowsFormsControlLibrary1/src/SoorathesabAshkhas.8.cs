using System.Windows.Forms;
using WindowsFormsControlLibrary1;
using Telerik.WinControls.UI;
using DevComponents.DotNetBar;
using Stimulsoft.Report;

namespace WindowsFormsControlLibrary1
{
    public partial class SoorathesabAshkhas : UserControl
    {
        /// <summary>
        /// Static, so one flag is shared by every instance of this control in the process.
        /// </summary>
        public static bool refresh = false;
        /// <summary>
        /// Static and false by default, so showing starts out not permitted for all instances.
        /// </summary>
        static bool permitToShow1 = false;

    }
}
