/*
 * Drives one headset accessory, the OMEN_BEAM_PRO_X type, through attach and detach.
 * SetUserSettingToHW compares the cached _headsetConnected flag with the attach state that
 * DeviceModel reports. On attach it initializes the driver, writes audio lab features, opens HID,
 * sets the flag, pushes LED settings and subscribes to profile changes. On detach
 * UninitializeSpeaker undoes those steps. The HIDIndex stored in _headsetInfoData links HID open,
 * the LED writes and HID close.
 */
namespace IXVEVO.Omen.Background.AccessoryHeadSetBg.WorkItems
{
    using System;
    using System.Threading.Tasks;
    using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Enums;
    using IXVEVO.Omen.Core.Common.Extensions;
    using IXVEVO.Omen.Core.Common.LightStudio;
    using IXVEVO.Omen.Core.Common.PipeUtility;
    using IXVEVO.Omen.Core.UI.Common.Models.AudioDevice;
    using IXVEVO.Omen.Core.Model.Device.Models;
    using AccessoryEnums = IXVEVO.Omen.Core.Model.Device.Models.AccessoryEnums;
    using IXVEVO.Omen.Features.Services.Profiles.Common.ProfileService;

    internal class SpeakerWorkItem : HeadsetAPOWorkItem
    {
        public SpeakerWorkItem(Hp.Bridge.Client.SDKs.McuHeadSetSDK.Structures.HeadsetInformation headsetInfo)
            : base(headsetInfo)
        {
            // The helper's IsLightStudioItem decides whether this class writes LED settings
            // itself. Its callback goes to SharedConfigsChangedHandler.
            _lightStudioHelper = new LightStudioHelper("Viper", () => SharedConfigsChangedHandler());
        }

        public override void SetUserSettingToHW(bool isRetry)
        {
            var sttAccAttached = DeviceModel.Instance.IsAccessoryAttached(GetOMENHeadsetType());
            // Work happens only when the state changes, so repeated calls with the same attach
            // state do nothing.
            if (_headsetConnected != sttAccAttached)
            {
                if (sttAccAttached)
                {
                    // Returning here leaves _headsetConnected false, so a later call sees a change
                    // again and repeats the whole attach sequence.
                    if (InitializeHeadsetDriver() == false)
                    {
                        return;
                    }

                    SetAudioLabFeaturesToHW();

                    // A HID open failure also returns before the flag is set, with the same effect
                    // that the next call retries.
                    if (InitializeHeadsetHID(_headsetInfoData.PID, _headsetInfoData.VID, _headsetInfoData.CompareString, isRetry) == false)
                    {
                        return;
                    }

                    // The flag is set only after the driver and HID steps have both succeeded.
                    _headsetConnected = sttAccAttached;

                    // The LED write runs without being awaited, so its error code is not checked.
                    Task.Run(async () =>
                    {
                        this.LogInfo($"AccessoryHeadSetBg Open [{_headsetInfoData.HeadsetType}] Success");
                        if (!_lightStudioHelper.IsLightStudioItem)
                        {
                            var headsetSetting = GetUserSettings();
                            await SetHeadsetLED(headsetSetting);
                        }
                    });
                    // This subscription is made once per transition to connected and is matched by
                    // the unsubscribe in UninitializeSpeaker.
                    ProfileManager.Instance.SubscribeProfileChanged(OnProfileChanged);
                }
                else
                {
                    UninitializeSpeaker();
                }
            }
        }

        public void UninitializeSpeaker()
        {
            // This guard makes repeated calls harmless and prevents a second unsubscribe.
            if (_headsetConnected == false)
            {
                return;
            }

            // The flag is cleared before the log, so the log shows False.
            _headsetConnected = false;
            this.LogInfo($"AccessoryHeadSetBg {_headsetInfoData.HeadsetType} UninitializeSpeaker flag [{_headsetConnected}]");

            ProfileManager.Instance.UnsubscribeProfileChanged(OnProfileChanged);
            // A driver teardown exception is logged and swallowed, so the HID handle is still
            // released below.
            try
            {
                UnInitializeHeadsetDriver();
            }
            catch (Exception ex)
            {
                this.LogError($"AccessoryHeadSetBg {_headsetInfoData.HeadsetType} UnInitializeHeadsetDriver [{ex.Message}]");
            }

            UnInitializeHeadsetHID();
        }

        protected override async Task<HeadSetErrorCode> SetHeadsetLED(HeadsetSetting headSetSettings)
        {
            // A false result from the helper maps to UnknownFailure, and true maps to Ok.
            if (!await AudioDeviceCommandHelper.SetHeadsetLED(
                _headsetInfoData.HIDIndex,
                new HeadsetLightingData
                {
                    LEDBrightness = headSetSettings.LEDBrightness,
                    LEDColors = headSetSettings.LEDColors,
                    LEDinterval = headSetSettings.LEDinterval,
                    LEDMode = headSetSettings.HeadSetLEDMode,
                    LEDShowMode = headSetSettings.LEDShowMode
                }))
            {
                return HeadSetErrorCode.UnknownFailure;
            }

            return HeadSetErrorCode.Ok;
        }

        protected override void OnProfileChanged()
        {
            Task.Run(async () =>
            {
                if (!_lightStudioHelper.IsLightStudioItem)
                {
                    var headsetSetting = GetUserSettings();
                    await SetHeadsetLED(headsetSetting);
                }

                // The Start and End messages on this pipe bracket the feature write, so the
                // receiving side can tell a profile switch is in progress.
                _pipeClient = new PipeClientV2("IXVEVO.Omen.Background.HeadsetAudioLab");
                await _pipeClient.SendMsgAsync(new PerseusRevMsg { SendParameter = "OnProfileChangedStart" }, 200);

                SetAudioLabFeaturesToHW();
                // The 50 ms pause separates the feature write from the End message.
                System.Threading.Thread.Sleep(50);

                await _pipeClient.SendMsgAsync(new PerseusRevMsg { SendParameter = "OnProfileChangedEnd" }, 200);
            });
        }

        protected override bool InitializeHeadsetHID(int pid, int vid, string compareString, bool isRetry = false)
        {
            // A negative index means the open failed, and that index is what the LED and close
            // calls later use.
            _headsetInfoData.HIDIndex = AudioDeviceCommandHelper.InitializeHeadsetHID(pid, vid, compareString, isRetry);
            if (_headsetInfoData.HIDIndex < 0)
            {
                this.LogInfo($"AccessoryHeadSetBg [{_headsetInfoData.HeadsetType}] Open HID Failed");
                return false;
            }

            return true;
        }

        protected override void UnInitializeHeadsetHID()
        {
            AudioDeviceCommandHelper.UnInitializeHeadsetHID(_headsetInfoData.HIDIndex);
        }

        /// <summary>
        /// This value selects which accessory DeviceModel is asked about in SetUserSettingToHW.
        /// </summary>
        protected override AccessoryEnums.AccessoryType GetOMENHeadsetType()
        {
            return AccessoryEnums.AccessoryType.OMEN_BEAM_PRO_X;
        }

        /// <summary>
        /// LightStudioHelper calls this. With an empty body, shared config changes cause no action
        /// here.
        /// </summary>
        protected void SharedConfigsChangedHandler()
        {
        }
    }
}
