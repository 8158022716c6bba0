/*
 * Handler for IStats.StatsStoreded, given the user and result.
 */
namespace Obvovo.UnivarsalPlatform.Stats
{
    public delegate void StatsStorededEventHandler(StatsStorededArgs parArgs);
}
