/*
 * Compile-time constants naming the Steam platform, its define symbol and its version. Const
 * values are baked into callers when those callers compile.
 */
namespace Obvovo.UnivarsalPlatform.Steam
{
    public static class Steam_Version
    {
        public const string PlatformName = "Steam";
        public const string DefineName = "UNIVERSAL_PLATFORM_STEAM";

        public const int MajorVersion = 0;
        public const int MinorVersion = 1;
        public const int PatchVersion = 0;
    }
}
