// Stand-in for UnityEngine's rendering-side types (the engine is not available here): they keep their values, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture { }

    public sealed class Sprite : Object { }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        /// <summary>
        /// Unity's Material has no parameterless constructor; it is built from a shader or another
        /// material.
        /// </summary>
        public Material() { }

        /// <summary>
        /// Copies only the name, main texture, offset and set colours; Unity's copy also takes the
        /// shader and all its properties.
        /// </summary>
        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            foreach (KeyValuePair<string, Color> pair in source.colors)
                colors[pair.Key] = pair.Value;
        }

        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Color color { get { return colors.TryGetValue("_Color", out Color c) ? c : Color.white; } set { SetColor("_Color", value); } }
        public void SetColor(string name, Color value) { colors[name] = value; }
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
    }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour { }

    public class ScriptableObject : Object { }

    public class WebCamTexture : Texture
    {
        public static WebCamDevice[] devices { get { return (WebCamDevice[])Host.webCamDevices.Clone(); } }

        public WebCamTexture(string deviceName) { this.deviceName = deviceName; }

        public string deviceName { get; private set; }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public struct WebCamDevice
    {
        public string name { get; set; }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public Camera worldCamera { get; set; }
    }

    public class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal,
            Vertical
        }

        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        /// <summary>
        /// Derived from pivot and sizeDelta alone, ignoring anchors, so it matches Unity only when
        /// the anchors meet at one point.
        /// </summary>
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
            fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0f));
            fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
            fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0f));
        }
    }
}
