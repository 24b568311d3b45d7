namespace Reports.khazaneh
{
    /// <summary>A party's cheques that are not yet settled (states 3, 4 and 5 are settled).</summary>
    public class ChequesPasNashodeh : ChequesStatus
    {
        public ChequesPasNashodeh(long contactPK)
            : base("چکهای پاس نشده", contactPK, " and (state is null or state not in (3, 4, 5))")
        {
        }
    }
}
