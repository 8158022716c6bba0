#if COZY_WEATHER
using BelroTor.Cozy.Weather;
#endif

using UnityEngine;
using UnityEngine.Profiling;
using UnityEngine.Rendering;

namespace BelroTor.Cozy
{
    [ExecuteAlways]
    public class CozyReportsModule : CozyModule
    {

    }
}
