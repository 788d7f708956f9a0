// Stand-in for namespaces the game imports but uses nothing of: Prime31.ZestKit, Prime31.Utils and
// UnityEngine.Rendering. Each holds a small internal placeholder so the namespace exists.

namespace Prime31.ZestKit
{
    internal static class ZestKitPlaceholder { }
}

namespace Prime31.Utils
{
    internal static class UtilsPlaceholder { }
}

namespace UnityEngine.Rendering
{
    internal static class RenderingPlaceholder { }
}
