/*
 * Builds a headset's storage path by appending the headset type's name to a fixed audio device
 * path.
 */
using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Enums;
using IXVEVO.Omen.Core.Common.Storage;

namespace IXVEVO.Omen.Core.UI.Common.Models.AudioDevice
{
    public class AudioDeviceStorageHelper
    {
        public AudioDeviceStorageHelper(OMENHeadsets headsetType, IStorage storage)
        {
        }

        public static string GetStoragePath(OMENHeadsets headsetType, bool isGlobal)
        {
            return @"Software\HP\OMEN\AudioDevice\" + headsetType;
        }
    }
}
