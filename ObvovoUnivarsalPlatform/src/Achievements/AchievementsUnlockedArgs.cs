/*
 * The args of AchievementUnlocked, which add the achievement that was unlocked to the user and
 * result that every UserResultArgs carries.
 */
namespace Obvovo.UnivarsalPlatform.Achievements
{
    public sealed class AchievementsUnlockedArgs : UserResultArgs
    {
        public AchievementId AchievementId { get; }

        public AchievementsUnlockedArgs(ILocalUserId parUserId, AchievementId parAchievementId, IResult parResult) : base(parUserId, parResult)
        {
            AchievementId = parAchievementId;
        }
    }
}
