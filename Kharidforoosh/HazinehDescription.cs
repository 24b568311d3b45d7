namespace Kharidforoosh
{
    /// <summary>Edits the description of an invoice's extra costs; the text goes to the hazinehDescription of the caller named by source.</summary>
    public class HazinehDescription : AshkhasName
    {
        public HazinehDescription(string source, string text)
            : base(source, text, "hazinehDescription", "شرح هزینه")
        {
        }
    }
}
