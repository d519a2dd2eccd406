// Stand-in for the Unity engine: namespaces the game's files import but do not use (only
// UIElements.Image is named once, in a GetComponent call that finds nothing here).
namespace UnityEngine.UIElements
{
    public class VisualElement { }
    public class Image : VisualElement { }
}
namespace UnityEngine.Rendering.Universal { internal static class Placeholder { } }
namespace UnityEngine.Assertions.Must { internal static class Placeholder { } }
namespace Unity.VisualScripting { internal static class Placeholder { } }
