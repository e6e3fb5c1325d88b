// Stand-in for HP's MCU SDK: the battery report.
namespace Hp.Bridge.Client.SDKs.McuSDK2.Common.DataStructure
{
    public class BatteryInfo
    {
        public int BatteryLevel { get; set; }
    }
}
