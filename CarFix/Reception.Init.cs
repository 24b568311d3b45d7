/*
 * Builds the reception form. The constructor shapes khedmatToUser and hooks Load and Activated.
 * Load fills the lookup combos, the check grids and the customer list, and Activated picks up keys
 * that other forms leave in the static fields. Each lookup combo keeps a parallel key array
 * indexed like its items, which the save reads through Key. The unit grid (grid7), user grid
 * (grid10) and service grid (grid11) work together: vahedUsers holds each unit row's users,
 * khedmatToUser holds services and prices per unit and user, and both the select methods and the
 * save read them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Public;
using DBManagement = Public.DBManagement;

namespace CarFix
{
    public partial class Reception : Form
    {
        /// <summary>Set by the callers (QC, ReceptionList1, the kardex) before the form shows the reception.</summary>
        public static long receptionPK;
        public static long receptionCode;
        /// <summary>Set by ContactsSimple1 when a customer is added from this form.</summary>
        public static long newCustomerPK;
        public static long userPK;
        /// <summary>
        /// combo1PK to combo9PK each hold the key of their combo's item at the same index. They are
        /// rebuilt together with the items, so SelectedIndex indexes straight into the array.
        /// </summary>
        private long[] combo1PK;
        private long[] combo2PK;
        private long[] combo3PK;
        private long[] combo4PK;
        private long[] combo5PK;
        private long[] combo7PK;
        private long[] combo8PK;
        private long[] combo9PK;
        /// <summary>
        /// Kept in step with comboBox11's items: entry i belongs to item i. A publicCode that does
        /// not parse is stored as 0.
        /// </summary>
        private List<long> combo11PK = new List<long>();
        private List<long> combo11PublicCode = new List<long>();
        private byte[] downMS;
        private byte[] upMS;
        private DataTable imageTbl = new DataTable();
        private int im;
        private DataTable khedmatToUser = new DataTable();
        /// <summary>
        /// One string per grid7 row, listing that unit's user pks, each followed by '%' (e.g.
        /// "12%40%"). It is resized in Load once grid7 is filled.
        /// </summary>
        private string[] vahedUsers = new string[0];
        private List<string> part = new List<string>();
        private int fuelStatus;
        private string status = string.Empty;
        /// <summary>
        /// Set while combo11_Refresh runs, so a nested call made during the refill returns at once.
        /// </summary>
        private bool combo11Filling;

        public Reception()
        {
            InitializeComponent();
            // The khedmatPK column holds text, not a key: '%'-separated entries of the form
            // "pk-price" or "pk", split by Grid10_Select and by the save.
            khedmatToUser.Columns.Add("vahedPK", typeof(long));
            khedmatToUser.Columns.Add("userPK", typeof(long));
            khedmatToUser.Columns.Add("khedmatPK", typeof(string));
            this.Load += Reception_Load;
            this.Activated += Reception_Activated;
        }

        private void Reception_Load(object sender, EventArgs e)
        {
            // A list that is not defined closes the form with its notice; the lists after it are not read.
            Action[] refreshes = { combo1_Refresh, combo2_Refresh, combo4_Refresh, combo5_Refresh, combo7_Refresh, combo8_Refresh, combo9_Refresh };
            // lists[i] is the combo that refreshes[i] fills, so the two arrays must keep the same
            // order.
            ComboBox[] lists = { comboBox1, comboBox2, comboBox4, comboBox5, comboBox7, comboBox8, comboBox9 };
            for (int i = 0; i < refreshes.Length; i++)
            {
                refreshes[i]();
                // Checking IsDisposed stops the loop when a refresh has closed the form, not only
                // when its list came back empty.
                if (IsDisposed || lists[i].Items.Count == 0)
                    return;
            }
            Grid1_Refresh();
            Grid2_Refresh();
            Grid3_Refresh();
            Grid4_Refresh();
            Grid5_Refresh();
            Grid6_Refresh();
            Grid8_Refresh();
            // No reception is loaded yet, so 0 is passed as the reception key.
            GetGrid11Info(0);
            combo11_Refresh("select HAWorkTel,HAHomeTel,HAMobile,publicCode,pk,code,HAName,haFamily,HOName,haNationalCode,hoEqtesadiCode from contacts where (type = 'customer') and fpCode = " + PublicVars.fpCode + " order by HAFamily,HAName,HOName");
            // One null slot per unit row. Grid7_Select and the save both bound their index by this
            // length.
            vahedUsers = new string[grid7.Rows.Count];
            grid9.Visible = false;
        }

        /// <summary>Shows the reception a caller or the reception list chose, selects a customer just added, and puts the user
        /// picked with a user button (buttonX8-11) in that button's field, the button still focused deciding as in QC.</summary>
        private void Reception_Activated(object sender, EventArgs e)
        {
            // Each static key is zeroed once used, so a later activation, such as returning from
            // another window, does not act on it again.
            if (receptionPK > 0)
            {
                rTextBox1.Text = receptionCode.ToString();
                receptionPK = 0;
                GetInfo();
            }
            if (newCustomerPK > 0)
            {
                FindCustomer(newCustomerPK);
                newCustomerPK = 0;
            }
            if (userPK != 0)
            {
                Label[] fields = { label54, label55, label59, label52 };
                Control[] buttons = { buttonX8, buttonX9, buttonX10, buttonX11 };
                // Only the focused button's label receives the user. If none is focused, the user
                // is dropped, since userPK is zeroed anyway.
                for (int i = 0; i < buttons.Length; i++)
                    if (buttons[i].Focused)
                    {
                        fields[i].Tag = userPK;
                        fields[i].Text = Class1.GetUserName(userPK);
                    }
                userPK = 0;
            }
        }

        private void combo1_Refresh()
        {
            comboBox1.Items.Clear();
            DataTable dt = DBManagement.MainAction.PublicSelect("select * from carType where fpCode = " + PublicVars.fpCode + " order by description");
            // An empty carType table shows the notice and closes the form. Reception_Load then
            // sees IsDisposed and stops.
            if (dt.Rows.Count < 1)
            {
                MessageBox.Show("کاربر گرامی ، نوع خودرو تعریف نشده است ، لطفا ابتدا نوع خودرو را تعریف کنید و سپس به این صفحه بازگردید", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
                return;
            }
            // Rebuilt with the same count as the items, so index i of the combo and of combo1PK
            // name the same row.
            combo1PK = new long[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                comboBox1.Items.Add(dt.Rows[i]["description"].ToString());
                combo1PK[i] = Convert.ToInt64(dt.Rows[i]["pk"]);
            }
        }

        /// <summary>Fills the customer list from the given contacts query (family name, name, company).</summary>
        private void combo11_Refresh(string sql)
        {
            if (combo11Filling)
                return;
            combo11Filling = true;
            // Clearing Items can wipe the typed text. It is kept here and put back when no item
            // ends up selected.
            string text = comboBox11.Text;
            DataTable dt = DBManagement.MainAction.PublicSelect(sql);
            comboBox11.Items.Clear();
            combo11PK.Clear();
            combo11PublicCode.Clear();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Shown as family, name and company. Trim drops the outer blanks when family or
                // company is empty.
                comboBox11.Items.Add((dt.Rows[i]["HAFamily"] + " " + dt.Rows[i]["HAName"] + " " + dt.Rows[i]["HOName"]).Trim());
                combo11PK.Add(Convert.ToInt64(dt.Rows[i]["pk"]));
                long publicCode;
                // A publicCode that fails to parse leaves 0, so the three lists stay the same
                // length.
                long.TryParse(dt.Rows[i]["publicCode"].ToString(), out publicCode);
                combo11PublicCode.Add(publicCode);
            }
            if (comboBox11.SelectedIndex == -1 && comboBox11.Text != text)
                comboBox11.Text = text;
            combo11Filling = false;
        }

        private void Grid6_Refresh()
        {
            grid6.Rows.Clear();
            DataTable dt = DBManagement.MainAction.PublicSelect("select * from CarTools where fpCode = " + PublicVars.fpCode + " order by description");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                grid6.Rows.Add();
                grid6["description6", i].Value = dt.Rows[i]["description"].ToString();
                grid6["pk6", i].Value = dt.Rows[i]["pk"].ToString();
            }
        }

        /// <summary>Lists the users with a tick for those assigned to the current unit (grid7).</summary>
        private void Grid7_Select()
        {
            if (grid7.CurrentCell == null)
                return;
            int row = grid7.CurrentCell.RowIndex;
            // A row past the end of vahedUsers, or one with no users yet, gives an empty string,
            // so no user is ticked.
            string users = row < vahedUsers.Length && vahedUsers[row] != null ? vahedUsers[row] : string.Empty;
            grid10.Rows.Clear();
            DataTable dt = DBManagement.MainAction.PublicSelect("select pk,name,family from users where fpCode = " + PublicVars.fpCode + " order by family,name");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                grid10.Rows.Add();
                grid10["name10", i].Value = (dt.Rows[i]["family"] + " " + dt.Rows[i]["name"]).Trim();
                grid10["pk10", i].Value = dt.Rows[i]["pk"].ToString();
                // The '%' prefix makes the match exact: for "12%40%" the text "%12%40%" contains
                // "%40%", so user 40 is ticked, but not "%4%", so user 4 is not.
                bool tik = ("%" + users).Contains("%" + dt.Rows[i]["pk"] + "%");
                grid10["tik10", i].Value = tik;
                grid10["name10", i].Style.BackColor = tik ? Color.Yellow : Color.White;
            }
            // The service ticks belong to one unit and user, so they are cleared when the unit
            // changes.
            Grid11_Tik_Clear();
        }

        /// <summary>Ticks in grid11 the services (and prices) held for the current unit and user.</summary>
        private void Grid10_Select()
        {
            // Cleared first so that, with no current unit or user, grid11 shows nothing ticked.
            Grid11_Tik_Clear();
            if (grid7.CurrentCell == null || grid10.CurrentCell == null)
                return;
            foreach (DataRow r in khedmatToUser.Rows)
            {
                // Keys are compared as text, since grid cells and the DataTable hold them in
                // different types.
                if (r["vahedPK"].ToString() != Convert.ToString(grid7["pk7", grid7.CurrentCell.RowIndex].Value) || r["userPK"].ToString() != Convert.ToString(grid10["pk10", grid10.CurrentCell.RowIndex].Value))
                    continue;
                foreach (string entry in r["khedmatPK"].ToString().Split(new char[] { '%' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // The entry "7-15000" ticks service 7 and sets its price to 15000. The entry
                    // "7" ticks it and leaves the price emptied by Grid11_Tik_Clear.
                    string[] pkPrice = entry.Split('-');
                    for (int i = 0; i < grid11.Rows.Count; i++)
                        if (Convert.ToString(grid11["pk11", i].Value) == pkPrice[0])
                        {
                            grid11["tik11", i].Value = true;
                            if (pkPrice.Length > 1)
                                grid11["price11", i].Value = pkPrice[1];
                        }
                }
            }
        }

        /// <summary>Lists the services, with the expert's services and prices of the reception ticked.</summary>
        private void GetGrid11Info(long receptionPK)
        {
            grid11.Rows.Clear();
            DataTable dt = DBManagement.MainAction.PublicSelect("select pk,name from products where type = 2 and fpCode = " + PublicVars.fpCode + " order by name");
            // Reads the services and prices already stored for this reception under the current
            // fpCode.
            DataTable chosen = DBManagement.MainAction.PublicSelect("select khedmatPK,price from CarFixReceptionKarshenasKhadamat where receptionPK = " + receptionPK + " and fpCode = " + PublicVars.fpCode);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                grid11.Rows.Add();
                grid11["description11", i].Value = dt.Rows[i]["name"].ToString();
                grid11["pk11", i].Value = dt.Rows[i]["pk"].ToString();
                grid11["tik11", i].Value = false;
                // Each service is checked against every stored row. If several rows match, the
                // last one's price stays.
                foreach (DataRow c in chosen.Rows)
                    if (c["khedmatPK"].ToString() == dt.Rows[i]["pk"].ToString())
                    {
                        grid11["tik11", i].Value = true;
                        grid11["price11", i].Value = c["price"].ToString();
                    }
            }
        }

        private void Grid11_Tik_Clear()
        {
            for (int i = 0; i < grid11.Rows.Count; i++)
            {
                grid11["tik11", i].Value = false;
                // The price is emptied along with the tick, so a price never lingers on an
                // unticked row.
                grid11["price11", i].Value = string.Empty;
            }
        }
    }
}
