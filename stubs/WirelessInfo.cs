// Stand-in for HP's MCU SDK: the wireless status report.
namespace Hp.Bridge.Client.SDKs.McuSDK2.Common.DataStructure
{
    public class WirelessInfo
    {
        public bool IsConnected { get; set; }
    }
}
