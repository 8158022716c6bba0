/*
 * Handler for IAchievements.AchievementsInfoReceived, given the user and result.
 */
namespace Obvovo.UnivarsalPlatform.Achievements
{
    public delegate void AchievementsInfoReceivedEventHandler(AchievementsInfoReceivedArgs parArgs);
}
