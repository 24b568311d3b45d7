/*
 * Keeps static state for this form: six PK fields and six code fields starting at zero, plus three
 * empty tables, all shared by every instance.
 */
using System.Data;
using System.Windows.Forms;

namespace Hesabdari
{
    public partial class SanadHesabdari : Form
    {
        /// <summary>
        /// Static, so a value set through one open form is seen by every other until overwritten.
        /// </summary>
        public static long kolPK = 0;
        public static long moeenPK = 0;
        public static long tafsili1PK = 0;
        public static long tafsili2PK = 0;
        public static long tafsili3PK = 0;
        public static long tafsili4PK = 0;

        public static long kolCode = 0;
        public static long moeenCode = 0;
        public static long tafsili1Code = 0;
        public static long tafsili2Code = 0;
        public static long tafsili3Code = 0;
        public static long tafsili4Code = 0;

        /// <summary>
        /// Created once with no columns; columns must be added before rows.
        /// </summary>
        public static DataTable shenavarTbl = new DataTable();
        public static DataTable shenavarTblLine = new DataTable();
        public static DataTable imageTbl = new DataTable();
    }
}
