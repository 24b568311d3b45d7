/*
 * Opens the shared list editor on the carGuarantee table of guarantee types.
 */
namespace CarFix.CarDossiers
{
    /// <summary>Guarantee types (carGuarantee).</summary>
    public class CarGuarantee : CarDossierEditor
    {
        public CarGuarantee()
            : base("carGuarantee", "نوع گارانتی")
        {
        }
    }
}
