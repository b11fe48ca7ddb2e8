// Stand-in for UNet's NetworkIdentity, NetworkBehaviour and ClientScene (UnityEngine.Networking): no session runs; the host sets the roles.
namespace UnityEngine.Networking
{
    /// <summary>
    /// Each identity gets a nonzero netId as soon as it is created, whereas UNet assigns one only
    /// on spawn, so FindLocalObject here also finds objects that were never spawned.
    /// </summary>
    public sealed class NetworkIdentity : MonoBehaviour
    {
        private static uint s_NextId;

        public NetworkInstanceId netId { get; } = new NetworkInstanceId(++s_NextId);
        public bool localPlayerAuthority { get; set; }
        public bool isServer { get; internal set; }
        public bool isClient { get; internal set; }
        public bool hasAuthority { get; internal set; }
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        private NetworkIdentity identity { get { return GetComponent<NetworkIdentity>(); } }

        public bool localPlayerAuthority { get { return identity != null && identity.localPlayerAuthority; } }
        public bool hasAuthority { get { return identity != null && identity.hasAuthority; } }

        public virtual bool OnSerialize(NetworkWriter writer, bool initialState) { return false; }
        public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }
        public virtual void PreStartClient() { }
    }

    public static class ClientScene
    {
        public static GameObject FindLocalObject(NetworkInstanceId netId)
        {
            foreach (NetworkIdentity identity in Object.FindObjectsOfType<NetworkIdentity>(true))
                if (identity.netId == netId) return identity.gameObject;
            return null;
        }
    }
}
