/*
 * The user and result that AchievementsProgressReceived reports for a progress request.
 */
namespace Obvovo.UnivarsalPlatform.Achievements
{
    public sealed class AchievementsProgressReceivedArgs : UserResultArgs
    {
        public AchievementsProgressReceivedArgs(ILocalUserId parUserId, IResult parResult) : base(parUserId, parResult)
        {
        }
    }
}
