/*
 * Holds public static fields on the ContactsSimple1 form class. They are shared by every instance
 * and by any code that reads them, and they keep their values for the life of the process until
 * something assigns them again.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Dossiers.Contacts {
    public partial class ContactsSimple1 : Form {
        public static string status1 = System.String.Empty;
        public static bool doSave = false;
        public static long nobatDehiPK = 0, kolCode = 0, moeenCode = 0, tafsili1Code = 0, tafsili2Code = 0,
        tafsili3Code = 0, tafsili4Code = 0;
        public static bool performNew = false;
        public static string source = System.String.Empty;
        public static long contactPK = 0;
        /// <summary>
        /// Created once when the class is first used, so every reader gets this same table object,
        /// not a fresh copy.
        /// </summary>
        public static DataTable GetNewContact = new DataTable();
        public static string GetNewContactSource = String.Empty;
        public static long GetNewContactOldPK = 0;
        public static string GetFormSource = String.Empty;
        public static long shenasaeePK = 0;
        public static string searchQuery = String.Empty;



    }
}
