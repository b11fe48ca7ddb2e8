// Stand-in for namespaces of UnityEngine that scripts import without using their types (the engine is not available here).
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
    }
}

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus
    {
    }
}
