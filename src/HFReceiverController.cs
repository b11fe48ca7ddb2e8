using System.Globalization;
using System.Text;
using UnityEngine;

namespace NetSystem.Controllers
{
    /// <summary>
    /// Receives the tracking app's body data through a UDPReceiver.
    /// Packet layout: ASCII text "bodyFound;bodyDeltaHT;xScreenDelta", numbers in invariant culture
    /// (e.g. "1;0.25;-120"): bodyFound is 1 when a body is seen, bodyDeltaHT the body's lean delta,
    /// xScreenDelta the body's horizontal distance from the screen centre in pixels.
    /// </summary>
    public class HFReceiverController : MonoBehaviour
    {
        public class HFData
        {
            public int bodyFound;
            public float bodyDeltaHT;
            public float xScreenDelta;
        }

        [SerializeField] string senderIP = "127.0.0.1";
        [SerializeField] int localPort = 5005;
        [SerializeField] int TPS = 60;

        UDPReceiver receiver;
        byte[] lastPacket;
        HFData data = new HFData();

        public void Initialize()
        {
            receiver = new UDPReceiver(senderIP, localPort, TPS);
            receiver.StartConnection();
        }

        public bool IsReceivingData()
        {
            return receiver != null && receiver.IsListening() && receiver.GetData() != null;
        }

        /// <summary>
        /// The latest well-formed packet; a malformed one keeps the previous values.
        /// </summary>
        public HFData GetData()
        {
            byte[] packet = receiver != null ? receiver.GetData() : null;
            if (packet != null && packet != lastPacket)
            {
                lastPacket = packet;
                string[] parts = Encoding.ASCII.GetString(packet).Trim().Split(';');
                int found;
                float delta, screen;
                if (parts.Length == 3
                    && int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out found)
                    && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out delta)
                    && float.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out screen))
                {
                    data = new HFData { bodyFound = found, bodyDeltaHT = delta, xScreenDelta = screen };
                }
            }
            return data;
        }

        public void ClickOnCloseConnection()
        {
            if (receiver != null && receiver.IsListening())
                receiver.CloseConnection();
        }

        void OnDestroy()
        {
            ClickOnCloseConnection();
        }
    }
}
