/*
 * Three two-character boxes for hour, minute and second sit side by side in the control, and a key
 * pressed in any of them is raised as this control's KeyDown. SetTime splits a text on colons and
 * pads each part to two digits. GetTime parses the three boxes, checks their ranges and joins
 * them, while GetHour, GetMinute and GetSecond return the trimmed text unchecked.
 */
using System;
using System.Windows.Forms;

namespace WindowsFormsControlLibrary1
{
    /// <summary>A time box: hour, minute and second. GetTime gives "HH:mm:ss", or an empty string while a part is empty or out of range.</summary>
    public class Time : UserControl
    {
        TextBox hour, minute, second;

        public Time()
        {
            hour = Box(0);
            minute = Box(32);
            second = Box(64);
            Size = new System.Drawing.Size(92, hour.Height);
        }

        TextBox Box(int x)
        {
            TextBox box = new TextBox();
            box.Location = new System.Drawing.Point(x, 0);
            box.Width = 28;
            box.MaxLength = 2;
            box.TextAlign = HorizontalAlignment.Center;
            // Passing the key to this control's OnKeyDown lets KeyDown handlers on the Time
            // control see keys typed in any of its boxes.
            box.KeyDown += (s, e) => OnKeyDown(e);
            Controls.Add(box);
            return box;
        }

        public string GetTime()
        {
            int h, m, s;
            if (!int.TryParse(hour.Text, out h) || !int.TryParse(minute.Text, out m) || !int.TryParse(second.Text, out s))
                return string.Empty;
            // "25:10:00" parses but fails here, so GetTime gives an empty string.
            if (h < 0 || h > 23 || m < 0 || m > 59 || s < 0 || s > 59)
                return string.Empty;
            return h.ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00");
        }

        /// <summary>Takes "HH:mm:ss" or "HH:mm" (seconds then 00).</summary>
        public void SetTime(string time)
        {
            string[] parts = (time ?? string.Empty).Trim().Split(':');
            SetHour(parts[0]);
            SetMinute(parts.Length > 1 ? parts[1] : string.Empty);
            // "9" gives hour 09 with minute and second empty, so GetTime then yields empty; "9:5"
            // gives 09, 05 and 00.
            SetSecond(parts.Length > 2 ? parts[2] : parts.Length > 1 ? "00" : string.Empty);
        }

        public string GetHour()
        {
            return hour.Text.Trim();
        }

        public string GetMinute()
        {
            return minute.Text.Trim();
        }

        public string GetSecond()
        {
            return second.Text.Trim();
        }

        public void SetHour(string value)
        {
            hour.Text = Pad(value);
        }

        public void SetMinute(string value)
        {
            minute.Text = Pad(value);
        }

        public void SetSecond(string value)
        {
            second.Text = Pad(value);
        }

        static string Pad(string value)
        {
            value = (value ?? string.Empty).Trim();
            // One digit gains a leading zero ("7" becomes "07"); an empty value stays empty, so
            // GetTime treats that part as missing.
            return value == string.Empty ? value : value.PadLeft(2, '0');
        }
    }
}
