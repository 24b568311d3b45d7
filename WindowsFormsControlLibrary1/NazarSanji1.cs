using System.Windows.Forms;

namespace WindowsFormsControlLibrary1
{
    /// <summary>The opinion-poll (nazar sanji) panel of a contact: no code of the program fills or reads it and no table holds
    /// polls, so it stays an empty panel.</summary>
    public class NazarSanji1 : UserControl
    {
    }
}
