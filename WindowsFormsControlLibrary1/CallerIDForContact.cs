using System.Windows.Forms;

namespace WindowsFormsControlLibrary1
{
    /// <summary>Stand-in for the caller-ID panel of a contact (the calls a telephone caller-ID device reported): there is no such
    /// device here and no code of the program fills or reads this panel, so it stays an empty panel.</summary>
    public class CallerIDForContact : UserControl
    {
    }
}
