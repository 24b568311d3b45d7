/*
 * Adds one static boolean flag, starting false, to this partial user control.
 */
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
        /// Being static, one value is shared by every instance of this control.
        /// </summary>
        static bool permitToShow1 = false;

    }
}
