namespace Obvovo.UnivarsalPlatform.Stats
{
    /// <summary>
    /// A platform's player stats. They are readable once StatsReceived has come, and a change is
    /// stored when StatsStoreded comes.
    /// </summary>
    public interface IStats : ISubSystem
    {
        event StatsReceivedEventHandler StatsReceived;
        event StatsStorededEventHandler StatsStoreded;

        ILocalUserId TargetUserId { get; }

        float GetStatValue(ILocalUserId parUserId, StatId parStatId);
        bool AddStatValue(ILocalUserId parUserId, StatId parStatId, float parDelta);
        bool SetStatValue(ILocalUserId parUserId, StatId parStatId, float parValue);

        bool RequestStats(ILocalUserId parUserId);
    }
}
