/*
 * Collects a start and end date from two calendars and opens a detail window for that range. Enter
 * moves focus from calendar1 to calendar2 to the button, F2 clicks the button and Escape closes
 * the form.
 */
using System;
using System.Windows.Forms;
using MainForm;
using Public;


namespace Reports.SoodoZian.SZDateRange
{
    public partial class SZDateRange : Form
    {
        public SZDateRange()
        {
            InitializeComponent();
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            // An empty field is filled with a wide bound so it covers all dates, and the value is
            // written back into the calendar.
            if (calendar1.GetDate() == string.Empty)
            {
                calendar1.SetDate("1300/01/01");
            }
            if (calendar2.GetDate() == string.Empty)
            {
                calendar2.SetDate("1450/01/01");
            }


            // The appended times span the chosen days, e.g. "1300/01/01 00:00:01" to "1450/01/01
            // 23:59:59".
            var SZ = new SZDateRangeDetail(calendar1.GetDate() + " 00:00:01", calendar2.GetDate() + " 23:59:59");
            SZ.Show();
        }

        private void calendar1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                calendar2.Focus();
        }

        private void calendar2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                buttonX1.Focus();
        }

        private void SZKala_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key goes to the main form's handler first, before the F2 and Escape checks.
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));
            if (e.KeyCode == Keys.F2)
                buttonX1.PerformClick();
            if (e.KeyCode == Keys.Escape)
                Close();
        }

        private void SZKala_Load(object sender, EventArgs e)
        {
           // The title gets the two PublicVars values appended, joined by dashes.
           Text=Text+"-"+PublicVars.fpName+"-"+PublicVars.userName;
            buttonX1.Select();
            buttonX1.Focus();
        }
    }
}
