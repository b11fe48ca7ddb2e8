/*
 * Each time it is shown, points the descriptor's VideoPlayer at VideoScreen.mp4 under
 * StreamingAssets and renders it into a new RenderTexture, displayed through the descriptor's
 * RawImage. The texture is as wide as a number of 1920-pixel screens read from configuration and
 * 1080 pixels high.
 */
using TellaDor.Configuration;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Zenject;

namespace TellaDor.HUD
{
    public class HCOM_VideoPlayerConfig : AbstractHComponent
    {
        [Inject] protected IConfiguration _configuration;

        private const int RESOLUTION_WIDTH = 1920;
        private const int RESOLUTION_HEIGHT = 1080;

        protected HDES_VideoPlayerConfig videoPlayerConfigDesc;

        public override void InitializeComponent(IHScreen screen, IHComponentDescriptor descriptor)
        {
            base.InitializeComponent(screen, descriptor);

            videoPlayerConfigDesc = descriptor as HDES_VideoPlayerConfig;
        }

        public override void ShowComponent(object screenData)
        {
            videoPlayerConfigDesc.videoPath = Application.streamingAssetsPath + "/VideoScreen" + "/VideoScreen.mp4";
            videoPlayerConfigDesc.videoPlayer.url = videoPlayerConfigDesc.videoPath;

            // Calculamos los pixeles de la RenderTexture y le cambio el tamaño.
            int movieScreenIndex;
            int hasDashboardScreen;
            // The dashboard key is read only when the screen number was found. Example:
            // Product_Screen_Number 3 with Configuration_HasDashboardScreen 1 gives 2 screens, so
            // a width of 3840.
            if (_configuration.TryGetValue("Product_Screen_Number", out movieScreenIndex)
                && _configuration.TryGetValue("Configuration_HasDashboardScreen", out hasDashboardScreen)
                && hasDashboardScreen == 1)
            {
                movieScreenIndex--;
            }
            int width = movieScreenIndex * RESOLUTION_WIDTH;
            int height = RESOLUTION_HEIGHT;
            // A new texture is made every time the component is shown, and the previous one is
            // released.
            if (videoPlayerConfigDesc.videoPlayer.targetTexture != null)
                videoPlayerConfigDesc.videoPlayer.targetTexture.Release();
            // The texture has a 16-bit depth buffer and an ARGB32 color format at the computed
            // size.
            RenderTexture videoRenderTexture = new RenderTexture(width, height, 16, RenderTextureFormat.ARGB32);

            videoRenderTexture.Create();
            videoPlayerConfigDesc.videoPlayer.targetTexture = videoRenderTexture;
            videoPlayerConfigDesc.rawImage.texture = videoRenderTexture;
            // The RectTransform is resized to the texture's pixel size, so the image maps one
            // texture pixel per unit.
            videoPlayerConfigDesc.rectTransform.sizeDelta = new Vector2(width, height);
            videoPlayerConfigDesc.canvas.sortingOrder = 1;
        }
    }
}
