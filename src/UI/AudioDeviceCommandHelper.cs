/*
 * Opens and closes headset HID handles and applies lighting through the headset SDK helpers. The
 * index returned by InitializeHeadsetHID is the handle later passed to SetHeadsetLED and
 * UnInitializeHeadsetHID.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Hp.Bridge.Client.SDKs.McuHeadSetSDK;
using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Structures;
using Hp.Bridge.Client.SDKs.McuSDK2.Common;
using Hp.Bridge.Client.SDKs.McuSDK2.General.Enums.Lighting;
using IXVEVO.Omen.Core.Model.DataStructure.Modules.AudioDevice.Enums;

namespace IXVEVO.Omen.Core.UI.Common.Models.AudioDevice
{
    public static class AudioDeviceCommandHelper
    {
        /// <summary>
        /// Translates each lighting choice to an SDK effect; a value missing here would make
        /// SetHeadsetLED throw KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<HeadsetLightingEnum, LightingEffectType> HeadsetLightingMapping = new Dictionary<HeadsetLightingEnum, LightingEffectType>
        {
            { HeadsetLightingEnum.Custom, LightingEffectType.Static },
            { HeadsetLightingEnum.Effect1, LightingEffectType.Rainbow },
            { HeadsetLightingEnum.Effect2, LightingEffectType.ColorShift },
            { HeadsetLightingEnum.Off, LightingEffectType.Off }
        };

        public static int InitializeHeadsetHID(int pid, int vid, string compareString, bool isRetry)
        {
            int index = AccessoryHeadSetHelper.OpenHID(pid, vid, compareString);
            // A negative index means the open failed. With isRetry it tries up to three more
            // times, 500 ms apart, so at most four attempts and about 1.5 s of blocking wait.
            for (int i = 0; index < 0 && isRetry && i < 3; i++)
            {
                Thread.Sleep(500);
                index = AccessoryHeadSetHelper.OpenHID(pid, vid, compareString);
            }

            return index;
        }

        public static void UnInitializeHeadsetHID(int index)
        {
            AccessoryHeadSetHelper.CloseHID(index);
        }

        public static async Task<bool> SetHeadsetLED(int index, HeadsetLightingData data)
        {
            // Colors are copied channel by channel into SDK colors, so the alpha channel is
            // dropped.
            var colors = data.LEDColors.Select(c => new HeadSetRGBColor { R = c.R, G = c.G, B = c.B }).ToList();
            return await McuHelper.SetLightingAsync(index, HeadsetLightingMapping[data.LEDMode], colors, data.LEDBrightness, data.LEDinterval, data.LEDShowMode);
        }
    }
}
