/*
 * Shared holder of the active profile name, starting at Default, that notifies subscribers
 * whenever a profile is switched.
 */
using System;

namespace IXVEVO.Omen.Features.Services.Profiles.Common.ProfileService
{
    public class ProfileManager
    {
        private event Action ProfileChanged;

        public static ProfileManager Instance { get; } = new ProfileManager();

        public string CurrentProfile { get; private set; } = "Default";

        public void SubscribeProfileChanged(Action handler)
        {
            this.ProfileChanged += handler;
        }

        public void UnsubscribeProfileChanged(Action handler)
        {
            this.ProfileChanged -= handler;
        }

        public void SwitchProfile(string profileName)
        {
            this.CurrentProfile = profileName;
            // Handlers run after the name is set, so they read the new profile; they fire even
            // when the name is unchanged.
            this.ProfileChanged?.Invoke();
        }
    }
}
