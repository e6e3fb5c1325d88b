/*
 * Answers whether Light Studio drives a given device, from a per-device value under the
 * LightStudio registry key. It calls back whenever that key changes, with the key compared
 * ignoring case.
 */
using System;

namespace IXVEVO.Omen.Core.Common.LightStudio
{
    public class LightStudioHelper
    {
        private const string SharedConfigsKey = "LightStudio";
        private readonly string _deviceName;

        public LightStudioHelper(string deviceName, Action onSharedConfigsChanged)
        {
            _deviceName = deviceName;
            Stubs.Registry.KeyChanged += key =>
            {
                if (string.Equals(key, SharedConfigsKey, StringComparison.OrdinalIgnoreCase))
                {
                    onSharedConfigsChanged();
                }
            };
        }

        // Light Studio's shared config: one non-zero value per device it drives.
        public bool IsLightStudioItem
        {
            // A null value converts to 0 and so reads as false; a non-numeric string would throw.
            get { return Convert.ToInt32(Stubs.Registry.GetValue(SharedConfigsKey, _deviceName)) != 0; }
        }
    }
}
