// Stand-in for HP's headset SDK (HID): opens a simulated headset's HID and sets its lighting.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Enums;
using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Structures;

namespace Hp.Bridge.Client.SDKs.McuHeadSetSDK
{
    public static class AccessoryHeadSetHelper
    {
        public static int OpenHID(int pid, int vid, string compareString)
        {
            SimulatedHeadset headset = SimulatedHeadset.Find(vid, pid);
            if (headset?.Receive(!headset.HidFails, "HID open", h => h.HidOpen = true) != HeadSetErrorCode.ERROR_SUCCESS)
            {
                return -1;
            }

            return SimulatedHeadset.All.IndexOf(headset);
        }

        public static HeadSetErrorCode CloseHID(int index)
        {
            return Send(index, "HID close", h => h.HidOpen = false);
        }

        public static Task<HeadSetErrorCode> SetHeadsetStaticColorAsync(int index, HeadSetRGBColor color)
        {
            return Task.FromResult(SetLighting(index, "static " + color));
        }

        public static Task<HeadSetErrorCode> SetHeadsetAnimationAsync(int index, HeadsetAnimation animation, List<HeadSetRGBColor> colors, int interval)
        {
            return Task.FromResult(SetLighting(index, $"animation {animation} {string.Join(",", colors)} interval {interval}"));
        }

        public static Task<HeadSetErrorCode> SetHeadsetLEDStopAsync(int index)
        {
            return Task.FromResult(SetLighting(index, "LED off"));
        }

        internal static HeadSetErrorCode SetLighting(int index, string command)
        {
            return Send(index, command, h => h.Lighting = command);
        }

        private static HeadSetErrorCode Send(int index, string command, Action<SimulatedHeadset> apply)
        {
            SimulatedHeadset headset = index >= 0 && index < SimulatedHeadset.All.Count ? SimulatedHeadset.All[index] : null;
            return headset?.Receive(headset.HidOpen, command, apply) ?? HeadSetErrorCode.DeviceNotReady;
        }
    }
}

namespace Hp.Bridge.Client.SDKs.McuHeadSetSDK.Enums
{
    public enum HeadSetErrorCode
    {
        ERROR_SUCCESS = 0,
        Ok = 0,
        UnknownFailure,
        DeviceNotReady
    }

    public enum HeadsetAnimation
    {
        LoopingRainbow3,
        ColorShift2
    }
}
