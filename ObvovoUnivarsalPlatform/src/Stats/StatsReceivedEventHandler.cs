/*
 * Handler for IStats.StatsReceived, given the user and result.
 */
namespace Obvovo.UnivarsalPlatform.Stats
{
    public delegate void StatsReceivedEventHandler(StatsReceivedArgs parArgs);
}
