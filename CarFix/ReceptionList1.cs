namespace CarFix
{
    /// <summary>The reception picker of the reception form: the choice goes to Reception.receptionPK and receptionCode, which the form shows.</summary>
    public class ReceptionList1 : ReceptionList
    {
        public ReceptionList1(string source)
            : base(source)
        {
        }
    }
}
