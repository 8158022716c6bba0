/*
 * Holds the profile data that Steam_LocalUserProfiles fills in. GetIcon fetches the avatar on each
 * call through SteamFriendsUtilities, which caches it per size.
 */
using Obvovo.UnivarsalPlatform.Steam.Utilities;
using Obvovo.UnivarsalPlatform.UserProfiles;

namespace Obvovo.UnivarsalPlatform.Steam.UserProfiles
{
    public sealed class Steam_UserProfileInfo : IUserProfileInfo
    {
        public ILocalUserId LocalUserId { get; internal set; }

        public IAccountId AccountId { get; internal set; }

        public string DisplayName { get; internal set; }

        public Image GetIcon(ImageSize parImageSize)
        {
            return SteamFriendsUtilities.GetPersonaImage(parImageSize);
        }
    }
}
