namespace Dossiers.Mali
{
    /// <summary>The coding of accounts down to the tafsili levels: the whole chart of accounts.</summary>
    public class Coding : Derakhtvareh
    {
    }
}
