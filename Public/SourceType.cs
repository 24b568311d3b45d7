namespace Public
{
    /// <summary>The kinds (shBody.type) of the vouchers SodooreAsnad posts for payments and their cheques.</summary>
    public enum SourceType
    {
        Cheque = 29,
        PardakhtCheque = 29,
        ChequeOut = 30,
        PardakhtChequeOut = 30,
        Pardakht = 27,
        PardakhtBank = 28,
        ChequeOutReciveCost = 63
    }
}
