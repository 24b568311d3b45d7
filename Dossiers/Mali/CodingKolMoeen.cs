namespace Dossiers.Mali
{
    /// <summary>The coding of the kol and moeen accounts: the chart of accounts down to moeen.</summary>
    public class CodingKolMoeen : Derakhtvareh
    {
        public CodingKolMoeen()
            : base(3)
        {
        }
    }
}
