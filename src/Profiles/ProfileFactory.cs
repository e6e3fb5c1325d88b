/*
 * Creates storage for a named area of the current profile, backed by ProfileStorage and returned
 * as IStorage.
 */
using IXVEVO.Omen.Core.Common.Storage;
using IXVEVO.Omen.Features.Services.Profiles.Common.Storage;

namespace IXVEVO.Omen.Features.Services.Profiles.Common.ProfileService
{
    public static class ProfileFactory
    {
        public static IStorage CreateProfileStorage(string name)
        {
            return new ProfileStorage(name);
        }
    }
}
