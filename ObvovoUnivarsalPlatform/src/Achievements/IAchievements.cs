/*
 * Declares the platform-neutral achievements subsystem, which the example reaches through
 * SubSustemProvider by this interface. The getters only read what was received before, while the
 * Request and Unlock calls return a bool at once and give their outcome later through the matching
 * event; LockAchievement has no event of its own.
 */
using System.Collections.Generic;

namespace Obvovo.UnivarsalPlatform.Achievements
{
    /// <summary>
    /// A platform's achievements. Info and progress are read from caches that the Request methods
    /// fill; their events tell when.
    /// </summary>
    public interface IAchievements : ISubSystem
    {
        event AchievementsInfoReceivedEventHandler AchievementsInfoReceived;
        event AchievementsProgressReceivedEventHandler AchievementsProgressReceived;

        event AchievementUnlockedEventHandler AchievementUnlocked;

        int GetAchievementsCount();

        IEnumerable<IAchievementInfo> GetAchievementsInfo();
        IAchievementInfo GetAchievementInfo(AchievementId parAchievementId);

        /// <summary>
        /// Progress is looked up per local user, while info takes no user and is the same for all
        /// of them.
        /// </summary>
        IEnumerable<IAchievementProgress> GetAchievementsProgress(ILocalUserId parUserId);
        IAchievementProgress GetAchievementProgress(ILocalUserId parUserId, AchievementId parAchievementId);

        bool RequestAchievementsInfo(ILocalUserId parUserId);
        bool RequestAchievementsProgress(ILocalUserId parUserId);

        bool UnlockAchievement(ILocalUserId parUserId, AchievementId parAchievementId);
        bool LockAchievement(ILocalUserId parUserId, AchievementId parAchievementId);
    }
}
