/*
 * Keeps one headset's driver and HID sessions in step with whether the device model reports its
 * accessory type attached. SetUserSettingToHW acts only when that state differs from the cached
 * _headsetConnected. On attach it opens the driver, applies Audio Lab features, opens the HID,
 * sets the LEDs and subscribes to profile changes; on detach it unsubscribes and closes both. A
 * device change with this headset's VID and PID reruns that check as a retry, and each profile
 * change reapplies the LEDs and Audio Lab features.
 */
namespace IXVEVO.Omen.Background.AccessoryHeadSetBg.WorkItems
{
    using Hp.Bridge.Client.SDKs.McuHeadSetSDK;
    using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Enums;
    using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Structures;
    using IXVEVO.Omen.Core.Common;
    using IXVEVO.Omen.Core.Common.Extensions;
    using IXVEVO.Omen.Core.Model.Device.Models;
    using IXVEVO.Omen.Core.Model.Device.Models.AccessoryEnums;
    using IXVEVO.Omen.Features.Services.Profiles.Common.ProfileService;

    internal class HeadsetAPOWorkItem : BaseHeadsetWorkItem
    {
        public HeadsetAPOWorkItem(HeadsetInformation headsetInfo)
            : base(headsetInfo)
        {
        }

        public override void SetUserSettingToHW(bool isRetry)
        {
            var sttAccAttached = DeviceModel.Instance.IsAccessoryAttached(GetOMENHeadsetType());
            // Repeated calls in the same state do nothing, so opening and subscribing happen once
            // per attach.
            if (_headsetConnected != sttAccAttached)
            {
                if (sttAccAttached)
                {
                    // If the driver or HID open fails, _headsetConnected stays false, so the next
                    // call, such as the next device change, retries the whole sequence.
                    if (InitializeHeadsetDriver() == false)
                    {
                        return;
                    }

                    SetAudioLabFeaturesToHW();

                    if (InitializeHeadsetHID(_headsetInfoData.PID, _headsetInfoData.VID, _headsetInfoData.CompareString, isRetry) == false)
                    {
                        return;
                    }

                    // The headset is marked connected only once the driver and HID are both open.
                    _headsetConnected = sttAccAttached;

                    this.LogInfo($"AccessoryHeadSetBg Open [{_headsetInfoData.HeadsetType}] Success");
                    // Wait blocks this call until the LEDs are set, before the profile handler is
                    // subscribed.
                    SetHeadsetLED(GetUserSettings()).Wait();
                    ProfileManager.Instance.SubscribeProfileChanged(OnProfileChanged);
                }
                else
                {
                    // The handler is removed before the sessions close, so later profile changes
                    // do not reach closed handles.
                    _headsetConnected = false;
                    ProfileManager.Instance.UnsubscribeProfileChanged(OnProfileChanged);
                    UnInitializeHeadsetDriver();
                    UnInitializeHeadsetHID();
                }
            }
        }

        protected override void DeviceChangeEventHandler(DeviceChangeEventObject obj)
        {
            if (obj.VID == _headsetInfoData.VID && obj.PID == _headsetInfoData.PID)
            {
                this.SetUserSettingToHW(true);
            }
        }

        protected override bool InitializeHeadsetHID(int pid, int vid, string compareString, bool isRetry = false)
        {
            // A negative index marks a failed open and is kept in HIDIndex as it is.
            _headsetInfoData.HIDIndex = AccessoryHeadSetHelper.OpenHID(pid, vid, compareString);
            if (_headsetInfoData.HIDIndex < 0)
            {
                this.LogInfo($"AccessoryHeadSetBg [{_headsetInfoData.HeadsetType}] Open HID Failed");
                return false;
            }

            return true;
        }

        protected override void UnInitializeHeadsetHID()
        {
            AccessoryHeadSetHelper.CloseHID(_headsetInfoData.HIDIndex);
        }

        protected override bool InitializeHeadsetDriver()
        {
            var result = AccessoryHeadsetDriverHelper.OpenDriver(_headsetInfoData.HeadsetType);
            if (result != HeadSetErrorCode.ERROR_SUCCESS)
            {
                this.LogError($"AccessoryHeadSetBg [{_headsetInfoData.HeadsetType}] Open Driver Failed [{result}]");
                return false;
            }

            GetHeadsetDriverInfo();
            return true;
        }

        protected override void UnInitializeHeadsetDriver()
        {
            AccessoryHeadsetDriverHelper.CloseDriver(_headsetInfoData.HeadsetType);
        }

        protected override void OnProfileChanged()
        {
            SetHeadsetLED(GetUserSettings()).Wait();
            SetAudioLabFeaturesToHW();
        }

        protected override AccessoryType GetOMENHeadsetType()
        {
            return AccessoryType.Cosmo;
        }
    }
}
