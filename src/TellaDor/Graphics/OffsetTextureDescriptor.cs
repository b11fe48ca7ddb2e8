using UnityEngine;

namespace TellaDor.Graphics
{
    /// <summary>
    /// The texture offsets a renderer shows on the student simulator and on the instructor station.
    /// </summary>
    public class OffsetTextureDescriptor : MonoBehaviour
    {
        public Vector2 studentOffset;
        public Vector2 instructorOffset;
    }
}
