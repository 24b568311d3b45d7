using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using WindowsFormsControlLibrary1;

namespace MainForm
{
    public partial class MainForm
    {
        partial void AddMenuWindowsFormsControlLibrary1()
        {
            AddScreen(menuControls, "صورتحساب اشخاص", () => ContactHost("صورتحساب اشخاص", new SoorathesabAshkhas(),
                (c, pk) => ((SoorathesabAshkhas)c).StartGetInfo(pk.ToString(), "1300/01/01", "1450/01/01", "SoorathesabAshkhasMenu")));
            AddScreen(menuControls, "پیش فاکتور سریع", () => Host("پیش فاکتور سریع", new WindowsFormsControlLibrary1.KF.PishFactorQuick(),
                c => ((WindowsFormsControlLibrary1.KF.PishFactorQuick)c).StartGetInfo()));
            AddScreen(menuControls, "سفارش فروش", () => ContactHost("سفارش فروش", new WindowsFormsControlLibrary1.KF.Order(),
                (c, pk) => ((WindowsFormsControlLibrary1.KF.Order)c).StartGetInfo(pk, 0, string.Empty, 0)));
            AddScreen(menuControls, "کدهای حسابداری", () => Host("کدهای حسابداری", new HesabdariCodes(), null));
        }

        /// <summary>A window around one of the library's controls; start runs when it opens.</summary>
        static Form Host(string caption, Control control, Action<Control> start)
        {
            Form form = new HostForm { Text = caption, RightToLeft = RightToLeft.Yes, Size = new Size(control.Width + 30, control.Height + 80) };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            if (start != null)
                form.Load += delegate { start(control); };
            return form;
        }

        /// <summary>Mono, unlike .NET, makes the box focused inside a user control leave each time its window is activated again
        /// (after every dialog), and a box that opens a picker when left opens it again and again; the focus goes straight back to that box instead.</summary>
        class HostForm : Form
        {
            protected override void WndProc(ref Message m)
            {
                // WM_ACTIVATE, the window becoming active
                if (m.Msg == 6 && ((long)m.WParam & 0xffff) != 0)
                {
                    Control active = ActiveControl;
                    while (active is ContainerControl && ((ContainerControl)active).ActiveControl != null)
                        active = ((ContainerControl)active).ActiveControl;
                    if (active != null)
                        ActiveControl = active;
                }
                base.WndProc(ref m);
            }
        }

        /// <summary>A window around a control that works on one contact, with a list above it to choose the contact.</summary>
        static Form ContactHost(string caption, Control control, Action<Control, long> start)
        {
            Form form = Host(caption, control, null);
            ComboBox contacts = new ComboBox { Name = "contacts", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "name", ValueMember = "pk" };
            contacts.DataSource = MainAction.PublicSelectParams("select pk, trim(ifnull(haName,'') || ' ' || ifnull(haFamily,'') || ' ' || ifnull(hoName,'')) as name from contacts where fpCode = @fp order by name", "@fp", PublicVars.fpCode);
            form.Controls.Add(contacts);
            // Mono selects the first contact as the window shows; it opens on none, as on Windows.
            form.Shown += delegate
            {
                contacts.SelectedIndex = -1;
                contacts.SelectedIndexChanged += delegate { if (contacts.SelectedIndex >= 0) start(control, Convert.ToInt64(contacts.SelectedValue)); };
            };
            return form;
        }
    }
}
