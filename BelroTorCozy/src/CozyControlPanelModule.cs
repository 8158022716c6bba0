using UnityEngine;
using UnityEngine.Rendering.Universal;
using BelroTor.Cozy;
#if COZY_WEATHER
using BelroTor.Cozy.Weather;
#endif

namespace BelroTor.Cozy
{
    public class CozyControlPanelModule : CozyModule
    {
    }

}
