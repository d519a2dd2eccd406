// Stand-in for the Spine runtime (Spine, Spine.Unity): CloudTransitionController imports both
// namespaces and uses nothing from them, so they are only declared here.
namespace Spine { internal static class Namespace { } }
namespace Spine.Unity { internal static class Namespace { } }
