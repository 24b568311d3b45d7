using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Kharidforoosh;
using Public;
using Public.DBManagement;
using Xunit;

namespace Tests
{
    public class Part006KharidforooshTests
    {
        static bool DEBUGON = true;
        static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static).GetValue(form);
        }

        static void Call(object form, string method, params object[] args)
        {
            form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        /// <summary>A customer, a depo and two products (codes 101, 102) with a unit, as the dossier screens make them.</summary>
        static void Data()
        {
            long fp = PublicVars.fpCode;
            MainAction.PublicIUD("insert into contacts (code, HAName, HAFamily, type, fpCode) values (1, 'علی', 'رضایی', 'customer', " + fp + ")");
            MainAction.PublicIUD("insert into depo (code, name, fpCode) values (1, 'انبار مرکزی', " + fp + ")");
            MainAction.PublicIUD("insert into productsUnits (name, fpCode) values ('عدد', " + fp + ")");
            MainAction.PublicIUD("insert into productsScale (bigUnit, littleUnit, bigScale, littleScale, fpCode) values (1, 1, 1, 1, " + fp + ")");
            for (int code = 101; code <= 102; code++)
                MainAction.PublicIUD("insert into products (code, name, type, scale, defualtDepo, canSaveZeroPrice, fpCode) values (" + code + ", 'کالا " + code + "', 1, 1, 1, 1, " + fp + ")");
        }

        /// <summary>Types a value into a cell of the invoice grid and leaves it, as the user does.</summary>
        static void Enter(Form form, string column, int row, object value)
        {
            DataGridView grid = Get<DataGridView>(form, "grid1");
            if (grid.Rows[row].IsNewRow)
                grid.Rows.Add();
            grid.CurrentCell = grid[column, row];
            grid[column, row].Value = value;
            Ui.Shown.Clear();
            Ui.Run(() => Call(form, "grid1_CellValidated", grid, new DataGridViewCellEventArgs(grid.Columns[column].Index, row)));
            // The window is activated again when a picker it opened closes.
            Call(form, "MainForm_Activated", form, EventArgs.Empty);
            Console.WriteLine("DEBUG enter " + column + ": " + string.Join(" | ", Ui.Shown) + " quan=" + grid["quan", row].Value);
        }

        /// <summary>Each list a step opens (product, depo, customer pickers) takes its current row, as a user choosing the first line.</summary>
        static void PickFirst(Form dialog)
        {
            if (dialog is PickerForm)
                ((Button)typeof(PickerForm).GetField("buttonX1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
        }

        static MainFormFactor NewInvoice(string type, params object[] lines)
        {
            Ui.OnDialog = PickFirst;
            AppDomain.CurrentDomain.FirstChanceException += (o, ev) => { if (DEBUGON) Console.WriteLine("DEBUG exc: " + ev.Exception.GetType().Name + " " + ev.Exception.Message + " @ " + new System.Diagnostics.StackTrace(1, true).GetFrame(0)?.GetMethod()?.Name + " " + ev.Exception.StackTrace?.Split('\n')[0]); };
            MainFormFactor f = new MainFormFactor(type, "");
            Ui.Run(() => f.Show());
            Console.WriteLine("DEBUG shown: " + string.Join(" | ", Ui.Shown) + " rows=" + Get<DataGridView>(f, "grid1").Rows.Count + " visible=" + f.Visible);
            TextBox customer = Get<TextBox>(f, "comboBox1");
            customer.Tag = MainAction.PublicSelect("select pk from contacts where code = 1").Rows[0]["pk"].ToString();
            customer.Text = "رضایی علی";
            Get<WindowsFormsControlLibrary1.Calendar>(f, "calendar2").SetDate("1403/06/15");
            for (int i = 0; i < lines.Length; i += 3)
            {
                int row = i / 3;
                Enter(f, "product", row, lines[i].ToString());
                Enter(f, "depo", row, "1");
                Enter(f, "littleUnitQuantity", row, lines[i + 1].ToString());
                Enter(f, "uniqPrice", row, lines[i + 2].ToString());
            }
            return f;
        }

        [Fact]
        public void SalesInvoiceIsSavedWithItsLinesAndVoucher()
        {
            TestDatabase.Start();
            Data();
            MainFormFactor f = NewInvoice("foroosh", 101, 2, 1000, 102, 1, 500);
            Ui.Shown.Clear();
            Ui.Run(() => Get<ToolStripButton>(f, "toolStripButton2").PerformClick());
            Console.WriteLine("DEBUG save: " + string.Join(" | ", Ui.Shown));
            DataGridView g = Get<DataGridView>(f, "grid1");
            for (int r = 0; r < g.Rows.Count; r++) { string line = "DEBUG row" + r + ":"; foreach (DataGridViewCell c in g.Rows[r].Cells) if (c.Value != null || c.Tag != null) line += " " + g.Columns[c.ColumnIndex].Name + "=" + c.Value + "/" + c.Tag; Console.WriteLine(line); }
            DataTable h = MainAction.PublicSelect("select * from factorHeader where factorType = 'foroosh'");
            Assert.Equal(1, h.Rows.Count);
            DataTable b = MainAction.PublicSelect("select * from factorBody where headerCode = " + h.Rows[0]["pk"] + " order by radif");
            Assert.Equal(2, b.Rows.Count);
            Assert.Equal(2.0, Convert.ToDouble(b.Rows[0]["quantity"]));
            Assert.True(MainAction.PublicSelect("select * from shheader").Rows.Count > 0);
            f.Close();
        }
    }
}
