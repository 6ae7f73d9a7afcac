// Stand-in for the Unity engine's profiling and scene namespaces and for DOTween (DG.Tweening): the
// game's scripts only name them in a using, so each holds nothing but an internal marker that lets
// the namespace resolve.
namespace UnityEngine.Profiling
{
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.SceneManagement
{
    internal static class NamespaceMarker
    {
    }
}

namespace DG.Tweening
{
    internal static class NamespaceMarker
    {
    }
}
