// Stand-in for UnityEngine's RenderTexture (the engine is not available here): it keeps its size.
namespace UnityEngine
{
    public enum RenderTextureFormat
    {
        ARGB32
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
        }

        public bool Create()
        {
            return true;
        }
    }
}
