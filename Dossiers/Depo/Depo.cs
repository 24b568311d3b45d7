namespace Dossiers.Depo
{
    /// <summary>The warehouses of this fiscal period.</summary>
    public class Depo : Dossiers.NameList
    {
        public Depo()
            : base("depo", "Depo", true, null, "name", "code", "address")
        {
        }
    }
}
