// Stand-in for the product's WPF/Win32 device-change hook, raised by the simulated headsets.
using System;

namespace IXVEVO.Omen.Core.Common
{
    public class OmenHwndSourceHook
    {
        private event Action<DeviceChangeEventObject> DeviceChanged;

        public static OmenHwndSourceHook Instance { get; } = new OmenHwndSourceHook();

        public void RegisterDeviceChangeEvent(Action<DeviceChangeEventObject> handler)
        {
            this.DeviceChanged += handler;
        }

        internal void RaiseDeviceChange(int vid, int pid)
        {
            this.DeviceChanged?.Invoke(new DeviceChangeEventObject { VID = vid, PID = pid });
        }
    }
}
