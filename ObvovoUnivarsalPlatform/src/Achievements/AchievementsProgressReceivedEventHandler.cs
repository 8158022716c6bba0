/*
 * Handler for IAchievements.AchievementsProgressReceived, given the user and result.
 */
namespace Obvovo.UnivarsalPlatform.Achievements
{
    public delegate void AchievementsProgressReceivedEventHandler(AchievementsProgressReceivedArgs parArgs);
}
