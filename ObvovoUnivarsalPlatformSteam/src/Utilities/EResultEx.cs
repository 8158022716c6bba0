/*
 * Extension that wraps a Steam result code in SteamResult, so events can report it as IResult.
 */
namespace Obvovo.UnivarsalPlatform.Steam.Utilities
{
    public static class EResultEx
    {
        public static IResult GetReceivedResult(this Steamworks.EResult parEResult)
        {
            return new SteamResult(parEResult);
        }
    }
}
