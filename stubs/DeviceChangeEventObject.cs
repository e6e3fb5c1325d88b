// Stand-in for the product's device-change event data.
namespace IXVEVO.Omen.Core.Common
{
    public class DeviceChangeEventObject
    {
        public int VID { get; set; }
        public int PID { get; set; }
    }
}
