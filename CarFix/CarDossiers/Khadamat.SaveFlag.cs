/*
 * Adds a public static flag to the Khadamat form, shared by every instance.
 */
using Dossiers;
using Hesabdari;
using Khazaneh;
using Newtonsoft.Json;
using System.CodeDom.Compiler;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using MainForm;
namespace CarFix.CarDossiers {
    public partial class Khadamat : Form {
        /// <summary>
        /// Starts false and keeps its value across form openings until some code resets it.
        /// </summary>
        public static bool doSave = false;
    }
}
