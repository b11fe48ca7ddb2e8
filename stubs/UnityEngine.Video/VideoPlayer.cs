// Stand-in for UnityEngine.Video's VideoPlayer: it keeps its source and target and whether it plays; no frames are decoded.
namespace UnityEngine.Video
{
    public enum VideoRenderMode
    {
        CameraFarPlane,
        CameraNearPlane,
        RenderTexture,
        MaterialOverride,
        APIOnly
    }

    public sealed class VideoPlayer : Behaviour
    {
        public string url { get; set; }
        public RenderTexture targetTexture { get; set; }
        public VideoRenderMode renderMode { get; set; } = VideoRenderMode.MaterialOverride;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }
}
