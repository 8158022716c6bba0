// Stand-in for the Steamworks API's ids, result codes and callback data: Steam is not here. Only
// the members and fields that the project's files read.
namespace Steamworks
{
    public readonly record struct CSteamID(ulong m_SteamID)
    {
        /// <summary>
        /// The account is the low 32 bits of the Steam id.
        /// </summary>
        public AccountID_t GetAccountID()
        {
            return new AccountID_t((uint)(m_SteamID & 0xFFFFFFFF));
        }
    }

    public readonly record struct AccountID_t(uint m_AccountID);

    public readonly record struct AppId_t(uint m_AppId);

    public readonly struct CGameID
    {
        private readonly AppId_t _appId;

        public CGameID(AppId_t appId)
        {
            _appId = appId;
        }

        public AppId_t AppID()
        {
            return _appId;
        }
    }

    public enum EResult
    {
        k_EResultOK = 1,
        k_EResultFail = 2,
    }

    public struct UserStatsReceived_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
        public CSteamID m_steamIDUser;
    }

    public struct UserStatsStored_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct UserAchievementStored_t
    {
        public ulong m_nGameID;
        public string m_rgchAchievementName;
    }

    public struct UserAchievementIconFetched_t
    {
        public CGameID m_nGameID;
        public string m_rgchAchievementName;
        public int m_nIconHandle;
    }
}
