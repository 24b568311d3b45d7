// Stand-in for the Stimulsoft report engine's StiReport (a renderer, not rebuilt). It keeps the
// template path, the registered data, the variables and the components the code sets, and
// Show/Print open a plain window listing them, so the data a print job assembles can be seen;
// ExportDocument writes them to a file.
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Preview;

namespace Stimulsoft.Report
{
    public class StiReport
    {
        private readonly List<DataTable> data = new List<DataTable>();
        private readonly Dictionary<string, object> variables = new Dictionary<string, object>();
        private readonly Dictionary<string, StiImage> components = new Dictionary<string, StiImage>();

        public string ReportFile { get; private set; }

        public StiPagesCollection Pages { get; } = new StiPagesCollection();

        public object this[string name]
        {
            get
            {
                if (variables.ContainsKey(name))
                {
                    return variables[name];
                }
                if (!components.ContainsKey(name))
                {
                    components[name] = new StiImage();
                }
                return components[name];
            }
            set { variables[name] = value; }
        }

        public void Load(string path)
        {
            ReportFile = path;
        }

        public void RegData(DataTable table)
        {
            data.Add(table);
        }

        // The template's script is not compiled: there is no template.
        public void Compile()
        {
        }

        public void Show(IWin32Window owner)
        {
            new StiPreviewForm(this, "Preview").Show(owner);
        }

        public void Print(bool showPrintDialog)
        {
            Print(showPrintDialog, 1);
        }

        public void Print(bool showPrintDialog, short copies)
        {
            new StiPreviewForm(this, "Print, copies: " + copies).Show();
        }

        // Every format is written as the Excel stand-in's tab-separated text: the variables as
        // name and value, then each data table after a "\f" line, its column names first.
        public void ExportDocument(string format, string path)
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> v in variables)
            {
                sb.AppendLine(v.Key + "\t" + v.Value);
            }
            foreach (DataTable t in data)
            {
                sb.AppendLine("\f");
                List<string> cells = new List<string>();
                foreach (DataColumn c in t.Columns)
                {
                    cells.Add(c.ColumnName);
                }
                sb.AppendLine(string.Join("\t", cells));
                foreach (DataRow r in t.Rows)
                {
                    sb.AppendLine(string.Join("\t", r.ItemArray));
                }
            }
            File.WriteAllText(path.Replace('\\', Path.DirectorySeparatorChar), sb.ToString());
        }

        internal DataTable[] Data
        {
            get { return data.ToArray(); }
        }

        internal string Listing()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Template: " + ReportFile);
            foreach (KeyValuePair<string, object> v in variables)
            {
                sb.AppendLine(v.Key + " = " + v.Value);
            }
            foreach (KeyValuePair<string, StiImage> c in components)
            {
                sb.AppendLine(c.Key + ": " + c.Value.File);
            }
            for (int i = 0; i < Pages.Count; i++)
            {
                sb.AppendLine("Page " + (i + 1) + (Pages[i].Enabled ? " enabled" : " disabled"));
            }
            foreach (DataTable t in data)
            {
                sb.AppendLine("Data " + t.TableName + ": " + t.Rows.Count + " rows");
            }
            return sb.ToString();
        }
    }

    public class StiPage
    {
        public bool Enabled { get; set; } = true;
    }

    // The template's pages are unknown, so a page exists once the code asks for it.
    public class StiPagesCollection
    {
        private readonly List<StiPage> pages = new List<StiPage>();

        public int Count
        {
            get { return pages.Count; }
        }

        public StiPage this[int index]
        {
            get
            {
                while (pages.Count <= index)
                {
                    pages.Add(new StiPage());
                }
                return pages[index];
            }
        }
    }
}
