// Stand-in for namespaces of the Unity engine that the Cozy files import and do not use yet: each
// needs one type to be importable. Unity itself is not here.
namespace UnityEngine.Rendering
{
    public static class GraphicsSettings
    {
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class UniversalRenderPipelineAsset
    {
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
    }
}
