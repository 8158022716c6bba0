/*
 * Handler for ILocalUserProfiles.UserInfoReceived, given the user and result.
 */
namespace Obvovo.UnivarsalPlatform.UserProfiles
{
    public delegate void UserInfoReceivedEventHandler(UserInfoReceivedArgs parArgs);
}
