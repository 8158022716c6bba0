/*
 * One local user's state of one achievement: whether it is unlocked, when, and its progress.
 */
using System;

namespace Obvovo.UnivarsalPlatform.Achievements
{
    public interface IAchievementProgress
    {
        AchievementId Id { get; }
        bool IsUnlocked { get; }
        DateTime UnlockTime { get; }
        double Progress { get; }
    }
}
