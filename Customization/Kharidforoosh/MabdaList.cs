namespace Customization.Kharidforoosh
{
    /// <summary>The documents of this fiscal period that carry the given number, of every type (the origins of an invoice).</summary>
    public class MabdaList : TableDialog
    {
        readonly string code;

        public MabdaList(string code)
        {
            this.code = code;
            Text = "لیست مبدا";
            panel1.Controls.Remove(textBox1);
            buttonX1.Visible = buttonX2.Visible = label1.Visible = false;
        }

        protected override void RefreshRows()
        {
            Fill("select factorHeader.pk, factorHeader.factorType, factorHeader.code, factorHeader.date, trim(ifnull(contacts.HAFamily, '') || ' ' || ifnull(contacts.HAName, '') || ' ' || ifnull(contacts.HOName, '')) as customer from factorHeader left join contacts on contacts.pk = factorHeader.customerPK where factorHeader.code = @c and factorHeader.fpCode = @fp order by factorHeader.date",
                "@c", code, "@fp", Public.PublicVars.fpCode);
        }
    }
}
