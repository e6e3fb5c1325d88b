/*
 * Maps IStorage onto registry keys under the current profile. The path is recomputed on every
 * call, so a profile switch redirects later reads and writes without recreating the storage.
 */
using IXVEVO.Omen.Core.Common.Storage;
using IXVEVO.Omen.Features.Services.Profiles.Common.ProfileService;
using Stubs;

namespace IXVEVO.Omen.Features.Services.Profiles.Common.Storage
{
    // The values of one storage name in the current profile: Profiles\<profile>\<name>[\<subKey>].
    public class ProfileStorage : IStorage
    {
        private readonly string _name;

        public ProfileStorage(string name)
        {
            _name = name;
        }

        public object GetValue(string subKey, string name)
        {
            return Registry.GetValue(this.GetKey(subKey), name);
        }

        public void SetValue(string name, object value)
        {
            // Values are always written to the storage's own key, never to a sub key.
            Registry.SetValue(this.GetKey(string.Empty), name, value);
        }

        public void CreateSubKey(string subKey)
        {
            Registry.CreateSubKey(this.GetKey(subKey));
        }

        public string[] GetSubKeyNames(string subKey)
        {
            return Registry.GetSubKeyNames(this.GetKey(subKey));
        }

        public string[] GetValueNames(string subKey)
        {
            return Registry.GetValueNames(this.GetKey(subKey));
        }

        private string GetKey(string subKey)
        {
            string key = $@"Profiles\{ProfileManager.Instance.CurrentProfile}\{_name}";
            // Example: profile Default, name Audio and subKey Eq give Profiles\Default\Audio\Eq; a
            // null or empty subKey gives Profiles\Default\Audio.
            return string.IsNullOrEmpty(subKey) ? key : key + @"\" + subKey;
        }
    }
}
