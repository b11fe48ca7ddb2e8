// Stand-in for UnityEngine.Video's VideoPlayer: it keeps its source and target; no frames are decoded.
namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        public string url { get; set; }
        public RenderTexture targetTexture { get; set; }
    }
}
