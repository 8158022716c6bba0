/*
 * Holds one shared default platform instance and calls its Initialize before the first scene
 * loads.
 */
using UnityEngine;

public static class PlatformUniqueFunctionality
{
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    static void Init()
    {
        Instance.Initialize();
    }

    public static readonly DefaultPlatformUniqueFunctionality Instance = new DefaultPlatformUniqueFunctionality();
}
