/*
 * Implements IMain on Steam. The constructor builds the profile, stats and achievement subsystems
 * with this object as their parent. Initialize starts the Steam API and then each subsystem,
 * Update pumps Steam's callbacks once a frame, and Shutdown stops the subsystems in the reverse
 * order of their start.
 */
using Obvovo.UnivarsalPlatform.Steam.Achievements;
using Obvovo.UnivarsalPlatform.Steam.Stats;
using Obvovo.UnivarsalPlatform.Steam.UserProfiles;
using Obvovo.UnivarsalPlatform.Utilities;

namespace Obvovo.UnivarsalPlatform.Steam
{
    /// <summary>
    /// The Steam platform. Steam starts before the subsystems and stops after them.
    /// </summary>
    public sealed class Steam_Main : IMain
    {
        public Steam_LocalUserProfiles UserProfiles { get; }
        public Steam_Stats Stats { get; }
        public Steam_Achievements Achievements { get; }

        internal Steam_Main()
        {
            UserProfiles = new Steam_LocalUserProfiles(this);
            Stats = new Steam_Stats(this);
            Achievements = new Steam_Achievements(this);
        }

        /// <summary>
        /// False when Steam is not running; the subsystems then stay uninitialized.
        /// </summary>
        public bool Initialize()
        {
            if (!Steamworks.SteamAPI.Init())
            {
                PlatformDebugging.Log(GetType(), "SteamAPI.Init failed");
                return false;
            }

            UserProfiles.Initialize();
            Stats.Initialize();
            Achievements.Initialize();

            return true;
        }

        public void Update()
        {
            // Steam's waiting answers reach their callbacks before UserProfiles.Update runs; stats
            // and achievements have no step of their own each frame.
            Steamworks.SteamAPI.RunCallbacks();
            UserProfiles.Update();
        }

        public void Shutdown()
        {
            // Achievements, then stats, then profiles: the reverse of the order in Initialize.
            Achievements.Shutdown();
            Stats.Shutdown();
            UserProfiles.Shutdown();

            Steamworks.SteamAPI.Shutdown();
        }
    }
}
