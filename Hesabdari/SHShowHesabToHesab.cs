using System;

namespace Hesabdari
{
    /// <summary>Shows an account-to-account voucher (type 57); the caller sets the static sanadPK (shHeader pk) before ShowDialog.</summary>
    public class SHShowHesabToHesab : SHShow
    {
        public static long sanadPK;

        public SHShowHesabToHesab() : base(0)
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            pk = sanadPK;
            base.OnLoad(e);
        }
    }
}
