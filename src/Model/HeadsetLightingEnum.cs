/*
 * Headset lighting choices; AudioDeviceCommandHelper maps each to an SDK lighting effect.
 */
namespace IXVEVO.Omen.Core.Model.DataStructure.Modules.AudioDevice.Enums
{
    public enum HeadsetLightingEnum
    {
        Custom,
        Effect1,
        Effect2,
        Off
    }
}
