/*
 * Lighting request for SetHeadsetLED, which maps LEDMode to an SDK effect, keeps only the RGB of
 * each color and passes the integers through unchanged.
 */
using System.Collections.Generic;
using System.Drawing;
using IXVEVO.Omen.Core.Model.DataStructure.Modules.AudioDevice.Enums;

namespace IXVEVO.Omen.Core.UI.Common.Models.AudioDevice
{
    public class HeadsetLightingData
    {
        public HeadsetLightingEnum LEDMode { get; set; }
        public List<Color> LEDColors { get; set; }
        public int LEDBrightness { get; set; }
        public int LEDinterval { get; set; }
        public int LEDShowMode { get; set; }
    }
}
