// Stand-in for Odin Inspector (Sirenix.OdinInspector, Sirenix.Serialization): SerializedMonoBehaviour is
// a plain MonoBehaviour here; the serialization namespace is only imported by the game.
namespace Sirenix.OdinInspector
{
    public abstract class SerializedMonoBehaviour : UnityEngine.MonoBehaviour { }
}

namespace Sirenix.Serialization { internal static class Namespace { } }
