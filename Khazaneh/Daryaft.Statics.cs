/*
 * Declares static fields on the form, shared by every instance and kept after a form closes; each
 * starts empty, zero or false.
 */
using DevComponents.DotNetBar;
using Kharidforoosh;
using Public;
using System;
using System.Data;
using Telerik.WinControls.UI;

namespace Khazaneh
{
    public partial class Daryaft : System.Windows.Forms.Form
    {
        #region Backing up data
        public static string relatedFactorSource = String.Empty;
        public static long relatedFactorPK = 0;
        public static string status = string.Empty;
        public static string date = string.Empty;
        /// <summary>
        /// Tables are created once for the type, so rows added persist across uses until removed.
        /// </summary>
        public static DataTable imageTbl = new DataTable();
        public static bool hasPermitToDeleteFactor = false;
        public static string CTSource = string.Empty;
        public static long CTPK = 0;
        public static DataTable ctdt = new DataTable();
        public static long vamPK = 0;
        public static DataTable hesabListTbl = new DataTable();
        #endregion
    }
}
