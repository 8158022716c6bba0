/*
 * Caches the signed-in user's avatar image for each requested size.
 */
using System.Collections.Generic;

namespace Obvovo.UnivarsalPlatform.Steam.Utilities
{
    public static class SteamFriendsUtilities
    {
        /// <summary>
        /// The size only selects the cache slot; the image always comes from the medium avatar.
        /// Null results are not cached, so a failed load is retried on the next call.
        /// </summary>
        public static Image GetPersonaImage(ImageSize parImageSize)
        {
            if (!_images.TryGetValue(parImageSize, out var image))
            {
                image = ImageUtilities.LoadImage(Steamworks.SteamFriends.GetMediumFriendAvatar(Steamworks.SteamUser.GetSteamID()));
                if (image != null)
                {
                    _images[parImageSize] = image;
                }
            }
            return image;
        }

        /// <summary>
        /// Static and never cleared, so the cache keeps the first avatar loaded for each size.
        /// </summary>
        private static Dictionary<ImageSize, Image> _images = new Dictionary<ImageSize, Image>();
    }
}
