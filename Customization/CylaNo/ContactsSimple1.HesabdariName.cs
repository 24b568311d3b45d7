/*
 * Returns the trimmed label text of the first code box that is not "0", checking tafsili4,
 * tafsili3, tafsili2, tafsili1, moeen, then kol.
 */
using DevComponents.DotNetBar;
using Newtonsoft.Json;
using Public;
using System;
using System.Windows.Forms;

namespace Customization.CylaNo
{
    public partial class ContactsSimple1 : Form
    {
        private string GetLastHesabdariName()
        {
            var result = string.Empty;
            // An empty or blank box also differs from "0", so it counts as set and its label is
            // returned.
            if (tafsili4TextBox.Text != "0") return lTafsili4.Text.Trim();
            if (tafsili3TextBox.Text != "0") return lTafsili3.Text.Trim();
            if (tafsili2TextBox.Text != "0") return lTafsili2.Text.Trim();
            if (tafsili1TextBox.Text != "0") return lTafsili1.Text.Trim();
            if (moeenTextBox.Text != "0") return lMoeen.Text.Trim();
            if (kolTextBox.Text != "0") return lKol.Text.Trim();


            // This is reached only when every box reads exactly "0", and it returns an empty
            // string.
            return result;
        }
    }
}
