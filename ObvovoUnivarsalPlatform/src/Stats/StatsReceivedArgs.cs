/*
 * The user and result that IStats.StatsReceived reports for a stats request.
 */
namespace Obvovo.UnivarsalPlatform.Stats
{
    public sealed class StatsReceivedArgs : UserResultArgs
    {
        public StatsReceivedArgs(ILocalUserId parUserId, IResult parResult) : base(parUserId, parResult)
        {
        }
    }
}
