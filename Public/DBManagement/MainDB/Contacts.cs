/*
 * Holds one row of the contacts table as public static fields, shared by every caller in the
 * process. Reset and Insert pass the Contacts type itself to Record. CheckDataValidity reads the
 * public static string fields by reflection and takes the part of each name after its first
 * underscore as the column name.
 */
namespace Public.DBManagement.MainDB
{
    /// <summary>A row of table Contacts: set the fields, then Insert.</summary>
    public static partial class Contacts
    {
        /// <summary>
        /// CheckDataValidity takes only string fields, so none of these long values is ever
        /// format-checked.
        /// </summary>
        public static long contacts_ashnaeePK, contacts_characterPK, contacts_cityPK, contacts_Code, contacts_countryPK,
            contacts_createUserPK, contacts_FPCode, contacts_Group1PK, contacts_Group2PK, contacts_HAAmoozeshiCode,
            contacts_HAChildCode, contacts_HAEducationCode, contacts_HAPajhooheshCode, contacts_HASavabeqKariCode,
            contacts_hasFactor, contacts_HAZamenCode, contacts_HONamayandegiCode, contacts_HOProjectCode, contacts_HOTolidiCode,
            contacts_HOUnitsCode, contacts_Kol, contacts_mfKharidarTypeCode, contacts_Moeen, contacts_ostanPK, contacts_Tafsili1,
            contacts_Tafsili2, contacts_Tafsili3, contacts_Tafsili4, contacts_vipPK;
        /// <summary>
        /// These doubles are skipped by CheckDataValidity in the same way.
        /// </summary>
        public static double contacts_avaleDorePrice, contacts_saqfForoosh;
        /// <summary>
        /// Each of these is checked by the ending of its lowercased column name. For example,
        /// contacts_HAMobile gives "hamobile", which ends in "mobile", so a non-empty value must be
        /// 09 followed by nine digits. A null field becomes an empty value and passes.
        /// </summary>
        public static string contacts_avaleDoreMahiat, contacts_characterDescription, contacts_cityText, contacts_createDate,
            contacts_customerCode, contacts_description, contacts_HABimehNo, contacts_HABimehType, contacts_HABirthDate,
            contacts_HABirthPlace, contacts_HADescription, contacts_HAEmail, contacts_HAFamily, contacts_HAFatherName,
            contacts_HAFax, contacts_HAGender, contacts_HAGovahinamehMotor, contacts_HAGovahinamehNo, contacts_HAGovahinamehType,
            contacts_HAGozarnameh, contacts_HAHamsarBirthDate, contacts_HAHamsarBirthPlace, contacts_HAHamsarEducation,
            contacts_HAHamsarFamily, contacts_HAHamsarFatherName, contacts_HAHamsarMostar, contacts_HAHamsarName,
            contacts_HAHamsarNationalCode, contacts_HAHamsarReshteh, contacts_HAHamsarSHSH, contacts_HAHomeAddress,
            contacts_HAHomePostalCode, contacts_HAHomeTel, contacts_hahoType, contacts_HAMoarefName, contacts_HAMoarefTel,
            contacts_HAMobile, contacts_HAMostar, contacts_HAName, contacts_HANationalCode, contacts_HASHSH, contacts_HASHSHSeri,
            contacts_HAUrl, contacts_HAWebLog, contacts_HAWorkAddress, contacts_HAWorkBakhsh, contacts_HAWorkDakheli,
            contacts_HAWorkDescription, contacts_HAWorkFax, contacts_HAWorkManagerName, contacts_HAWorkName,
            contacts_HAWorkPostalCode, contacts_HAWorkSemat, contacts_HAWorkTel, contacts_HAWorkType, contacts_hesabNo,
            contacts_HOEqtesadiCode, contacts_HOFactoryAddress, contacts_HOFactoryEmail, contacts_HOFactoryFax,
            contacts_HOFactoryManagerName, contacts_HOFactoryTel, contacts_HOFactoryURL, contacts_HOIso,
            contacts_HOMainOfficeAddress, contacts_HOMainOfficeEmail, contacts_HOMainOfficeeTel, contacts_HOMainOfficeFax,
            contacts_HOMainOfficeURL, contacts_HOManagerName, contacts_HOName, contacts_HORotbeh, contacts_HOWorkType,
            contacts_pishNoHome, contacts_pishNoWork, contacts_publicCode, contacts_rabet, contacts_shenasehMelli,
            contacts_telegramID, contacts_type, contacts_vipText;

        /// <summary>
        /// The fields are static, so values set for one row stay visible to later callers until
        /// they are reset or set again.
        /// </summary>
        public static void Reset()
        {
            Record.Reset(typeof(Contacts), null);
        }

        /// <summary>
        /// Insert does not call CheckDataValidity itself, so run that check first when the formats
        /// matter.
        /// </summary>
        public static long Insert(string conString)
        {
            return Record.Insert(typeof(Contacts), null, conString);
        }
    }
}
