/*
 * Exposes Steam user stats as float values for the signed-in user through IStats. Reads and writes
 * go straight to SteamUserStats with no local cache, and each successful write is followed by
 * StoreStats to upload it. RequestStats asks Steam for current stats, and OnUserStatsReceived
 * turns the reply into StatsReceived, while OnUserStatsStored reports uploads through
 * StatsStoreded. Calls for other user ids, or made before Initialize, return 0 or false.
 */
using Obvovo.UnivarsalPlatform.Stats;
using Obvovo.UnivarsalPlatform.Steam.Utilities;
using Obvovo.UnivarsalPlatform.Utilities;

namespace Obvovo.UnivarsalPlatform.Steam.Stats
{
    public sealed class Steam_Stats : IStats
    {
        public event InitializedEventHandler Initialized = delegate { };
        public event ShutdownedEventHandler Shutdowned = delegate { };

        public event StatsReceivedEventHandler StatsReceived = delegate { };
        public event StatsStorededEventHandler StatsStoreded = delegate { };

        public IMain ParentInterface { get { return _parentInterface; } }

        /// <summary>
        /// Always the currently signed-in Steam user, built fresh on each read.
        /// </summary>
        public ILocalUserId TargetUserId { get { return new SteamUserId(Steamworks.SteamUser.GetSteamID()); } }

        public bool IsInitialized { get; private set; } = false;

        private Steam_Main _parentInterface;

        /// <summary>
        /// Registers for the same stats-received notification as Steam_Achievements, through a
        /// separate callback object.
        /// </summary>
        private Steamworks.Callback<Steamworks.UserStatsReceived_t> _userStatsReceivedCallback;
        private Steamworks.Callback<Steamworks.UserStatsStored_t> _userStatsStoredCallback;

        internal Steam_Stats(Steam_Main parMain)
        {
            _parentInterface = parMain;
        }

        /// <summary>
        /// Returns false when already initialized. Otherwise it registers both callbacks, then sets
        /// the flag and raises Initialized.
        /// </summary>
        public bool Initialize()
        {
            if (IsInitialized)
            {
                return false;
            }

            _userStatsReceivedCallback = Steamworks.Callback<Steamworks.UserStatsReceived_t>.Create(OnUserStatsReceived);
            _userStatsStoredCallback = Steamworks.Callback<Steamworks.UserStatsStored_t>.Create(OnUserStatsStored);

            IsInitialized = true;

            PlatformDebugging.Log(GetType(), "Initialized");

            Initialized();

            return true;
        }
        public bool Shutdown()
        {
            if (!IsInitialized)
            {
                return false;
            }

            _userStatsReceivedCallback.Dispose();
            _userStatsStoredCallback.Dispose();

            IsInitialized = false;

            PlatformDebugging.Log(GetType(), "Shutdowned");

            Shutdowned();

            return true;
        }

        /// <summary>
        /// Returns 0 when uninitialized or for another user. Otherwise it returns what GetStat
        /// writes as a float, without checking GetStat's success flag.
        /// </summary>
        public float GetStatValue(ILocalUserId parUserId, StatId parStatId)
        {
            if (!IsInitialized)
            {
                return 0;
            }
            if (((SteamUserId)parUserId).SteamId != Steamworks.SteamUser.GetSteamID())
            {
                return 0;
            }

            Steamworks.SteamUserStats.GetStat(parStatId.ToString(), out float statValue);

            return statValue;
        }

        /// <summary>
        /// Read-modify-write: a stored 5 with delta 2.5 is set to 7.5 and uploaded. Returns false
        /// if the read or the set fails, and nothing is uploaded in that case; otherwise it returns
        /// the result of StoreStats.
        /// </summary>
        public bool AddStatValue(ILocalUserId parUserId, StatId parStatId, float parDelta)
        {
            if (!IsInitialized)
            {
                return false;
            }
            if (((SteamUserId)parUserId).SteamId != Steamworks.SteamUser.GetSteamID())
            {
                return false;
            }

            var statKey = parStatId.ToString();
            if (Steamworks.SteamUserStats.GetStat(statKey, out float value))
            {
                value += parDelta;
                if (Steamworks.SteamUserStats.SetStat(statKey, value))
                {
                    return Steamworks.SteamUserStats.StoreStats();
                }
            }

            return false;
        }

        public bool SetStatValue(ILocalUserId parUserId, StatId parStatId, float parValue)
        {
            if (!IsInitialized)
            {
                return false;
            }
            if (((SteamUserId)parUserId).SteamId != Steamworks.SteamUser.GetSteamID())
            {
                return false;
            }

            // && short-circuits, so StoreStats runs only after SetStat succeeds.
            return (Steamworks.SteamUserStats.SetStat(parStatId.ToString(), parValue) && Steamworks.SteamUserStats.StoreStats());
        }

        /// <summary>
        /// True only means the request was issued; the reply arrives later through
        /// OnUserStatsReceived.
        /// </summary>
        public bool RequestStats(ILocalUserId parUserId)
        {
            if (!IsInitialized)
            {
                return false;
            }
            if (((SteamUserId)parUserId).SteamId != Steamworks.SteamUser.GetSteamID())
            {
                return false;
            }

            PlatformDebugging.Log(GetType(), "RequestStats");

            return Steamworks.SteamUserStats.RequestCurrentStats();
        }

        /// <summary>
        /// Filters by app only, not by user, and reports the current Steam user together with the
        /// upload's result.
        /// </summary>
        private void OnUserStatsStored(Steamworks.UserStatsStored_t parData)
        {
            if (parData.m_nGameID != Steamworks.SteamUtils.GetAppID().m_AppId)
            {
                return;
            }

            StatsStoreded(new StatsStorededArgs(new SteamUserId(Steamworks.SteamUser.GetSteamID()), parData.m_eResult.GetReceivedResult()));
        }

        /// <summary>
        /// Raises StatsReceived for this app and the signed-in user only, forwarding m_eResult
        /// whether or not it reports success.
        /// </summary>
        private void OnUserStatsReceived(Steamworks.UserStatsReceived_t parData)
        {
            if (parData.m_nGameID != Steamworks.SteamUtils.GetAppID().m_AppId)
            {
                return;
            }
            if (parData.m_steamIDUser != Steamworks.SteamUser.GetSteamID())
            {
                return;
            }

            StatsReceived(new StatsReceivedArgs(new SteamUserId(parData.m_steamIDUser), parData.m_eResult.GetReceivedResult()));
        }
    }
}
