/*
 * Presents the signed-in Steam account as the only local user profile. User ids are checked
 * against SteamUser.GetSteamID. Index 0 and profile index 0 stand for that user, and anything else
 * gives SteamUserId.Zero, -1, null or false. Profile info is built synchronously by
 * RequestUserInfo, cached in _userInfo, and served by GetUserProfileInfo until Shutdown drops it.
 */
using Obvovo.UnivarsalPlatform.Steam.Utilities;
using Obvovo.UnivarsalPlatform.UserProfiles;
using Obvovo.UnivarsalPlatform.Utilities;

namespace Obvovo.UnivarsalPlatform.Steam.UserProfiles
{
    public sealed class Steam_LocalUserProfiles : ILocalUserProfiles
    {
        public event InitializedEventHandler Initialized = delegate { };
        public event ShutdownedEventHandler Shutdowned = delegate { };

        public event LocalUsersInfoChangedEventHandler LocalUsersInfoChanged = delegate { };
        public event UserInfoReceivedEventHandler UserInfoReceived = delegate { };

        public IMain ParentInterface { get { return _parentInterface; } }

        public bool IsInitialized { get; private set; } = false;

        private Steam_Main _parentInterface;

        /// <summary>
        /// Null until RequestUserInfo succeeds, and null again after Shutdown.
        /// </summary>
        private Steam_UserProfileInfo _userInfo;

        internal Steam_LocalUserProfiles(Steam_Main parMain)
        {
            _parentInterface = parMain;
        }

        public bool Initialize()
        {
            if (IsInitialized)
            {
                return false;
            }

            // Registers no callbacks; only the flag is set before Initialized is raised.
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

            _userInfo = null;

            IsInitialized = false;

            PlatformDebugging.Log(GetType(), "Shutdowned");

            Shutdowned();

            return true;
        }

        public void Update()
        {

        }

        /// <summary>
        /// Fixed at 1 and not gated on IsInitialized, unlike the other queries.
        /// </summary>
        public int GetCountLocalUsers()
        {
            return 1;
        }

        public ILocalUserId GetPrimaryLocalUserId()
        {
            if (!IsInitialized)
            {
                return SteamUserId.Zero;
            }

            return new SteamUserId(Steamworks.SteamUser.GetSteamID());
        }
        /// <summary>
        /// Only index 0 is valid; for example, index 1 or -1 returns SteamUserId.Zero.
        /// </summary>
        public ILocalUserId GetLocalUserId(int parUserIndex)
        {
            if (!IsInitialized)
            {
                return SteamUserId.Zero;
            }
            if (parUserIndex != 0)
            {
                return SteamUserId.Zero;
            }

            return (SteamUserId)Steamworks.SteamUser.GetSteamID();
        }
        /// <summary>
        /// Returns 0 for the signed-in user, and -1 when uninitialized or for any other id.
        /// </summary>
        public int GetProfileIndex(ILocalUserId parUserId)
        {
            if (!IsInitialized)
            {
                return -1;
            }
            if (!CheckUserId(parUserId))
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Compares the id with the signed-in account; the cast requires parUserId to be a
        /// SteamUserId.
        /// </summary>
        static bool CheckUserId(ILocalUserId parUserId)
        {
            return (SteamUserId)parUserId == Steamworks.SteamUser.GetSteamID();
        }

        /// <summary>
        /// Returns null until RequestUserInfo has run for this user.
        /// </summary>
        public IUserProfileInfo GetUserProfileInfo(ILocalUserId parUserId)
        {
            if (!IsInitialized)
            {
                return null;
            }
            if (!CheckUserId(parUserId))
            {
                return null;
            }

            return _userInfo;
        }
        /// <summary>
        /// Runs synchronously: it builds the info from the current account id and persona name,
        /// raises UserInfoReceived with success, then returns true. Calling it again rebuilds the
        /// info.
        /// </summary>
        public bool RequestUserInfo(ILocalUserId parUserId)
        {
            if (!IsInitialized)
            {
                return false;
            }
            if (!CheckUserId(parUserId))
            {
                return false;
            }

            _userInfo = new Steam_UserProfileInfo()
            {
                LocalUserId = parUserId,
                AccountId = new SteamAccountId(Steamworks.SteamUser.GetSteamID().GetAccountID()),
                DisplayName = Steamworks.SteamFriends.GetPersonaName()
            };
            UserInfoReceived(new UserInfoReceivedArgs(parUserId, ResultEx.GetSuccess()));

            return true;
        }
    }
}
