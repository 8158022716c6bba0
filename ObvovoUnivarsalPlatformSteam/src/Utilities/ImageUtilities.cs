/*
 * Copies a Steam image handle into an Image, or returns null if its size or pixels cannot be read.
 */
namespace Obvovo.UnivarsalPlatform.Steam.Utilities
{
    public static class ImageUtilities
    {
        public static Image LoadImage(int parImageId)
        {
            if (Steamworks.SteamUtils.GetImageSize(parImageId, out var width, out var height))
            {
                // Four bytes per RGBA pixel, so a 64×64 image needs 16384 bytes.
                var bytes = new byte[width * height * 4];
                if (Steamworks.SteamUtils.GetImageRGBA(parImageId, bytes, bytes.Length))
                {
                    return new Image(width, height, bytes);
                }
            }
            return null;
        }
    }
}
