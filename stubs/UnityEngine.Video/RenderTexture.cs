// Stand-in for UnityEngine's RenderTexture (the engine is not available here): it keeps its size and whether it is created.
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

        private bool created;

        public bool Create()
        {
            created = true;
            return true;
        }

        public void Release() { created = false; }

        public bool IsCreated() { return created; }
    }
}
