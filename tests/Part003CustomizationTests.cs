using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Customization.CylaNo;
using Public;
using Public.DBManagement;
using Xunit;

namespace Tests
{
    public class Part003CustomizationTests
    {
        static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static).GetValue(form);
        }

        static void Call(object form, string method, params object[] args)
        {
            form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        /// <summary>A customer, a depo and two products (codes 101, 102) with a unit.</summary>
        static void Data()
        {
            long fp = PublicVars.fpCode;
            MainAction.PublicIUD("insert into contacts (code, HAName, HAFamily, type, fpCode) values (1, 'علی', 'رضایی', 'customer', " + fp + ")");
            MainAction.PublicIUD("insert into depo (code, name, fpCode) values (1, 'انبار مرکزی', " + fp + ")");
            MainAction.PublicIUD("insert into productsUnits (name, fpCode) values ('عدد', " + fp + ")");
            MainAction.PublicIUD("insert into productsScale (bigUnit, littleUnit, fpCode) values (1, 1, " + fp + ")");
            for (int code = 101; code <= 102; code++)
                MainAction.PublicIUD("insert into products (code, name, type, scale, defualtDepo, canSaveZeroPrice, fpCode) values (" + code + ", 'کالا " + code + "', 1, 1, 1, 1, " + fp + ")");
        }

        static void Enter(Form form, string column, int row, object value)
        {
            DataGridView grid = Get<DataGridView>(form, "grid1");
            grid.CurrentCell = grid[column, row];
            grid[column, row].Value = value;
            Call(form, "grid1_CellValidated", grid, new DataGridViewCellEventArgs(grid.Columns[column].Index, row));
        }

        /// <summary>Opens the invoice from its menu entry's constructor, picks the customer and types the lines (code, quantity, price).</summary>
        static MainFormFactor NewInvoice(string type, params object[] lines)
        {
            MainFormFactor f = new MainFormFactor(type, "");
            Ui.Run(() => f.Show());
            TextBox customer = Get<TextBox>(f, "comboBox1");
            customer.Tag = MainAction.PublicSelect("select pk from contacts where code = 1").Rows[0]["pk"].ToString();
            customer.Text = "رضایی علی";
            for (int i = 0; i < lines.Length; i += 3)
            {
                int row = i / 3;
                if (Get<DataGridView>(f, "grid1").Rows.Count <= row)
                    Get<DataGridView>(f, "grid1").Rows.Add();
                Enter(f, "product", row, lines[i].ToString());
                Enter(f, "depo", row, "1");
                Enter(f, "littleUnitQuantity", row, lines[i + 1].ToString());
                Enter(f, "uniqPrice", row, lines[i + 2].ToString());
            }
            return f;
        }

        [Fact]
        public void SaleInvoiceIsSavedWithLinesAndCustomisedHeader()
        {
            TestDatabase.Start();
            Data();
            MainFormFactor f = NewInvoice("foroosh", 101, 2, 1000, 102, 1, 500);
            Ui.Run(() => Get<ToolStripButton>(f, "toolStripButton2").PerformClick());
            Console.WriteLine("SHOWN " + string.Join(" | ", Ui.Shown));
            DataTable h = MainAction.PublicSelect("select * from factorHeader where factorType = 'foroosh'");
            Assert.Equal(1, h.Rows.Count);
            DataTable b = MainAction.PublicSelect("select * from factorBody where headerCode = " + h.Rows[0]["pk"]);
            Assert.Equal(2, b.Rows.Count);
            Assert.Equal(1, MainAction.PublicSelect("select * from cylaNoFactorHeader where headerPK = " + h.Rows[0]["pk"]).Rows.Count);
        }

        [Fact]
        public void DebugWeb()
        {
            TestDatabase.Start();
            var f = new Customization.Web.Setting();
            foreach (string m in new[] { "Rad1_Refresh", "Rad2_Refresh", "Rad6_Refresh", "Rad8_Refresh", "Grid1_Refresh", "Grid3_Refresh", "Grid4_Refresh", "Grid5_Refresh", "grid7_Refresh", "Grid8_Refresh", "GetInfo" })
            {
                try { Ui.Run(() => f.GetType().GetMethod(m, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, null)); Console.WriteLine("M " + m + " " + string.Join("|", Ui.Shown)); }
                catch (Exception ex) { Console.WriteLine("M " + m + " EX " + ex.InnerException); }
                Ui.Shown.Clear();
            }
        }

        [Fact]
        public void Smoke()
        {
            TestDatabase.Start();
            AppDomain.CurrentDomain.FirstChanceException += (o, e) => { if (e.Exception is ArgumentOutOfRangeException || e.Exception is NullReferenceException || e.Exception is InvalidCastException || e.Exception is IndexOutOfRangeException) System.IO.File.AppendAllText("/tmp/fce.txt", "FCE " + e.Exception.GetType().Name + " " + e.Exception.Message + "\n" + new System.Diagnostics.StackTrace(1, true) + "\n"); };
            foreach (Func<Form> make in new Func<Form>[] { () => new MainFormFactor("foroosh", ""), () => new Products(), () => new ContactsSimple1(), () => new Mehler("new", 0), () => new Customization.Web.Setting(), () => new Customization.WordPress.Setting(), () => new Customization.DalriRia.Setting() })
            {
                Form f = null;
                try
                {
                    Ui.Run(() => { f = make(); f.Show(); });
                    Console.WriteLine("OK " + f.GetType().FullName + " shown: " + string.Join(" | ", Ui.Shown));
                }
                catch (Exception ex)
                {
                    Console.WriteLine("FAIL " + (f == null ? "ctor" : f.GetType().FullName) + ": " + ex);
                }
                Ui.Shown.Clear();
            }
        }
    }
}
