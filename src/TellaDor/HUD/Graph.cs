/*
 * Stores point lists per channel, keyed by integer id, and keeps play, pause and refresh calls as
 * plain state: IsPlaying flips and Refresh only counts. A channel must be created before points
 * are added, because AddPoint and SetChannelVisible do nothing for an unknown id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TellaDor.HUD
{
    /// <summary>
    /// A line graph of channels of points. Each channel keeps its last maxPoints points.
    /// </summary>
    public class Graph : MonoBehaviour
    {
        public class Channel
        {
            public bool Visible = true;
            public readonly List<Vector2> Points = new List<Vector2>();
        }

        public int maxPoints = 100;

        private readonly Dictionary<int, Channel> _channels = new Dictionary<int, Channel>();

        public bool IsPlaying { get; private set; }
        public int RefreshCount { get; private set; }

        public void CreateChannel(int id, Color color, bool useSecondYAxis)
        {
            // Creating an id that already exists replaces that channel with an empty, visible one,
            // discarding its points.
            _channels[id] = new Channel();
        }

        public Channel GetChannel(int id)
        {
            return _channels.TryGetValue(id, out Channel channel) ? channel : null;
        }

        public void AddPoint(int id, Vector2 point)
        {
            Channel channel = GetChannel(id);
            if (channel == null)
            {
                return;
            }
            channel.Points.Add(point);
            // Only one point is removed per add, which holds the cap as long as maxPoints is not
            // lowered; e.g. with maxPoints 100, the 101st add removes the oldest point at index 0.
            if (channel.Points.Count > maxPoints)
            {
                channel.Points.RemoveAt(0);
            }
        }

        public void SetChannelVisible(int id, bool visible)
        {
            Channel channel = GetChannel(id);
            if (channel != null)
            {
                channel.Visible = visible;
            }
        }

        public void Refresh()
        {
            RefreshCount++;
        }

        public void PlayGraph()
        {
            IsPlaying = true;
        }

        public void PauseGraph()
        {
            IsPlaying = false;
        }
    }
}
