using UnityEngine;

namespace Obvovo.UnivarsalPlatform.Utilities
{
    public static class PlatformDebugging
    {
        /// <summary>
        /// Logs to the engine's console under the name of the type that logs.
        /// </summary>
        public static void Log(System.Type parType, string parMessage)
        {
            Debug.Log($"[{parType.Name}] {parMessage}");
        }

        public static void Log(System.Type parType, string parMessage, string parDetails)
        {
            Debug.Log($"[{parType.Name}] {parMessage}: {parDetails}");
        }
    }
}
