/*
 * Holds one row of table [Setting] in static fields; Insert writes every field as a column, so
 * call Reset first to clear values left from an earlier row.
 */
namespace Public.DBManagement.MainDB.Web
{
    /// <summary>A row of table Setting of the web shop database: set the fields, then Insert.</summary>
    public static class Setting
    {
        public static long Setting_logoMainPK, Setting_noLicense, Setting_productImageQuality, Setting_productImageScale,
            Setting_productLogoScale, Setting_showInToman;
        /// <summary>
        /// The only int field; Reset sets it to 0 through Activator.CreateInstance, as it does the
        /// long fields.
        /// </summary>
        public static int Setting_productHasLogo;
        /// <summary>
        /// Thirty-two string columns, each sent as a parameter; each one stays null until the first
        /// Reset turns it into an empty string.
        /// </summary>
        public static string Setting_aboutUSLongDescription, Setting_aboutUSShortDescription,
            Setting_aboutUSShortDescriptionTextColor, Setting_address, Setting_aparat, Setting_baseBackColor,
            Setting_baseTextColor, Setting_email, Setting_faceBook, Setting_fax, Setting_footerColor, Setting_footerTextColor,
            Setting_footerTitleColor, Setting_insta, Setting_linkAparat, Setting_linkedIn, Setting_linkFaceBook, Setting_linkInsta,
            Setting_linkLinkedIn, Setting_linkTelegram, Setting_linkTwiter, Setting_linkWhatsApp, Setting_logoMainFileName,
            Setting_mobile, Setting_money, Setting_ownerShip, Setting_siteTitle, Setting_tel, Setting_telegram, Setting_telUpSite,
            Setting_twiter, Setting_whatsApp;

        public static void Reset()
        {
            Record.Reset(typeof(Setting), null);
        }

        public static long Insert(string conString)
        {
            return Record.Insert(typeof(Setting), null, conString);
        }
    }
}
