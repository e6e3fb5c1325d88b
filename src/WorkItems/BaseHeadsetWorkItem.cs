/*
 * Base for every headset work item. The constructor binds one headset model to its own profile
 * storage, a storage helper, an auto-report helper that routes button, wireless and battery
 * reports to the three handlers here, and the built-in equalizer presets read from an embedded
 * JSON resource, then subscribes to device-change events. Subclasses supply HID and driver setup,
 * the accessory type, device-change and profile handling, and SetUserSettingToHW, which Initial
 * and each wireless report call. The shared helpers read the "AudioLab" key of that storage to
 * push equalizer bands and the surround and equalizer switches to the driver, and turn the stored
 * LED mode and colors into headset lighting commands.
 */
using Hp.Bridge.Client.SDKs.McuHeadSetSDK;
using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Enums;
using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Structures;
using Hp.Bridge.Client.SDKs.McuSDK2.Common;
using Hp.Bridge.Client.SDKs.McuSDK2.Common.Consts;
using Hp.Bridge.Client.SDKs.McuSDK2.Common.DataStructure;
using Hp.Bridge.Client.SDKs.McuSDK2.General.DataStructure;
using IXVEVO.Omen.Core.Common;
using IXVEVO.Omen.Core.Common.Enums;
using IXVEVO.Omen.Core.Common.Extensions;
using IXVEVO.Omen.Core.Common.LightStudio;
using IXVEVO.Omen.Core.Common.OmenPipes;
using IXVEVO.Omen.Core.Common.PipeUtility;
using IXVEVO.Omen.Core.Common.Storage;
using IXVEVO.Omen.Core.Common.Utilities;
using IXVEVO.Omen.Core.Model.DataStructure;
using IXVEVO.Omen.Core.Model.DataStructure.Modules.AudioDevice.Controllers;
using IXVEVO.Omen.Core.Model.DataStructure.Modules.AudioDevice.Enums;
using IXVEVO.Omen.Core.Model.DataStructure.Modules.AudioDevice.Structs;
using IXVEVO.Omen.Core.Model.Device.Models;
using IXVEVO.Omen.Core.UI.Common.Models;
using IXVEVO.Omen.Core.UI.Common.Models.AudioDevice;
using IXVEVO.Omen.Core.UI.Common.Properties;
using IXVEVO.Omen.Features.Services.Profiles.Common.ProfileService;
using Microsoft.Toolkit.Uwp.Notifications;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using Windows.Foundation;
using Windows.UI.Notifications;
using auds = IXVEVO.Omen.Core.UI.Common.Models.AudioDevice;

namespace IXVEVO.Omen.Background.AccessoryHeadSetBg.WorkItems
{
    public abstract class BaseHeadsetWorkItem
    {
        #region Field
        /// <summary>
        /// Shared by all work items and built on the first read of ToastImagePath.
        /// </summary>
        private static string _toastImagePath = null;
        /// <summary>
        /// Limits low-battery toasts to one per discharge; see BatteryStatusAutoReport.
        /// </summary>
        private bool _isBatteryInformed = false;

        #endregion

        #region Properties
        /// <summary>
        /// Resolves to images\OCC_Logo.png in the folder of the executing assembly, computed once
        /// and then reused.
        /// </summary>
        private static string ToastImagePath
        {
            get
            {
                if (_toastImagePath == null)
                {
                    _toastImagePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\images\\OCC_Logo.png";
                }

                return _toastImagePath;
            }
        }
        #endregion
        #region Protected

        protected HeadsetInformation _headsetInfoData;
        protected bool _headsetConnected;
        protected IStorage _storage;
        protected AudioDeviceStorageHelper _storageHelper;
        protected AccessoryAutoReportHelper _infoHelper;
        /// <summary>
        /// _headsetInfoData is set first because GetHeadsetRegRootPath reads it. The storage name
        /// is the last segment of that path, so a path ending in "\X" opens storage "X".
        /// GetOMENHeadsetType is called here, so an override runs before the derived constructor
        /// body.
        /// </summary>
        public BaseHeadsetWorkItem(HeadsetInformation headsetInfo)
        {
            _headsetInfoData = headsetInfo;
            _storage = ProfileFactory.CreateProfileStorage(GetHeadsetRegRootPath().Split('\\').Last());
            _storageHelper = new AudioDeviceStorageHelper(headsetInfo.HeadsetType, _storage);
            _infoHelper = new AccessoryAutoReportHelper(this.GetOMENHeadsetType(), new Dictionary<ReportType, ReceiveMsg>()
            {
                { ReportType.BUTTON_PRESSED_INFO, KeyPressedAutoReport },
                { ReportType.WIRELESS_STATUS, WirelessStatusAutoReport },
                { ReportType.BATTERY_INFO, BatteryStatusAutoReport },
            }, 30);
            // Loads the built-in presets that SetAudioLabEQToHW falls back to when the selected
            // key names no user preset.
            using (Stream stream = CommonDataStructureHelper.GetAJsonStreamFromCommonDataStructure("IXVEVO.Omen.Core.Model.DataStructure.JSON.AudioDevice.EqualizerPreset.json"))
            {
                StreamReader reader = new StreamReader(stream);
                string json = reader.ReadToEnd();
                this.eqPresetList = JsonConvert.DeserializeObject<List<AudioEQModel>>(json);
                reader.Close();
            }

            OmenHwndSourceHook.Instance.RegisterDeviceChangeEvent(this.DeviceChangeEventHandler);

        }

        /// <summary>
        /// Reads a switch under "AudioLab". A null value converts to false through
        /// Convert.ToBoolean.
        /// </summary>
        private bool GetAudioFeatureFromRegistry(string featureRegKey)
        {
            string registryRootpath = "AudioLab";
            object result = _storage.GetValue(registryRootpath, featureRegKey);

            return Convert.ToBoolean(result);
        }

        /// <summary>
        /// Each subkey of "AudioLab" that holds values is one user preset. Its key becomes
        /// EQDataKey, "Name" becomes the display name, and "Value" is a comma list parsed into band
        /// levels, so "3,0,-2" gives [3, 0, -2].
        /// </summary>
        private List<AudioEQModel> GetUserEQDataFromRegistry()
        {
            List<AudioEQModel> eqList = new List<AudioEQModel>();
            string registryRootpath = "AudioLab";

            // Makes sure the key exists before its subkey names are read.
            _storage.CreateSubKey(registryRootpath);

            string[] presetNames = _storage.GetSubKeyNames(registryRootpath);

            foreach (string dataKey in presetNames)
            {
                string subRegPath = registryRootpath + "\\" + dataKey;
                _storage.CreateSubKey(subRegPath);
                // Subkeys with no values are skipped rather than read, since "Name" and "Value"
                // would be missing.
                if (_storage.GetValueNames(subRegPath).Length == 0)
                {
                    continue;
                }

                AudioEQModel dataModel = new AudioEQModel();
                dataModel.EQName = _storage.GetValue(subRegPath, "Name").ToString();
                dataModel.EQDataKey = dataKey;
                dataModel.EQValues = _storage.GetValue(subRegPath, "Value").ToString()
                                          .Split(',')
                                          .Select(int.Parse)
                                          .ToList();
                eqList.Add(dataModel);
            }

            return eqList;
        }

        /// <summary>
        /// Returns the stored "Selected" value as text, or "Default" when nothing is stored.
        /// </summary>
        private string GetSelectedEQFromRegistry()
        {
            string retVal = "Default";
            string registryRootpath = "AudioLab";

            _storage.CreateSubKey(registryRootpath);

            object result = _storage.GetValue(registryRootpath, "Selected");

            if (result != null)
            {
                retVal = result.ToString();
            }

            return retVal;
        }

        /// <summary>
        /// Asks the driver helper for the headset's driver name. If the name comes back empty, it
        /// logs the error result; otherwise it logs each '|'-separated part followed by a comma, so
        /// "a|b" logs "a,b,". The unsplit name is returned.
        /// </summary>
        protected string GetHeadsetDriverInfo()
        {
            string driverName = string.Empty;
            var hsResult = AccessoryHeadsetDriverHelper.GetHeadSetDriverInfomation(this._headsetInfoData.HeadsetType, ref driverName);
            StringBuilder debugStrBuilder = new StringBuilder();
            if (string.IsNullOrEmpty(driverName))
            {
                debugStrBuilder.Append(string.Format("{0} Error: {1}", "GetHeadsetDriverInfo", hsResult));
            }
            else
            {
                string[] driverNameSplitString = driverName.Split('|');
                for (var i = 0; i < driverNameSplitString.Length; i++)
                {
                    debugStrBuilder.Append(driverNameSplitString[i]).Append(',');
                }
            }

            this.LogInfo("HeadsetAudioLab " + debugStrBuilder.ToString());
            return driverName;
        }

        protected abstract IXVEVO.Omen.Core.Model.Device.Models.AccessoryEnums.AccessoryType GetOMENHeadsetType();

        protected abstract void DeviceChangeEventHandler(DeviceChangeEventObject obj);

        protected abstract bool InitializeHeadsetHID(int pid, int vid, string compareString, bool isRetry = false);

        protected abstract void UnInitializeHeadsetHID();


        protected abstract bool InitializeHeadsetDriver();

        protected abstract void UnInitializeHeadsetDriver();

        /// <summary>
        /// Chooses the equalizer in three steps: a user preset whose data key equals the selected
        /// value, then a built-in preset whose name equals it, then the built-in "Default". For
        /// example, a selection "Rock" with no user key "Rock" uses the built-in "Rock" if one
        /// exists.
        /// </summary>
        private void SetAudioLabEQToHW()
        {
            var userEQData = GetUserEQDataFromRegistry();
            string selectedEQKey = GetSelectedEQFromRegistry();
            var audioEq = userEQData.FirstOrDefault(x => x.EQDataKey.Equals(selectedEQKey));
            if (audioEq == null)
            {
                audioEq = eqPresetList.FirstOrDefault(x => x.EQName.Equals(selectedEQKey));
                if (audioEq == null)
                {
                    audioEq = eqPresetList.FirstOrDefault(x => x.EQName.Equals("Default"));
                }
            }

            // Band numbers come from list position, so value i goes to EqualizerBands i.
            for (int i = 0; i < audioEq.EQValues.Count; i++)
            {
                AccessoryHeadsetDriverHelper.SetEqualizerValue(_headsetInfoData.HeadsetType, (EqualizerBands)i, audioEq.EQValues[i]);
            }
        }

        /// <summary>
        /// Sends the equalizer bands before the surround and equalizer switches, and reads each
        /// switch from its own AudioLab value.
        /// </summary>
        protected void SetAudioLabFeaturesToHW()
        {
            this.SetAudioLabEQToHW();
            bool isEnableSurroundSound = GetAudioFeatureFromRegistry("SurroundOnOff");
            AccessoryHeadsetDriverHelper.SetSpeakerFeatureEnable(_headsetInfoData.HeadsetType, SpeakerFeatures.SurroundSound, isEnableSurroundSound);
            bool isEnableEQSound = GetAudioFeatureFromRegistry("EQOnOff");
            AccessoryHeadsetDriverHelper.SetSpeakerFeatureEnable(_headsetInfoData.HeadsetType, SpeakerFeatures.Equalizer, isEnableEQSound);

        }
        #endregion

        #region Public

        /// <summary>
        /// Default start-up pushes the stored settings to hardware once, with isRetry false.
        /// </summary>
        public virtual void Initial()
        {
            this.SetUserSettingToHW(false);
        }

        public abstract void SetUserSettingToHW(bool isRetry);

        protected auds.HeadsetSetting GetUserSettings()
        {
            return auds.HeadsetSetting.GetUserSettings(_storage, _headsetInfoData.HeadsetType);
        }

        /// <summary>
        /// Each stored color keeps its red value and scales green and blue by the shift constants,
        /// so (255, 255, 255) becomes (255, 123, 75). Custom mode sends only the first color as a
        /// static color, and the two effect modes send all colors with the stored interval. Off
        /// goes through SetLEDOFFAsync, and any other mode sends nothing and returns success. The
        /// result is logged with the mode.
        /// </summary>
        protected virtual async Task<HeadSetErrorCode> SetHeadsetLED(auds.HeadsetSetting headSetSettings)
        {
            HeadSetErrorCode retCode = HeadSetErrorCode.ERROR_SUCCESS;

            List<HeadSetRGBColor> OLM2ShiftColor = new List<HeadSetRGBColor>();
            foreach (var color in headSetSettings.LEDColors)
            {
                OLM2ShiftColor.Add(new HeadSetRGBColor
                {
                    R = color.R,
                    G = (byte)Math.Round(color.G * colorGShift),
                    B = (byte)Math.Round(color.B * colorBShift)
                });
            }

            switch (headSetSettings.HeadSetLEDMode)
            {
                case HeadsetLightingEnum.Custom:
                    retCode = await AccessoryHeadSetHelper.SetHeadsetStaticColorAsync(_headsetInfoData.HIDIndex, OLM2ShiftColor.First());
                    break;
                case HeadsetLightingEnum.Effect1:
                    retCode = await AccessoryHeadSetHelper.SetHeadsetAnimationAsync(_headsetInfoData.HIDIndex, HeadsetAnimation.LoopingRainbow3, OLM2ShiftColor, headSetSettings.LEDinterval);
                    break;
                case HeadsetLightingEnum.Effect2:
                    retCode = await AccessoryHeadSetHelper.SetHeadsetAnimationAsync(_headsetInfoData.HIDIndex, HeadsetAnimation.ColorShift2, OLM2ShiftColor, headSetSettings.LEDinterval);
                    break;
                case HeadsetLightingEnum.Off:
                    retCode = await this.SetLEDOFFAsync();
                    break;
            }

            this.LogInfo(string.Format("AccessoryHeadSetBg {0} [{1}] [{2}]",
                "SetHeadsetLED",
                headSetSettings.HeadSetLEDMode,
                retCode));

            return retCode;
        }

        protected virtual async Task<HeadSetErrorCode> SetLEDOFFAsync()
        {
            return await AccessoryHeadSetHelper.SetHeadsetLEDStopAsync(_headsetInfoData.HIDIndex);
        }
        #endregion

        #region private

        /// <summary>
        /// Only smart-command button reports are acted on. The button status is read as a lighting
        /// effect, mapped back to the headset lighting enum by matching the mapping's values, and
        /// stored as "LightingMode".
        /// </summary>
        protected virtual void KeyPressedAutoReport(object sender, object msg)
        {
            this.LogInfo($"[AccessoryHeadSetBg] KeyPressedAutoReport: HeadsetType={_headsetInfoData.HeadsetType}");
            ButtonPressedInfoReport btnPressedInfo = msg as ButtonPressedInfoReport;
            if (btnPressedInfo.ButtonNumber == Hp.Bridge.Client.SDKs.McuSDK2.General.Enums.ButtonPressedType.BTN_NUMBER_SMART_COMMAND)
            {
                var lightingEffect = (Hp.Bridge.Client.SDKs.McuSDK2.General.Enums.Lighting.LightingEffectType)btnPressedInfo.ButtonStatus;

                var effectEnum = auds.AudioDeviceCommandHelper.HeadsetLightingMapping.FirstOrDefault(x => x.Value == lightingEffect).Key;
                _storage.SetValue("LightingMode", (int)effectEnum);
            }
        }

        /// <summary>
        /// Records the new connection state on the report helper, then reapplies the stored
        /// settings with isRetry false.
        /// </summary>
        protected virtual void WirelessStatusAutoReport(object sender, object msg)
        {
            WirelessInfo info = msg as WirelessInfo;
            _infoHelper.IsPhysicalAttachedOrWirelessConnected = info.IsConnected;
            this.SetUserSettingToHW(false);
        }

        /// <summary>
        /// A level above 30 clears the flag, and a level of 10 or below sends one toast until the
        /// level rises above 30 again; 11 to 30 changes nothing. For example, 9 sends a toast, 7
        /// then sends none, 35 resets the flag, and 8 sends again. The headset name in the text is
        /// the Pharah resource only for the Cosmo type and empty otherwise.
        /// </summary>
        protected virtual void BatteryStatusAutoReport(object sender, object msg)
        {
            BatteryInfo info = msg as BatteryInfo;
            if (info.BatteryLevel > 30)
            {
                _isBatteryInformed = false;
                return;
            }

            if (!_isBatteryInformed && info.BatteryLevel <= 10)
            {
                _isBatteryInformed = true;
                string headsetName = string.Empty;
                
                if(GetOMENHeadsetType() == IXVEVO.Omen.Core.Model.Device.Models.AccessoryEnums.AccessoryType.Cosmo)
                {
                    headsetName = Resources.Text_Headset_Pharah;
                }

                string batteryInformText = string.Format(Resources.Text_HeadsetLowBatteryInform, headsetName);
                
                Utility.SendToast(Resources.Text_OmenCommandCenterTitle, batteryInformText,
                            string.Empty, icon: ToastImagePath);
            }
        }
        #endregion

        /// <summary>
        /// The same path sets the storage name chosen in the constructor.
        /// </summary>
        protected string GetHeadsetRegRootPath()
        {
            return AudioDeviceStorageHelper.GetStoragePath(_headsetInfoData.HeadsetType, false);
        }

        protected abstract void OnProfileChanged();

        #region Common Value
        /// <summary>
        /// Built-in presets from the embedded JSON, loaded in the constructor.
        /// </summary>
        protected List<AudioEQModel> eqPresetList;
        protected PipeClientV2 _pipeClient;
        protected LightStudioHelper _lightStudioHelper;
        /// <summary>
        /// Green and blue multipliers used by SetHeadsetLED; red is left unscaled.
        /// </summary>
        protected const double colorGShift = 0.4823529411764706;
        protected const double colorBShift = 0.29411764705882354;

        #endregion
    }
}
