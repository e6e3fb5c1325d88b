/*
 * Builds and drives the background headset work items. Initial creates one work item per supported
 * headset model, each keyed by its USB vendor and product IDs plus an optional interface match
 * string, and initializes each in list order before the base entry starts. Session events are then
 * passed on: locking the user session shuts down only the transceiver speaker item, and unlocking
 * pushes the stored user settings to every item's hardware again. The list is created only in
 * Initial, so UserLock and UserUnlock need Initial to have run first.
 */
using System;
using System.Collections.Generic;
using IXVEVO.Omen.Core.Background.Basic;
using IXVEVO.Omen.Background.AccessoryHeadSetBg.WorkItems;
using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Structures;
using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Enums;
using IXVEVO.Omen.Core.Common.Extensions;
using IXVEVO.OMEN.WindowsUserService;
using Hp.Bridge.Client.SDKs.McuSDK2.Common.DataStructure;
using IXVEVO.Omen.Core.Model.Time;
using IXVEVO.Omen.Features.Services.Profiles.Common;
using IXVEVO.Omen.Features.Services.Profiles.Common.Storage;
using IXVEVO.Omen.Core.Model.DataStructure;
using IXVEVO.Omen.Core.Model.DataStructure.Modules.AudioDevice.Structs;
using IXVEVO.Omen.Core.Model.Device.Models;
using Hp.Bridge.Client.SDKs.McuSDK2.General.DataStructure;
using IXVEVO.Omen.Core.Model.DataStructure.Modules.AudioDevice.Enums;
using Hp.Bridge.Client.SDKs.McuSDK2.Common.Consts;
using Windows.UI.Notifications;
using IXVEVO.Omen.Core.Common.LightStudio;
using IXVEVO.Omen.Core.Common.Enums;
using IXVEVO.Omen.Core.Common.Utilities;
using auds = IXVEVO.Omen.Core.UI.Common.Models.AudioDevice;
using IXVEVO.Omen.Core.UI.Common.Properties;
using IXVEVO.Omen.Core.UI.Common.Models;

namespace IXVEVO.Omen.Background.AccessoryHeadSetBg
{
    public class Entry : BaseEntry
    {
        /// <summary>
        /// Filled only by Initial, and its order matters because UserLock reaches the transceiver
        /// item by position.
        /// </summary>
        private List<BaseHeadsetWorkItem> audioWorkItems;
        public override bool Initial()
        {
            //Create audioWorkItems
            this.audioWorkItems = new List<BaseHeadsetWorkItem>
            {
                new LouieZazuWorkItem(new HeadsetInformation
                {
                    HeadsetType = OMENHeadsets.Louie,
                    PID = 0x2841,
                    VID = 0x03f0,
                    CompareString = String.Empty
                }),
                new LouieZazuWorkItem(new HeadsetInformation
                {
                    HeadsetType = OMENHeadsets.Zazu,
                    PID = 0x3241,
                    VID = 0x03f0,
                    CompareString = String.Empty
                }),
                new FoghornWorkItem(new HeadsetInformation
                {
                    HeadsetType = OMENHeadsets.Foghorn,
                    PID = 0x3d41,
                    VID = 0x03f0,
                    CompareString = String.Empty
                }),
                new SpeakerWorkItem(new HeadsetInformation
                {
                    HeadsetType = OMENHeadsets.Transceiver,
                    PID = 0x3e41,
                    VID = 0x03f0,
                    CompareString = "mi_02"
                }),
                new HeadsetAPOWorkItem(new HeadsetInformation
                {
                    HeadsetType = OMENHeadsets.Cosmo,
                    PID = 0x4941,
                    VID = 0x03f0,
                    CompareString = String.Empty
                })
            };

            // Each item's base Initial writes the stored user settings to hardware with isRetry
            // false, so every model's hardware setup starts here, before base.Initial runs.
            foreach (BaseHeadsetWorkItem wkItem in this.audioWorkItems)
            {
                wkItem.Initial();
            }

            return base.Initial();
        }

        /// <summary>
        /// Index 3 is the SpeakerWorkItem for the transceiver (PID 0x3e41), so adding or reordering
        /// entries in Initial must keep a SpeakerWorkItem at that position.
        /// </summary>
        public override void UserLock()
        {
            (this.audioWorkItems[3] as SpeakerWorkItem).UninitializeSpeaker();
        }

        /// <summary>
        /// Reapplies stored settings to all five items, not only the transceiver, each with isRetry
        /// false.
        /// </summary>
        public override void UserUnlock()
        {
            foreach (BaseHeadsetWorkItem wkItem in this.audioWorkItems)
            {
                wkItem.SetUserSettingToHW(false);
            }
        }

    }
}
