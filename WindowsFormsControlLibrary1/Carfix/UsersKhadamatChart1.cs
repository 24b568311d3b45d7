namespace WindowsFormsControlLibrary1.Carfix
{
    /// <summary>Monthly services of the fiscal period done by one repairman (the lines' carFixUserPK).</summary>
    public class UsersKhadamatChart1 : ForooshKPChart
    {
        private long userPK;

        public void SetUserPK(long userPK)
        {
            this.userPK = userPK;
        }

        public override void GetInfoLoad()
        {
            Fill(new[] { "خدمات" }, new[] { 2 }, " and factorBody.carFixUserPK = @user", "@user", userPK);
        }
    }
}
