// Stand-in for HP's MCU SDK: the button report.
using Hp.Bridge.Client.SDKs.McuSDK2.General.Enums;

namespace Hp.Bridge.Client.SDKs.McuSDK2.General.DataStructure
{
    public class ButtonPressedInfoReport
    {
        public ButtonPressedType ButtonNumber { get; set; }
        public byte ButtonStatus { get; set; }
    }
}

namespace Hp.Bridge.Client.SDKs.McuSDK2.General.Enums
{
    public enum ButtonPressedType
    {
        BTN_NUMBER_SMART_COMMAND
    }
}
