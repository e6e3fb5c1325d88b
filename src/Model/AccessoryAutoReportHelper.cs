/*
 * Registers the given report handlers for one accessory with the MCU layer when built. It also
 * lets callers record in the device model whether that accessory is attached or wirelessly
 * connected.
 */
using System.Collections.Generic;
using Hp.Bridge.Client.SDKs.McuSDK2.Common;
using IXVEVO.Omen.Core.Model.Device.Models;
using IXVEVO.Omen.Core.Model.Device.Models.AccessoryEnums;

namespace IXVEVO.Omen.Core.Model.DataStructure.Modules.AudioDevice.Controllers
{
    public class AccessoryAutoReportHelper
    {
        private readonly AccessoryType _accessoryType;

        public AccessoryAutoReportHelper(AccessoryType accessoryType, Dictionary<ReportType, ReceiveMsg> handlers, int interval)
        {
            _accessoryType = accessoryType;
            foreach (var handler in handlers)
            {
                // Every handler gets the shared accessory VID, the PID looked up for this
                // accessory type, and the same interval.
                McuHelper.RegisterAutoReport(DeviceModel.AccessoryVID, DeviceModel.AccessoryPIDs[accessoryType], handler.Key, handler.Value, interval);
            }
        }

        public bool IsPhysicalAttachedOrWirelessConnected
        {
            set { DeviceModel.Instance.SetWirelessConnected(_accessoryType, value); }
        }
    }
}
