// Stand-in for namespaces the game's files name in a `using` but take nothing from:
// EasyMobile (a mobile services plugin for Unity) and UnityEngine.Networking.
namespace EasyMobile
{
    internal class EasyMobilePlaceholder
    {
    }
}

namespace UnityEngine.Networking
{
    internal class NetworkingPlaceholder
    {
    }
}
