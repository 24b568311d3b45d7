/*
 * Builds its layout in code: a top panel holding two day calendars and a show button, with a
 * read-only grid filling the rest. The button calls GetInfoLoad. That method fills any blank
 * calendar with today's date. It then binds the grid to the current user's unfinished CRMTasks of
 * the current fpCode whose start falls in the day range, with the earliest start first. The two
 * SetCalendarSource methods keep the given name and also copy it into the matching calendar's Tag.
 */
using System;
using System.Windows.Forms;
using Public;
using Public.DBManagement;

namespace WindowsFormsControlLibrary1.CRM1.Appointment
{
    /// <summary>The user's appointments: the open tasks (CRMTasks) that start between two chosen days.</summary>
    public class AppointmentMain1 : UserControl
    {
        readonly Calendar calendar1, calendar2;
        readonly DataGridView grid1;
        string calendarSource1, calendarSource2;

        public AppointmentMain1()
        {
            calendar1 = new Calendar { Name = "calendar1", Dock = DockStyle.Right, Width = 200 };
            calendar2 = new Calendar { Name = "calendar2", Dock = DockStyle.Right, Width = 200 };
            Button buttonX1 = new Button { Name = "buttonX1", Dock = DockStyle.Right, Text = "نمایش", Width = 80 };
            buttonX1.Click += (s, e) => GetInfoLoad();
            Panel panel1 = new Panel { Dock = DockStyle.Top, Height = 40 };
            panel1.Controls.Add(buttonX1);
            panel1.Controls.Add(calendar2);
            panel1.Controls.Add(calendar1);
            grid1 = new DataGridView { Name = "grid1", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            // The grid is added before the top panel, so WinForms docks it last and it fills
            // whatever space the panel leaves.
            Controls.Add(grid1);
            Controls.Add(panel1);
        }

        /// <summary>The names under which the host knows the two day boxes.</summary>
        public void SetCalendarSource1(string source)
        {
            calendarSource1 = source;
            calendar1.Tag = source;
        }

        public void SetCalendarSource2(string source)
        {
            calendarSource2 = source;
            calendar2.Tag = source;
        }

        /// <summary>Lists the appointments between the two days; an empty day is today.</summary>
        public void GetInfoLoad()
        {
            // A blank day would send only " 00:00:00" as a bound, so today's date goes in first.
            if (calendar1.GetDate() == string.Empty)
                calendar1.SetDate(Class1.GetCurrentDate());
            if (calendar2.GetDate() == string.Empty)
                calendar2.SetDate(Class1.GetCurrentDate());
            // The start day gets " 00:00:00" and the end day gets " 23:59:59", so BETWEEN covers
            // both whole days as a text comparison. A NULL finished counts as open. The left joins
            // keep tasks that have no contact or campaign, and those show blank names.
            grid1.DataSource = MainAction.PublicSelectParams("select CRMTasks.startDateTime as [زمان], trim(ifnull(contacts.HAFamily, '') || ' ' || ifnull(contacts.HAName, '') || ' ' || ifnull(contacts.HOName, '')) as [مخاطب], contacts.haMobile as [موبایل], CRMTarhKar.name as [طرح کار], CRMTasks.description as [توضیحات] from CRMTasks left join contacts on contacts.pk = CRMTasks.contactPK left join CRMTarhKar on CRMTarhKar.pk = CRMTasks.tarhKarPK where ifnull(CRMTasks.finished, 0) = 0 and CRMTasks.userPK = @u and CRMTasks.FpCode = @fp and CRMTasks.startDateTime between @f and @t order by CRMTasks.startDateTime",
                "@u", PublicVars.userPK, "@fp", PublicVars.fpCode, "@f", calendar1.GetDate() + " 00:00:00", "@t", calendar2.GetDate() + " 23:59:59");
        }
    }
}
