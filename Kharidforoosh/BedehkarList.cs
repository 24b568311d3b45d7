using System;
using System.Drawing;
using System.Windows.Forms;
using Public;

namespace Kharidforoosh
{
    /// <summary>Settlement after a sale is saved: shows the party's balance and the invoice amount, and opens a receipt (Daryaft) linked to the invoice.</summary>
    public class BedehkarList : Form
    {
        protected readonly long customerPK;
        protected readonly string date;
        protected readonly double amount;
        protected readonly string factorType;
        protected readonly long headerPK;
        protected Label label1 = new Label();
        protected Button buttonX1 = new Button();
        protected Button buttonX2 = new Button();

        public BedehkarList(string customerPK, string date, double amount, string factorType, long headerPK)
        {
            this.customerPK = Convert.ToInt64(customerPK);
            this.date = date;
            this.amount = amount;
            this.factorType = factorType;
            this.headerPK = headerPK;
            double balance = Class1.BedBesStatus(customerPK, "1300/01/01", "1450/01/01", PublicVars.fpCode);
            Text = "تسویه فاکتور";
            RightToLeft = RightToLeft.Yes;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 130);
            label1.SetBounds(10, 10, 400, 60);
            label1.Text = Class1.GetCustomerName(this.customerPK) + "\r\nمانده حساب: " + Class1.money(Math.Abs(balance).ToString()) + (balance > 0 ? " بدهکار" : balance < 0 ? " بستانکار" : " تسویه")
                + (amount > 0 ? "\r\nمبلغ فاکتور: " + Class1.money(amount.ToString()) : "");
            buttonX1.SetBounds(10, 85, 130, 30);
            buttonX1.Text = ButtonText;
            buttonX1.Click += (s, e) => { Close(); Settle(); };
            buttonX2.SetBounds(150, 85, 100, 30);
            buttonX2.Text = "بستن";
            buttonX2.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { label1, buttonX1, buttonX2 });
        }

        protected virtual string ButtonText
        {
            get { return "ثبت دریافت"; }
        }

        /// <summary>Opens the receipt with the invoice amount; it takes the party from the linked invoice.</summary>
        protected virtual void Settle()
        {
            Khazaneh.Daryaft.relatedFactorSource = factorType == "carfixforoosh" ? "carfix" : factorType;
            Khazaneh.Daryaft.relatedFactorPK = headerPK;
            Khazaneh.Daryaft.date = date;
            Khazaneh.Daryaft daryaft = new Khazaneh.Daryaft(amount);
            // The receipt links to an invoice when its link type says so, as a user would choose it.
            daryaft.Load += (s, e) => ((ComboBox)daryaft.Controls.Find("comboBox4", true)[0]).SelectedIndex = factorType == "bkharid" ? 1 : 0;
            daryaft.ShowDialog();
        }
    }
}
