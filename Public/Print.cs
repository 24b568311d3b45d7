using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Public
{
    /// <summary>Asks whether the saved invoices are printed now; Yes prints each with the layout of the purchase and sales settings. defBtn ("yes" or "no") is the default answer.</summary>
    public class Print : Form
    {
        Label label1 = new Label();
        Button buttonX1 = new Button();
        Button buttonX2 = new Button();

        public Print(string source, string defBtn, int printQuantity, List<long> factorPKs)
        {
            Text = "چاپ";
            RightToLeft = RightToLeft.Yes;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 100);
            label1.SetBounds(10, 10, 300, 30);
            label1.Text = "آیا مایل هستید فاکتور چاپ شود؟ (" + printQuantity + " نسخه)";
            buttonX1.SetBounds(10, 55, 100, 30);
            buttonX1.Text = "بله";
            buttonX1.Click += delegate
            {
                foreach (long pk in factorPKs)
                    Kharidforoosh.MainFormFactor.printOnTime(pk, string.Empty, printQuantity);
                Close();
            };
            buttonX2.SetBounds(120, 55, 100, 30);
            buttonX2.Text = "خیر";
            buttonX2.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { label1, buttonX1, buttonX2 });
            AcceptButton = defBtn == "yes" ? buttonX1 : buttonX2;
            ActiveControl = (Control)AcceptButton;
        }
    }
}
