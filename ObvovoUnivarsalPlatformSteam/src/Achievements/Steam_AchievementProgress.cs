/*
 * Holds one achievement's unlock state for a user, filled in by Steam_Achievements. The internal
 * setters keep all writes inside this assembly.
 */
using System;

using Obvovo.UnivarsalPlatform.Achievements;

namespace Obvovo.UnivarsalPlatform.Steam.Achievements
{
    public struct Steam_AchievementProgress : IAchievementProgress
    {
        public AchievementId Id { get; internal set; }
        public bool IsUnlocked { get; internal set; }
        public DateTime UnlockTime { get; internal set; }
        public double Progress { get; internal set; }
    }
}
