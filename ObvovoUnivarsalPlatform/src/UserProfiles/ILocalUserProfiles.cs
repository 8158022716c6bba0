namespace Obvovo.UnivarsalPlatform.UserProfiles
{
    /// <summary>
    /// The users signed in on this device, by index, and their profiles.
    /// </summary>
    public interface ILocalUserProfiles : ISubSystem
    {
        event LocalUsersInfoChangedEventHandler LocalUsersInfoChanged;
        event UserInfoReceivedEventHandler UserInfoReceived;

        void Update();

        int GetCountLocalUsers();

        ILocalUserId GetPrimaryLocalUserId();
        ILocalUserId GetLocalUserId(int parUserIndex);
        int GetProfileIndex(ILocalUserId parUserId);

        IUserProfileInfo GetUserProfileInfo(ILocalUserId parUserId);
        bool RequestUserInfo(ILocalUserId parUserId);
    }
}
