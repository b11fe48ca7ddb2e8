using TellaDor.Model;

namespace RouteCreator {
    /// <summary>
    /// A node of a free route.
    /// </summary>
    public class FreeRouteNode : Node {

        public class Settings {
        }
    }
}
