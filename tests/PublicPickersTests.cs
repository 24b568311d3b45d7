/*
 * Drives the picker forms and the date and time controls. Each test inserts its own rows, and Pick
 * narrows a picker through its search box and accepts the one row left. Pickers opened for
 * CodesSelect leave their picks in CodesSelect's static PK and Code arrays, which the next picker
 * and CodesSelect itself then read.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using WindowsFormsControlLibrary1;
using Xunit;

namespace Tests
{
    public class PublicPickersTests
    {
        /// <summary>
        /// Depth-first: a control is checked before its children, and they before its next sibling;
        /// gives null when no control of type T exists.
        /// </summary>
        static T Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                T found = c as T ?? Find<T>(c);
                if (found != null)
                    return found;
            }
            return null;
        }

        static Button Ok(Control form)
        {
            // Searches only the form's direct children and their children for the accept button by
            // its caption; First throws if none is there.
            return form.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Concat(new[] { c })).OfType<Button>().First(b => b.Text == "تائید");
        }

        static long Insert(string sql)
        {
            // The tests use Execute's result as the new row's pk.
            return MainAction.Execute(sql, PublicVars.publicConString);
        }

        /// <summary>Picks a row the way a user does: narrows the list with the search box, selects the row and presses the accept button.</summary>
        static void Pick(Form picker, string search)
        {
            picker.Show();
            Find<TextBox>(picker).Text = search;
            DataGridView grid = Find<DataGridView>(picker);
            // The search must leave exactly one row, so a search matching more or none fails here.
            Assert.Equal(1, grid.Rows.Count);
            // Setting the current cell selects the row the accept button takes.
            grid.CurrentCell = grid.Rows[0].Cells["code"];
            Ok(picker).PerformClick();
        }

        [Fact]
        public void AccountPickersBuildThePathThatCodesSelectSavesAsTheContactDefaults()
        {
            TestDatabase.Start();
            // Two kols with one moeen each, and a tafsili1 tied to melli through tafsili1Related,
            // so each picker sees only the rows under its parent.
            long bank = Insert("insert into kol (code, name, fpCode) values (101, 'bank', 1)");
            long cash = Insert("insert into kol (code, name, fpCode) values (102, 'cash', 1)");
            long melli = Insert("insert into moeen (code, name, kolPK, fpCode) values (7, 'melli', " + bank + ", 1)");
            Insert("insert into moeen (code, name, kolPK, fpCode) values (8, 'other', " + cash + ", 1)");
            long branch = Insert("insert into tafsili1 (code, name, fpCode) values (3, 'branch', 1)");
            Insert("insert into tafsili1Related (moeenPK, tafsili1PK, fpCode) values (" + melli + ", " + branch + ", 1)");

            CodesSelect codes = new CodesSelect();
            // The second pick replaces the first, so bank's code 101 ends up in Code[0].
            Pick(new KolSelect("CodesSelect"), "cash");
            Pick(new KolSelect("CodesSelect"), "bank");
            // With an empty search the moeen picker still lists just melli, because it is given
            // the kol pk picked above.
            Pick(new MoeenSelect("CodesSelect", CodesSelect.PK[0]), "");
            Pick(new Tafsili1Select("CodesSelect", CodesSelect.PK[1]), "");
            // Levels not picked stay zero.
            Assert.Equal(new long[] { 101, 7, 3, 0, 0, 0 }, CodesSelect.Code);

            codes.Show();
            // Accepting CodesSelect saves the picked pks, not the codes, as the contact defaults
            // of period 1.
            Ok(codes).PerformClick();
            DataRow def = MainAction.PublicSelect("select * from contactsDefCodes where fpCode = 1").Rows[0];
            Assert.Equal(new long[] { bank, melli, branch, 0 }, new[] { "kol", "moeen", "tafsili1", "tafsili2" }.Select(c => System.Convert.ToInt64(def[c])).ToArray());
        }

        [Fact]
        public void ProductsSelectWritesTheValueToTheTickedProductsOnly()
        {
            TestDatabase.Start();
            long p1 = Insert("insert into products (code, name, type, ns, fpCode) values (1, 'bolt', 1, 0, 1)");
            Insert("insert into products (code, name, type, ns, fpCode) values (2, 'nut', 1, 0, 1)");

            // The picker writes its value into the ns column; defProductsPK lists the products
            // ticked at start.
            ProductsSelect select = new ProductsSelect("ns");
            select.defProductsPK.Add(p1);
            select.Show();
            // The value box is the text box inside the FlowLayoutPanel.
            Find<TextBox>(Find<FlowLayoutPanel>(select)).Text = "5";
            Ok(select).PerformClick();

            DataTable dt = MainAction.PublicSelect("select code, ns from products order by code");
            Assert.Equal(5.0, System.Convert.ToDouble(dt.Rows[0]["ns"]));
            // The unticked product keeps its 0.
            Assert.Equal(0.0, System.Convert.ToDouble(dt.Rows[1]["ns"]));
        }

        [Fact]
        public void CalendarAndTimeRoundTripAndRefuseWhatIsNoDate()
        {
            Calendar calendar = new Calendar();
            // A time part is accepted and dropped, 1402/12/30 is refused and leaves the date
            // empty, and single-digit parts are padded.
            calendar.SetDate("1403/12/30 10:15:00");
            Assert.Equal("1403/12/30", calendar.GetDate());
            calendar.SetDate("1402/12/30");
            Assert.Equal(string.Empty, calendar.GetDate());
            calendar.SetDate("1402/1/5");
            Assert.Equal("1402/01/05", calendar.GetDate());
            calendar.ClearDate();
            Assert.Equal(string.Empty, calendar.GetDate());

            Time time = new Time();
            // Missing seconds become 00 and parts are padded; an hour of 24 is refused and clears
            // the time.
            time.SetTime("9:5");
            Assert.Equal("09:05:00", time.GetTime());
            time.SetHour("24");
            Assert.Equal(string.Empty, time.GetTime());
        }
    }
}
