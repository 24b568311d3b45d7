using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Public.DBManagement;

namespace Public
{
    /// <summary>Picks a whole account path (kol, moeen, tafsili1..4), each level through its own picker. With no source it saves the path as the default codes of new contacts (contactsDefCodes); otherwise the path goes to the static [level]PK and [level]Code fields of the caller named by source (HesabList reads PK and Code here).</summary>
    public partial class CodesSelect : Form
    {
        static readonly string[] levels = { "kol", "moeen", "tafsili1", "tafsili2", "tafsili3", "tafsili4" };
        static readonly Dictionary<string, string[]> callers = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "Products", new[] { "Customization.CylaNo.Products", "CarFix.CarDossiers.Khadamat" } },
            { "ContactsSimple1", new[] { "Dossiers.Contacts.ContactsSimple1" } }
        };

        /// <summary>The path chosen last, one entry a level from kol to tafsili4.</summary>
        public static long[] PK = new long[6], Code = new long[6];

        string source;

        public CodesSelect()
            : this(string.Empty)
        {
        }

        public CodesSelect(string source)
        {
            InitializeComponent();
            this.source = source;
            PK = new long[6];
            Code = new long[6];
        }

        /// <summary>A level picker opened from here hands its choice in; the levels below it are cleared.</summary>
        public static void Put(string level, long pk, long code)
        {
            int i = Array.IndexOf(levels, level);
            PK[i] = pk;
            Code[i] = code;
            for (int j = i + 1; j < 6; j++)
                PK[j] = Code[j] = 0;
        }

        private void level_Click(object sender, EventArgs e)
        {
            int i = Array.IndexOf(buttons, sender);
            long parent = i == 0 ? 0 : PK[i - 1];
            Form picker = i == 0 ? new KolSelect("CodesSelect") : i == 1 ? new MoeenSelect("CodesSelect", parent)
                : i == 2 ? new Tafsili1Select("CodesSelect", parent) : i == 3 ? (Form)new Tafsili2Select("CodesSelect", parent)
                : i == 4 ? new Tafsili3Select("CodesSelect", parent) : new Tafsili4Select("CodesSelect", parent);
            picker.ShowDialog();
            picker.Dispose();
            for (int j = 0; j < 6; j++)
                boxes[j].Text = PK[j] == 0 ? string.Empty : Code[j].ToString();
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            if (source == string.Empty)
            {
                MainAction.Execute("delete from contactsDefCodes where fpCode = @fp", PublicVars.publicConString, "@fp", PublicVars.fpCode);
                MainAction.Execute("insert into contactsDefCodes (fpCode, kol, moeen, tafsili1, tafsili2, tafsili3, tafsili4) values (@fp, @k, @m, @t1, @t2, @t3, @t4)", PublicVars.publicConString,
                    "@fp", PublicVars.fpCode, "@k", PK[0], "@m", PK[1], "@t1", PK[2], "@t2", PK[3], "@t3", PK[4], "@t4", PK[5]);
            }
            string[] types;
            if (callers.TryGetValue(source, out types))
                foreach (string type in types)
                    for (int i = 0; i < 6; i++)
                    {
                        DialogData.SetCaller(PK[i], type + "." + levels[i] + "PK");
                        DialogData.SetCaller(Code[i], type + "." + levels[i] + "Code");
                    }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
