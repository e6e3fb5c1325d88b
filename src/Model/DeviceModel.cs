/*
 * Decides whether a headset accessory is attached by combining two checks. One is a USB presence
 * check on a fixed vendor ID and the accessory's product ID. The other is a wireless-disconnected
 * flag per accessory, held by one shared instance.
 */
using System.Collections.Generic;
using Hp.Bridge.Client.SDKs.McuHeadSetSDK;
using IXVEVO.Omen.Core.Model.Device.Models.AccessoryEnums;

namespace IXVEVO.Omen.Core.Model.Device.Models
{
    public class DeviceModel
    {
        public const int AccessoryVID = 0x03F0;

        public static readonly Dictionary<AccessoryType, int> AccessoryPIDs = new Dictionary<AccessoryType, int>
        {
            { AccessoryType.Louie, 0x2841 },
            { AccessoryType.Zazu, 0x3241 },
            { AccessoryType.Pharah, 0x3d41 },
            { AccessoryType.OMEN_BEAM_PRO_X, 0x3e41 },
            { AccessoryType.Cosmo, 0x4941 }
        };

        /// <summary>
        /// Accessories reported as wirelessly disconnected; absence means connected, so every
        /// accessory starts out connected.
        /// </summary>
        private readonly HashSet<AccessoryType> _wirelessDisconnected = new HashSet<AccessoryType>();

        public static DeviceModel Instance { get; } = new DeviceModel();

        public bool IsAccessoryAttached(AccessoryType accessoryType)
        {
            // Example: Pharah counts as attached only if device 0x03F0/0x3d41 is present and
            // Pharah is not in the disconnected set.
            return SimulatedHeadset.IsPresent(AccessoryVID, AccessoryPIDs[accessoryType]) && !_wirelessDisconnected.Contains(accessoryType);
        }

        public void SetWirelessConnected(AccessoryType accessoryType, bool isConnected)
        {
            if (isConnected)
            {
                _wirelessDisconnected.Remove(accessoryType);
            }
            else
            {
                _wirelessDisconnected.Add(accessoryType);
            }
        }
    }
}
