using UnityEngine;
using UnityEngine.UI;

namespace TellaDor.HUD
{
    /// <summary>
    /// Scene references of the instructor station's webcam widget that WebcamManager drives.
    /// </summary>
    public class HDES_PI_Webcam : AbstractHComponentDescriptor
    {
        public RawImage webcamImage;
        public Image buttonOn;
    }
}
