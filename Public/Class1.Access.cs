using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Public.DBManagement;

namespace Public
{
    public partial class Class1
    {
        /// <summary>Whether the user holds the named right (a row in usersAccess; names compare without case).</summary>
        protected static bool UserHasRight(long userPK, string name)
        {
            return Number("select count(*) from usersAccess where userPK = @u and lower(name) = lower(@n)", "@u", userPK, "@n", name) > 0;
        }

        /// <summary>Whether the signed-in user may open the named part.</summary>
        public static bool HasAccess(string name)
        {
            return UserHasRight(PublicVars.userPK, name);
        }

        /// <summary>Whether the signed-in user may do the named insert, update or delete.</summary>
        public static bool HasAccessIUD(string name)
        {
            return UserHasRight(PublicVars.userPK, name);
        }

        /// <summary>A Gregorian date before today may be used only by a user listed in PrevDateUsers, within its days (0: any).</summary>
        public static bool UsrtCanModifyPreviousDate(string miladiDate, long userPK)
        {
            DateTime date = Convert.ToDateTime(miladiDate, System.Globalization.CultureInfo.InvariantCulture).Date;
            if (date >= DateTime.Today)
                return true;
            DataTable dt = MainAction.PublicSelectParams("select days from PrevDateUsers where userPK = @u and fpCode = @fp", "@u", userPK, "@fp", PublicVars.fpCode);
            if (dt.Rows.Count == 0)
                return false;
            long days = dt.Rows[0]["days"] == DBNull.Value ? 0 : Convert.ToInt64(dt.Rows[0]["days"]);
            return days == 0 || (DateTime.Today - date).TotalDays <= days;
        }

        public static bool SetTakhfifAccess(long userPK)
        {
            return UserHasRight(userPK, "takhfif");
        }

        /// <summary>Whether the user may sell below the minimum sale price.</summary>
        public static bool UserAuthorizedMinForooshPrice(long userPK, long fpCode)
        {
            return UserHasRight(userPK, "forooshminprice");
        }

        /// <summary>Whether the user may edit an invoice that receipts or dispatches were issued from.</summary>
        public static bool UserCanEditRH(long userPK)
        {
            return UserHasRight(userPK, "editrh");
        }

        /// <summary>True while no bank is limited to some users (usersBank is empty): everyone uses every bank.</summary>
        public static bool UserHasBankAccess_NobodyHasAccessDefault()
        {
            return Number("select count(*) from usersBank") == 0;
        }

        /// <summary>The pks of the banks the user may use.</summary>
        public static ArrayList UserHasBankAccess_BankList(long userPK)
        {
            ArrayList list = new ArrayList();
            foreach (DataRow r in MainAction.PublicSelectParams("select bankPK from usersBank where userPK = @u", "@u", userPK).Rows)
                list.Add(Convert.ToInt64(r["bankPK"]));
            return list;
        }

        /// <summary>"allow" unless the customer is limited to other users (usersCustomers) for this kind of action.</summary>
        public string DetermineAccessCustomers(long customerPK, string action)
        {
            if (Number("select count(*) from usersCustomers where customerPK = @c and lower(action) = lower(@a)", "@c", customerPK, "@a", action) == 0)
                return "allow";
            return Number("select count(*) from usersCustomers where customerPK = @c and lower(action) = lower(@a) and userPK = @u", "@c", customerPK, "@a", action, "@u", PublicVars.userPK) > 0 ? "allow" : "deny";
        }

        /// <summary>A contact's accounts may be deleted when no accounting line uses them and they are not the default contact accounts.</summary>
        public static bool HasPermitToDeleteAshkhasCodes(long contactPK, long fpCode)
        {
            DataTable c = MainAction.PublicSelectParams("select kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4 from contacts where pk = @pk", "@pk", contactPK);
            if (c.Rows.Count == 0)
                return false;
            object[] codes = c.Rows[0].ItemArray;
            string where = "kol = @k and moeen = @m and tafsili1 = @t1 and tafsili2 = @t2 and tafsili3 = @t3 and tafsili4 = @t4 and fpCode = @fp";
            object[] args = { "@k", codes[0], "@m", codes[1], "@t1", codes[2], "@t2", codes[3], "@t3", codes[4], "@t4", codes[5], "@fp", fpCode };
            return Number("select count(*) from shbody where " + where, args) == 0 && Number("select count(*) from ContactsDefCodes where " + where, args) == 0;
        }

        /// <summary>A condition on shbody.kol leaving out the accounts the user may not see ("" when none).</summary>
        public string ForbiddenCoding(long userPK)
        {
            List<string> kols = new List<string>();
            foreach (DataRow r in MainAction.PublicSelectParams("select kolPK from usersForbiddenCoding where userPK = @u", "@u", userPK).Rows)
                kols.Add(Convert.ToInt64(r["kolPK"]).ToString());
            return kols.Count == 0 ? string.Empty : "shbody.kol not in (" + string.Join(",", kols) + ")";
        }

        /// <summary>The licence level of the CRM-only edition.</summary>
        const int crmLockLevel = 1;

        /// <summary>Whether the licence grants the CRM part alone.</summary>
        public static bool JustIsCRM()
        {
            return PublicVars.hasLock && PublicVars.lockLevelArray.Length == 1 && DetermineLockLevel(crmLockLevel);
        }

        /// <summary>Whether the document is locked against changes (a row in sanadLock).</summary>
        public bool GetSanadLock(string source, long pk)
        {
            return Number("select count(*) from sanadLock where source = @s and sourcePK = @pk", "@s", source, "@pk", pk) > 0;
        }

        /// <summary>The messages of the fields that failed their checks, one a line.</summary>
        public string CreateFieldsValidityMessage(List<string> errors)
        {
            return string.Join(Environment.NewLine, errors);
        }

        /// <summary>The user's rule for a field of a form: { "1" when it must be filled, its fixed length or "0" }; no rules are set here.</summary>
        public string[] GetUsersFieldValidity(string form, string fieldName) { return new[] { "0", "0" }; }
    }
}
