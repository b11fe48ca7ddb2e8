/*
 * Checks that WebcamManager binds the camera that the configuration names for the station's serial
 * to the webcam widget, and that it stays uninitialised when any piece is missing. Station
 * prepares a temporary data folder, the connected devices and the widget. It then steps the host
 * once so the scene context installs its container, sets the serial, and has the container build
 * the manager around the widget. The folder is deleted before Station returns, so the tests can
 * only pass if the configuration is read while the manager is being built.
 */
using System.IO;
using TellaDor.HUD;
using TellaDor.Services;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zenject;

namespace Tests.Misc
{
    public class WebcamTests
    {
        /// <summary>
        /// Set by each Station call and read by Texture and by the assertions, so every test must
        /// call Station first.
        /// </summary>
        private HDES_PI_Webcam descriptor;

        // The core services built by the project's installer from a configuration file, the station
        // serial in the context, the connected cameras set by the host, and the webcam widget.
        private WebcamManager Station(string configuration, string serial, params string[] cameras)
        {
            // Saved here and restored in finally, so later tests see the original data path.
            string dataPath = Host.dataPath;
            try
            {
                // A random folder name keeps each test's configuration file apart from the others.
                Host.dataPath = Path.Combine(Path.GetTempPath(), "webcam-" + Path.GetRandomFileName());
                Directory.CreateDirectory(Host.dataPath);
                if (configuration != null)
                    File.WriteAllText(Path.Combine(Host.dataPath, "Configuration.ini"), configuration);
                Host.NewScene("instructor");
                // Each name becomes one WebCamDevice; an empty cameras array leaves no devices
                // connected, as in the last theory row.
                Host.webCamDevices = System.Array.ConvertAll(cameras, name => new WebCamDevice { name = name });
                SceneContext context = new GameObject("context").AddComponent<SceneContext>();
                context.Installers = new MonoInstaller[] { new GameObject("installer").AddComponent<CoreServicesInstaller>() };
                descriptor = new GameObject("webcam").AddComponent<HDES_PI_Webcam>();
                descriptor.webcamImage = new GameObject("image").AddComponent<RawImage>();
                descriptor.buttonOn = new GameObject("button").AddComponent<Image>();
                // The widget's fields are filled before this step, which runs the scene context so
                // its container exists for the Resolve and Instantiate calls below.
                Host.Step();
                // Set after the step because the context service only exists once the container is
                // built; a null serial leaves the variable unset.
                if (serial != null)
                    context.Container.Resolve<IContextService>().SetVariableValue("Remote_Serial_Number", serial);
                // The descriptor is passed as an extra constructor argument; the container
                // supplies the rest.
                return context.Container.Instantiate<WebcamManager>(new object[] { descriptor });
            }
            finally
            {
                // The return value is computed before this runs, so the folder and its
                // configuration file are already gone once the manager exists.
                Directory.Delete(Host.dataPath, true);
                Host.dataPath = dataPath;
            }
        }

        /// <summary>
        /// Null when the manager has put no WebCamTexture on the material, because the cast uses
        /// as.
        /// </summary>
        private WebCamTexture Texture { get { return descriptor.webcamImage.material.mainTexture as WebCamTexture; } }

        [Fact]
        public void ConfiguredCameraIsBoundBlackAndTogglesWithTheButton()
        {
            // The serial carries trailing NUL characters, yet the test expects Cam B, so they must
            // not stop it matching the Webcam_SN-42 key.
            WebcamManager webcam = Station("Webcam_SN-07=Cam A\nWebcam_SN-42=Cam B\n", "SN-42\0\0\0", "Cam A", "Cam B");

            Assert.True(webcam.TryToInitialize());
            Assert.Equal("Cam B", Texture.deviceName);
            Assert.False(Texture.isPlaying);
            Assert.Equal(Color.black, descriptor.webcamImage.color);

            // Each click toggles playback, the button highlight and the image colour between white
            // and black.
            webcam.OnClick();
            Assert.True(Texture.isPlaying);
            Assert.True(descriptor.buttonOn.enabled);
            Assert.Equal(Color.white, descriptor.webcamImage.color);
            webcam.OnClick();
            Assert.False(Texture.isPlaying);
            Assert.False(descriptor.buttonOn.enabled);
            Assert.Equal(Color.black, descriptor.webcamImage.color);

            webcam.AutomaticPlay();
            Assert.True(Texture.isPlaying);
            Assert.True(descriptor.buttonOn.enabled);
            webcam.Finalize();
            Assert.False(Texture.isPlaying);
            Assert.Equal(Color.black, descriptor.webcamImage.color);
        }

        /// <summary>
        /// Each row removes one piece: no configuration file, no serial, a serial with no key, a
        /// configured camera that is not connected, and no cameras at all.
        /// </summary>
        [Theory]
        [InlineData(null, "SN-42", "Cam B")]
        [InlineData("Webcam_SN-42=Cam B", null, "Cam B")]
        [InlineData("Webcam_SN-42=Cam B", "SN-43", "Cam B")]
        [InlineData("Webcam_SN-42=Cam B", "SN-42", "Cam A")]
        [InlineData("Webcam_SN-42=Cam B", "SN-42")]
        public void MissingConfigurationSerialOrDeviceLeavesItUninitialised(string configuration, string serial, params string[] cameras)
        {
            WebcamManager webcam = Station(configuration, serial, cameras);

            Assert.False(webcam.TryToInitialize());
            // Failure leaves no texture on the material and the image white, and Finalize must
            // then log no error.
            Assert.Null(descriptor.webcamImage.material.mainTexture);
            Assert.Equal(Color.white, descriptor.webcamImage.color);
            webcam.Finalize();
            Assert.Empty(Host.errors);
        }
    }
}
