/*
 * Holds the static fields of KhadamatFactor. Because they are static, one copy is shared by every
 * instance of the form and by any code that references them, and each value stays set between
 * openings of the form until some code assigns it again.
 */
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Public;
using DevComponents.DotNetBar;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;
using MainForm;
using Stimulsoft.Report;

namespace CarFix
{
    public partial class KhadamatFactor : Form
    {
        /// <summary>
        /// receptionPK and receptionCode start at 0, as do factorPK and factorCode below, so 0 is
        /// what they hold before any assignment.
        /// </summary>
        public static long receptionPK = 0,receptionCode=0;
        public static DataTable takhfifatPK = new DataTable();
        public static long factorPK = 0, factorCode = 0;

        public static string productMoshabehPK = string.Empty;
        public static string depoName = string.Empty;
        public static string takhfifValue = string.Empty;
        public static double uPrice = 0;
        public static long dPK1 = 0;

        public static ArrayList residHavalehPK = new ArrayList();
        public static ArrayList deletedRecord = new ArrayList();

        public static long tamirkarPK = 0;

        public static double priceTypePrice = 0;
        public static double priceTypeTakhfifPercent = 0;
        public static double priceTypeTakhfifPrice = 0;

        public static DataTable khadamatSelectQuick = new DataTable();

        public static bool hasPermitToDeleteFactor = false;

        public static DataTable shenavarTbl = new DataTable();

        public static bool doSave = false;

        public static string factorDate = "";
        public static string factorTime = "";
    }
}
