// Stand-in for HP's headset SDK: what identifies a headset model and its opened HID.
using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Enums;

namespace Hp.Bridge.Client.SDKs.McuHeadSetSDK.Structures
{
    public class HeadsetInformation
    {
        public OMENHeadsets HeadsetType { get; set; }
        public int PID { get; set; }
        public int VID { get; set; }
        public string CompareString { get; set; }
        public int HIDIndex { get; set; }
    }
}
