// Stand-in for UnityEngine's RenderTexture (the engine is not available here): it keeps its size and format.
namespace UnityEngine
{
    public enum RenderTextureFormat
    {
        ARGB32,
        Depth,
        ARGBHalf,
        Default
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        private bool created;

        public bool Create()
        {
            created = true;
            return true;
        }

        public bool IsCreated() { return created; }
    }
}
