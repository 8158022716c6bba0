/*
 * Holds one achievement's static description, filled in by Steam_Achievements from Steam's
 * user-stats data. The setters are internal, so only this assembly writes the values. Because it
 * is a struct, reading it out of a dictionary gives a copy.
 */
using Obvovo.UnivarsalPlatform.Achievements;

namespace Obvovo.UnivarsalPlatform.Steam.Achievements
{
    public struct Steam_AchievementInfo : IAchievementInfo
    {
        public AchievementId Id { get; internal set; }

        public Image UnlockedIcon { get; internal set; }
        public Image LockedIcon { get; internal set; }

        public string UnlockedName { get; internal set; }
        public string UnlockedDescription { get; internal set; }

        public string LockedName { get; internal set; }
        public string LockedDescription { get; internal set; }

        public double MinProgress { get; internal set; }
        public double MaxProgress { get; internal set; }

        public double GlobalPrecent { get; internal set; }
    }
}
