/*
 * One local user's profile: both of its ids, its shown name, and an icon for each ImageSize.
 */
namespace Obvovo.UnivarsalPlatform.UserProfiles
{
    public interface IUserProfileInfo
    {
        ILocalUserId LocalUserId { get; }
        IAccountId AccountId { get; }
        string DisplayName { get; }

        Image GetIcon(ImageSize parImageSize);
    }
}
