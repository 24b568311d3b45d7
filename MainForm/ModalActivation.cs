using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace MainForm
{
    /// <summary>
    /// Windows deactivates a form while a dialog it opened is shown and activates it again when the dialog closes,
    /// and the forms read the dialog's choice in Activated. Mono ignores the deactivation of the form the dialog
    /// disabled, so no Activated follows; and a text box whose Enter opened the dialog keeps the mouse after it.
    /// </summary>
    internal class ModalActivation : IMessageFilter
    {
        const int WM_ACTIVATE = 6;
        static readonly PropertyInfo isActive = typeof(Form).GetProperty("IsActive", BindingFlags.NonPublic | BindingFlags.Instance);
        readonly List<Form> behindDialog = new List<Form>();

        public bool PreFilterMessage(ref Message m)
        {
            Form form = m.Msg == WM_ACTIVATE ? Control.FromHandle(m.HWnd) as Form : null;
            if (form == null || isActive == null)
                return false;
            if (m.WParam == IntPtr.Zero && !form.Enabled)
            {
                isActive.SetValue(form, false, null);
                behindDialog.Add(form);
            }
            else if (m.WParam != IntPtr.Zero && behindDialog.Remove(form))
                ReleaseMouse(form);
            return false;
        }

        static void ReleaseMouse(Control control)
        {
            control.Capture = false;
            foreach (Control child in control.Controls)
                ReleaseMouse(child);
        }
    }
}
