/*
 * The user and result that AchievementsInfoReceived reports for an info request.
 */
namespace Obvovo.UnivarsalPlatform.Achievements
{
    public sealed class AchievementsInfoReceivedArgs : UserResultArgs
    {
        public AchievementsInfoReceivedArgs(ILocalUserId parUserId, IResult parResult) : base(parUserId, parResult)
        {
        }
    }
}
