// Stand-in for TextMeshPro's text and input field components: they keep their values, nothing is drawn.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        private string m_Text = string.Empty;

        public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
    }

    public class TextMeshProUGUI : TMP_Text { }

    // Edits, focus and events as the UI input field's.
    public class TMP_InputField : InputField { }
}
