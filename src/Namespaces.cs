// Namespaces the game's files import and take nothing from.
namespace BubbleShooter { internal static class NamespaceMarker { } }
namespace BubbleShooter2 { internal static class NamespaceMarker { } }
namespace Utils.Json { internal static class NamespaceMarker { } }
namespace QuameVio.Constants { internal static class NamespaceMarker { } }
namespace QuameVio.UTH { internal static class NamespaceMarker { } }
namespace QuameVio.ServerService.Consts { internal static class NamespaceMarker { } }
namespace QuameVio.PacPop.PlayMaker { internal static class NamespaceMarker { } }
