/*
 * Wires the Steam implementation into the platform providers. Unity runs Register before the first
 * scene loads, so MainProvider creates Steam_Main, and each subsystem lookup casts the given main
 * to Steam_Main and returns the matching member.
 */
using UnityEngine;

namespace Obvovo.UnivarsalPlatform.Steam
{
    internal static class Steam_Registrar
    {
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        public static void Register()
        {
            MainProvider.SetCreateEventHandler(() => new Steam_Main());

            SubSustemProvider.SetGetEventHandler<UnivarsalPlatform.UserProfiles.ILocalUserProfiles>((main) => ((Steam_Main)main).UserProfiles);
            SubSustemProvider.SetGetEventHandler<UnivarsalPlatform.Stats.IStats>((main) => ((Steam_Main)main).Stats);
            SubSustemProvider.SetGetEventHandler<UnivarsalPlatform.Achievements.IAchievements>((main) => ((Steam_Main)main).Achievements);
        }
    }
}
