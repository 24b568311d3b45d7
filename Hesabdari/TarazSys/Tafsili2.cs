/*
 * Shows one level of an account-balance drill-down as a window. Given a kol, moeen and tafsili1
 * key, a date range and extra SQL fragments, it groups SHBody lines by tafsili2 and lists each
 * group's debit and credit sums and balance. Rows can be marked with Space; marks are painted
 * yellow, summed in the footer, and kept per user in hesabActionHistory so they come back when the
 * form opens again. A text box filters the visible rows, which changes the footer totals. Enter or
 * double-click opens either a tafsili3 breakdown or a ledger. Print and Excel export work from the
 * grid contents.
 */
namespace Hesabdari.TarazSys
{
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;
    using Public;
    using Public.DBManagement;
    using MainDB = Public.DBManagement.MainDB;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class Tafsili2 : Form
    {
        private DataGridViewX grid1;
        /// <summary>
        /// Stays false until Kol_Load, so the width and size events raised while
        /// InitializeComponent lays out the form do not write layout settings back to the database.
        /// </summary>
        private bool doChangeColWidth = false;
        private string firstDate;
        private string secondDate;
        private string kolPK;
        private string moeenPK;
        private string tafsili1PK;
        /// <summary>
        /// Optional SQL condition. GetInfo joins it into the WHERE clause with " and ", so it must
        /// be a bare condition; an empty string leaves it out entirely.
        /// </summary>
        private string shenavarQuery = string.Empty;
        /// <summary>
        /// Appended straight after the fpCode condition with nothing added in between, so it must
        /// be empty or start with its own " and ...". It is also passed on to the next drill-down
        /// level.
        /// </summary>
        private string mainQuery = string.Empty;
        /// <summary>
        /// Static flag that other code can set. Tafsili2_Activated reloads the grid once when it is
        /// set and then clears it.
        /// </summary>
        public static bool refresh;
        private ToolStrip toolStrip1;
        private ToolStripSeparator toolStripButton4;
        private ToolStripButton toolStripButton1;
        private StatusStrip statusStrip1;
        private Label TBedLbl;
        private Label TBesLbl;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label6;
        private IContainer components;
        private GroupPanel groupPanel1;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private Label label11;
        private Label label12;
        private ToolStripButton toolStripButton11;
        private ToolStripSeparator toolStripButton2;
        private ToolStripButton toolStripButton3;
        private ToolStripTextBox toolStripButton5;
        private Panel panel1;
        private Panel panel4;
        private Panel panel3;
        private Panel panel2;
        private Label label1;
        private Label label13;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButton6;
        private ToolStripButton toolStripButton7;
        private ToolStripSeparator toolStripSeparator2;
        private Label label5;
        private Label label14;
        private Label label15;
        private Label label16;
        private Label label17;
        private Label mandeh2Lbl;
        private Label label18;
        private Label mandeh1Lbl;
        private DataGridViewTextBoxColumn code;
        private DataGridViewTextBoxColumn name;
        private DataGridViewTextBoxColumn bedehkar;
        private DataGridViewTextBoxColumn bestankar;
        private DataGridViewTextBoxColumn mahiat;
        private DataGridViewTextBoxColumn mandeh;
        /// <summary>
        /// Hidden column holding the raw numeric balance. It exists because the visible mandeh
        /// column holds formatted strings, some wrapped in parentheses, which cannot be sorted by
        /// value.
        /// </summary>
        private DataGridViewTextBoxColumn mandehInt;

        /// <summary>
        /// All query inputs are stored before InitializeComponent. Nothing is loaded here; Kol_Load
        /// reads these fields later to run the query.
        /// </summary>
        public Tafsili2(string firstDate, string secondDate, string kolPK, string moeenPK, string tafsili1PK, string shenavarQuery, string mainQuery)
        {
            this.mainQuery = mainQuery;
            this.firstDate = firstDate;
            this.secondDate = secondDate;
            this.kolPK = kolPK;
            this.moeenPK = moeenPK;
            this.tafsili1PK = tafsili1PK;
            this.shenavarQuery = shenavarQuery;
            this.InitializeComponent();
        }

        /// <summary>
        /// Removes this user's stored mark for the row's tafsili2 key, taken from the code cell's
        /// Tag, within the current fiscal period, kol, moeen and tafsili1. It undoes exactly one
        /// DoSelect record.
        /// </summary>
        private void DontSelect(int row)
        {
            MainAction.PublicIUD("delete from hesabActionHistory where fpCode = " + PublicVars.fpCode + " and userPK = " + PublicVars.userPK + " and sanadPK = " + this.grid1["code", row].Tag + " and source = 'tarazsystafsili2' and kol = " + this.kolPK + " and moeen = " + this.moeenPK + " and tafsili1 = " + this.tafsili1PK);
        }

        /// <summary>
        /// Records a mark through the shared static MainDB.HesabActionHistory object. It calls
        /// Reset first, sets every field, then calls Insert. sanadPK receives the tafsili2 key, and
        /// the source tag 'tarazsystafsili2' is what Tafsili2_Shown and the delete statements
        /// filter on.
        /// </summary>
        private void DoSelect(int row)
        {
            MainDB.HesabActionHistory.Reset();
            MainDB.HesabActionHistory.HesabActionHistory_fpCode = PublicVars.fpCode;
            MainDB.HesabActionHistory.HesabActionHistory_sanadPK = Convert.ToInt64(this.grid1["code", row].Tag);
            MainDB.HesabActionHistory.HesabActionHistory_sourcePK = 0L;
            MainDB.HesabActionHistory.HesabActionHistory_sourceType = 0L;
            MainDB.HesabActionHistory.HesabActionHistory_userPK = PublicVars.userPK;
            MainDB.HesabActionHistory.HesabActionHistory_source = "tarazsystafsili2";
            MainDB.HesabActionHistory.HesabActionHistory_item = "";
            MainDB.HesabActionHistory.HesabActionHistory_kol = Convert.ToInt64(this.kolPK);
            MainDB.HesabActionHistory.HesabActionHistory_moeen = Convert.ToInt64(this.moeenPK);
            MainDB.HesabActionHistory.HesabActionHistory_tafsili1 = Convert.ToInt64(this.tafsili1PK);
            MainDB.HesabActionHistory.Insert(PublicVars.publicConString);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rebuilds the grid from the database. ForbiddenCoding returns an extra condition for the
        /// user, and a non-empty result is prefixed with " and ". The date bounds are compared as
        /// strings against SHHeader.date, so they must use the same sortable text format. The two
        /// queries differ only in whether shenavarQuery is joined in.
        /// </summary>
        private void GetInfo()
        {
            Class1 class2 = new Class1();
            string str = class2.ForbiddenCoding(PublicVars.userPK);
            if (str != "")
            {
                str = " and " + str;
            }
            DataTable table = new DataTable();
            if (this.shenavarQuery == "")
            {
                table = MainAction.PublicSelect("SELECT shheader.fpCode,shbody.tafsili2,shbody.tafsili1,tafsili2.code, tafsili2.name, SUM(SHBody.bedehkar) AS totalBed, SUM(SHBody.bestankar) AS totalBes, SHBody.kol,shbody.moeen FROM SHBody INNER JOIN SHHeader ON SHBody.headerPK = SHHeader.pk INNER JOIN  tafsili2 ON tafsili2.pk = SHBody.tafsili2 WHERE shheader.fpCode = " + PublicVars.fpCode + this.mainQuery + " and (shbody.kol = " + this.kolPK + ") and (shbody.moeen = " + this.moeenPK + ") and (shbody.tafsili1 = " + this.tafsili1PK + ") and (SHHeader.date >= '" + this.firstDate + "') AND (SHHeader.date <= '" + this.secondDate + "') " + str + " GROUP BY SHBody.tafsili2, tafsili2.code,shheader.fpCode, tafsili2.name,shbody.kol,shbody.moeen,shbody.tafsili1 order by tafsili2.name");
            }
            else
            {
                table = MainAction.PublicSelect("SELECT shheader.fpCode,shbody.tafsili2,shbody.tafsili1,tafsili2.code, tafsili2.name, SUM(SHBody.bedehkar) AS totalBed, SUM(SHBody.bestankar) AS totalBes, SHBody.kol,shbody.moeen FROM SHBody INNER JOIN SHHeader ON SHBody.headerPK = SHHeader.pk INNER JOIN  tafsili2 ON tafsili2.pk = SHBody.tafsili2 WHERE shheader.fpCode = " + PublicVars.fpCode + this.mainQuery + " and " + this.shenavarQuery + " and (shbody.kol = " + this.kolPK + ") and (shbody.moeen = " + this.moeenPK + ") and (shbody.tafsili1 = " + this.tafsili1PK + ") and (SHHeader.date >= '" + this.firstDate + "') AND (SHHeader.date <= '" + this.secondDate + "') " + str + " GROUP BY SHBody.tafsili2, tafsili2.code,shheader.fpCode, tafsili2.name,shbody.kol,shbody.moeen,shbody.tafsili1 order by tafsili2.name");
            }
            // Clearing raises RowsRemoved, which recalculates the footer over an empty grid; the
            // totals are computed again at the end of this method once the rows are filled.
            this.grid1.Rows.Clear();
            if (table.Rows.Count >= 1)
            {
                string str2 = "0";
                this.grid1.Rows.Add(table.Rows.Count);
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    // The code cell's Tag carries the tafsili2 primary key. Selection, drill-down,
                    // document listing and mark restoring all read the key from this Tag rather
                    // than from the displayed code.
                    this.grid1["code", i].Tag = Convert.ToInt64(table.Rows[i]["tafsili2"]);
                    this.grid1["code", i].Value = Convert.ToInt64(table.Rows[i]["code"]);
                    this.grid1["name", i].Value = table.Rows[i]["name"].ToString();
                    // Each Tag keeps the unrounded sum as text, while Value shows the rounded
                    // number. All totals and the balance are computed from the Tags, so rounding
                    // never accumulates.
                    this.grid1["bedehkar", i].Tag = table.Rows[i]["totalBed"].ToString();
                    this.grid1["bedehkar", i].Value = Math.Round(Convert.ToDouble(this.grid1["bedehkar", i].Tag));
                    if (Convert.ToDouble(table.Rows[i]["totalBed"]) < 0.0)
                    {
                        // A negative sum is flagged in red at the cell level. The cell style takes
                        // precedence over the row's selection colour.
                        this.grid1["bedehkar", i].Style.BackColor = Color.Red;
                    }
                    this.grid1["bestankar", i].Tag = table.Rows[i]["totalBes"].ToString();
                    this.grid1["bestankar", i].Value = Math.Round(Convert.ToDouble(this.grid1["bestankar", i].Tag));
                    if (Convert.ToDouble(table.Rows[i]["totalBes"]) < 0.0)
                    {
                        this.grid1["bestankar", i].Style.BackColor = Color.Red;
                    }
                    // Balance is credit minus debit. For example, debit 1500 and credit 1000 give
                    // -500, which is shown as "(500)" and labelled as a negative balance. Debit
                    // 1000 and credit 1500 give 500, shown plainly.
                    this.grid1["mandeh", i].Tag = Convert.ToDouble(this.grid1["bestankar", i].Tag) - Convert.ToDouble(this.grid1["bedehkar", i].Tag);
                    this.grid1["mandehInt", i].Value = this.grid1["mandeh", i].Tag;
                    if (Convert.ToDouble(this.grid1["mandeh", i].Tag) > 0.0)
                    {
                        this.grid1["mandeh", i].Value = Class1.money(this.grid1["mandeh", i].Tag.ToString());
                    }
                    else
                    {
                        this.grid1["mandeh", i].Value = "(" + Class1.money(Math.Abs(Convert.ToDouble(this.grid1["mandeh", i].Tag)).ToString()) + ")";
                    }
                    // The label starts as "0" but is always overwritten. A positive balance gets
                    // the first label, a negative one the second, and an exact zero gets an empty
                    // string.
                    if (Convert.ToDouble(this.grid1["mandeh", i].Tag) > 0.0)
                    {
                        str2 = "بس";
                    }
                    if (Convert.ToDouble(this.grid1["mandeh", i].Tag) < 0.0)
                    {
                        str2 = "بد";
                    }
                    if (Convert.ToDouble(this.grid1["mandeh", i].Tag) == 0.0)
                    {
                        str2 = "";
                    }
                    this.grid1["mahiat", i].Value = str2;
                }
            }
            this.GetTotalBedBes();
            // The header shows the row count of the full, unfiltered grid.
            this.grid1.Columns["name"].HeaderText = "شرح تفصیلی 2 (" + this.grid1.Rows.Count + " خط)";
            table.Dispose();
        }

        /// <summary>
        /// Sums the unrounded debit and credit Tags of every row painted yellow, including rows
        /// hidden by the search filter. Yellow is the only marker of selection; no separate list is
        /// kept.
        /// </summary>
        private void GetSumOfSelectedItems()
        {
            double num = 0.0;
            double num2 = 0.0;
            for (int i = 0; i < this.grid1.Rows.Count; i++)
            {
                if (this.grid1.Rows[i].DefaultCellStyle.BackColor == Color.Yellow)
                {
                    num += Convert.ToDouble(this.grid1["bedehkar", i].Tag);
                    num2 += Convert.ToDouble(this.grid1["bestankar", i].Tag);
                }
            }
            this.label16.Text = Class1.money(num.ToString());
            this.label14.Text = Class1.money(num2.ToString());
            // This display uses the opposite convention to the grid's mandeh column. A positive
            // result is parenthesised here: selected debit 200 and credit 500 give 300, shown as
            // "(300)". A negative result is shown without a sign.
            double num3 = num2 - num;
            this.mandeh2Lbl.Tag = num3;
            if (num3 > 0.0)
            {
                this.mandeh2Lbl.Text = "(" + Class1.money(num3.ToString()) + ")";
            }
            if (num3 < 0.0)
            {
                this.mandeh2Lbl.Text = Class1.money(Math.Abs(num3).ToString());
            }
            if (num3 == 0.0)
            {
                this.mandeh2Lbl.Text = "0";
            }
        }

        /// <summary>
        /// Recomputes the footer totals over visible rows only, so typing in the search box changes
        /// them. The running sums are stored as strings in the labels' Tags and converted back on
        /// each step.
        /// </summary>
        private void GetTotalBedBes()
        {
            this.TBedLbl.Tag = "0";
            this.TBesLbl.Tag = "0";
            for (int i = 0; i < this.grid1.Rows.Count; i++)
            {
                if (this.grid1.Rows[i].Visible)
                {
                    this.TBedLbl.Tag = Convert.ToString((Convert.ToDouble(this.TBedLbl.Tag) + Convert.ToDouble(this.grid1["bedehkar", i].Tag)));
                    this.TBesLbl.Tag = Convert.ToString((Convert.ToDouble(this.TBesLbl.Tag) + Convert.ToDouble(this.grid1["bestankar", i].Tag)));
                }
            }
            // Same sign convention as GetSumOfSelectedItems: a positive credit-minus-debit value
            // is shown in parentheses, a negative one as its absolute value, and zero as "0".
            double num2 = Convert.ToDouble(this.TBesLbl.Tag) - Convert.ToDouble(this.TBedLbl.Tag);
            this.mandeh1Lbl.Tag = num2;
            if (num2 > 0.0)
            {
                this.mandeh1Lbl.Text = "(" + Class1.money(num2.ToString()) + ")";
            }
            if (num2 < 0.0)
            {
                this.mandeh1Lbl.Text = Class1.money(Math.Abs(num2).ToString());
            }
            if (num2 == 0.0)
            {
                this.mandeh1Lbl.Text = "0";
            }
            this.TBedLbl.Text = Class1.money(this.TBedLbl.Tag.ToString());
            this.TBesLbl.Text = Class1.money(this.TBesLbl.Tag.ToString());
        }

        /// <summary>
        /// Clicking the mandeh header sorts ascending by the hidden numeric column instead of by
        /// the formatted text. Other headers keep the grid's default sorting.
        /// </summary>
        private void grid1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (this.grid1.Columns[e.ColumnIndex].Name == "mandeh")
            {
                this.grid1.Sort(this.grid1.Columns["mandehInt"], ListSortDirection.Ascending);
            }
        }

        /// <summary>
        /// Saves all column widths under the "Tafsili2" key. SetColsWidth also triggers this
        /// handler, because each width it applies raises the event.
        /// </summary>
        private void grid1_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (this.doChangeColWidth)
            {
                Class1.SaveColsWidth("Tafsili2", this.grid1);
            }
        }

        /// <summary>
        /// Space toggles the current row's mark. The row is repainted first, then the footer is
        /// recomputed from the yellow rows, then the database record is written or deleted, then
        /// the cursor moves down one row unless the current row is the last. An error is shown as a
        /// message and not rethrown.
        /// </summary>
        private void grid1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                try
                {
                    if (this.grid1.Rows.Count > 0)
                    {
                        if (this.grid1.Rows[this.grid1.CurrentCell.RowIndex].DefaultCellStyle.BackColor == Color.Yellow)
                        {
                            // Unmarking sets the row back to white. Cells with negative sums are
                            // set red again so the warning stays visible.
                            this.grid1.Rows[this.grid1.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.White;
                            if (Convert.ToDouble(this.grid1["bedehkar", this.grid1.CurrentCell.RowIndex].Tag) < 0.0)
                            {
                                this.grid1["bedehkar", this.grid1.CurrentCell.RowIndex].Style.BackColor = Color.Red;
                            }
                            if (Convert.ToDouble(this.grid1["bestankar", this.grid1.CurrentCell.RowIndex].Tag) < 0.0)
                            {
                                this.grid1["bestankar", this.grid1.CurrentCell.RowIndex].Style.BackColor = Color.Red;
                            }
                            this.GetSumOfSelectedItems();
                            this.DontSelect(this.grid1.CurrentCell.RowIndex);
                            if (this.grid1.CurrentCell.RowIndex != (this.grid1.Rows.Count - 1))
                            {
                                this.grid1.CurrentCell = this.grid1[this.grid1.CurrentCell.ColumnIndex, this.grid1.CurrentCell.RowIndex + 1];
                            }
                            this.grid1.Focus();
                        }
                        else
                        {
                            this.grid1.Rows[this.grid1.CurrentCell.RowIndex].DefaultCellStyle.BackColor = Color.Yellow;
                            if (Convert.ToDouble(this.grid1["bedehkar", this.grid1.CurrentCell.RowIndex].Tag) < 0.0)
                            {
                                this.grid1["bedehkar", this.grid1.CurrentCell.RowIndex].Style.BackColor = Color.Red;
                            }
                            if (Convert.ToDouble(this.grid1["bestankar", this.grid1.CurrentCell.RowIndex].Tag) < 0.0)
                            {
                                this.grid1["bestankar", this.grid1.CurrentCell.RowIndex].Style.BackColor = Color.Red;
                            }
                            this.GetSumOfSelectedItems();
                            this.DoSelect(this.grid1.CurrentCell.RowIndex);
                            if (this.grid1.CurrentCell.RowIndex != (this.grid1.Rows.Count - 1))
                            {
                                this.grid1.CurrentCell = this.grid1[this.grid1.CurrentCell.ColumnIndex, this.grid1.CurrentCell.RowIndex + 1];
                            }
                            this.grid1.Focus();
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            // Pressing Up on the first row moves focus to the search box.
            if ((e.KeyCode == Keys.Up) && (this.grid1.CurrentCell != null) && (this.grid1.CurrentCell.RowIndex == 0))
            {
                this.toolStripButton5.Focus();
            }
            // Enter drills down into the current row, the same as a double-click.
            if (e.KeyCode == Keys.Return)
            {
                this.NextLevel();
            }
        }

        private void grid1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.NextLevel();
        }

        /// <summary>
        /// Covers removals such as the Rows.Clear in GetInfo, keeping the footer consistent with
        /// the grid.
        /// </summary>
        private void grid1_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            this.GetTotalBedBes();
        }

        /// <summary>
        /// Builds the layout and wires every event handler. It runs from the constructor while
        /// doChangeColWidth is still false, so the column and size events it raises do not save
        /// anything.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            DataGridViewCellStyle style3 = new DataGridViewCellStyle();
            DataGridViewCellStyle style4 = new DataGridViewCellStyle();
            DataGridViewCellStyle style5 = new DataGridViewCellStyle();
            DataGridViewCellStyle style6 = new DataGridViewCellStyle();
            DataGridViewCellStyle style7 = new DataGridViewCellStyle();
            DataGridViewCellStyle style8 = new DataGridViewCellStyle();
            DataGridViewCellStyle style9 = new DataGridViewCellStyle();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(Tafsili2));
            this.grid1 = new DataGridViewX();
            this.code = new DataGridViewTextBoxColumn();
            this.name = new DataGridViewTextBoxColumn();
            this.bedehkar = new DataGridViewTextBoxColumn();
            this.bestankar = new DataGridViewTextBoxColumn();
            this.mahiat = new DataGridViewTextBoxColumn();
            this.mandeh = new DataGridViewTextBoxColumn();
            this.mandehInt = new DataGridViewTextBoxColumn();
            this.toolStrip1 = new ToolStrip();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripButton4 = new ToolStripSeparator();
            this.toolStripButton11 = new ToolStripButton();
            this.toolStripButton2 = new ToolStripSeparator();
            this.toolStripButton6 = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButton7 = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripButton3 = new ToolStripButton();
            this.toolStripButton5 = new ToolStripTextBox();
            this.statusStrip1 = new StatusStrip();
            this.TBedLbl = new Label();
            this.TBesLbl = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label6 = new Label();
            this.groupPanel1 = new GroupPanel();
            this.label11 = new Label();
            this.label12 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.panel1 = new Panel();
            this.panel4 = new Panel();
            this.panel3 = new Panel();
            this.panel2 = new Panel();
            this.label17 = new Label();
            this.mandeh2Lbl = new Label();
            this.label18 = new Label();
            this.mandeh1Lbl = new Label();
            this.label5 = new Label();
            this.label14 = new Label();
            this.label15 = new Label();
            this.label16 = new Label();
            this.label1 = new Label();
            this.label13 = new Label();
            this.grid1.BeginInit();
            this.toolStrip1.SuspendLayout();
            this.groupPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            base.SuspendLayout();
            this.grid1.AllowUserToAddRows = false;
            style.BackColor = Color.White;
            this.grid1.AlternatingRowsDefaultCellStyle = style;
            this.grid1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.grid1.BackgroundColor = Color.Gainsboro;
            style2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style2.BackColor = SystemColors.Control;
            style2.Font = new Font("B Traffic", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            style2.ForeColor = SystemColors.WindowText;
            style2.SelectionBackColor = SystemColors.Highlight;
            style2.SelectionForeColor = SystemColors.HighlightText;
            style2.WrapMode = DataGridViewTriState.True;
            this.grid1.ColumnHeadersDefaultCellStyle = style2;
            this.grid1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid1.Columns.AddRange(new DataGridViewColumn[] { this.code, this.name, this.bedehkar, this.bestankar, this.mahiat, this.mandeh, this.mandehInt });
            style3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style3.BackColor = SystemColors.Window;
            style3.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            style3.ForeColor = SystemColors.ControlText;
            style3.SelectionBackColor = SystemColors.Highlight;
            style3.SelectionForeColor = SystemColors.ControlText;
            style3.WrapMode = DataGridViewTriState.False;
            this.grid1.DefaultCellStyle = style3;
            this.grid1.Dock = DockStyle.Fill;
            this.grid1.GridColor = Color.FromArgb(0xd0, 0xd7, 0xe5);
            this.grid1.Location = new Point(0, 0);
            this.grid1.Name = "grid1";
            this.grid1.RightToLeft = RightToLeft.Yes;
            this.grid1.RowHeadersWidth = 4;
            this.grid1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grid1.Size = new Size(0x3fa, 480);
            this.grid1.TabIndex = 0;
            this.grid1.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.grid1_ColumnHeaderMouseClick);
            this.grid1.ColumnWidthChanged += new DataGridViewColumnEventHandler(this.grid1_ColumnWidthChanged);
            this.grid1.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this.grid1_RowsRemoved);
            this.grid1.KeyDown += new KeyEventHandler(this.grid1_KeyDown);
            this.grid1.MouseDoubleClick += new MouseEventHandler(this.grid1_MouseDoubleClick);
            style4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style4.Font = new Font("B Mitra", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            style4.Format = "N0";
            style4.NullValue = null;
            this.code.DefaultCellStyle = style4;
            this.code.FillWeight = 10f;
            this.code.HeaderText = "کد تفصیلی2";
            this.code.Name = "code";
            this.code.ReadOnly = true;
            style5.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style5.Font = new Font("B Mitra", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.name.DefaultCellStyle = style5;
            this.name.FillWeight = 39f;
            this.name.HeaderText = "شرح تفصیلی2";
            this.name.Name = "name";
            this.name.ReadOnly = true;
            style6.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style6.Font = new Font("B Mitra", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            style6.Format = "N0";
            style6.NullValue = null;
            this.bedehkar.DefaultCellStyle = style6;
            this.bedehkar.FillWeight = 14f;
            this.bedehkar.HeaderText = "بدهکار";
            this.bedehkar.Name = "bedehkar";
            this.bedehkar.ReadOnly = true;
            style7.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style7.Font = new Font("B Mitra", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            style7.Format = "N0";
            style7.NullValue = null;
            this.bestankar.DefaultCellStyle = style7;
            this.bestankar.FillWeight = 14f;
            this.bestankar.HeaderText = "بستانکار";
            this.bestankar.Name = "bestankar";
            this.bestankar.ReadOnly = true;
            style8.Alignment = DataGridViewContentAlignment.MiddleCenter;
            style8.Font = new Font("B Mitra", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.mahiat.DefaultCellStyle = style8;
            this.mahiat.FillWeight = 9f;
            this.mahiat.HeaderText = "تشخیص";
            this.mahiat.Name = "mahiat";
            this.mahiat.ReadOnly = true;
            style9.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style9.Font = new Font("B Mitra", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.mandeh.DefaultCellStyle = style9;
            this.mandeh.FillWeight = 14f;
            this.mandeh.HeaderText = "مانده";
            this.mandeh.Name = "mandeh";
            this.mandeh.ReadOnly = true;
            this.mandehInt.HeaderText = "mandehInt";
            this.mandehInt.Name = "mandehInt";
            this.mandehInt.Visible = false;
            this.toolStrip1.BackgroundImage = (Image)manager.GetObject("toolStrip1.BackgroundImage");
            this.toolStrip1.BackgroundImageLayout = ImageLayout.Stretch;
            this.toolStrip1.ImageScalingSize = new Size(0x20, 0x20);
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripButton1, this.toolStripButton4, this.toolStripButton11, this.toolStripButton2, this.toolStripButton6, this.toolStripSeparator1, this.toolStripButton7, this.toolStripSeparator2, this.toolStripButton3, this.toolStripButton5 });
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RightToLeft = RightToLeft.Yes;
            this.toolStrip1.Size = new Size(0x3fa, 0x3f);
            this.toolStrip1.TabIndex = 8;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStripButton1.Font = new Font("B Traffic", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.toolStripButton1.ForeColor = Color.Black;
            this.toolStripButton1.Image = (Image)manager.GetObject("toolStripButton1.Image");
            this.toolStripButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new Size(0x25, 60);
            this.toolStripButton1.Text = "چاپ";
            this.toolStripButton1.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButton1.ToolTipText = "Ctrl + P";
            this.toolStripButton1.Click += new EventHandler(this.toolStripButton1_Click);
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new Size(6, 0x3f);
            this.toolStripButton11.Font = new Font("B Traffic", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.toolStripButton11.ForeColor = Color.Black;
            this.toolStripButton11.Image = (Image)manager.GetObject("toolStripButton11.Image");
            this.toolStripButton11.ImageTransparentColor = Color.Magenta;
            this.toolStripButton11.Name = "toolStripButton11";
            this.toolStripButton11.Size = new Size(0x2b, 60);
            this.toolStripButton11.Text = "اکسل";
            this.toolStripButton11.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButton11.ToolTipText = "Ctrl + E";
            this.toolStripButton11.Click += new EventHandler(this.toolStripButton11_Click);
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new Size(6, 0x3f);
            this.toolStripButton6.Font = new Font("B Traffic", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.toolStripButton6.ForeColor = Color.Black;
            this.toolStripButton6.Image = (Image)manager.GetObject("toolStripButton6.Image");
            this.toolStripButton6.ImageTransparentColor = Color.Magenta;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new Size(0x58, 60);
            this.toolStripButton6.Text = "مشاهده اسناد";
            this.toolStripButton6.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButton6.ToolTipText = "Ctrl + E";
            this.toolStripButton6.Click += new EventHandler(this.toolStripButton6_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 0x3f);
            this.toolStripButton7.Font = new Font("B Traffic", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.toolStripButton7.ForeColor = Color.Black;
            this.toolStripButton7.Image = (Image)manager.GetObject("toolStripButton7.Image");
            this.toolStripButton7.ImageTransparentColor = Color.Magenta;
            this.toolStripButton7.Name = "toolStripButton7";
            this.toolStripButton7.Size = new Size(0x65, 60);
            this.toolStripButton7.Text = "عدم انتخاب همه";
            this.toolStripButton7.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButton7.ToolTipText = "Ctrl + E";
            this.toolStripButton7.Click += new EventHandler(this.toolStripButton7_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 0x3f);
            this.toolStripButton3.Font = new Font("B Traffic", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.toolStripButton3.ForeColor = Color.Black;
            this.toolStripButton3.Image = (Image)manager.GetObject("toolStripButton3.Image");
            this.toolStripButton3.ImageTransparentColor = Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new Size(0x51, 60);
            this.toolStripButton3.Text = "جستجو";
            this.toolStripButton5.BorderStyle = BorderStyle.FixedSingle;
            this.toolStripButton5.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new Size(200, 0x3f);
            this.toolStripButton5.Enter += new EventHandler(this.toolStripButton5_Enter);
            this.toolStripButton5.Leave += new EventHandler(this.toolStripButton5_Leave);
            this.toolStripButton5.Click += new EventHandler(this.toolStripButton5_Click);
            this.toolStripButton5.TextChanged += new EventHandler(this.toolStripButton5_TextChanged);
            this.statusStrip1.BackgroundImage = (Image)manager.GetObject("statusStrip1.BackgroundImage");
            this.statusStrip1.BackgroundImageLayout = ImageLayout.Stretch;
            this.statusStrip1.Location = new Point(0, 0x2ce);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(0x3fa, 0x16);
            this.statusStrip1.TabIndex = 9;
            this.statusStrip1.Text = "statusStrip1";
            this.TBedLbl.BackColor = Color.Gainsboro;
            this.TBedLbl.BorderStyle = BorderStyle.FixedSingle;
            this.TBedLbl.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.TBedLbl.ForeColor = Color.Black;
            this.TBedLbl.Location = new Point(0x28b, 3);
            this.TBedLbl.Name = "TBedLbl";
            this.TBedLbl.Size = new Size(0x9e, 0x1d);
            this.TBedLbl.TabIndex = 0x12;
            this.TBedLbl.Text = "0";
            this.TBedLbl.TextAlign = ContentAlignment.MiddleCenter;
            this.TBesLbl.BackColor = Color.Gainsboro;
            this.TBesLbl.BorderStyle = BorderStyle.FixedSingle;
            this.TBesLbl.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.TBesLbl.ForeColor = Color.Black;
            this.TBesLbl.Location = new Point(0x103, 3);
            this.TBesLbl.Name = "TBesLbl";
            this.TBesLbl.Size = new Size(0x9f, 0x1d);
            this.TBesLbl.TabIndex = 0x13;
            this.TBesLbl.Text = "0";
            this.TBesLbl.TextAlign = ContentAlignment.MiddleCenter;
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.label2.Location = new Point(0x142, 9);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x39, 0x1d);
            this.label2.TabIndex = 0x55;
            this.label2.Text = "از تاریخ";
            this.label2.TextAlign = ContentAlignment.MiddleCenter;
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.label3.Location = new Point(0x7e, 11);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x38, 0x1d);
            this.label3.TabIndex = 0x56;
            this.label3.Text = "تا تاریخ";
            this.label3.TextAlign = ContentAlignment.MiddleCenter;
            this.label4.BackColor = Color.Transparent;
            this.label4.BorderStyle = BorderStyle.FixedSingle;
            this.label4.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.label4.Location = new Point(0xc5, 9);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x77, 0x1d);
            this.label4.TabIndex = 0x57;
            this.label4.TextAlign = ContentAlignment.MiddleCenter;
            this.label6.BackColor = Color.Transparent;
            this.label6.BorderStyle = BorderStyle.FixedSingle;
            this.label6.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.label6.Location = new Point(3, 9);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x75, 0x1d);
            this.label6.TabIndex = 0x58;
            this.label6.TextAlign = ContentAlignment.MiddleCenter;
            this.groupPanel1.CanvasColor = SystemColors.Control;
            this.groupPanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanel1.Controls.Add(this.label11);
            this.groupPanel1.Controls.Add(this.label12);
            this.groupPanel1.Controls.Add(this.label9);
            this.groupPanel1.Controls.Add(this.label10);
            this.groupPanel1.Controls.Add(this.label7);
            this.groupPanel1.Controls.Add(this.label4);
            this.groupPanel1.Controls.Add(this.label2);
            this.groupPanel1.Controls.Add(this.label6);
            this.groupPanel1.Controls.Add(this.label8);
            this.groupPanel1.Controls.Add(this.label3);
            this.groupPanel1.DisabledBackColor = Color.Empty;
            this.groupPanel1.Dock = DockStyle.Fill;
            this.groupPanel1.Location = new Point(0, 0);
            this.groupPanel1.Name = "groupPanel1";
            this.groupPanel1.Size = new Size(0x3fa, 0x6b);
            this.groupPanel1.Style.BackColor = Color.White;
            this.groupPanel1.Style.BackColor2 = Color.FromArgb(0xde, 0xea, 0xff);
            this.groupPanel1.Style.BackColorGradientAngle = 90;
            this.groupPanel1.Style.BorderBottom = eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderBottomWidth = 1;
            this.groupPanel1.Style.BorderColorSchemePart = eColorSchemePart.BarDockedBorder;
            this.groupPanel1.Style.BorderLeft = eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderLeftWidth = 1;
            this.groupPanel1.Style.BorderRight = eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderRightWidth = 1;
            this.groupPanel1.Style.BorderTop = eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderTopWidth = 1;
            this.groupPanel1.Style.CornerDiameter = 4;
            this.groupPanel1.Style.CornerType = eCornerType.Rounded;
            this.groupPanel1.Style.TextAlignment = eStyleTextAlignment.Center;
            this.groupPanel1.Style.TextColorSchemePart = eColorSchemePart.ItemText;
            this.groupPanel1.Style.TextLineAlignment = eStyleTextAlignment.Near;
            this.groupPanel1.StyleMouseDown.CornerType = eCornerType.Square;
            this.groupPanel1.StyleMouseOver.CornerType = eCornerType.Square;
            this.groupPanel1.TabIndex = 0x59;
            this.label11.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label11.BackColor = Color.Transparent;
            this.label11.BorderStyle = BorderStyle.FixedSingle;
            this.label11.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.label11.Location = new Point(0x1be, 0x45);
            this.label11.Name = "label11";
            this.label11.RightToLeft = RightToLeft.Yes;
            this.label11.Size = new Size(0x1aa, 0x1d);
            this.label11.TabIndex = 0x5d;
            this.label11.TextAlign = ContentAlignment.MiddleLeft;
            this.label12.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label12.AutoSize = true;
            this.label12.BackColor = Color.Transparent;
            this.label12.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.label12.Location = new Point(0x36e, 0x45);
            this.label12.Name = "label12";
            this.label12.Size = new Size(0x70, 0x1d);
            this.label12.TabIndex = 0x5c;
            this.label12.Text = "حساب تفصیلی 1";
            this.label12.TextAlign = ContentAlignment.MiddleCenter;
            this.label9.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label9.BackColor = Color.Transparent;
            this.label9.BorderStyle = BorderStyle.FixedSingle;
            this.label9.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.label9.Location = new Point(0x1be, 40);
            this.label9.Name = "label9";
            this.label9.RightToLeft = RightToLeft.Yes;
            this.label9.Size = new Size(0x1aa, 0x1d);
            this.label9.TabIndex = 0x5b;
            this.label9.TextAlign = ContentAlignment.MiddleLeft;
            this.label10.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label10.AutoSize = true;
            this.label10.BackColor = Color.Transparent;
            this.label10.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.label10.Location = new Point(0x36e, 40);
            this.label10.Name = "label10";
            this.label10.Size = new Size(0x5a, 0x1d);
            this.label10.TabIndex = 90;
            this.label10.Text = "حساب معین";
            this.label10.TextAlign = ContentAlignment.MiddleCenter;
            this.label7.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label7.BackColor = Color.Transparent;
            this.label7.BorderStyle = BorderStyle.FixedSingle;
            this.label7.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.label7.Location = new Point(0x1be, 11);
            this.label7.Name = "label7";
            this.label7.RightToLeft = RightToLeft.Yes;
            this.label7.Size = new Size(0x1aa, 0x1d);
            this.label7.TabIndex = 0x59;
            this.label7.TextAlign = ContentAlignment.MiddleLeft;
            this.label8.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label8.AutoSize = true;
            this.label8.BackColor = Color.Transparent;
            this.label8.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.label8.Location = new Point(0x36e, 11);
            this.label8.Name = "label8";
            this.label8.Size = new Size(0x4d, 0x1d);
            this.label8.TabIndex = 0x58;
            this.label8.Text = "حساب کل";
            this.label8.TextAlign = ContentAlignment.MiddleCenter;
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0x3f);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x3fa, 0x28f);
            this.panel1.TabIndex = 90;
            this.panel4.Controls.Add(this.grid1);
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Location = new Point(0, 0x6b);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(0x3fa, 480);
            this.panel4.TabIndex = 2;
            this.panel3.Controls.Add(this.groupPanel1);
            this.panel3.Dock = DockStyle.Top;
            this.panel3.Location = new Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(0x3fa, 0x6b);
            this.panel3.TabIndex = 1;
            this.panel2.Controls.Add(this.label17);
            this.panel2.Controls.Add(this.mandeh2Lbl);
            this.panel2.Controls.Add(this.label18);
            this.panel2.Controls.Add(this.mandeh1Lbl);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.label14);
            this.panel2.Controls.Add(this.label15);
            this.panel2.Controls.Add(this.label16);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.label13);
            this.panel2.Controls.Add(this.TBesLbl);
            this.panel2.Controls.Add(this.TBedLbl);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 0x24b);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0x3fa, 0x44);
            this.panel2.TabIndex = 0;
            this.label17.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.label17.Location = new Point(0xb9, 0x22);
            this.label17.Name = "label17";
            this.label17.Size = new Size(0x37, 0x1d);
            this.label17.TabIndex = 0x24;
            this.label17.Text = "مانده";
            this.label17.TextAlign = ContentAlignment.MiddleCenter;
            this.mandeh2Lbl.BackColor = Color.Gainsboro;
            this.mandeh2Lbl.BorderStyle = BorderStyle.FixedSingle;
            this.mandeh2Lbl.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.mandeh2Lbl.ForeColor = Color.Black;
            this.mandeh2Lbl.Location = new Point(12, 0x22);
            this.mandeh2Lbl.Name = "mandeh2Lbl";
            this.mandeh2Lbl.Size = new Size(0x9f, 0x1d);
            this.mandeh2Lbl.TabIndex = 0x23;
            this.mandeh2Lbl.Text = "0";
            this.mandeh2Lbl.TextAlign = ContentAlignment.MiddleCenter;
            this.label18.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.label18.Location = new Point(0xb9, 3);
            this.label18.Name = "label18";
            this.label18.Size = new Size(0x37, 0x1d);
            this.label18.TabIndex = 0x22;
            this.label18.Text = "مانده";
            this.label18.TextAlign = ContentAlignment.MiddleCenter;
            this.mandeh1Lbl.BackColor = Color.Gainsboro;
            this.mandeh1Lbl.BorderStyle = BorderStyle.FixedSingle;
            this.mandeh1Lbl.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.mandeh1Lbl.ForeColor = Color.Black;
            this.mandeh1Lbl.Location = new Point(12, 3);
            this.mandeh1Lbl.Name = "mandeh1Lbl";
            this.mandeh1Lbl.Size = new Size(0x9f, 0x1d);
            this.mandeh1Lbl.TabIndex = 0x21;
            this.mandeh1Lbl.Text = "0";
            this.mandeh1Lbl.TextAlign = ContentAlignment.MiddleCenter;
            this.label5.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.label5.Location = new Point(0x1a8, 0x23);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0xcc, 0x1d);
            this.label5.TabIndex = 30;
            this.label5.Text = "جمع بستانکارهای انتخاب شده";
            this.label5.TextAlign = ContentAlignment.MiddleCenter;
            this.label14.BackColor = Color.Gainsboro;
            this.label14.BorderStyle = BorderStyle.FixedSingle;
            this.label14.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.label14.ForeColor = Color.Black;
            this.label14.Location = new Point(0x103, 0x23);
            this.label14.Name = "label14";
            this.label14.Size = new Size(0x9f, 0x1d);
            this.label14.TabIndex = 0x1d;
            this.label14.Text = "0";
            this.label14.TextAlign = ContentAlignment.MiddleCenter;
            this.label15.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.label15.Location = new Point(0x32f, 0x23);
            this.label15.Name = "label15";
            this.label15.Size = new Size(0xc6, 0x1d);
            this.label15.TabIndex = 0x1b;
            this.label15.Text = "جمع بدهکارهای انتخاب شده";
            this.label15.TextAlign = ContentAlignment.MiddleCenter;
            this.label16.BackColor = Color.Gainsboro;
            this.label16.BorderStyle = BorderStyle.FixedSingle;
            this.label16.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.label16.ForeColor = Color.Black;
            this.label16.Location = new Point(0x28b, 0x23);
            this.label16.Name = "label16";
            this.label16.Size = new Size(0x9e, 0x1d);
            this.label16.TabIndex = 0x1c;
            this.label16.Text = "0";
            this.label16.TextAlign = ContentAlignment.MiddleCenter;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.label1.Location = new Point(0x1a8, 3);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x5b, 0x1d);
            this.label1.TabIndex = 0x1a;
            this.label1.Text = "جمع بستانکار";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            this.label13.AutoSize = true;
            this.label13.Font = new Font("B Traffic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0xb2);
            this.label13.Location = new Point(0x32f, 3);
            this.label13.Name = "label13";
            this.label13.Size = new Size(0x55, 0x1d);
            this.label13.TabIndex = 0x19;
            this.label13.Text = "جمع بدهکار";
            this.label13.TextAlign = ContentAlignment.MiddleCenter;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.WhiteSmoke;
            base.ClientSize = new Size(0x3fa, 740);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.statusStrip1);
            base.Controls.Add(this.toolStrip1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.KeyPreview = true;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "Tafsili2";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "مرور حسابهای تفصیلی 2";
            base.Activated += new EventHandler(this.Tafsili2_Activated);
            base.Load += new EventHandler(this.Kol_Load);
            base.Shown += new EventHandler(this.Tafsili2_Shown);
            base.ResizeEnd += new EventHandler(this.Tafsili2_ResizeEnd);
            base.SizeChanged += new EventHandler(this.Tafsili2_SizeChanged);
            base.KeyDown += new KeyEventHandler(this.Tafsili2_KeyDown);
            this.grid1.EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupPanel1.ResumeLayout(false);
            this.groupPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Adds the period and user names to the title and turns on layout saving. It restores a
        /// stored form size if one exists for this period, fills the kol, moeen and tafsili1
        /// captions with code and description, then loads the grid.
        /// </summary>
        private void Kol_Load(object sender, EventArgs e)
        {
            this.Text = this.Text + "-" + PublicVars.fpName + "-" + PublicVars.userName;
            this.doChangeColWidth = true;
            if (this.doChangeColWidth)
            {
                DataTable table = new DataTable();
                table = MainAction.PublicSelect("select * from formSize where fpCode = " + PublicVars.fpCode + " and source = 'Tafsili2'");
                if (table.Rows.Count > 0)
                {
                    // The height and width are converted with ToInt16, so stored values above
                    // 32767 would fail the conversion.
                    this.Width = Convert.ToInt16(table.Rows[0]["WIDTH"]);
                    this.Height = Convert.ToInt16(table.Rows[0]["height"]);
                    this.CenterToScreen();
                }
                table.Dispose();
            }
            this.label4.Text = this.firstDate;
            this.label6.Text = this.secondDate;
            this.label7.Text = Class1.GetKolCode(Convert.ToInt64(this.kolPK), PublicVars.fpCode) + " " + Class1.GetKolDescription(Convert.ToInt64(this.kolPK), PublicVars.fpCode);
            this.label9.Text = Class1.GetMoeenCode(Convert.ToInt64(this.moeenPK), PublicVars.fpCode) + " " + Class1.GetMoeenDescription(Convert.ToInt64(this.moeenPK), Convert.ToInt64(this.kolPK), PublicVars.fpCode);
            this.label11.Text = Class1.GetTafsili1Code(Convert.ToInt64(this.tafsili1PK), PublicVars.fpCode) + " " + Class1.GetTafsili1Description(Convert.ToInt64(this.tafsili1PK), PublicVars.fpCode);
            this.GetInfo();
        }

        /// <summary>
        /// Does nothing when no cell is current. It checks whether any line in range for the chosen
        /// tafsili2 carries a tafsili3. If none does, the ledger opens with "-1" for the two lower
        /// levels; otherwise the tafsili3 breakdown opens with the same filters. Both windows are
        /// modal and disposed after closing.
        /// </summary>
        private void NextLevel()
        {
            if (this.grid1.CurrentCell == null)
            {
                return;
            }
            DataTable table = new DataTable();
            table = MainAction.PublicSelect("select * from shbody inner join shheader on shbody.headerPK = shheader.pk where shheader.fpCode = " + PublicVars.fpCode + " and shbody.kol = " + this.kolPK + " and shbody.moeen = " + this.moeenPK + " and shbody.tafsili1 = " + this.tafsili1PK + " and shbody.tafsili2 = " + this.grid1["code", this.grid1.CurrentCell.RowIndex].Tag.ToString() + " and shbody.tafsili3 > 0 and shheader.date >='" + this.firstDate + "' and shheader.date <='" + this.secondDate + "'");
            if (table.Rows.Count < 1)
            {
                Daftar daftar = new Daftar(this.firstDate, this.secondDate, this.kolPK, this.moeenPK, this.tafsili1PK, this.grid1["code", this.grid1.CurrentCell.RowIndex].Tag.ToString(), "-1", "-1", this.mainQuery);
                daftar.ShowDialog();
                daftar.Dispose();
            }
            else
            {
                Tafsili3 tafsili = new Tafsili3(this.firstDate, this.secondDate, this.kolPK, this.moeenPK, this.tafsili1PK, this.grid1["code", this.grid1.CurrentCell.RowIndex].Tag.ToString(), this.shenavarQuery, this.mainQuery);
                tafsili.ShowDialog();
                tafsili.Dispose();
            }
            table.Dispose();
        }

        /// <summary>
        /// Applies stored widths by matching each saved colName to a grid column name; saved names
        /// with no matching column are ignored. It runs on every activation, so widths saved from
        /// any instance are picked up when the window regains focus.
        /// </summary>
        private void SetColsWidth()
        {
            DataTable table = new DataTable();
            table = Class1.GetColsWidth("Tafsili2", this.grid1.Name);
            for (int i = 0; i < table.Rows.Count; i++)
            {
                for (int j = 0; j < this.grid1.Columns.Count; j++)
                {
                    if (this.grid1.Columns[j].Name == table.Rows[i]["colName"].ToString())
                    {
                        this.grid1.Columns[this.grid1.Columns[j].Name].Width = Convert.ToInt16(table.Rows[i]["size"]);
                    }
                }
            }
            table.Dispose();
        }

        /// <summary>
        /// Runs each time the window gains focus, including after a modal drill-down closes. The
        /// grid is reloaded only when the static refresh flag has been set, and the flag is then
        /// cleared so one request causes a single reload.
        /// </summary>
        private void Tafsili2_Activated(object sender, EventArgs e)
        {
            this.SetColsWidth();
            if (refresh)
            {
                this.GetInfo();
                refresh = false;
            }
        }

        /// <summary>
        /// KeyPreview is on, so this handler sees keys before the grid does. Every key is first
        /// forwarded to the main form's global hotkeys. Esc closes the form, F9 lists documents,
        /// Ctrl+P prints and Ctrl+E exports, each by clicking its toolbar button.
        /// </summary>
        private void Tafsili2_KeyDown(object sender, KeyEventArgs e)
        {
            MainForm.MainForm.CallHotWideKey(Convert.ToInt32(e.KeyCode));
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
            if (e.KeyCode == Keys.F9)
            {
                this.toolStripButton6.PerformClick();
            }
            if ((e.KeyCode == Keys.P) && e.Control)
            {
                this.toolStripButton1.PerformClick();
            }
            if ((e.KeyCode == Keys.E) && e.Control)
            {
                this.toolStripButton11.PerformClick();
            }
        }

        private void Tafsili2_ResizeEnd(object sender, EventArgs e)
        {
            if (this.doChangeColWidth)
            {
                Class1.SaveFormSize("Tafsili2", this.Width, this.Height);
            }
        }

        /// <summary>
        /// Runs after Load has filled the grid. Stored marks for this user and source are matched
        /// to rows by comparing sanadPK with each code Tag, matching rows are painted yellow, and
        /// the footer sums are recomputed once at the end.
        /// </summary>
        private void Tafsili2_Shown(object sender, EventArgs e)
        {
            DataTable table = new DataTable();
            table = MainAction.PublicSelect("select * from HesabActionHistory where fpCode = " + PublicVars.fpCode + " and source = 'tarazsystafsili2' and userPK = " + PublicVars.userPK);
            if (table.Rows.Count > 0)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    for (int j = 0; j < this.grid1.Rows.Count; j++)
                    {
                        if (table.Rows[i]["sanadPK"].ToString() == this.grid1["code", j].Tag.ToString())
                        {
                            this.grid1.Rows[j].DefaultCellStyle.BackColor = Color.Yellow;
                        }
                    }
                }
                this.GetSumOfSelectedItems();
            }
            table.Dispose();
        }

        /// <summary>
        /// Saves the size on every size change as well as at the end of a drag, provided layout
        /// saving has been turned on.
        /// </summary>
        private void Tafsili2_SizeChanged(object sender, EventArgs e)
        {
            if (this.doChangeColWidth)
            {
                Class1.SaveFormSize("Tafsili2", this.Width, this.Height);
            }
        }

        /// <summary>
        /// Copies only the rows visible under the current filter into a new table for the report.
        /// Amounts are taken from the Tags rather than the displayed values. The template is loaded
        /// from the print folder under the application's start path and compiled, then the date
        /// range and the three account captions are set as report variables before it is shown.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            DataTable dataSource = new DataTable();
            dataSource.Columns.Add("tafsili2code", typeof(string));
            dataSource.Columns.Add("description", typeof(string));
            dataSource.Columns.Add("mahiat", typeof(string));
            dataSource.Columns.Add("bedehkar", typeof(double));
            dataSource.Columns.Add("bestankar", typeof(double));
            dataSource.Columns.Add("mandeh", typeof(double));
            for (int i = 0; i < this.grid1.Rows.Count; i++)
            {
                if (this.grid1.Rows[i].Visible)
                {
                    DataRow row = dataSource.NewRow();
                    row["tafsili2code"] = this.grid1["code", i].Value.ToString();
                    row["mahiat"] = this.grid1["mahiat", i].Value.ToString();
                    row["description"] = this.grid1["name", i].Value.ToString();
                    row["bedehkar"] = Convert.ToInt64(this.grid1["bedehkar", i].Tag);
                    row["bestankar"] = Convert.ToInt64(this.grid1["bestankar", i].Tag);
                    row["mandeh"] = Convert.ToInt64(this.grid1["mandeh", i].Tag);
                    dataSource.Rows.Add(row);
                }
            }
            try
            {
                Stimulsoft.Report.StiReport report = new Stimulsoft.Report.StiReport();
                report.RegData(dataSource);
                Stimulsoft.Report.Viewer.StiViewerControl control = new Stimulsoft.Report.Viewer.StiViewerControl();
                control.Report = report;
                report.Load(Application.StartupPath + @"\print\hesabdari\tstafsili2.mrt");
                report.Compile();
                report["firstdate"] = this.firstDate;
                report["seconddate"] = this.secondDate;
                report["kol"] = this.label7.Text.Trim();
                report["moeen"] = this.label9.Text.Trim();
                report["tafsili1"] = this.label11.Text.Trim();
                control.Report.Show(this);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        private void toolStripButton11_Click(object sender, EventArgs e)
        {
            Class1.ExportToExcel(this.grid1);
        }

        private void toolStripButton5_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// An empty search box shows every row and restores the full row count. Otherwise a row
        /// stays visible if any of its six cells' Value text contains the trimmed search text. The
        /// comparison uses Value.ToString(), not the N0 display format, so the debit and credit
        /// columns match only unseparated digits.
        /// </summary>
        private void toolStripButton5_TextChanged(object sender, EventArgs e)
        {
            if (this.toolStripButton5.Text == string.Empty)
            {
                for (int i = 0; i < this.grid1.Rows.Count; i++)
                {
                    this.grid1.Rows[i].Visible = true;
                }
                this.GetTotalBedBes();
                this.grid1.Columns["name"].HeaderText = "شرح تفصیلی 2 (" + this.grid1.Rows.Count + " خط)";
            }
            else
            {
                // When the last typed character is the first yeh form, every occurrence in the box
                // is replaced with the second form so the text matches stored names. Assigning
                // Text moves the caret, so it is put back at the end. The assignment also raises
                // TextChanged again, and that call does the filtering.
                if (this.toolStripButton5.Text.Substring(this.toolStripButton5.Text.Length - 1, 1) == "ی")
                {
                    this.toolStripButton5.Text = this.toolStripButton5.Text.Replace("ی", "ي");
                    this.toolStripButton5.Select(this.toolStripButton5.Text.Length, 1);
                }
                int num2 = 0;
                for (int j = 0; j < this.grid1.Rows.Count; j++)
                {
                    if ((this.grid1["code", j].Value.ToString().Contains(this.toolStripButton5.Text.Trim()) || this.grid1["name", j].Value.ToString().Contains(this.toolStripButton5.Text.Trim()) || this.grid1["bedehkar", j].Value.ToString().Contains(this.toolStripButton5.Text.Trim())) || (this.grid1["bestankar", j].Value.ToString().Contains(this.toolStripButton5.Text.Trim()) || this.grid1["mahiat", j].Value.ToString().Contains(this.toolStripButton5.Text.Trim())) || this.grid1["mandeh", j].Value.ToString().Contains(this.toolStripButton5.Text.Trim()))
                    {
                        this.grid1.Rows[j].Visible = true;
                        num2++;
                    }
                    else
                    {
                        this.grid1.Rows[j].Visible = false;
                    }
                }
                this.GetTotalBedBes();
                // The header shows how many rows matched, not the grid total.
                this.grid1.Columns["name"].HeaderText = "شرح تفصیلی 2 (" + num2 + " خط)";
            }
        }

        private void toolStripButton5_Enter(object sender, EventArgs e)
        {
            this.toolStripButton5.BackColor = Color.Yellow;
        }

        private void toolStripButton5_Leave(object sender, EventArgs e)
        {
            this.toolStripButton5.BackColor = Color.White;
        }

        /// <summary>
        /// Opens the document list for the current row's tafsili2 key under the fixed kol, moeen
        /// and tafsili1, passing zero for the lower levels. If no cell is current, the resulting
        /// exception is caught and shown as a message.
        /// </summary>
        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            try
            {
                AsnadListDate date = new AsnadListDate("tafsili2", Convert.ToInt64(this.kolPK), Convert.ToInt64(this.moeenPK), Convert.ToInt64(this.tafsili1PK), Convert.ToInt64(this.grid1["code", this.grid1.CurrentCell.RowIndex].Tag), 0L, 0L);
                date.ShowDialog();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// After a Yes answer, deletes every stored mark for this user and account path in one
        /// statement and sets all rows to white, including hidden ones. Negative cells are turned
        /// red again, and the three selection labels are reset directly to "0" instead of being
        /// recomputed.
        /// </summary>
        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("آیا مطمئن به انجام عمل هستید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign) == DialogResult.Yes)
            {
                MainAction.PublicIUD("delete from hesabActionHistory where fpCode = " + PublicVars.fpCode + " and userPK = " + PublicVars.userPK + " and source = 'tarazsystafsili2' and kol = " + this.kolPK + " and moeen = " + this.moeenPK + " and tafsili1 = " + this.tafsili1PK);
                for (int i = 0; i < this.grid1.Rows.Count; i++)
                {
                    this.grid1.Rows[i].DefaultCellStyle.BackColor = Color.White;
                    if (Convert.ToDouble(this.grid1["bedehkar", i].Tag) < 0.0)
                    {
                        this.grid1["bedehkar", i].Style.BackColor = Color.Red;
                    }
                    if (Convert.ToDouble(this.grid1["bestankar", i].Tag) < 0.0)
                    {
                        this.grid1["bestankar", i].Style.BackColor = Color.Red;
                    }
                }
                this.label16.Tag = "0";
                this.label14.Tag = "0";
                this.mandeh2Lbl.Tag = "0";
                this.label16.Text = "0";
                this.label14.Text = "0";
                this.mandeh2Lbl.Text = "0";
            }
        }
    }
}
