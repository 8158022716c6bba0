using System;
using System.Collections.Generic;

namespace Obvovo.UnivarsalPlatform
{
    /// <summary>
    /// Hands out a platform's subsystems by their interface, through the getters the platform
    /// registered.
    /// </summary>
    public static class SubSustemProvider
    {
        private static readonly Dictionary<Type, Delegate> _getEventHandlers = new Dictionary<Type, Delegate>();

        public static void SetGetEventHandler<T>(Func<IMain, T> parGetEventHandler)
        {
            _getEventHandlers[typeof(T)] = parGetEventHandler;
        }

        /// <summary>
        /// The default of T when no getter is registered for it.
        /// </summary>
        public static T Get<T>(IMain parMain)
        {
            if (!_getEventHandlers.TryGetValue(typeof(T), out var getEventHandler))
            {
                return default;
            }

            return ((Func<IMain, T>)getEventHandler)(parMain);
        }
    }
}
