// Stand-in for TINYLib, the COM library of the TINY hardware licence dongle (a device, not
// rebuilt). It finds no dongle: the error code stays non-zero, reads give empty values and
// writes reach no device. Nothing makes it report a dongle.
namespace TINYLib
{
    public interface Tiny
    {
        string ServerIP { get; set; }
        bool Initialize { get; set; }
        bool NetWorkINIT { get; set; }
        string UserPassWord { get; set; }
        bool AutoCheckingTiny { get; set; }
        bool ShowTinyInfo { get; set; }
        int Counter { get; set; }
        int NTUser { get; }
        int TinyErrCode { get; }
        string SpecialID { get; }
        string SerialNumber { get; }
        int OnLineUsers { get; }
        string DataPartition { get; }
    }

    public class TinyClass : Tiny
    {
        // The code the library gives when no dongle answers.
        private const int NoDongle = 1;

        public string ServerIP { get; set; }
        public bool Initialize { get; set; }
        public bool NetWorkINIT { get; set; }
        public string UserPassWord { get; set; }
        public bool AutoCheckingTiny { get; set; }
        public bool ShowTinyInfo { get; set; }

        public int Counter
        {
            get { return 0; }
            set { }
        }

        public int NTUser
        {
            get { return 0; }
        }

        public int TinyErrCode
        {
            get { return NoDongle; }
        }

        public string SpecialID
        {
            get { return string.Empty; }
        }

        public string SerialNumber
        {
            get { return string.Empty; }
        }

        public int OnLineUsers
        {
            get { return 0; }
        }

        public string DataPartition
        {
            get { return string.Empty; }
        }
    }
}
