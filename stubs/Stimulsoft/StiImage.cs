// Stand-in for the Stimulsoft image component; the report lists the file it is given.
namespace Stimulsoft.Report.Components
{
    public class StiImage
    {
        public string File { get; set; }
    }
}
