/*
 * The user and result that IStats.StatsStoreded reports once stats are stored.
 */
namespace Obvovo.UnivarsalPlatform.Stats
{
    public sealed class StatsStorededArgs : UserResultArgs
    {
        public StatsStorededArgs(ILocalUserId parUserId, IResult parResult) : base(parUserId, parResult)
        {
        }
    }
}
