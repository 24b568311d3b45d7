/*
 * Declares static long fields on the Contacts form, shared by all instances and starting at zero.
 */
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Dossiers;


namespace Dossiers.Contacts
{
    public partial class Contacts : Form
    {
        /// <summary>
        /// Being static, these values outlive any form instance until something assigns them again.
        /// </summary>
        public static long kolCode = 0;
        public static long moeenCode = 0;
        public static long tafsili1Code = 0;
        public static long tafsili2Code = 0;
        public static long tafsili3Code = 0;
        public static long tafsili4Code = 0;
        public static long custPK = 0;
    }
}
