using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace NumericTextBox
{
    public class NTextBox : TextBox
    {
        /// <summary>
        /// Use a enumeration as TextBox mode.
        /// </summary>
        public enum TextBoxMode { IntNumber, DecNumber, Text, Integer = IntNumber, Decimal = DecNumber, Money = DecNumber, Normal = Text };
        private TextBoxMode mode = TextBoxMode.DecNumber;
        /// <summary>
        /// Get or set the current TextBox mode.
        /// </summary>
        [Category("Mode"),DefaultValue(TextBoxMode.DecNumber)]
        public TextBoxMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }
        
        private bool digitGroup = true;
        [Description("Show the ',' character in numerics mode."),
         Category("Mode"),
         DefaultValue(true)]
        public bool DigitGroup
        {
            get { return digitGroup; }
            set { digitGroup = value; }
        }
        
        private string simpleText = string.Empty;
        public string SimpleText
        {
            get { return this.simpleText; }
            private set
            {
                // get character number on '0' as simple text ('1000' : int 1000)
                if (this.mode == TextBoxMode.Text) { this.simpleText = value; }
                else { this.simpleText = value.Replace(",", string.Empty); }
            }
        }
        
        private char auditorSymbole = '.';
        [Category("Mode"),
         Description("Select your auditor symbole as punctuation character."),
         DefaultValue('.')]
        public char AuditorSymbole
        {
            get
            {
                // Asian punctuation character currently not provided by System.Char.IsPunctuation
                // http://unicode.org/cldr/utility/list-unicodeset.jsp?a=\p{Punctuation}
                return this.auditorSymbole;
            }
            set
            {
                // Values that are not punctuation, or the ',' group separator, are ignored and the previous mark is kept.
                if (char.IsPunctuation(value) && value != ',') { this.auditorSymbole = value; }
                else { this.auditorSymbole = this.auditorSymbole; }
            }
        }
        
        private bool fixMaxLength;
        [Category("Behavior"), DefaultValue(false), Description("...")]
        public bool FixMaxLength
        {
            get { return fixMaxLength; }
            set { fixMaxLength = value; }
        }
        
        private int maxLength;
        protected override
        ControlCollection CreateControlsInstance()
        {
            //MaxLength
            if (!fixMaxLength && maxLength > 0) { base.MaxLength = maxLength + maxLength / 3; }
            return base.CreateControlsInstance();
        }
        
        public override int MaxLength
        {
            get { return base.MaxLength; }
            // The requested length is stored separately so the comma allowance is based on the
            // value the user set rather than the enlarged one.
            set { maxLength = value; base.MaxLength = fixMaxLength ? value : value + value / 3; }
        }
        
        /// <summary>
        /// KeyPressEventArgs.Handled – Gets or sets a value indicating whether the
        /// KeyPress event was handled. Usually being used by an ASCII or numeric
        /// textbox when simply discarding the keyencountered. The event processing
        /// will be ignored if true has been set tot his property. Typical usage would
        /// be such a add , by checking the value of the key and if it's not a digit,
        /// setting handles to true to swallow the key.
        /// </summary>
        /// <param name="e"></param>
        protected override
        void OnKeyPress(KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            switch (mode)
            {
                case TextBoxMode.IntNumber:
                    // A space is turned into '0' before the checks below, so it is subject to the
                    // same leading-zero rule as a typed zero.
                    if (c == 32) { c = (char)48; e.KeyChar = (char)48; } // if white space => to '0'
                    // if first pressed character is '0' it is ignored
                    if (SelectionStart == 0 && c == 48) { e.Handled = true; }
                    // allow digits and backspace only
                    if (!char.IsDigit(c) && c != 8) { e.Handled = true; }
                    break;
                case TextBoxMode.DecNumber:
                    if (c == 32) { c = (char)48; e.KeyChar = (char)48; } // if white space => to '0'
                    // if first pressed character is '0' => insert an auditor symbole '0.'
                    if (SelectionStart == 0 && c == 48) { Text = Text.Insert(0, "0" + auditorSymbole); e.Handled = true; }
                    // allow digits and backspace and point only
                    if (!char.IsDigit(c) && c != 8 && c != auditorSymbole) { e.Handled = true; }
                    // not allowed to press two and more points
                    else if (c == auditorSymbole && simpleText.Contains(auditorSymbole.ToString())) { e.Handled = true; }
                    break;
            }
            // The base handler still runs for swallowed keys, so KeyPress subscribers see
            // e.Handled set to true.
            base.OnKeyPress(e);
        }
        
        /// <summary>
        /// OnTextChanged: Occurs when the value of the Text property changes.
        /// </summary>
        /// <param name="e"></param>
        protected override
        void OnTextChanged(EventArgs e)
        {
            // set SimpleText
            this.SimpleText = this.Text;
            
            string tmpStr = simpleText;
            switch (mode)
            {
                case TextBoxMode.IntNumber:
                    if (digitGroup)
                    {
                        // e.g. 1000 => 000 + , + 1 => 1,000
                        for (int i = simpleText.Length - 3; i > 0; i -= 3)
                        {
                            // Commas are inserted right to left so earlier positions are not
                            // shifted. For example, 1234567 becomes 1234,567 at i=4, then
                            // 1,234,567 at i=1.
                            tmpStr = tmpStr.Insert(i, ",");
                            // e.g. 000 => 000,
                            // e.g. 1 => 1,
                        }
                    }
                    break;
                case TextBoxMode.DecNumber:
                    // inserting 0. (e.g. 0.1)
                    // e.g. 01000 => 0.1000 (inserted 0 and 0.)
                    if (tmpStr.StartsWith("0"))
                    {
                        // Any existing mark is dropped and one is placed after the leading zero,
                        // so 01000 becomes 0.1000.
                        tmpStr = tmpStr.Replace(auditorSymbole.ToString(), string.Empty);
                        tmpStr = tmpStr.Insert(1, auditorSymbole.ToString());
                    }
                    // e.g. .1000 => 0.1000 (inserted 0)
                    if (tmpStr.IndexOf(auditorSymbole) == 0) { tmpStr = tmpStr.Insert(0, "0"); }
                    if (digitGroup)
                    {
                        // has TextBox.Text format .
                        if (simpleText.Contains(auditorSymbole.ToString()))
                        {
                            // Only the integer part is grouped, counting back from the decimal
                            // mark. For example, 12345.67 has the mark at index 5, giving i=2 and
                            // 12,345.67.
                            for (int i = simpleText.IndexOf(auditorSymbole) - 3; i > 0; i -= 3)
                            {
                                tmpStr = tmpStr.Insert(i, ",");
                            }
                        }
                        else
                        {
                            for (int i = simpleText.Length - 3; i > 0; i -= 3)
                            {
                                tmpStr = tmpStr.Insert(i, ",");
                            }
                        }
                    }
                    break;
            }
            // Assigning Text raises TextChanged again. The second pass rebuilds the same string
            // from SimpleText, so the recursion stops once the formatted text equals the current
            // Text.
            this.Text = tmpStr;
            // Replacing Text moves the caret, so it is put back at the end to let typing continue
            // after the last digit.
            this.Select(this.Text.Length, 0);
            
            base.OnTextChanged(e);
        }
        
        /// <summary>
        /// OnLeave: Occurs when the input focus leaves the TextBox. We handling only DecNumber mode.
        /// </summary>
        /// <param name="e"></param>
        protected override
        void OnLeave(EventArgs e)
        {
            // eg 11. => 11.0
            if (mode == TextBoxMode.DecNumber && this.Text.EndsWith(auditorSymbole.ToString()))
            {
                this.Text += "0";
                // The Text assignment above also refreshes SimpleText through OnTextChanged.
                // Appending here keeps it in step with the completed value, for example 11.
                // becoming 11.0.
                this.simpleText += "0";
            }
            
            base.OnLeave(e);
        }
        
        /// <summary>
        /// Default constructor.
        /// </summary>
        public NTextBox()
        {
            
        }
    }
}
