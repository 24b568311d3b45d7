using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Public
{
    /// <summary>What the account pickers share (kol, moeen, tafsili1..4): the chosen account's pk and code go to the static fields [level]PK and [level]Code of the caller named by source.</summary>
    public class AccountSelect : PickerForm
    {
        static readonly Dictionary<string, string> callers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Contacts", "Dossiers.Contacts.Contacts" },
            { "ContactsSimple1", "Dossiers.Contacts.ContactsSimple1" },
            { "SanadHesabdari", "Hesabdari.SanadHesabdari" }
        };

        string source, level;
        /// <summary>"crud" when the caller lets the user change the accounts from the list.</summary>
        protected string access;

        protected AccountSelect(string source, string level, string access, string title)
        {
            this.source = source;
            this.level = level;
            this.access = access;
            Text = title;
        }

        /// <summary>The accounts of the next level linked to parentPK through [level]Related.</summary>
        protected void FillChildren(string parentLevel, long parentPK)
        {
            Fill("select " + level + ".pk, " + level + ".code, " + level + ".name from " + level + " inner join " + level + "Related on " + level + "Related." + level + "PK = " + level + ".pk"
                + " where " + level + "Related." + parentLevel + "PK = @parent and " + level + ".fpCode = @fp order by " + level + ".code", "@parent", parentPK, "@fp", PublicVars.fpCode);
        }

        protected override bool Accept()
        {
            DataRow row = CurrentRow;
            if (row == null)
                return false;
            long pk = Convert.ToInt64(row["pk"]);
            long code = Convert.ToInt64(row["code"]);
            string type;
            if (string.Equals(source, "CodesSelect", StringComparison.OrdinalIgnoreCase) || (string.Equals(source, "HesabdariCodes", StringComparison.OrdinalIgnoreCase) && level != "kol"))
                CodesSelect.Put(level, pk, code);
            else if (string.Equals(source, "HesabdariCodes", StringComparison.OrdinalIgnoreCase) && level == "kol")
            {
                // The accounting-codes control takes a picked general code through its static SetKolCode.
                Type codes = Assembly.GetExecutingAssembly().GetType("WindowsFormsControlLibrary1.HesabdariCodes");
                if (codes != null)
                    codes.GetMethod("SetKolCode").Invoke(null, new object[] { code });
            }
            else if (callers.TryGetValue(source, out type))
            {
                DialogData.SetCaller(pk, type + "." + level + "PK");
                DialogData.SetCaller(code, type + "." + level + "Code");
            }
            return true;
        }
    }
}
