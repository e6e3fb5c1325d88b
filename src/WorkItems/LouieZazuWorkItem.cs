/*
 * Runs the same attach, detach and profile flow as the Cosmo work item. It reads the attached
 * state for Louie when the headset info says Louie, and for Zazu for every other headset type.
 */
using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Enums;
using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Structures;
using IXVEVO.Omen.Core.Model.Device.Models.AccessoryEnums;

namespace IXVEVO.Omen.Background.AccessoryHeadSetBg.WorkItems
{
    internal class LouieZazuWorkItem : HeadsetAPOWorkItem
    {
        public LouieZazuWorkItem(HeadsetInformation headsetInfo) : base(headsetInfo)
        {
        }

        protected override AccessoryType GetOMENHeadsetType()
        {
            return _headsetInfoData.HeadsetType == OMENHeadsets.Louie ? AccessoryType.Louie : AccessoryType.Zazu;
        }
    }
}
