using TellaDor.SimulatorModes;
using UnityEngine;

namespace TellaDor.Graphics
{
    /// <summary>
    /// Applies the descriptor's offset for the given mode to the main texture of the object's
    /// renderer.
    /// </summary>
    public class OffsetTextureCreator : MonoBehaviour
    {
        public Mode Mode { get; private set; }

        public void InitializeCreator(Mode mode)
        {
            Mode = mode;
            OffsetTextureDescriptor descriptor = GetComponent<OffsetTextureDescriptor>();
            Renderer meshRenderer = GetComponent<Renderer>();
            if (descriptor != null && meshRenderer != null && meshRenderer.material != null)
            {
                meshRenderer.material.mainTextureOffset = mode == Mode.Instructor ? descriptor.instructorOffset : descriptor.studentOffset;
            }
        }
    }
}
