namespace Obvovo.UnivarsalPlatform.Steam.Utilities
{
    /// <summary>
    /// A Steam user as the platform layer's local user id. It compares with a CSteamID through the
    /// implicit conversion.
    /// </summary>
    public struct SteamUserId : ILocalUserId
    {
        public static readonly SteamUserId Zero = new SteamUserId();

        public Steamworks.CSteamID SteamId { get; }

        public SteamUserId(Steamworks.CSteamID parSteamId)
        {
            SteamId = parSteamId;
        }

        public static explicit operator SteamUserId(Steamworks.CSteamID parSteamId)
        {
            return new SteamUserId(parSteamId);
        }

        public static implicit operator Steamworks.CSteamID(SteamUserId parUserId)
        {
            return parUserId.SteamId;
        }
    }
}
