/*
 * Reuses the HeadsetAPOWorkItem behavior for the Foghorn headset and changes only the accessory
 * type it reports. The base constructor passes that type to the auto-report helper.
 */
using Hp.Bridge.Client.SDKs.McuHeadSetSDK;
using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Enums;
using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Structures;
using Hp.Bridge.Client.SDKs.McuSDK2.Common;
using IXVEVO.Omen.Core.Common;
using IXVEVO.Omen.Core.Common.Enums;
using IXVEVO.Omen.Core.Common.LightStudio;
using IXVEVO.Omen.Core.Common.OmenPipes;
using IXVEVO.Omen.Core.Common.PipeUtility;
using IXVEVO.Omen.Core.Common.Storage;
using IXVEVO.Omen.Core.Model.DataStructure;
using IXVEVO.Omen.Core.Model.DataStructure.Modules.AudioDevice.Structs;
using IXVEVO.Omen.Core.Model.Device.Models;
using IXVEVO.Omen.Core.Model.Device.Models.AccessoryEnums;
using IXVEVO.Omen.Core.UI.Common.Models;
using IXVEVO.Omen.Core.UI.Common.Models.AudioDevice;
using IXVEVO.Omen.Features.Services.Profiles.Common;
using IXVEVO.Omen.Features.Services.Profiles.Common.Storage;
using Windows.Foundation;
using Windows.UI.Notifications;
using auds = IXVEVO.Omen.Core.UI.Common.Models.AudioDevice;

namespace IXVEVO.Omen.Background.AccessoryHeadSetBg.WorkItems
{
    internal class FoghornWorkItem : HeadsetAPOWorkItem
    {
        public FoghornWorkItem(HeadsetInformation headsetInfo): base(headsetInfo)
        {
        }

        /// <summary>
        /// Reports Pharah rather than a Foghorn type. The base battery toast names the headset only
        /// for Cosmo, so this type leaves the name empty there.
        /// </summary>
        protected override AccessoryType GetOMENHeadsetType()
        {
            return AccessoryType.Pharah;
        }
    }
}
