namespace Obvovo.UnivarsalPlatform.Steam.Utilities
{
    /// <summary>
    /// A Steam result code; only k_EResultOK is a success.
    /// </summary>
    public struct SteamResult : IResult
    {
        public Steamworks.EResult Result { get; }

        public bool IsSuccess
        {
            get { return Result == Steamworks.EResult.k_EResultOK; }
        }

        public SteamResult(Steamworks.EResult parResult)
        {
            Result = parResult;
        }
    }
}
