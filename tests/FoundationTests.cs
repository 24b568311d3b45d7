/*
 * Checks that the numeric text box keeps only the characters each mode allows, and that the test
 * database starts signed in as admin of fiscal period 1 without a lock.
 */
using System.Data;
using System.Windows.Forms;
using NumericTextBox;
using Public;
using Public.DBManagement;
using Xunit;

namespace Tests
{
    public class FoundationTests
    {
        class TypedBox : NTextBox
        {
            /// <summary>
            /// Sends each character through OnKeyPress as a keystroke would, and appends it only
            /// when the box leaves it unhandled.
            /// </summary>
            public void Type(string keys)
            {
                foreach (char c in keys)
                {
                    KeyPressEventArgs e = new KeyPressEventArgs(c);
                    OnKeyPress(e);
                    if (!e.Handled)
                        Text += e.KeyChar;
                }
            }
        }

        [Fact]
        public void NTextBoxGroupsDigitsAndRefusesWhatItsModeForbids()
        {
            TypedBox money = new TypedBox { Mode = NTextBox.TextBoxMode.Money };
            // The second '.' and the 'x' are refused, and SimpleText gives the same digits without
            // group separators.
            money.Type("1234567.5.x");
            Assert.Equal("1,234,567.5", money.Text);
            Assert.Equal("1234567.5", money.SimpleText);

            TypedBox integer = new TypedBox { Mode = NTextBox.TextBoxMode.Integer };
            // Integer mode refuses both the letter and the dot.
            integer.Type("12a3.4");
            Assert.Equal("1,234", integer.Text);

            TypedBox normal = new TypedBox { Mode = NTextBox.TextBoxMode.Normal };
            normal.Type("ab1234");
            Assert.Equal("ab1234", normal.Text);
        }

        [Fact]
        public void StartCreatesTheDatabaseSignsInAndStaysInTrialMode()
        {
            TestDatabase.Start();
            Assert.Equal(1, PublicVars.fpCode);
            Assert.Equal("admin", PublicVars.userName);
            Assert.False(PublicVars.hasLock);
            Assert.Equal(string.Empty, PublicVars.lockID);

            // A round trip through PublicIUD and PublicSelect on the started database.
            MainAction.PublicIUD("insert into company (name) values ('round trip')");
            DataTable dt = MainAction.PublicSelect("select name from company where name like 'round%'");
            Assert.Equal("round trip", dt.Rows[0]["name"]);
        }
    }
}
