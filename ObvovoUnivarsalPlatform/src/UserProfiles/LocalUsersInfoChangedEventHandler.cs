/*
 * Handler, without arguments, for ILocalUserProfiles.LocalUsersInfoChanged.
 */
namespace Obvovo.UnivarsalPlatform.UserProfiles
{
    public delegate void LocalUsersInfoChangedEventHandler();
}
