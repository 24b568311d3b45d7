/*
 * Counts, for each way of hearing of the business (contactsAshnaee), the contacts of the current
 * fiscal period created within a date range, and draws the counts as bars. SetDate stores the
 * range and GetInfoLoad fills Bars and repaints. OnPaint then scales every bar to the largest
 * count. SetDate must run before GetInfoLoad for the range to apply.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1.Carfix
{
    /// <summary>A bar chart of how many contacts made in a date range heard of the business in each way.</summary>
    public class ContactsAshnaeeChart : UserControl
    {
        /// <summary>
        /// Compared as text with the first ten characters of createDate. With the empty defaults,
        /// only contacts whose createDate is empty are counted.
        /// </summary>
        string date1 = string.Empty, date2 = string.Empty;

        /// <summary>Each way and its count, as drawn.</summary>
        public readonly List<KeyValuePair<string, int>> Bars = new List<KeyValuePair<string, int>>();

        public ContactsAshnaeeChart()
        {
            BackColor = Color.White;
            // Every size and position depends on the client size, so the whole control is
            // repainted on resize.
            ResizeRedraw = true;
        }

        public void SetDate(string date1, string date2)
        {
            this.date1 = date1;
            this.date2 = date2;
        }

        public void GetInfoLoad()
        {
            Bars.Clear();
            // The contact filters sit in the join rather than a where clause, so a way with no
            // matching contacts still appears with a count of 0, since count skips the null pk.
            DataTable dt = MainAction.PublicSelectParams("select contactsAshnaee.name, count(contacts.pk) as n from contactsAshnaee left join contacts on contacts.ashnaeePK = contactsAshnaee.pk and contacts.fpCode = @fp and substr(contacts.createDate, 1, 10) between @d1 and @d2 group by contactsAshnaee.pk, contactsAshnaee.name order by contactsAshnaee.name",
                "@fp", PublicVars.fpCode, "@d1", date1, "@d2", date2);
            foreach (DataRow r in dt.Rows)
                Bars.Add(new KeyValuePair<string, int>(r["name"].ToString(), Convert.ToInt32(r["n"])));
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Starting at 1 keeps the division below defined when every count is 0.
            int max = 1;
            foreach (KeyValuePair<string, int> bar in Bars)
                max = Math.Max(max, bar.Value);
            // Example: a client width of 420 with 4 bars gives 100 px per slot, so bar i starts at
            // 15 + i*100 and is 90 px wide.
            int width = Bars.Count == 0 ? 0 : (ClientSize.Width - 20) / Bars.Count;
            for (int i = 0; i < Bars.Count; i++)
            {
                // Example: a client height of 260 leaves 200 px, so a count of 5 against a maximum
                // of 10 is 100 px tall, with its top at 260 - 30 - 100 = 130.
                int height = (ClientSize.Height - 60) * Bars[i].Value / max;
                Rectangle r = new Rectangle(10 + i * width + 5, ClientSize.Height - 30 - height, Math.Max(width - 10, 1), height);
                e.Graphics.FillRectangle(Brushes.SteelBlue, r);
                e.Graphics.DrawString(Bars[i].Value.ToString(), Font, Brushes.Black, r.X, r.Y - 16);
                e.Graphics.DrawString(Bars[i].Key, Font, Brushes.Black, r.X, ClientSize.Height - 25);
            }
        }
    }
}
