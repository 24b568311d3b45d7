/*
 * Resets the invoice form for a new document and keeps its derived totals current. The
 * new-document handler clears the inputs, then recomputes the invoice total and the crew cost
 * boxes; the grid3 total feeds CalculateTotalPrice the same way. The picture and stock-text
 * buttons record which box they serve in imageSource or defSource before opening a modal picker,
 * whose result comes back through a shared field.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Public;

namespace Customization.CylaNo
{
    public partial class MainFormFactor : Form
    {
        /// <summary>
        /// New document: asks before dropping an unsaved one, clears header, lines, extra items,
        /// costs and pictures, and proposes the next number and today's date.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // The question is asked only for a new, unsaved invoice whose first line has a
            // product; Button2 makes No the default answer.
            if (status == "new" && grid1.Rows.Count > 0 && grid1["kalapk", 0].Value != null)
            {
                if (MessageBox.Show("این فاکتور هنوز ثبت نشده است ، آیا می خواهید فاکتور جدید ثبت کنید ", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign) != DialogResult.Yes)
                {
                    return;
                }
            }
            // dontDoActions stays true from here until the totals are recalculated at the end of
            // the reset.
            dontDoActions = true;
            status = "new";
            // headerPK 0 and the cleared deletedRowsPK drop every link to the previous document.
            headerPK = 0;
            deletedRowsPK.Clear();
            comboBox1.Tag = null;
            comboBox1.Text = string.Empty;
            textBox1.Text = string.Empty;
            textBox2.Tag = null;
            textBox2.Text = string.Empty;
            textBox6.Text = string.Empty;
            motoriName = motoriTel = ashkhasName = hazinehDescription = string.Empty;
            motoriPardakht = false;
            shenavarTbl.Rows.Clear();
            label21.Tag = "0";
            label21.Text = string.Empty;
            label52.Tag = 0;
            label52.Text = "0";
            label7.Tag = "0";
            nTextBox2.Text = "0";
            nTextBox4.Text = "0.0";
            nTextBox5.Text = "0.0";
            nTextBox6.Text = "0.0";
            nTextBox7.Text = "0.0";
            foreach (NumericTextBox.NTextBox box in new[] { nTextBox26, nTextBox8, nTextBox9, nTextBox10, nTextBox11, nTextBox12, nTextBox13, nTextBox19, nTextBox18 })
            {
                box.Text = "0";
            }
            foreach (PictureBox box in new[] { pictureBox1, pictureBox2, pictureBox3 })
            {
                box.Image = null;
                box.Tag = 0;
            }
            if (comboBox3.Items.Count > 0) comboBox3.SelectedIndex = 0;
            if (comboBox5.Items.Count > 0) comboBox5.SelectedIndex = 0;
            if (comboBoxEx2.Items.Count > 0) comboBoxEx2.SelectedIndex = 0;
            grid1.Rows.Clear();
            // grid1 keeps one empty row, so its first kalapk is null until a product is entered,
            // and the unsaved check above does not ask.
            grid1.Rows.Add();
            grid3.Rows.Clear();
            nTextBox1.ReadOnly = false;
            // The proposed number comes from maxNumberFactor for this factorType and fiscal
            // period; firstFactorNo keeps it as first proposed.
            nTextBox1.Text = CommonHelpers.maxNumberFactor(factorType, PublicVars.fpCode).ToString();
            firstFactorNo = Convert.ToInt64(nTextBox1.SimpleText);
            calendar2.SetDate(CommonHelpers.GetCurrentDate());
            // The date box takes today's date and its Tag the current time.
            calendar2.Tag = CommonHelpers.GetCurrentTime();
            uPK = PublicVars.userPK;
            toolStripButton2.Enabled = true;
            toolStripButton3.Enabled = true;
            // Totals are recomputed from the zeroed boxes before dontDoActions is released.
            CalculateTotalPrice();
            hnCalc();
            dontDoActions = false;
            nTextBox1.Focus();
        }

        /// <summary>Totals the extra items of grid3 into label52, which the invoice total adds.</summary>
        private void calcTotalPriceGrid3()
        {
            double sum = 0;
            for (int i = 0; i < grid3.Rows.Count; i++)
            {
                double price;
                // Null or non-numeric prices count as nothing, e.g. 1000, empty and 250 sum to
                // 1250; Tag keeps the raw sum and Text the money format.
                if (grid3["price3", i].Value != null && double.TryParse(grid3["price3", i].Value.ToString(), out price))
                {
                    sum += price;
                }
            }
            label52.Tag = sum;
            label52.Text = CommonHelpers.money(sum.ToString());
            // Called after label52 is set, so the invoice total sees the new sum.
            CalculateTotalPrice();
        }

        /// <summary>Fills the installation-crew result boxes from the crew inputs through CostCalculator.</summary>
        private void hnCalc()
        {
            // Nine inputs are read through Num, so an empty or non-numeric box counts as 0, e.g. a
            // blank food box gives food 0.
            double person = Num(nTextBox26), day = Num(nTextBox8), salary = Num(nTextBox9), food = Num(nTextBox10), transport = Num(nTextBox11);
            double jarsaqil = Num(nTextBox12), bar = Num(nTextBox13), other = Num(nTextBox19), zarib = Num(nTextBox18);
            nTextBox28.Text = CostCalculator.HNDayPersonCalc(person, day).ToString();
            nTextBox17.Text = CostCalculator.HNSalaryCalc(person, day, salary).ToString();
            nTextBox16.Text = CostCalculator.HNFoodCalc(person, day, food).ToString();
            nTextBox15.Text = CostCalculator.HNTransportCalc(person, day, transport).ToString();
            // The total uses all nine inputs, including the zarib factor.
            nTextBox14.Text = CostCalculator.HNTotal2Calc(person, day, transport, salary, food, jarsaqil, bar, zarib, other).ToString();
        }

        private static double Num(NumericTextBox.NTextBox box)
        {
            double value;
            // SimpleText is parsed, and anything that fails to parse returns 0.
            return double.TryParse(box.SimpleText, out value) ? value : 0;
        }

        /// <summary>
        /// A picture of the invoice: imageSource names the box, and the gallery hands the chosen
        /// code back through imageCode, which MainForm_Activated shows when the form is active again.
        /// </summary>
        private void PickImage(string source)
        {
            // imageSource is set before the modal gallery opens, so it names the box when
            // imageCode is returned.
            imageSource = source;
            new ImageGallery().ShowDialog();
        }

        private void buttonX11_Click(object sender, EventArgs e)
        {
            PickImage("picture1");
        }

        private void buttonX5_Click(object sender, EventArgs e)
        {
            PickImage("picture2");
        }

        private void buttonX7_Click(object sender, EventArgs e)
        {
            PickImage("picture3");
        }

        /// <summary>
        /// A stock text for a terms box: defSource names the box, and the picker hands the chosen
        /// text back through defText, which MainForm_Activated puts in that box.
        /// </summary>
        private void PickText(string source)
        {
            // defSource is set before the modal picker opens; source is also DefText's filter on
            // the stored texts.
            defSource = source;
            new DefText(source).ShowDialog();
        }

        /// <summary>
        /// Each of these seven buttons opens the picker for one terms box, named by the string
        /// passed.
        /// </summary>
        private void toolStripButton33_Click(object sender, EventArgs e)
        {
            PickText("tahvil");
        }

        private void toolStripButton34_Click(object sender, EventArgs e)
        {
            PickText("tahod");
        }

        private void toolStripButton35_Click(object sender, EventArgs e)
        {
            PickText("zemanat");
        }

        private void toolStripButton36_Click(object sender, EventArgs e)
        {
            PickText("pardakht");
        }

        private void toolStripButton37_Click(object sender, EventArgs e)
        {
            PickText("productInformation");
        }

        private void toolStripButton38_Click(object sender, EventArgs e)
        {
            PickText("poosheshSazeh");
        }

        private void toolStripButton39_Click(object sender, EventArgs e)
        {
            PickText("parcheType");
        }
    }
}
