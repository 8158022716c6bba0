/*
 * The user and result that UserInfoReceived reports for RequestUserInfo.
 */
namespace Obvovo.UnivarsalPlatform.UserProfiles
{
    public sealed class UserInfoReceivedArgs : UserResultArgs
    {
        public UserInfoReceivedArgs(ILocalUserId parUserId, IResult parResult) : base(parUserId, parResult)
        {
        }
    }
}
