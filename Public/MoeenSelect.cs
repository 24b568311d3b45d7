/*
 * Opens the moeen account picker, listing the moeen accounts of one kol account in the current
 * fiscal period ordered by code; the shorter constructor passes an empty access string.
 */
namespace Public
{
    /// <summary>Subsidiary (moeen) account picker: the moeen accounts under kolPK.</summary>
    public class MoeenSelect : AccountSelect
    {
        public MoeenSelect(string source, long kolPK)
            : this(source, kolPK, string.Empty)
        {
        }

        public MoeenSelect(string source, long kolPK, string access)
            : base(source, "moeen", access, "انتخاب حساب معین")
        {
            Fill("select pk, code, name from moeen where kolPK = @kol and fpCode = @fp order by code", "@kol", kolPK, "@fp", PublicVars.fpCode);
        }
    }
}
