/*
 * Checks three small UI behaviours, each in a fresh scene. MouseDragPanel moves its RectTransform
 * with drag events. Version writes the application version into a Text, and IP writes this
 * machine's IPv4 address into a Text and its IPv6 address to the console.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests.Misc
{
    public class PanelAndLabelTests
    {
        [Fact]
        public void DraggingMovesThePanelByThePointerAndKeepsZ()
        {
            Host.NewScene("panel");
            GameObject panel = new GameObject("panel");
            RectTransform rect = panel.AddComponent<RectTransform>();
            rect.position = new Vector3(100f, 200f, 5f);
            panel.AddComponent<MouseDragPanel>();
            Host.Step();

            // The drag starts at (10, 10) and moves to (15, 30), a shift of (5, 20), so the panel
            // goes from (100, 200) to (105, 220) with z left at 5.
            PointerEventData pointer = new PointerEventData(null) { position = new Vector2(10f, 10f) };
            ExecuteEvents.Execute(panel, pointer, ExecuteEvents.beginDragHandler);
            pointer.position = new Vector2(15f, 30f);
            ExecuteEvents.Execute(panel, pointer, ExecuteEvents.dragHandler);
            Assert.True(new Vector3(105f, 220f, 5f) == rect.position);
            // A further move to (25, 25) lies (15, 15) from the start, ending at (115, 215).
            pointer.position = new Vector2(25f, 25f);
            ExecuteEvents.Execute(panel, pointer, ExecuteEvents.dragHandler);
            ExecuteEvents.Execute(panel, pointer, ExecuteEvents.endDragHandler);
            Assert.True(new Vector3(115f, 215f, 5f) == rect.position);
        }

        [Fact]
        public void VersionLabelShowsTheApplicationVersion()
        {
            // Host.version is shared with other tests, so it is saved here and restored in finally
            // even if the assertion fails.
            string version = Host.version;
            try
            {
                Host.NewScene("labels");
                Host.version = "2.4.1";
                Text label = new GameObject("version").AddComponent<Text>();
                label.gameObject.AddComponent<Version>();
                Host.Step();
                // The label is the version prefixed with V and a space.
                Assert.Equal("V 2.4.1", label.text);
            }
            finally
            {
                Host.version = version;
            }
        }

        [Fact]
        public void IPLabelShowsThisMachinesIPv4AndLogsTheIPv6()
        {
            Host.NewScene("labels");
            Text label = new GameObject("ip").AddComponent<Text>();
            label.gameObject.AddComponent<IP>();
            // Console output is redirected for the one frame in which IP logs, and restored in
            // finally.
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                Host.Step();
            }
            finally
            {
                Console.SetOut(console);
            }

            // Every unicast address of the machine's interfaces plus both loopbacks; each address
            // IP shows must be among them.
            IPAddress[] own = NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(n => n.GetIPProperties().UnicastAddresses).Select(a => a.Address)
                .Concat(new[] { IPAddress.Loopback, IPAddress.IPv6Loopback }).ToArray();
            Assert.StartsWith("IP: ", label.text);
            IPAddress v4 = IPAddress.Parse(label.text.Substring(4));
            Assert.Equal(AddressFamily.InterNetwork, v4.AddressFamily);
            Assert.Contains(v4, own);
            // Exactly one logged line starts with 6 and a space, and the rest of it, trimmed, must
            // parse as an IPv6 address.
            string line = log.ToString().Split('\n').Single(l => l.StartsWith("6 "));
            IPAddress v6 = IPAddress.Parse(line.Substring(2).Trim());
            Assert.Equal(AddressFamily.InterNetworkV6, v6.AddressFamily);
            Assert.Contains(v6, own);
        }
    }
}
