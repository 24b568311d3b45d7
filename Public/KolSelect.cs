/*
 * Opens the kol account picker for the current fiscal period, listing pk, code and name ordered by
 * code; the one-argument form passes an empty access string.
 */
namespace Public
{
    /// <summary>General-ledger (kol) account picker.</summary>
    public class KolSelect : AccountSelect
    {
        public KolSelect(string source)
            : this(source, string.Empty)
        {
        }

        public KolSelect(string source, string access)
            : base(source, "kol", access, "انتخاب حساب کل")
        {
            Fill("select pk, code, name from kol where fpCode = @fp order by code", "@fp", PublicVars.fpCode);
        }
    }
}
