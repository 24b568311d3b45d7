using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace Public
{
    public partial class Class1
    {
        /// <summary>A number grouped by thousands: "1234567.50" gives "1,234,567.5"; text that is no number comes back as it is.</summary>
        public static string money(object value)
        {
            string s = Convert.ToString(value, CultureInfo.InvariantCulture).Trim().Replace(",", "");
            decimal d;
            if (!decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return Convert.ToString(value);
            return d.ToString("#,0.##########", CultureInfo.InvariantCulture);
        }

        /// <summary>Whether the text is a number, grouped by thousands as money writes it ("200,000") or not.</summary>
        public static bool IsNumber(object value)
        {
            double d;
            return value != null && double.TryParse(value.ToString().Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out d);
        }

        /// <summary>Whether prices are entered with decimals (settingPublic1.decimalPrice).</summary>
        public bool GetDecimalPrice()
        {
            return Text("select decimalPrice from settingPublic1 where fpCode = @fp", "@fp", PublicVars.fpCode) == "1";
        }

        /// <summary>The name of the money unit (settingPublic1.vahedPooli), rial by default.</summary>
        public string GetVahedPooli()
        {
            string unit = Text("select vahedPooli from settingPublic1 where fpCode = @fp", "@fp", PublicVars.fpCode);
            return unit == string.Empty ? "ریال" : unit;
        }

        public static void DecimalSymbolMessage()
        {
            MessageBox.Show("کاربر گرامی ، برای اعشار از علامت نقطه (.) استفاده کنید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
        }

        /// <summary>The words of a sentence, split on white space.</summary>
        public static ArrayList GetWordsInSentence(string sentence)
        {
            return new ArrayList(sentence.Split(new char[] { ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
