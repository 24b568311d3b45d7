// Stand-in for the MSPOSBAN library of the bank card POS terminal (a device, not rebuilt).
// It finds no device, so no card payment is taken.
namespace MSPOSBAN
{
    public class MSPOS
    {
        public int POS_Search_Devices()
        {
            return 0;
        }

        public bool POS_Select_Device(int index)
        {
            return false;
        }

        public int POS_DeviceCount()
        {
            return 0;
        }
    }
}
