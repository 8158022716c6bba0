/*
 * Ready-made SteamResult values for success and failure, used where no Steam result code exists,
 * as in RequestUserInfo.
 */
namespace Obvovo.UnivarsalPlatform.Steam.Utilities
{
    public static class ResultEx
    {
        public static IResult GetSuccess()
        {
            return new SteamResult(Steamworks.EResult.k_EResultOK);
        }

        public static IResult GetFail()
        {
            return new SteamResult(Steamworks.EResult.k_EResultFail);
        }
    }
}
