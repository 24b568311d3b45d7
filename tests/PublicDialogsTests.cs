/*
 * Drives the shared dialog forms as a user would: each test shows a form, sets its private
 * controls through reflection and presses a button. It then checks the rows the form saved. Get
 * reads a control field by name from the form's type or any base type.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Public;
using Public.DBManagement;
using Xunit;

namespace Tests
{
    public class PublicDialogsTests
    {
        /// <summary>
        /// Walks from the form's own type up its base types, because a private field is found only
        /// on the type that declares it; throws MissingFieldException when no type in the chain has
        /// the name.
        /// </summary>
        static T Get<T>(object form, string name)
        {
            for (Type t = form.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null)
                    return (T)f.GetValue(form);
            }
            throw new MissingFieldException(name);
        }

        [Fact]
        public void OstanAddsAProvinceUnderTheCountryPickedThere()
        {
            TestDatabase.Start();
            // Adds the country first, so the province below has a country to be saved under.
            using (Country country = new Country())
            {
                country.Show();
                Get<TextBox>(country, "textBox1").Text = "ایران";
                Get<Button>(country, "buttonX1").PerformClick();
            }
            // The country's pk is read back to select the provinces saved under it.
            long countryPK = Convert.ToInt64(MainAction.PublicSelect("select pk from country where name = 'ایران'").Rows[0]["pk"]);
            using (Ostan ostan = new Ostan())
            {
                ostan.Show();
                Get<TextBox>(ostan, "textBox1").Text = "گیلان";
                Get<Button>(ostan, "buttonX1").PerformClick();
            }
            // Contacts reads the provinces of the chosen country this way.
            DataTable dt = MainAction.PublicSelect("select * from ostan where countryPK =" + countryPK + " order by name");
            // Row 0 is the only province under the new country.
            Assert.Equal("گیلان", dt.Rows[0]["name"]);
        }

        [Fact]
        public void SettingSavesAValueOfTheModulesSettingsRow()
        {
            TestDatabase.Start();
            // Opened for the kharidforoosh module, the form lists that module's settings as column
            // and value rows in grid1.
            using (Setting setting = new Setting("kharidforoosh"))
            {
                setting.Show();
                DataTable values = (DataTable)Get<DataGridView>(setting, "grid1").DataSource;
                // Edits the data table bound to the grid, finding the row by its column name,
                // priceList.
                values.Select("column = 'priceList'")[0]["value"] = "1";
                Get<Button>(setting, "buttonX1").PerformClick();
            }
            DataTable dt = MainAction.PublicSelect("select * from settingKharidForoosh where fpCode = " + PublicVars.fpCode);
            // One settings row for the fiscal period, holding the saved priceList value.
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal(1L, Convert.ToInt64(dt.Rows[0]["priceList"]));
        }

        [Fact]
        public void ColsVisibleKeepsTheTickedColumnsTheCallerShows()
        {
            TestDatabase.Start();
            // The two lists run in parallel: shown captions and the column names saved for them.
            using (ColsVisible cv = new ColsVisible("anbartoanbar", new System.Collections.Generic.List<string> { "کالا", "تعداد" }, new System.Collections.Generic.List<string> { "product", "quantity" }))
            {
                cv.Show();
                // Unticks index 1, the quantity column, so only product is saved.
                Get<CheckedListBox>(cv, "checkedListBox1").SetItemChecked(1, false);
                Get<Button>(cv, "buttonX1").PerformClick();
            }
            DataTable dt = MainAction.PublicSelect("select * from colsVisible where userPK = " + PublicVars.userPK + " and source = 'anbartoanbar' and fpCode = " + PublicVars.fpCode);
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal("product", dt.Rows[0]["colName"]);
        }

        [Fact]
        public void DataImportAddsTheContactsOfATabSeparatedWorkbook()
        {
            TestDatabase.Start();
            string file = Path.GetTempFileName();
            // The header row names contact columns; notAColumn matches none, and the last row
            // leaves its third cell empty.
            File.WriteAllText(file, "HAName\tHAFamily\tnotAColumn\nعلی\tرضایی\tx\nمریم\tاحمدی\t\n");
            using (DataImport import = new DataImport("contacts"))
            {
                import.Show();
                Get<TextBox>(import, "textBox1").Text = file;
                // buttonX2 imports the file named in textBox1.
                Get<Button>(import, "buttonX2").PerformClick();
            }
            DataTable dt = MainAction.PublicSelect("select HAName, HAFamily from contacts where fpCode = " + PublicVars.fpCode + " order by pk");
            // Only two rows, because the header row is not imported as a contact.
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("مریم", dt.Rows[1]["HAName"]);
            Assert.Equal("احمدی", dt.Rows[1]["HAFamily"]);
        }
    }
}
