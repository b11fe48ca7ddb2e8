/*
 * Descriptor holding the scene references HCOM_VideoPlayerConfig uses; videoPath is overwritten
 * each time that component is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace TellaDor.HUD
{
    public class HDES_VideoPlayerConfig : AbstractHComponentDescriptor
    {
        public RectTransform rectTransform;
        public VideoPlayer videoPlayer;
        public RawImage rawImage;
        public Canvas canvas;
        
        public string videoPath;
    }
}
