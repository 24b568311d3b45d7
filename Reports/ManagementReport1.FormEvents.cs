/*
 * Builds and drives a management report form. When the form is shown, it fills the filter combo
 * boxes with lookup lists, loads thirteen summary panels for the date range taken from two
 * calendars, and refreshes several grids. Each summary panel loads through its own worker, which
 * is stopped when the form closes and also before a manual reload. The grid1 handlers do several
 * jobs: a free-text row filter that recomputes the footer totals, an export, column-visibility
 * setup, a profit calculation in one of two modes, and context-menu drill-downs into the current
 * row.
 */
using DevComponents.DotNetBar;
using Public;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using WindowsFormsControlLibrary1.KF.Reports1;
using Customization;

namespace Reports

{
  public partial class ManagementReport1 : System.Windows.Forms.Form
  {
    /// <summary>
    /// Adds each summary control to panelEx7 and starts its load with a report key, a start and end
    /// timestamp, and a display title. Each timestamp is built as the calendar date, a space, then
    /// the calendar's Tag, which holds the time part. The layout is fixed up only once all thirteen
    /// controls have been added.
    /// </summary>
    private void GetTotalView()
    {

      panelEx7.Controls.Add(this.MngRep11);
      MngRep11.StartGetInfo("foroosh", calendar1.GetDate() + " " + calendar1.Tag.ToString(), calendar2.GetDate() + " " + calendar2.Tag.ToString(),
        "فروش");


      panelEx7.Controls.Add(this.MngRep12);
      MngRep12.StartGetInfo("kharid", calendar1.GetDate() + " " + calendar1.Tag.ToString(), calendar2.GetDate() + " " + calendar2.Tag.ToString(),
        "خرید");


      panelEx7.Controls.Add(this.MngRep13);
      MngRep13.StartGetInfo("bforoosh", calendar1.GetDate() + " " + calendar1.Tag.ToString(), calendar2.GetDate() + " " + calendar2.Tag.ToString(),
        "برگشت از فروش");

      panelEx7.Controls.Add(this.MngRep14);
      MngRep14.StartGetInfo("bkharid", calendar1.GetDate() + " " + calendar1.Tag.ToString(), calendar2.GetDate() + " " + calendar2.Tag.ToString(),
        "برگشت از خرید");


      panelEx7.Controls.Add(this.MngRep15);
      // Only the fifth through thirteenth controls call ProgressFullSize before loading; the first
      // four keep their default progress layout.
      MngRep15.ProgressFullSize();
      MngRep15.StartGetInfo("bedehkaran", calendar1.GetDate() + " " + calendar1.Tag.ToString(), calendar2.GetDate() + " " + calendar2.Tag.ToString(),
        "بدهکاران");

      panelEx7.Controls.Add(this.MngRep16);
      MngRep16.ProgressFullSize();
      MngRep16.StartGetInfo("bestankaran", calendar1.GetDate() + " " + calendar1.Tag.ToString(), calendar2.GetDate() + " " + calendar2.Tag.ToString(),
        "بستانکاران");

      panelEx7.Controls.Add(this.MngRep17);
      MngRep17.ProgressFullSize();
      MngRep17.StartGetInfo("mojoodibank", calendar1.GetDate() + " " + calendar1.Tag.ToString(), calendar2.GetDate() + " " + calendar2.Tag.ToString(),
        "موجودی بانک ها");

      panelEx7.Controls.Add(this.MngRep18);
      MngRep18.ProgressFullSize();
      MngRep18.StartGetInfo("mojoodisandoq", calendar1.GetDate() + " " + calendar1.Tag.ToString(), calendar2.GetDate() + " " + calendar2.Tag.ToString(),
        "موجودی صندوق ها");


      panelEx7.Controls.Add(this.MngRep19);
      MngRep19.ProgressFullSize();
      MngRep19.StartGetInfo("sz", calendar1.GetDate() + " " + calendar1.Tag.ToString(), calendar2.GetDate() + " " + calendar2.Tag.ToString(),
        "سود و زیان");


      panelEx7.Controls.Add(this.MngRep110);
      MngRep110.ProgressFullSize();
      MngRep110.StartGetInfo("chequecustomer", calendar1.GetDate() + " " + calendar1.Tag.ToString(), calendar2.GetDate() + " " + calendar2.Tag.ToString(),
        "چکهای مشتریان نزد ما");


      panelEx7.Controls.Add(this.MngRep111);
      MngRep111.ProgressFullSize();
      MngRep111.StartGetInfo("chequeus", calendar1.GetDate() + " " + calendar1.Tag.ToString(), calendar2.GetDate() + " " + calendar2.Tag.ToString(),
        "چکهای ما نزد دیگران");


      panelEx7.Controls.Add(this.MngRep112);
      MngRep112.ProgressFullSize();
      MngRep112.StartGetInfo("hazineh", calendar1.GetDate() + " " + calendar1.Tag.ToString(), calendar2.GetDate() + " " + calendar2.Tag.ToString(),
        "هزینه");


      panelEx7.Controls.Add(this.MngRep113);
      MngRep113.ProgressFullSize();
      MngRep113.StartGetInfo("anbarprice", calendar1.GetDate() + " " + calendar1.Tag.ToString(), calendar2.GetDate() + " " + calendar2.Tag.ToString(),
        "ارزش ریالی انبار");

      // Runs after every control is in panelEx7, so the reorder sees the full set.
      ReOrderTotalViewControls();

    }

    /// <summary>
    /// Starts the lookup loads for the three groups of filter combos, then loads the totals view
    /// and the other grids, and finally picks the default tabs.
    /// </summary>
    private void ManagementReport1_Shown(object sender, EventArgs e)
    {

      comboBoxPublic1.startLoadInfo("contacts");
      comboBoxPublic2.startLoadInfo("depo");
      // On each products combo, SetProductType("all") is called before its products load is
      // started.
      comboBoxPublic3.SetProductType("all");
      comboBoxPublic3.startLoadInfo("products");
      comboBoxPublic4.startLoadInfo("contacttype");
      comboBoxPublic5.startLoadInfo("cartype");
      comboBoxPublic6.startLoadInfo("city");
      comboBoxPublic7.startLoadInfo("ContactsGroups1");
      comboBoxPublic8.startLoadInfo("ContactsGroups2");
      comboBoxPublic9.startLoadInfo("carbrand");
      comboBoxPublic10.startLoadInfo("carmodel");
      comboBoxPublic11.startLoadInfo("carclass");
      comboBoxPublic12.startLoadInfo("cartip");
      comboBoxPublic13.startLoadInfo("carcolor");
      comboBoxPublic14.startLoadInfo("productbrand1");
      comboBoxPublic15.startLoadInfo("productbrand2");
      comboBoxPublic16.startLoadInfo("visitor");


      comboBoxPublic17.startLoadInfo("visitor");
      comboBoxPublic21.startLoadInfo("contacts");
      comboBoxPublic20.SetProductType("all");
      comboBoxPublic20.startLoadInfo("products");
      comboBoxPublic18.startLoadInfo("productbrand1");
      comboBoxPublic19.startLoadInfo("productbrand2");
      comboBoxPublic23.startLoadInfo("ContactsGroups1");
      comboBoxPublic22.startLoadInfo("ContactsGroups2");
      comboBoxPublic24.startLoadInfo("depo");

      comboBoxPublic29.startLoadInfo("contacts");
      comboBoxPublic28.SetProductType("all");
      comboBoxPublic28.startLoadInfo("products");
      comboBoxPublic31.startLoadInfo("productbrand1");
      comboBoxPublic30.startLoadInfo("productbrand2");
      comboBoxPublic27.startLoadInfo("ContactsGroups1");
      comboBoxPublic26.startLoadInfo("ContactsGroups2");
      comboBoxPublic25.startLoadInfo("depo");


      // The calendars already hold their values here, so the summary loads use the current date
      // range.
      GetTotalView();            
      Grid2_Refresh();
      Grid3_Refresh();
      Grid4_Refresh();
      Grid6_Refresh();
      Grid7_Refresh();
      Grid8_Refresh();
      // The tabs are chosen by their item names, "month" and "tabItem10".
      tabControl6.SelectedTab = tabControl6.Tabs["month"];
      tabControl8.SelectedTab = tabControl8.Tabs["tabItem10"];
    }

    /// <summary>
    /// Persists the new size only while doChangeColWidth is set, then re-lays out the summary
    /// controls. This handler runs for every resize step.
    /// </summary>
    private void ManagementReport1_SizeChanged(object sender, EventArgs e)
    {
      // The form size is stored under the key "managementreport1".
      if(doChangeColWidth)
        Class1.SaveFormSize("managementreport1", this.Width, this.Height);
      ReOrderTotalViewControls();
    }

    /// <summary>
    /// Stops the background load of all thirteen summary controls so none keeps running after the
    /// form is gone. buttonX2 also calls this handler, with null arguments, since the body uses
    /// neither argument.
    /// </summary>
    private void ManagementReport1_FormClosing(object sender, FormClosingEventArgs e)
    {
      MngRep11.AbortThread();
      MngRep12.AbortThread();
      MngRep13.AbortThread();
      MngRep14.AbortThread();
      MngRep15.AbortThread();
      MngRep16.AbortThread();
      MngRep17.AbortThread();
      MngRep18.AbortThread();
      MngRep19.AbortThread();
      MngRep110.AbortThread();
      MngRep111.AbortThread();
      MngRep112.AbortThread();
      MngRep113.AbortThread();
    }

    /// <summary>
    /// Opens the date-time editor for the start calendar under the key "managementreport11",
    /// passing the date and the time from its Tag separately.
    /// </summary>
    private void buttonX3_Click(object sender, EventArgs e)
    {
      DateTimeCP q = new DateTimeCP("managementreport11", calendar1.GetDate(), calendar1.Tag.ToString());
      q.ShowDialog();
    }

    /// <summary>
    /// Same as the start editor, but for the end calendar under the key "managementreport12".
    /// </summary>
    private void buttonX1_Click(object sender, EventArgs e)
    {
      DateTimeCP q = new DateTimeCP("managementreport12", calendar2.GetDate(), calendar2.Tag.ToString());
      q.ShowDialog();
    }

    /// <summary>
    /// Reloads the summary panels. Any loads still running are aborted first, so two loads never
    /// run on the same control.
    /// </summary>
    private void buttonX2_Click(object sender, EventArgs e)
    {
      ManagementReport1_FormClosing(null, null);
      GetTotalView();
    }




    /// <summary>
    /// Exports grid1 through the shared Excel helper.
    /// </summary>
    private void toolStripButton1_Click(object sender, EventArgs e)
    {
      Class1.ExportToExcel(grid1);

    }

    /// <summary>
    /// Filters grid1 rows by the search text and recomputes the footer totals over the visible
    /// rows. If any step throws, for example a cell that cannot be converted to a number, the
    /// message is shown in a message box and the grid is left as far as the loop got.
    /// </summary>
    private void textBox1_TextChanged(object sender, EventArgs e)
    {
      try
      {

        #region sum

        // These accumulators are reset on every keystroke, because the totals are always rebuilt
        // from scratch.
        long sumQuantity = 0;
        long sumTotalprice1 = 0;
        long sumTotalprice2 = 0;
        long sumTotalprice25 = 0;
        long sumTotalprice3 = 0;
        long sumTakhfif = 0;
        long sumHazineh = 0;
        long sumAddition = 0;




        #endregion





        // With an empty filter, every row is shown again and the totals cover the whole grid.
        if (textBox1.Text == string.Empty)
        {

          for (int i = 0; i < grid1.Rows.Count; i++)
          {
            grid1.Rows[i].Visible = true;
              #region sum

              sumTotalprice1 += Convert.ToInt64(grid1["totalPrice1", i].Value);
              sumTotalprice2 += Convert.ToInt64(grid1["totalPrice2", i].Value);
              sumTotalprice25 += Convert.ToInt64(grid1["totalPrice25", i].Value);
              sumTotalprice3 += Convert.ToInt64(grid1["totalPrice3", i].Value);
              sumTakhfif += Convert.ToInt64(grid1["takhfif", i].Value);
              sumAddition += Convert.ToInt64(grid1["af", i].Value);
              sumHazineh += Convert.ToInt64(grid1["hazineh", i].Value);
              sumQuantity += Convert.ToInt64(grid1["quantity", i].Value);
              #endregion

          }
          // The row count shown here is the full row count, because no row is hidden.
          label32.Text = grid1.Rows.Count.ToString();
          totalTakhfifbuttonLbl.Text = Class1.money(sumTotalprice1.ToString());
          totalTakhfifRowLbl.Text = Class1.money(sumTakhfif.ToString());
          totalTotalPrice2Lbl.Text = Class1.money(sumTotalprice2.ToString());
          afLbl.Text = Class1.money(sumAddition.ToString());
          totalTotalPrice3Lbl.Text = Class1.money(sumTotalprice25.ToString());

          totalHazinehRowLbl.Text = Class1.money(sumHazineh.ToString());
          totalFinalPriceLbl.Text = Class1.money(sumTotalprice3.ToString());

          totalQuantityLbl.Text = Class1.money(sumQuantity.ToString());
          // Returns early so the empty string is not used by the search below.
          return;
        }
        // If the last typed character is "ی", every occurrence is replaced with "ي" so the text
        // matches how names are stored. Setting Text raises TextChanged again, so the filter runs
        // once more with the replaced text before this call goes on.
        if (textBox1.Text.Substring(textBox1.Text.Length - 1, 1) == "ی")
        {
          textBox1.Text = textBox1.Text.Replace("ی", "ي");
          // Puts the caret back at the end of the text after the programmatic change.
          textBox1.Select(textBox1.Text.Length, 1);
        }
        // Counts the matching rows; this count replaces the row count in label32.
        long findedRows = 0;
        for (int i = 0; i < grid1.Rows.Count; i++)
        {
          // A row matches when any of the listed columns, as a string, contains the trimmed text.
          // The test is a case-sensitive substring match. For example, "12" matches factor code
          // "3125", and it also matches a price of "1200".
          if (
          grid1["factorcode", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["factordate", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["factorType", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["customerCode", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["customerName", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["customerType", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["city", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["product", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["depo", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["bigUnitQuantity", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["littleUnitQuantity", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["quantity", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["totalPrice1", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["totalPrice2", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["totalPrice25", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["uniqPrice", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["takhfif", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["af", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["hazineh", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["takhfiftotal", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["shasiNo", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["pelak", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["model", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["factorDescription", i].Value.ToString().Contains(textBox1.Text.Trim())
          || grid1["totalPrice3", i].Value.ToString().Contains(textBox1.Text.Trim())
            )
          {
            grid1.Rows[i].Visible = true;
            findedRows++;

            #region sum

            sumTotalprice1 += Convert.ToInt64(grid1["totalPrice1", i].Value);
            sumTotalprice2 += Convert.ToInt64(grid1["totalPrice2", i].Value);
            sumTotalprice25 += Convert.ToInt64(grid1["totalPrice25", i].Value);
            sumTotalprice3 += Convert.ToInt64(grid1["totalPrice3", i].Value);
            sumTakhfif += Convert.ToInt64(grid1["takhfif", i].Value);
            sumAddition += Convert.ToInt64(grid1["af", i].Value);
            sumHazineh += Convert.ToInt64(grid1["hazineh", i].Value);
            sumQuantity += Convert.ToInt64(grid1["quantity", i].Value);
            #endregion
          }
          else
            grid1.Rows[i].Visible = false;
        }




        // The footer totals reflect only the rows that passed the filter.
        label32.Text = findedRows.ToString();
        totalTakhfifbuttonLbl.Text = Class1.money(sumTotalprice1.ToString());
        totalTakhfifRowLbl.Text = Class1.money(sumTakhfif.ToString());
        totalTotalPrice2Lbl.Text = Class1.money(sumTotalprice2.ToString());
        afLbl.Text = Class1.money(sumAddition.ToString());
        totalTotalPrice3Lbl.Text = Class1.money(sumTotalprice25.ToString());
        totalHazinehRowLbl.Text = Class1.money(sumHazineh.ToString());
        totalFinalPriceLbl.Text = Class1.money(sumTotalprice3.ToString());
        totalQuantityLbl.Text = Class1.money(sumQuantity.ToString());
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }

    }

    private void textBox1_Enter(object sender, EventArgs e)
    {
      textBox1.BackColor = Color.Yellow;
    }

    private void textBox1_Leave(object sender, EventArgs e)
    {
      textBox1.BackColor = Color.White;
    }




    /// <summary>
    /// Collects the names and header texts of every grid1 column except the four key columns, then
    /// opens the column-visibility dialog under the key "kfreport1". The two lists stay
    /// index-aligned.
    /// </summary>
    private void toolStripButton7_Click(object sender, EventArgs e)
    {

      List<string> dataPropertyNameColTable = new List<string>();
      List<string> headerTextColTable = new List<string>();


      for (int i = 0; i < this.grid1.Columns.Count; i++)
      {
        // Names are compared in lower case, so "factorPK" and "FactorPk" are excluded alike.
        if (grid1.Columns[i].Name.ToLower() != "factorpk"
          && grid1.Columns[i].Name.ToLower() != "productpk"
          && grid1.Columns[i].Name.ToLower() != "depopk"
          && grid1.Columns[i].Name.ToLower() != "customerpk")
        {
          #region add
          dataPropertyNameColTable.Add(grid1.Columns[i].Name);
          headerTextColTable.Add(grid1.Columns[i].HeaderText);
          #endregion
        }
      }


      // "kfreport1" is also the key passed to SZFactor in szFactorBtn_Click.
      ColsVisible q = new ColsVisible("kfreport1", headerTextColTable, dataPropertyNameColTable);
      q.ShowDialog();
    }

    /// <summary>
    /// Computes the profit for each grid1 row and the grand total. radioButton4 uses a per-factor
    /// calculation keyed by factorPK. radioButton5 uses a per-row calculation from the depot,
    /// product, quantity, totalPrice2 and date, with "foroosh" as the fixed type. If neither radio
    /// button is checked, the total stays 0 and is shown in green.
    /// </summary>
    private void toolStripButton4_Click(object sender, EventArgs e)
    {
      double totalSZ = 0;
      Class1 kf = new Class1();
      // The progress bar runs from 0 up to Rows.Count - 1, since Value is set to i before each
      // row.
      if (radioButton4.Checked)
      {
        progressBar1.Maximum = grid1.Rows.Count;
        progressBar1.Visible = true;
        #region do for one by one row
        for (int i = 0; i < grid1.Rows.Count; i++)
        {
          progressBar1.Value = i;
          // The cell Tag keeps the raw profit number, while Value holds the money-formatted text;
          // the percent is computed from the Tag.
          grid1["soodPrice", i].Tag = kf.SZFactor(Convert.ToInt64(grid1["factorPK", i].Value));
          grid1["soodPrice", i].Value = Class1.money(grid1["soodPrice", i].Tag.ToString());
          // The percent is the profit over totalPrice2, times 100, rounded to one decimal. For
          // example, a profit of 150 on a totalPrice2 of 1000 gives 150*100/1000 = 15.0.
          grid1["soodPercent", i].Value = Math.Round((Convert.ToDouble(grid1["soodPrice", i].Tag) * 100) / Convert.ToDouble(grid1["totalPrice2", i].Value), 1);
          totalSZ += Convert.ToDouble(grid1["soodPrice", i].Value);
        }
        #endregion
      }




      // This is a separate if, not an else-if, so each radio button is tested on its own.
      if (radioButton5.Checked)
      {
        progressBar1.Maximum = grid1.Rows.Count;
        progressBar1.Visible = true;

        #region do for one by one row
        for (int i = 0; i < grid1.Rows.Count; i++)
        {
          progressBar1.Value = i;
          // The first argument is false in every call made here.
          grid1["soodPrice", i].Tag = Class1.SZCalc(false, Convert.ToInt64(grid1["depoPK", i].Value),
               Convert.ToInt64(grid1["productPK", i].Value),
                                        Convert.ToInt64(grid1["quantity", i].Value),
                                        Convert.ToInt64(grid1["totalPrice2", i].Value),
                                        Convert.ToString(grid1["factorDate", i].Value), "foroosh");
          grid1["soodPrice", i].Value = Class1.money(grid1["soodPrice", i].Tag.ToString());
          grid1["soodPercent", i].Value = Math.Round((Convert.ToDouble(grid1["soodPrice", i].Tag) * 100) / Convert.ToDouble(grid1["totalPrice2", i].Value), 1);
          totalSZ += Convert.ToDouble(grid1["soodPrice", i].Value);
        }
        #endregion
      }


      // The numeric total is kept in the label's Tag, and its formatted form is shown as the text.
      totalSZLbl.Tag = totalSZ;
      totalSZLbl.Text = Class1.money(totalSZ.ToString());
      // A total of zero counts as profit and is shown in green; only a negative total turns red.
      if (totalSZ >= 0)
        totalSZLbl.ForeColor = Color.Green;
      else
        totalSZLbl.ForeColor = Color.Red;
      progressBar1.Visible = false;

    }

    /// <summary>
    /// Opens the cardex of the current row's product over a fixed, very wide date range, passing an
    /// empty list and table. Any failure, including having no current cell, is swallowed without a
    /// message.
    /// </summary>
    private void کاردکسیککالاToolStripMenuItem_Click(object sender, EventArgs e)
    {

      try
      {

        #region cmts

        ArrayList ar = new ArrayList();
        System.Data.DataTable dt = new System.Data.DataTable();

        // The product is read from the productPK cell of the row holding the current cell.
        Reports.KharidForoosh.CardexOneProductGrid xx = new KharidForoosh.CardexOneProductGrid(Convert.ToInt64(grid1["productPK", grid1.CurrentCell.RowIndex].Value), "1300/01/01 00:00:00", "1450/01/01 23:59:59", ar, true, dt, true);
        xx.ShowDialog();
        // The table passed to the dialog is disposed once the dialog closes.
        dt.Dispose();
        #endregion
      }
      catch
      {
      }
    }

    /// <summary>
    /// Opens the single-view form for the current row's product. Unlike the cardex handler, this
    /// one has no try/catch.
    /// </summary>
    private void دریکنگاهToolStripMenuItem_Click(object sender, EventArgs e)
    {
      OneView xx1 = new OneView(Convert.ToInt64(grid1["productPK", grid1.CurrentCell.RowIndex].Value));
      xx1.ShowDialog();
    }

    /// <summary>
    /// Opens the contact action history for the current row's customerPK over the same fixed wide
    /// date range the cardex uses.
    /// </summary>
    private void soorathesabCustomerBtn_Click(object sender, EventArgs e)
    {
      ContactActionHistory kf = new ContactActionHistory(grid1["customerPK", grid1.CurrentCell.RowIndex].Value.ToString(), "1300/01/01 00:00:00", "1450/01/01 23:59:59");
      kf.ShowDialog();

    }






    /// <summary>
    /// Opens the profit-and-loss detail for the current row's factor, with "foroosh" as the only
    /// factor type.
    /// </summary>
    private void szFactorBtn_Click(object sender, EventArgs e)
    {

      List<string> lis = new List<string>();

      lis.Add("foroosh");


      Reports.SoodoZian.SZFactor q1 = new Reports.SoodoZian.SZFactor("kfreport1", lis);
      // factorPK and factorcode are static members of SZFactor. They are set after the dialog
      // object is built but before ShowDialog, so the dialog reads the values for this row.
      Reports.SoodoZian.SZFactor.factorPK = Convert.ToInt64(grid1["factorPK", grid1.CurrentCell.RowIndex].Value);
      Reports.SoodoZian.SZFactor.factorcode = Convert.ToInt64(grid1["factorCode", grid1.CurrentCell.RowIndex].Value);
      q1.ShowDialog();

    }



    /// <summary>
    /// In per-factor profit mode, the product-level menu items for cardex and single view are
    /// hidden.
    /// </summary>
    private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
    {
      if (this.radioButton4.Checked)
      {
        cardexOneProductBtn.Visible = false;
        this.oneViewBtn.Visible = false;
      }


    }

  }
}
