/*
 * Handler for IAchievements.AchievementUnlocked, given the user, achievement and result.
 */
namespace Obvovo.UnivarsalPlatform.Achievements
{
    public delegate void AchievementUnlockedEventHandler(AchievementsUnlockedArgs parArgs);
}
