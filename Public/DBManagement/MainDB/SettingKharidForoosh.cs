/*
 * Holds one SettingKharidForoosh row in shared static fields. Reset sets the two keys to 0 and
 * SettingKharidForoosh_printType to an empty string, and Insert writes all three.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table SettingKharidForoosh: set the fields, then Insert.</summary>
    public static class SettingKharidForoosh
    {
        public static long SettingKharidForoosh_fpCode, SettingKharidForoosh_printCustomizePK;
        public static string SettingKharidForoosh_printType;

        public static void Reset()
        {
            Record.Reset(typeof(SettingKharidForoosh), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(SettingKharidForoosh), null, conString);
        }
    }
}
