namespace MainForm
{
    public partial class MainForm
    {
        partial void AddMenu010()
        {
        }
    }
}
