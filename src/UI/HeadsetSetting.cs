/*
 * Loads a headset's saved lighting settings from the storage's own key, filling defaults for
 * missing values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Enums;
using IXVEVO.Omen.Core.Common.Storage;
using IXVEVO.Omen.Core.Model.DataStructure.Modules.AudioDevice.Enums;

namespace IXVEVO.Omen.Core.UI.Common.Models.AudioDevice
{
    public class HeadsetSetting
    {
        public HeadsetLightingEnum HeadSetLEDMode { get; set; }
        public List<Color> LEDColors { get; set; }
        public int LEDBrightness { get; set; }
        public int LEDinterval { get; set; }
        public int LEDShowMode { get; set; }

        public static HeadsetSetting GetUserSettings(IStorage storage, OMENHeadsets headsetType)
        {
            // Missing values become mode 0 (Custom), red only, brightness 100, interval 1000 and
            // show mode 0, because Convert.ToInt32 turns null into 0. Colors are stored as
            // comma-separated HTML color strings, so "#FF0000,#00FF00" gives two colors.
            return new HeadsetSetting
            {
                HeadSetLEDMode = (HeadsetLightingEnum)Convert.ToInt32(storage.GetValue(string.Empty, "LightingMode")),
                LEDColors = (storage.GetValue(string.Empty, "LEDColors") ?? "#FF0000").ToString().Split(',').Select(ColorTranslator.FromHtml).ToList(),
                LEDBrightness = Convert.ToInt32(storage.GetValue(string.Empty, "LEDBrightness") ?? 100),
                LEDinterval = Convert.ToInt32(storage.GetValue(string.Empty, "LEDInterval") ?? 1000),
                LEDShowMode = Convert.ToInt32(storage.GetValue(string.Empty, "LEDShowMode"))
            };
        }
    }
}
