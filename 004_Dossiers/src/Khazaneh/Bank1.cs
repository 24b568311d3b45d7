namespace Dossiers.Khazaneh
{
    /// <summary>The bank accounts of this fiscal period.</summary>
    public class Bank1 : Dossiers.NameList
    {
        public Bank1()
            : base("bank1", "Banks", true, null, "name", "hesabNo", "cardNo", "benam")
        {
        }
    }
}
