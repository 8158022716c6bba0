/*
 * Static gate that tags library messages and forwards them to Unity's console according to one
 * write-only level.
 */
using UnityEngine;

namespace CrossPromo
{
    public static class PromoDebug
    {
        private static PromoDebugLevel debugLevel;

        public static PromoDebugLevel DebugLevel
        {
            set => debugLevel = value;
        }

        /// <summary>
        /// Errors are logged at every level except None.
        /// </summary>
        public static void LogError(string message)
        {
            if (debugLevel == PromoDebugLevel.None)
            {
                return;
            }
            Debug.LogError("[CrossPromo] " + message);
        }

        public static void LogWarning(string message)
        {
            // Warnings pass only when the level is exactly Warning, so every other level, None
            // included, suppresses them.
            if (debugLevel != PromoDebugLevel.Warning)
            {
                return;
            }
            Debug.LogWarning("[CrossPromo] " + message);
        }
    }
}
