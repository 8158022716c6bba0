// Stand-in for the Steamworks API's user, friends, utilities and user stats interfaces: Steam is
// not here. They read and change the state that SteamAPI.Init loaded. Only the members that the
// project's files call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Steamworks
{
    public static class SteamUser
    {
        public static CSteamID GetSteamID()
        {
            return new CSteamID(SteamAPI.State.SteamId);
        }
    }

    public static class SteamFriends
    {
        public static string GetPersonaName()
        {
            return SteamAPI.State.PersonaName;
        }

        public static int GetMediumFriendAvatar(CSteamID steamIDFriend)
        {
            // The friend argument is ignored here, so every id gets the signed-in user's avatar
            // handle, whereas Steam returns the avatar of the friend asked for.
            return SteamAPI.State.AvatarHandle;
        }
    }

    public static class SteamUtils
    {
        /// <summary>
        /// Square blank images by handle; 0 is no image.
        /// </summary>
        private static readonly Dictionary<int, uint> _imageSizes = new Dictionary<int, uint>();

        public static AppId_t GetAppID()
        {
            return new AppId_t(SteamAPI.State.AppId);
        }

        public static bool GetImageSize(int iImage, out uint pnWidth, out uint pnHeight)
        {
            _imageSizes.TryGetValue(iImage, out pnWidth);
            pnHeight = pnWidth;
            return _imageSizes.ContainsKey(iImage);
        }

        public static bool GetImageRGBA(int iImage, byte[] pubDest, int nDestBufferSize)
        {
            if (!GetImageSize(iImage, out var width, out var height) || nDestBufferSize != width * height * 4)
            {
                return false;
            }

            // The buffer is only zeroed, so every image reads as transparent black, whereas Steam
            // copies the image's actual RGBA pixels into it.
            Array.Clear(pubDest, 0, nDestBufferSize);
            return true;
        }

        internal static int AddImage(uint size)
        {
            int handle = _imageSizes.Count + 1;
            _imageSizes[handle] = size;
            return handle;
        }

        internal static void ClearImages()
        {
            _imageSizes.Clear();
        }
    }

    public static class SteamUserStats
    {
        private static SteamAchievement Find(string pchName)
        {
            return SteamAPI.State.Achievements.FirstOrDefault(achievement => achievement.ApiName == pchName);
        }

        private static ulong GameId
        {
            get { return SteamAPI.State.AppId; }
        }

        public static bool RequestCurrentStats()
        {
            // This always returns true and queues k_EResultOK for the current user, whereas Steam
            // can report a failed request.
            SteamAPI.Post(new UserStatsReceived_t { m_nGameID = GameId, m_eResult = EResult.k_EResultOK, m_steamIDUser = SteamUser.GetSteamID() });
            return true;
        }

        /// <summary>
        /// Queues the stored answer, and one for each achievement unlocked since the last store.
        /// </summary>
        public static bool StoreStats()
        {
            SteamAPI.Post(new UserStatsStored_t { m_nGameID = GameId, m_eResult = EResult.k_EResultOK });
            foreach (var name in SteamAPI.State.Unlocked)
            {
                SteamAPI.Post(new UserAchievementStored_t { m_nGameID = GameId, m_rgchAchievementName = name });
            }
            SteamAPI.State.Unlocked.Clear();
            return true;
        }

        public static bool GetStat(string pchName, out float pData)
        {
            return SteamAPI.State.Stats.TryGetValue(pchName, out pData);
        }

        public static bool SetStat(string pchName, float fData)
        {
            if (!SteamAPI.State.Stats.ContainsKey(pchName))
            {
                return false;
            }

            SteamAPI.State.Stats[pchName] = fData;
            return true;
        }

        public static uint GetNumAchievements()
        {
            return (uint)SteamAPI.State.Achievements.Count;
        }

        public static string GetAchievementName(uint iAchievement)
        {
            return SteamAPI.State.Achievements[(int)iAchievement].ApiName;
        }

        public static bool GetAchievementProgressLimits(string pchName, out int pnMinProgress, out int pnMaxProgress)
        {
            var achievement = Find(pchName);
            pnMinProgress = achievement?.MinProgress ?? 0;
            pnMaxProgress = achievement?.MaxProgress ?? 0;
            return achievement != null;
        }

        public static bool GetAchievementAchievedPercent(string pchName, out float pflPercent)
        {
            var achievement = Find(pchName);
            pflPercent = achievement?.GlobalPercent ?? 0;
            return achievement != null;
        }

        /// <summary>
        /// "name" and "desc"; any other key gives an empty string.
        /// </summary>
        public static string GetAchievementDisplayAttribute(string pchName, string pchKey)
        {
            var achievement = Find(pchName);
            // Steam also answers the key "hidden" with "0" or "1", but this stub gives an empty
            // string for it.
            switch (pchKey)
            {
                case "name": return achievement?.Name ?? string.Empty;
                case "desc": return achievement?.Description ?? string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// 0 while the icon is not fetched yet: the first call queues its fetch, whose callback
        /// brings the handle.
        /// </summary>
        public static int GetAchievementIcon(string pchName)
        {
            var achievement = Find(pchName);
            if (achievement == null)
            {
                return 0;
            }

            if (!achievement.IconRequested)
            {
                achievement.IconRequested = true;
                SteamAPI.Post(() =>
                {
                    achievement.IconHandle = SteamUtils.AddImage(achievement.IconSize);
                    Callback<UserAchievementIconFetched_t>.Dispatch(new UserAchievementIconFetched_t
                    {
                        m_nGameID = new CGameID(SteamUtils.GetAppID()),
                        m_rgchAchievementName = pchName,
                        m_nIconHandle = achievement.IconHandle,
                    });
                });
            }
            return achievement.IconHandle;
        }

        public static bool GetAchievementAndUnlockTime(string pchName, out bool pbAchieved, out uint punUnlockTime)
        {
            var achievement = Find(pchName);
            pbAchieved = achievement?.Achieved ?? false;
            punUnlockTime = achievement?.UnlockTime ?? 0;
            return achievement != null;
        }

        /// <summary>
        /// The unlock time is now.
        /// </summary>
        public static bool SetAchievement(string pchName)
        {
            var achievement = Find(pchName);
            if (achievement == null)
            {
                return false;
            }

            if (!achievement.Achieved)
            {
                achievement.Achieved = true;
                achievement.UnlockTime = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                SteamAPI.State.Unlocked.Add(pchName);
            }
            return true;
        }

        public static bool ClearAchievement(string pchName)
        {
            var achievement = Find(pchName);
            if (achievement == null)
            {
                return false;
            }

            achievement.Achieved = false;
            achievement.UnlockTime = 0;
            return true;
        }
    }
}
