// Stand-in for HP's MCU SDK: auto reports and lighting of the simulated headsets.
using System.Collections.Generic;
using System.Threading.Tasks;
using Hp.Bridge.Client.SDKs.McuHeadSetSDK;
using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Enums;
using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Structures;
using Hp.Bridge.Client.SDKs.McuSDK2.General.Enums.Lighting;

namespace Hp.Bridge.Client.SDKs.McuSDK2.Common
{
    public delegate void ReceiveMsg(object sender, object msg);

    public enum ReportType
    {
        BUTTON_PRESSED_INFO,
        WIRELESS_STATUS,
        BATTERY_INFO
    }

    public static class McuHelper
    {
        public static void RegisterAutoReport(int vid, int pid, ReportType reportType, ReceiveMsg handler, int interval)
        {
            SimulatedHeadset.Find(vid, pid).Handlers.Add((reportType, handler));
        }

        public static Task<bool> SetLightingAsync(int index, LightingEffectType effect, List<HeadSetRGBColor> colors, int brightness, int interval, int showMode)
        {
            string command = $"lighting {effect} {string.Join(",", colors)} brightness {brightness} interval {interval} show {showMode}";
            return Task.FromResult(AccessoryHeadSetHelper.SetLighting(index, command) == HeadSetErrorCode.ERROR_SUCCESS);
        }
    }
}

namespace Hp.Bridge.Client.SDKs.McuSDK2.General.Enums.Lighting
{
    public enum LightingEffectType
    {
        Static,
        Rainbow,
        ColorShift,
        Off
    }
}
