/*
 * The size of a user's icon to ask for in IUserProfileInfo.GetIcon.
 */
namespace Obvovo.UnivarsalPlatform
{
    public enum ImageSize
    {
        Small,
        Medium,
        Large,
    }
}
