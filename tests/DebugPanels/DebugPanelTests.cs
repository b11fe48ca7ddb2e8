/*
 * Checks the motorbike debug panels in the test scene from Kit. It covers the button that builds
 * and toggles them, the data panel fed by body-tracking packets over UDP, the driving panel, the
 * top-bar buttons and the ignition-blocker notice. Open builds the scene, runs a frame and clicks
 * the button, so each test starts with the panels shown. Panel fields are read by name through
 * Field, and Host.errors shows whether anything was logged.
 */
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SMB_Adv.Debug;
using UnityEngine;
using UnityEngine.UI;
using VehiclePhysics;
using Xunit;

namespace Tests.DebugPanels
{
    public class DebugPanelTests : Kit
    {
        [Fact]
        public void ButtonCreatesThePanelsOnceShowsAndHidesThem()
        {
            // The first click creates and shows the panels, links them to the bike's vehicle,
            // lean, handlebar and body-tracking parts, and fills seven settings items.
            SMBDebugPanelsController panels = Open();

            Assert.Equal("Ocultar panel de debug", debug.buttonText.text);
            Assert.True(panels.showingPanels);
            Assert.True(Field<GameObject>(panels, "canvasDebug").activeSelf);
            Assert.Same(bike.vehicle, panels.vehicle);
            Assert.Same(bike.lean, panels.leanController);
            Assert.Same(bike.handlebarController, panels.handlebarController);
            Assert.Same(bike.bodyTracking, panels.bodytrackingController);
            Assert.Equal(7, Settings.settingItems.Count);

            // The second click hides the canvas and switches the caption back.
            debug.button.onClick.Invoke();
            Assert.Equal("Mostrar panel de debug", debug.buttonText.text);
            Assert.False(Field<GameObject>(panels, "canvasDebug").activeSelf);

            debug.button.onClick.Invoke();
            Assert.Equal("Ocultar panel de debug", debug.buttonText.text);
            // The third click shows the panels again, and only one panels controller exists, so
            // they are reused rather than built a second time.
            Assert.Single(debug.container.GetComponentsInChildren<SMBDebugPanelsController>(true));
            Assert.Empty(Host.errors);
        }

        [Fact]
        public void DataPanelShowsTrackingAndControllerValuesColouredByDeadZone()
        {
            Open();
            var data = debug.Panels.GetComponentInChildren<SMBDynamicsDataPanelController>();
            SMBSliderItem calibrated = Field<SMBSliderItem>(data, "bodyRollCalibrated");

            // Raw lean 12 of 30 -> 0.4, out of the 0.05 dead zone; 0.6 of 30 -> 0.02, inside it.
            Track("1;12;100");
            // The first packet field drives both the body-found and ready toggles. The raw lean
            // shows with five decimals, and the calibrated lean shows as the slider value.
            Assert.True(Field<Toggle>(data, "toogleBodyFound").isOn);
            Assert.True(Field<Toggle>(data, "toogleReady").isOn);
            Assert.Equal("12.00000", Field<Text>(Field<SMBSliderItem>(data, "bodyRollRaw"), "textValue").text);
            Assert.Equal(0.4f, Field<Slider>(calibrated, "slider").value, 4);
            Assert.Equal(DebugPanelsScene.OutOfDZ, Field<Image>(calibrated, "sliderImage").color);

            Track("1;0.6;100");
            Assert.Equal("0.02000", Field<Text>(calibrated, "textValue").text);
            Assert.Equal(DebugPanelsScene.InDZ, Field<Image>(calibrated, "sliderImage").color);

            // Only the first field changes, to 0, and both toggles turn off.
            Track("0;0.6;100");
            Assert.False(Field<Toggle>(data, "toogleBodyFound").isOn);
            Assert.False(Field<Toggle>(data, "toogleReady").isOn);
        }

        /// <summary>
        /// Sends the packet to the bike's tracking port on the loopback address three times, each
        /// send followed by a 60 ms pause and a frame. UDP can drop datagrams, so the repeats and
        /// pauses give a frame the chance to read the values before the asserts.
        /// </summary>
        private void Track(string packet)
        {
            using (var client = new UdpClient())
            {
                byte[] bytes = Encoding.ASCII.GetBytes(packet);
                for (int i = 0; i < 3; i++)
                {
                    client.Send(bytes, bytes.Length, "127.0.0.1", bike.bodyTrackingPort);
                    Thread.Sleep(60);
                    Host.Step();
                }
            }
        }

        [Fact]
        public void DrivingPanelShowsSpeedGearAndShiftMode()
        {
            Open();
            var driving = debug.Panels.GetComponentInChildren<SMBPermanentDrivingPanelController>();
            // 10 m/s shows as 36.0 km/h (10 × 3.6), and the raw value shows with three decimals.
            bike.vehicle.speed = 10f;
            Host.Step();
            Assert.Equal("Speed: 36.0 km/h", Field<Text>(driving, "speed").text);
            Assert.Equal("10.000  m/s", Field<Text>(driving, "speedMs").text);
            // With a manual gearbox the gear line is hidden.
            Assert.False(Field<Text>(driving, "gear").gameObject.activeSelf);
            Assert.Equal("Gear shift mode: Manual", Field<Text>(driving, "gearMode").text);

            // Switching to automatic and setting gear 3 on the data channel shows "Gear: 3" and
            // the Autoshift mode after one frame.
            bike.vehicle.gearbox.type = Gearbox.Type.Automatic;
            bike.vehicle.data.Set(Channel.Vehicle, VehicleData.GearboxGear, 3);
            Host.Step();
            Assert.True(Field<Text>(driving, "gear").gameObject.activeSelf);
            Assert.Equal("Gear: 3", Field<Text>(driving, "gear").text);
            Assert.Equal("Gear shift mode: Autoshift", Field<Text>(driving, "gearMode").text);
        }

        [Fact]
        public void TopBarButtonsFlipRecolourAndShowTheirObjects()
        {
            Open();
            var data = debug.Find<SMBTopbarButton>("DataButton");
            var driving = debug.Find<SMBTopbarButton>("DrivingButton");
            // The data button starts in the on colour. A click turns its image and text to the off
            // colour and hides the data panel.
            Assert.Equal((Color)DebugPanelsScene.ButtonOn, data.GetComponent<Image>().color);

            data.OnClick();
            Assert.Equal((Color)DebugPanelsScene.ButtonOff, data.GetComponent<Image>().color);
            Assert.Equal((Color)DebugPanelsScene.ButtonOff, data.GetComponentInChildren<Text>().color);
            Assert.False(debug.Panels.GetComponentInChildren<SMBDynamicsDataPanelController>(true).gameObject.activeSelf);

            // Linked by name: the driving panel.
            driving.OnClick();
            Assert.False(debug.Panels.GetComponentInChildren<SMBPermanentDrivingPanelController>(true).gameObject.activeSelf);
            // A second click shows the driving panel again.
            driving.OnClick();
            Assert.True(debug.Panels.GetComponentInChildren<SMBPermanentDrivingPanelController>(true).gameObject.activeSelf);

            var telemetry = debug.Find<SMBTopbarTelemetryButton>("TelemetryButton");
            Assert.False(debug.telemetry.showTelemetry);
            // The telemetry button switches the telemetry display on and turns its own colour to
            // on.
            telemetry.OnClickTelemetry();
            Assert.True(debug.telemetry.showTelemetry);
            Assert.Equal((Color)DebugPanelsScene.ButtonOn, telemetry.GetComponent<Image>().color);

            var notification = debug.Find<SMBTopbarButtonWithNotification>("BlockerButton");
            // Setting the notification turns its image opaque red.
            notification.SetNotifictonOn();
            Assert.Equal(new Color(1f, 0f, 0f, 1f), Field<Image>(notification, "notificationImage").color);
            Assert.Empty(Host.errors);
        }

        [Fact]
        public void IgnitionBlockerPanelShowsItsNotificationWhileBlocked()
        {
            Open();
            Image notification = Field<Image>(debug.Find<SMBTopbarButtonWithNotification>("BlockerButton"), "notificationImage");
            // The notice is transparent while nothing blocks. The kill-switch blocker makes it
            // opaque red after a frame, and clearing the blocker makes it transparent again.
            Assert.Equal(0f, notification.color.a);

            bike.blockers.blockers[(int)SMB_Adv.Motorbike.SMBIgnitionBlockerController.BlockerIndex.KILLSWITCH].SetIsBlocking(true);
            Host.Step();
            Assert.Equal(new Color(1f, 0f, 0f, 1f), notification.color);

            bike.blockers.blockers[(int)SMB_Adv.Motorbike.SMBIgnitionBlockerController.BlockerIndex.KILLSWITCH].SetIsBlocking(false);
            Host.Step();
            Assert.Equal(0f, notification.color.a);
        }
    }
}
