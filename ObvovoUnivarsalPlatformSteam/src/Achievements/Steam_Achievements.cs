/*
 * Adapts Steam achievements to the IAchievements interface using two caches keyed by Steam's
 * achievement API name: static info, and the signed-in user's unlock state. Initialize registers
 * three Steam callbacks. A RequestCurrentStats call leads to OnUserStatsReceived, which rebuilds
 * both caches and raises the info event and then the progress event. Unlock and lock calls change
 * the achievement locally, refresh that one progress entry and upload with StoreStats; the later
 * stored callback raises AchievementUnlocked. Every query and request is limited to the signed-in
 * Steam user.
 */
using System;
using System.Collections.Generic;

using Obvovo.UnivarsalPlatform.Achievements;
using Obvovo.UnivarsalPlatform.Steam.Utilities;
using Obvovo.UnivarsalPlatform.Utilities;

namespace Obvovo.UnivarsalPlatform.Steam.Achievements
{
    public sealed class Steam_Achievements : IAchievements
    {
        /// <summary>
        /// Each event starts with an empty delegate, so raising it with no subscribers does not
        /// throw.
        /// </summary>
        public event InitializedEventHandler Initialized = delegate { };
        public event ShutdownedEventHandler Shutdowned = delegate { };

        public event AchievementsInfoReceivedEventHandler AchievementsInfoReceived = delegate { };
        public event AchievementsProgressReceivedEventHandler AchievementsProgressReceived = delegate { };

        public event AchievementUnlockedEventHandler AchievementUnlocked = delegate { };

        public IMain ParentInterface { get { return _parentInterface; } }

        public bool IsInitialized { get; private set; } = false;

        private Steam_Main _parentInterface;

        /// <summary>
        /// These are created in Initialize and disposed in Shutdown, and they deliver Steam
        /// notifications to the On... handlers below.
        /// </summary>
        private Steamworks.Callback<Steamworks.UserStatsReceived_t> _userStatsReceivedCallback;
        private Steamworks.Callback<Steamworks.UserAchievementStored_t> _userAchievementStoredCallback;
        private Steamworks.Callback<Steamworks.UserAchievementIconFetched_t> _userAchievementIconFetchedCallback;

        /// <summary>
        /// Entries are keyed by the API name Steam reports, while lookups use
        /// AchievementId.ToString(), so the two must produce the same text.
        /// </summary>
        private Dictionary<string, Steam_AchievementInfo> _achievementsInfo = new Dictionary<string, Steam_AchievementInfo>();

        /// <summary>
        /// Holds the signed-in user only; an entry exists only after stats were received or after
        /// an unlock or lock call for that name.
        /// </summary>
        private Dictionary<string, Steam_AchievementProgress> _achievementsProgress = new Dictionary<string, Steam_AchievementProgress>();

        internal Steam_Achievements(Steam_Main parMain)
        {
            _parentInterface = parMain;
        }

        /// <summary>
        /// Returns false when already initialized and leaves the existing callbacks in place.
        /// Otherwise it registers the callbacks before setting the flag and raising Initialized.
        /// </summary>
        public bool Initialize()
        {
            if (IsInitialized)
            {
                return false;
            }

            _userStatsReceivedCallback = Steamworks.Callback<Steamworks.UserStatsReceived_t>.Create(OnUserStatsReceived);
            _userAchievementStoredCallback = Steamworks.Callback<Steamworks.UserAchievementStored_t>.Create(OnUserAchievementStored);
            _userAchievementIconFetchedCallback = Steamworks.Callback<Steamworks.UserAchievementIconFetched_t>.Create(OnUserAchievementIconFetched);

            IsInitialized = true;

            PlatformDebugging.Log(GetType(), "Initialized");

            Initialized();

            return true;
        }
        /// <summary>
        /// Disposes the callbacks and empties the info cache, so GetAchievementsCount returns 0
        /// until stats are received again after a new Initialize.
        /// </summary>
        public bool Shutdown()
        {
            if (!IsInitialized)
            {
                return false;
            }

            _userStatsReceivedCallback.Dispose();
            _userAchievementStoredCallback.Dispose();
            _userAchievementIconFetchedCallback.Dispose();

            _achievementsInfo.Clear();

            IsInitialized = false;

            PlatformDebugging.Log(GetType(), "Shutdowned");

            Shutdowned();

            return true;
        }

        public int GetAchievementsCount()
        {
            return _achievementsInfo.Count;
        }

        /// <summary>
        /// This is an iterator that reads the live dictionary lazily. If a callback rebuilds the
        /// cache during enumeration, the enumerator throws InvalidOperationException.
        /// </summary>
        public IEnumerable<IAchievementInfo> GetAchievementsInfo()
        {
            foreach (var item in _achievementsInfo.Values)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Does not check IsInitialized. An unknown id yields a boxed default Steam_AchievementInfo
        /// with null names and icons, not null.
        /// </summary>
        public IAchievementInfo GetAchievementInfo(AchievementId parAchievementId)
        {
            _achievementsInfo.TryGetValue(parAchievementId.ToString(), out var achievementInfo);

            return achievementInfo;
        }

        /// <summary>
        /// Yields nothing when uninitialized or for any user other than the signed-in one, and the
        /// cast requires a SteamUserId. Because execution is deferred, these checks run on the
        /// first MoveNext, not at the call.
        /// </summary>
        public IEnumerable<IAchievementProgress> GetAchievementsProgress(ILocalUserId parUserId)
        {
            if (IsInitialized)
            {
                if (((SteamUserId)parUserId).SteamId == Steamworks.SteamUser.GetSteamID())
                {
                    foreach (var item in _achievementsProgress.Values)
                    {
                        yield return item;
                    }
                }
            }
        }

        /// <summary>
        /// An unknown id and both failed checks all return a default value with IsUnlocked false,
        /// so callers cannot tell these cases apart.
        /// </summary>
        public IAchievementProgress GetAchievementProgress(ILocalUserId parUserId, AchievementId parAchievementId)
        {
            if (!IsInitialized)
            {
                return new Steam_AchievementProgress();
            }

            if (((SteamUserId)parUserId).SteamId != Steamworks.SteamUser.GetSteamID())
            {
                return new Steam_AchievementProgress();
            }

            _achievementsProgress.TryGetValue(parAchievementId.ToString(), out var achievementProgress);

            return achievementProgress;
        }

        /// <summary>
        /// Info and progress come from the same Steam request, so this method and
        /// RequestAchievementsProgress behave identically. True only means the request was issued;
        /// results arrive through OnUserStatsReceived.
        /// </summary>
        public bool RequestAchievementsInfo(ILocalUserId parUserId)
        {
            if (!IsInitialized)
            {
                return false;
            }

            if (((SteamUserId)parUserId).SteamId != Steamworks.SteamUser.GetSteamID())
            {
                return false;
            }

            PlatformDebugging.Log(GetType(), "RequestAchievementsInfo");

            return Steamworks.SteamUserStats.RequestCurrentStats();
        }

        public bool RequestAchievementsProgress(ILocalUserId parUserId)
        {
            if (!IsInitialized)
            {
                return false;
            }

            if (((SteamUserId)parUserId).SteamId != Steamworks.SteamUser.GetSteamID())
            {
                return false;
            }

            PlatformDebugging.Log(GetType(), "RequestAchievementsProgress");

            return Steamworks.SteamUserStats.RequestCurrentStats();
        }

        /// <summary>
        /// Sets the achievement in Steam's local state, refreshes its cached entry at once, then
        /// uploads. Returns the result of StoreStats, or false when SetAchievement fails or the id
        /// is not the signed-in user's.
        /// </summary>
        public bool UnlockAchievement(ILocalUserId parUserId, AchievementId parAchievementId)
        {
            if (!IsInitialized)
            {
                return false;
            }

            if (((SteamUserId)parUserId).SteamId == Steamworks.SteamUser.GetSteamID())
            {
                var achievementId = parAchievementId.ToString();
                PlatformDebugging.Log(GetType(), "UnlockAchievement", "AchievementId = " + achievementId);
                if (Steamworks.SteamUserStats.SetAchievement(achievementId))
                {
                    // Runs before StoreStats so an entry exists for this name, because
                    // OnUserAchievementStored ignores names that are not cached.
                    UpdateProgressData(achievementId);

                    return Steamworks.SteamUserStats.StoreStats();
                }
            }

            return false;
        }

        /// <summary>
        /// Mirrors UnlockAchievement but calls ClearAchievement. The refreshed entry then has
        /// IsUnlocked false, so a later stored callback raises no AchievementUnlocked.
        /// </summary>
        public bool LockAchievement(ILocalUserId parUserId, AchievementId parAchievementId)
        {
            if (!IsInitialized)
            {
                return false;
            }

            if (((SteamUserId)parUserId).SteamId == Steamworks.SteamUser.GetSteamID())
            {
                var achievementId = parAchievementId.ToString();
                PlatformDebugging.Log(GetType(), "LockAchievement", "AchievementId = " + achievementId);
                if (Steamworks.SteamUserStats.ClearAchievement(achievementId))
                {
                    UpdateProgressData(achievementId);

                    return Steamworks.SteamUserStats.StoreStats();
                }
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the whole info cache, and clearing first drops names Steam no longer lists. For
        /// example, with 3 achievements the loop reads the names at indices 0, 1 and 2.
        /// </summary>
        private void UpdateInfoData()
        {
            _achievementsInfo.Clear();

            var numAchievements = Steamworks.SteamUserStats.GetNumAchievements();
            for (uint achievementIndex = 0; achievementIndex < numAchievements; achievementIndex++)
            {
                var achievementName = Steamworks.SteamUserStats.GetAchievementName(achievementIndex);
                UpdateInfoData(achievementName);
            }
        }

        /// <summary>
        /// Reads the progress limits, global percent, display name, description and icon for one
        /// API name, then overwrites its entry. The locked and unlocked fields share the same name,
        /// description and icon.
        /// </summary>
        private void UpdateInfoData(string parAchievementId)
        {
            Steamworks.SteamUserStats.GetAchievementProgressLimits(parAchievementId, out int minProgress, out int maxProgress);
            Steamworks.SteamUserStats.GetAchievementAchievedPercent(parAchievementId, out var globalPercent);

            var achievementName = Steamworks.SteamUserStats.GetAchievementDisplayAttribute(parAchievementId, "name");
            var achievementDescription = Steamworks.SteamUserStats.GetAchievementDisplayAttribute(parAchievementId, "desc");
            // If LoadImage returns null here, both icons stay null until
            // OnUserAchievementIconFetched stores one for this name.
            var achievementIcon = ImageUtilities.LoadImage(Steamworks.SteamUserStats.GetAchievementIcon(parAchievementId));

            _achievementsInfo[parAchievementId] = new Steam_AchievementInfo()
            {
                Id = new AchievementId(parAchievementId),
                UnlockedName = achievementName,
                UnlockedDescription = achievementDescription,
                LockedName = achievementName,
                LockedDescription = achievementDescription,
                MinProgress = minProgress,
                MaxProgress = maxProgress,
                GlobalPrecent = globalPercent,
                UnlockedIcon = achievementIcon,
                LockedIcon = achievementIcon,
            };
        }

        private void UpdateProgressData()
        {
            _achievementsProgress.Clear();

            var numAchievements = Steamworks.SteamUserStats.GetNumAchievements();
            for (uint achievementIndex = 0; achievementIndex < numAchievements; achievementIndex++)
            {
                var achievementName = Steamworks.SteamUserStats.GetAchievementName(achievementIndex);
                UpdateProgressData(achievementName);
            }
        }

        /// <summary>
        /// Reads the unlock flag and unlock time from Steam's local state and replaces the cached
        /// entry for this name, adding it if absent.
        /// </summary>
        private void UpdateProgressData(string parAchievementId)
        {
            Steamworks.SteamUserStats.GetAchievementAndUnlockTime(parAchievementId, out var isUnlocked, out var unlockTime);

            _achievementsProgress[parAchievementId] = new Steam_AchievementProgress()
            {
                Id = new AchievementId(parAchievementId),
                UnlockTime = new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(unlockTime),
                IsUnlocked = isUnlocked,
            };
        }

        /// <summary>
        /// Ignores other apps and names not yet in the progress cache. Otherwise it refreshes the
        /// entry and raises AchievementUnlocked only if the entry now reads unlocked, reporting OK
        /// for the current user.
        /// </summary>
        private void OnUserAchievementStored(Steamworks.UserAchievementStored_t parData)
        {
            if (parData.m_nGameID != Steamworks.SteamUtils.GetAppID().m_AppId)
            {
                return;
            }

            if (_achievementsProgress.ContainsKey(parData.m_rgchAchievementName))
            {
                UpdateProgressData(parData.m_rgchAchievementName);
                var achievementProgress = _achievementsProgress[parData.m_rgchAchievementName];
                if (achievementProgress.IsUnlocked)
                {
                    OnAchievementUnlocked(new SteamUserId(Steamworks.SteamUser.GetSteamID()), achievementProgress.Id, Steamworks.EResult.k_EResultOK);
                }
            }
        }

        private void OnUserAchievementIconFetched(Steamworks.UserAchievementIconFetched_t parData)
        {
            if (parData.m_nGameID.AppID() != Steamworks.SteamUtils.GetAppID())
            {
                return;
            }

            if (_achievementsInfo.TryGetValue(parData.m_rgchAchievementName, out var achievementInfo))
            {
                achievementInfo.UnlockedIcon = ImageUtilities.LoadImage(parData.m_nIconHandle);
                achievementInfo.LockedIcon = achievementInfo.UnlockedIcon;
                // Steam_AchievementInfo is a struct, so the value from TryGetValue is a copy; it
                // must be written back for the new icons to stick.
                _achievementsInfo[parData.m_rgchAchievementName] = achievementInfo;
            }
        }

        /// <summary>
        /// Handles the reply to RequestCurrentStats for this app and the signed-in user only. Both
        /// caches are rebuilt whatever m_eResult says, and the result is only passed on in the
        /// events.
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

            // Order matters here: info handlers run before the progress cache is rebuilt, so a
            // handler that reads progress at that point sees the previous data.
            UpdateInfoData();
            OnAchievementsInfoReceived(new SteamUserId(parData.m_steamIDUser), parData.m_eResult);

            UpdateProgressData();
            OnAchievementsProgressReceived(new SteamUserId(parData.m_steamIDUser), parData.m_eResult);
        }

        /// <summary>
        /// Logs the result, converts it to IResult and raises the event; the two methods below
        /// follow the same pattern.
        /// </summary>
        private void OnAchievementsInfoReceived(SteamUserId parLocalUserId, Steamworks.EResult parResultCode)
        {
            PlatformDebugging.Log(GetType(), "AchievementsInfoReceived", $"Result={parResultCode}");

            AchievementsInfoReceived(new AchievementsInfoReceivedArgs(parLocalUserId, parResultCode.GetReceivedResult()));
        }

        private void OnAchievementsProgressReceived(SteamUserId parLocalUserId, Steamworks.EResult parResultCode)
        {
            PlatformDebugging.Log(GetType(), "AchievementsProgressReceived", $"Result={parResultCode}");

            AchievementsProgressReceived(new AchievementsProgressReceivedArgs(parLocalUserId, parResultCode.GetReceivedResult()));
        }

        private void OnAchievementUnlocked(SteamUserId parLocalUserId, AchievementId parAchievementId, Steamworks.EResult parResultCode)
        {
            PlatformDebugging.Log(GetType(), "AchievementUnlocked", $"AchievementId = {parAchievementId}, Result={parResultCode}");

            AchievementUnlocked(new AchievementsUnlockedArgs(parLocalUserId, parAchievementId, parResultCode.GetReceivedResult()));
        }
    }
}
