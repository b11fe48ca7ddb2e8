/*
 * Tests that loading a screen creates, initialises and shows the components mapped from its
 * descriptors. The tests cover a video player descriptor and an ID login descriptor under one
 * Loader. The video test checks the clip URL, the render texture size, the sorting order, and that
 * showing with null data replaces the texture.
 */
using TellaDor.HUD;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;
using Zenject;

namespace Tests.Hud
{
    public class LoadingTests
    {
        /// <summary>
        /// Both descriptors are parented under the loader, and the host is stepped once so the
        /// scene context starts before Load maps them with student screen data.
        /// </summary>
        static HDES_VideoPlayerConfig LoadScreen(string config, out HDES_CIPLogin login)
        {
            Kit.Scene(config);
            var loader = new GameObject("screen").AddComponent<Loader>();
            var video = new GameObject("video");
            video.AddComponent<RectTransform>();
            video.transform.SetParent(loader.transform);
            var d = video.AddComponent<HDES_VideoPlayerConfig>();
            d.rectTransform = video.GetComponent<RectTransform>();
            d.videoPlayer = video.AddComponent<VideoPlayer>();
            d.rawImage = video.AddComponent<RawImage>();
            d.canvas = video.AddComponent<Canvas>();
            login = Login.Descriptor();
            login.transform.SetParent(loader.transform);
            Host.Step();
            loader.Load(loader.gameObject, new TellaDor.HUD.DataObject.InfoScreenData { IsStudent = true });
            return d;
        }

        [Fact]
        public void LoaderCreatesInitialisesAndShowsTheMappedComponents()
        {
            var video = LoadScreen("Product_Screen_Number=4\nConfiguration_HasDashboardScreen=1", out var login);

            Assert.NotNull(login.GetComponent<HCOM_CIPLogin>());
            var player = video.GetComponent<HCOM_VideoPlayerConfig>();
            // Expected size example: 4 screens with a dashboard screen leaves 3 video screens, 3 ×
            // 1920 = 5760 wide and 1080 high.
            Assert.Equal(Application.streamingAssetsPath + "/VideoScreen/VideoScreen.mp4", video.videoPlayer.url);
            var texture = video.videoPlayer.targetTexture;
            Assert.Equal((5760, 1080), (texture.width, texture.height));
            Assert.Same(texture, video.rawImage.texture);
            Assert.Equal(new Vector2(5760, 1080), video.rectTransform.sizeDelta);
            Assert.Equal(1, video.canvas.sortingOrder);

            player.HideComponent();
            Assert.False(video.gameObject.activeSelf);
            player.ShowComponent();
            Assert.True(video.gameObject.activeSelf);
            // With null data the component is expected to release the previous texture and assign
            // a newly created one.
            player.ShowComponent(null);
            Assert.False(texture.IsCreated());
            Assert.True(video.videoPlayer.targetTexture.IsCreated());
        }

        /// <summary>
        /// Width examples: 4 screens without a dashboard give 4 × 1920 = 7680, 3 screens give 5760,
        /// and no screen number gives 0.
        /// </summary>
        [Theory]
        [InlineData("Product_Screen_Number=4\nConfiguration_HasDashboardScreen=0", 7680)]
        [InlineData("Product_Screen_Number=3", 5760)]
        [InlineData("Configuration_HasDashboardScreen=1", 0)]
        public void RenderTextureIsOneFullHdWidthPerVideoScreen(string config, int width)
        {
            var video = LoadScreen(config, out _);
            Assert.Equal(width, video.videoPlayer.targetTexture.width);
            Assert.Equal(width, (int)video.rectTransform.sizeDelta.x);
        }
    }
}
