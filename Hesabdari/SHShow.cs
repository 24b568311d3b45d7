/*
 * Shows one voucher read-only. The top label gives its type, number, mabna, date and description.
 * The grid lists its lines with the codes of each account level and the name of the deepest level
 * set. The bottom label gives the summed debit and credit. Everything is loaded in OnLoad from the
 * pk field.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace Hesabdari
{
    /// <summary>Shows one voucher (shHeader pk) read-only: its header and its lines with their account codes and names.</summary>
    public partial class SHShow : Form
    {
        /// <summary>
        /// Protected so that a subclass can set it before OnLoad runs, as SHShowHesabToHesab does.
        /// </summary>
        protected long pk;

        public SHShow(long pk)
        {
            this.pk = pk;
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The left join keeps a voucher whose type code has no SanadType row. If no header row
            // is found, label1 keeps its empty text.
            DataTable header = MainAction.PublicSelectParams("select shHeader.code, shHeader.mabna, shHeader.date, shHeader.description, SanadType.name as type from shHeader left join SanadType on SanadType.code = shHeader.type where shHeader.pk = @pk", "@pk", pk);
            if (header.Rows.Count > 0)
            {
                DataRow h = header.Rows[0];
                label1.Text = "سند " + h["type"] + " شماره " + h["code"] + " - مبنا " + h["mabna"] + " - تاریخ " + h["date"] + " - " + h["description"];
            }
            // coalesce picks the name of the deepest account level present. A line with kol, moeen
            // and tafsili1 but no tafsili2 to tafsili4 shows the tafsili1 name.
            DataTable lines = MainAction.PublicSelectParams("select kol.code as kol, moeen.code as moeen, tafsili1.code as tafsili1, tafsili2.code as tafsili2, tafsili3.code as tafsili3, tafsili4.code as tafsili4,"
                + " coalesce(tafsili4.name, tafsili3.name, tafsili2.name, tafsili1.name, moeen.name, kol.name) as name, shBody.description, shBody.bedehkar, shBody.bestankar from shBody"
                + " left join kol on kol.pk = shBody.kol left join moeen on moeen.pk = shBody.moeen left join tafsili1 on tafsili1.pk = shBody.tafsili1 left join tafsili2 on tafsili2.pk = shBody.tafsili2"
                + " left join tafsili3 on tafsili3.pk = shBody.tafsili3 left join tafsili4 on tafsili4.pk = shBody.tafsili4 where shBody.headerPK = @pk order by shBody.radif, shBody.pk", "@pk", pk);
            grid1.DataSource = lines;
            // Headers are assigned by position, so their order must match the column order of the
            // select above.
            string[] headers = { "کل", "معین", "تفصیلی 1", "تفصیلی 2", "تفصیلی 3", "تفصیلی 4", "حساب", "شرح", "بدهکار", "بستانکار" };
            for (int i = 0; i < headers.Length; i++)
                grid1.Columns[i].HeaderText = headers[i];
            double bed = 0, bes = 0;
            foreach (DataRow r in lines.Rows)
            {
                // A null amount counts as 0. Example: lines with debit 500 and null give a debit
                // total of 500.
                bed += r["bedehkar"] == DBNull.Value ? 0 : Convert.ToDouble(r["bedehkar"]);
                bes += r["bestankar"] == DBNull.Value ? 0 : Convert.ToDouble(r["bestankar"]);
            }
            label2.Text = "جمع بدهکار " + Class1.money(bed.ToString()) + " - جمع بستانکار " + Class1.money(bes.ToString());
        }
    }
}
