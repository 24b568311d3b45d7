// Stands in for the Telerik WinControls SortDescriptor: keeps the name of the field to sort by.
namespace Telerik.WinControls.Data
{
    public class SortDescriptor
    {
        public string PropertyName { get; set; }
    }
}
