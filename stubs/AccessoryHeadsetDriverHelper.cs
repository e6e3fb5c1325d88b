// Stand-in for HP's headset SDK (audio driver): a simulated headset's equalizer and features.
using System;
using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Enums;

namespace Hp.Bridge.Client.SDKs.McuHeadSetSDK
{
    public static class AccessoryHeadsetDriverHelper
    {
        public static HeadSetErrorCode OpenDriver(OMENHeadsets headsetType)
        {
            return SimulatedHeadset.Of(headsetType).Receive(true, "driver open", h => h.DriverOpen = true);
        }

        public static HeadSetErrorCode CloseDriver(OMENHeadsets headsetType)
        {
            return Send(headsetType, "driver close", h => h.DriverOpen = false);
        }

        public static HeadSetErrorCode GetHeadSetDriverInfomation(OMENHeadsets headsetType, ref string driverName)
        {
            string name = null;
            HeadSetErrorCode result = Send(headsetType, "driver info", h => name = $"OMEN {h.Model} Audio|VID_{SimulatedHeadset.VendorId:X4}&PID_{h.PID:X4}");
            driverName = name ?? driverName;
            return result;
        }

        public static HeadSetErrorCode SetEqualizerValue(OMENHeadsets headsetType, EqualizerBands band, int value)
        {
            return Send(headsetType, $"equalizer {band} {value}", h => h.Bands[(int)band] = value);
        }

        public static HeadSetErrorCode SetSpeakerFeatureEnable(OMENHeadsets headsetType, SpeakerFeatures feature, bool enable)
        {
            return Send(headsetType, $"{feature} {(enable ? "on" : "off")}", h => h.Features[feature] = enable);
        }

        private static HeadSetErrorCode Send(OMENHeadsets headsetType, string command, Action<SimulatedHeadset> apply)
        {
            SimulatedHeadset headset = SimulatedHeadset.Of(headsetType);
            return headset.Receive(headset.DriverOpen, command, apply);
        }
    }
}

namespace Hp.Bridge.Client.SDKs.McuHeadSetSDK.Enums
{
    public enum EqualizerBands
    {
        Band31Hz,
        Band62Hz,
        Band125Hz,
        Band250Hz,
        Band500Hz,
        Band1kHz,
        Band2kHz,
        Band4kHz,
        Band8kHz,
        Band16kHz
    }

    public enum SpeakerFeatures
    {
        SurroundSound,
        Equalizer
    }
}
