using System;

namespace Obvovo.UnivarsalPlatform
{
    /// <summary>
    /// Creates the IMain of the platform that registered itself when the engine loaded.
    /// </summary>
    public static class MainProvider
    {
        private static Func<IMain> _createEventHandler;

        public static void SetCreateEventHandler(Func<IMain> parCreateEventHandler)
        {
            _createEventHandler = parCreateEventHandler;
        }

        /// <summary>
        /// Null when no platform has registered.
        /// </summary>
        public static IMain Create()
        {
            return _createEventHandler?.Invoke();
        }
    }
}
