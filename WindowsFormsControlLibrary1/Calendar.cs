using System;
using System.Globalization;
using System.Windows.Forms;

namespace WindowsFormsControlLibrary1
{
    /// <summary>A Shamsi (Persian calendar) date box: year, month and day boxes with captions above them. GetDate gives "yyyy/MM/dd", or an empty string while the date is empty or not a real Shamsi date.</summary>
    public class Calendar : UserControl
    {
        static readonly PersianCalendar persian = new PersianCalendar();

        TextBox year, month, day;
        Label yearCaption, monthCaption, dayCaption;

        public Calendar()
        {
            year = Box(0, 44);
            month = Box(48, 28);
            day = Box(80, 28);
            yearCaption = Caption("سال", year);
            monthCaption = Caption("ماه", month);
            dayCaption = Caption("روز", day);
            Size = new System.Drawing.Size(110, 40);
        }

        TextBox Box(int x, int width)
        {
            TextBox box = new TextBox();
            box.Location = new System.Drawing.Point(x, 17);
            box.Width = width;
            box.MaxLength = width > 30 ? 4 : 2;
            box.TextAlign = HorizontalAlignment.Center;
            // The keys typed in a box are the calendar's own keys to the form that holds it.
            box.KeyDown += (s, e) => OnKeyDown(e);
            box.KeyUp += (s, e) => OnKeyUp(e);
            Controls.Add(box);
            return box;
        }

        Label Caption(string text, TextBox box)
        {
            Label label = new Label();
            label.Text = text;
            label.Location = new System.Drawing.Point(box.Left, 0);
            label.Size = new System.Drawing.Size(box.Width, 16);
            label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            Controls.Add(label);
            return label;
        }

        public string GetDate()
        {
            int y, m, d;
            if (!int.TryParse(year.Text, out y) || !int.TryParse(month.Text, out m) || !int.TryParse(day.Text, out d))
                return string.Empty;
            if (y < 1 || y > 9377 || m < 1 || m > 12 || d < 1 || d > persian.GetDaysInMonth(y, m))
                return string.Empty;
            return y.ToString("0000") + "/" + m.ToString("00") + "/" + d.ToString("00");
        }

        /// <summary>Takes "yyyy/MM/dd", with or without a time after it; anything else empties the box.</summary>
        public void SetDate(string date)
        {
            string[] parts = (date ?? string.Empty).Trim().Split(' ')[0].Split('/');
            if (parts.Length != 3)
            {
                ClearDate();
                return;
            }
            year.Text = parts[0];
            month.Text = parts[1].PadLeft(2, '0');
            day.Text = parts[2].PadLeft(2, '0');
        }

        public void ClearDate()
        {
            year.Text = month.Text = day.Text = string.Empty;
        }

        /// <summary>Leaves only the boxes, for forms with little room.</summary>
        public void HideCaptions()
        {
            yearCaption.Visible = monthCaption.Visible = dayCaption.Visible = false;
            foreach (TextBox box in new[] { year, month, day })
                box.Top = 0;
            Height = year.Height;
        }

        /// <summary>A box placed lower than its captions need shows the date boxes alone.</summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (year != null && Height < year.Bottom)
                HideCaptions();
        }

        public void SetFocusToDayBox()
        {
            day.Focus();
        }
    }
}
