using UnityEngine;

namespace BelroTor.Cozy
{
    /// <summary>
    /// Base component of the weather system's modules.
    /// </summary>
    public abstract class CozyModule : MonoBehaviour
    {
    }
}
