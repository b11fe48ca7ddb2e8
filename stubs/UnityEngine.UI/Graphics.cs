// Stand-in for UnityEngine.UI's graphics (Graphic, Image, RawImage, Text): they keep their values, nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        private Material m_Material;
        // As in Unity, a graphic without its own material uses a default one.
        public virtual Material material { get { return m_Material ?? (m_Material = new Material { name = "Default UI Material" }); } set { m_Material = value; } }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Text : MaskableGraphic
    {
        private string m_Text = string.Empty;

        public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
    }
}
