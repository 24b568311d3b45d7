namespace Kharidforoosh
{
    /// <summary>Settlement after a purchase is saved: shows the party's balance and opens a payment (Pardakht) linked to the invoice.</summary>
    public class BestankarList : BedehkarList
    {
        public BestankarList(string customerPK, string date, string factorType, long headerPK)
            : base(customerPK, date, 0, factorType, headerPK)
        {
        }

        protected override string ButtonText
        {
            get { return "ثبت پرداخت"; }
        }

        protected override void Settle()
        {
            Khazaneh.Pardakht.relatedFactorSource = factorType;
            Khazaneh.Pardakht.relatedFactorPK = headerPK;
            Khazaneh.Pardakht.date = date;
            new Khazaneh.Pardakht().ShowDialog();
        }
    }
}
