/*
 * Sums two columns over ticked grid rows and shows both totals and their difference in three
 * labels, with the raw numbers kept in each label's Tag.
 */
using System;
using System.Windows.Forms;

namespace WindowsFormsControlLibrary1
{
    public partial class SoorathesabAshkhas : UserControl
    {
        private void CalcSelectedItems()
        {
            double Bedehkar = 0;
            double Bestankar = 0;
            // Reads each cell's Tag, not its text; a null tik counts as unticked and a null Tag as
            // 0.
            for (int i = 0; i < grid1.Rows.Count; i++)
                if (Convert.ToBoolean(grid1["tik", i].Value))
                {
                    Bedehkar += Convert.ToDouble(grid1["bedehkar", i].Tag);
                    Bestankar += Convert.ToDouble(grid1["bestankar", i].Tag);
                }
            label10.Tag = Bedehkar;
            label10.Text = Public.Class1.money(Bedehkar.ToString());
            label11.Tag = Bestankar;
            label11.Text = Public.Class1.money(Bestankar.ToString());
            // For example, totals of 500 and 200 give -300, which is shown as "(" + money("300") +
            // ")".
            label12.Tag = Bestankar - Bedehkar;
            if (Convert.ToDouble(label12.Tag) < 0)
                label12.Text = "(" + Public.Class1.money(Math.Abs(Convert.ToDouble(label12.Tag)).ToString()) + ")";
            if (Convert.ToDouble(label12.Tag) > 0)
                label12.Text = Public.Class1.money(label12.Tag.ToString());
            // Zero skips money formatting.
            if (Convert.ToDouble(label12.Tag) == 0)
                label12.Text = label12.Tag.ToString();
        }
    }
}
