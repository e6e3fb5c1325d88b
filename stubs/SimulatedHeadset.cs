// Stand-in for the headsets themselves: simulated devices with their USB ids and state.
using System;
using System.Collections.Generic;
using System.Linq;
using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Enums;
using Hp.Bridge.Client.SDKs.McuSDK2.Common;
using IXVEVO.Omen.Core.Common;

namespace Hp.Bridge.Client.SDKs.McuHeadSetSDK
{
    public class SimulatedHeadset
    {
        public const int VendorId = 0x03F0;

        internal static readonly List<SimulatedHeadset> All = new List<SimulatedHeadset>
        {
            new SimulatedHeadset(OMENHeadsets.Louie, 0x2841),
            new SimulatedHeadset(OMENHeadsets.Zazu, 0x3241),
            new SimulatedHeadset(OMENHeadsets.Foghorn, 0x3d41),
            new SimulatedHeadset(OMENHeadsets.Transceiver, 0x3e41),
            new SimulatedHeadset(OMENHeadsets.Cosmo, 0x4941)
        };

        internal readonly List<(ReportType Type, ReceiveMsg Handler)> Handlers = new List<(ReportType Type, ReceiveMsg Handler)>();

        private SimulatedHeadset(OMENHeadsets model, int pid)
        {
            this.Model = model;
            this.PID = pid;
        }

        public OMENHeadsets Model { get; }
        public int PID { get; }
        public bool Plugged { get; private set; }
        public bool HidFails { get; set; }
        public bool HidOpen { get; internal set; }
        public bool DriverOpen { get; internal set; }
        public string Lighting { get; internal set; }
        public int[] Bands { get; } = new int[10];
        public Dictionary<SpeakerFeatures, bool> Features { get; } = new Dictionary<SpeakerFeatures, bool>();

        public static SimulatedHeadset Of(OMENHeadsets model)
        {
            return All.First(h => h.Model == model);
        }

        public static bool IsPresent(int vid, int pid)
        {
            return Find(vid, pid)?.Plugged == true;
        }

        internal static SimulatedHeadset Find(int vid, int pid)
        {
            return All.FirstOrDefault(h => vid == VendorId && h.PID == pid);
        }

        public void Plug()
        {
            this.Plugged = true;
            OmenHwndSourceHook.Instance.RaiseDeviceChange(VendorId, this.PID);
        }

        // The device's sessions end with it.
        public void Unplug()
        {
            this.Plugged = this.HidOpen = this.DriverOpen = false;
            OmenHwndSourceHook.Instance.RaiseDeviceChange(VendorId, this.PID);
        }

        public void SendReport(ReportType type, object msg)
        {
            foreach (var handler in this.Handlers.Where(h => h.Type == type).ToList())
            {
                handler.Handler(this, msg);
            }
        }

        // A command needs the headset plugged and its handle open.
        internal HeadSetErrorCode Receive(bool isOpen, string command, Action<SimulatedHeadset> apply)
        {
            if (!this.Plugged || !isOpen)
            {
                return HeadSetErrorCode.DeviceNotReady;
            }

            Console.WriteLine($"[{this.Model}] {command}");
            apply(this);
            return HeadSetErrorCode.ERROR_SUCCESS;
        }
    }
}

namespace Hp.Bridge.Client.SDKs.McuHeadSetSDK.Enums
{
    public enum OMENHeadsets
    {
        Louie,
        Zazu,
        Foghorn,
        Transceiver,
        Cosmo
    }
}
