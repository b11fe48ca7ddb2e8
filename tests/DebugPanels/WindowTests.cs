/*
 * Checks the debug windows driven through Host's GUI calls. The motorcycle settings window edits
 * the bike, writes and overrides JSON files and loads them back. The physics window puts collider
 * viewers on environment cameras. A separate run of the example program loads a settings file
 * given on its command line and prints the panels. Buttons and fields are reached by label through
 * Host.ClickButton and Host.SetGUIValue, with frames run so each change is drawn and applied.
 */
using System.Diagnostics;
using System.IO;
using FENVENIA.PerformanceDebugger.Windows;
using SMB_Adv.DynamicsFileSettings;
using TellaDor.Vehicles;
using UnityEngine;
using VehicleDynamics;
using Xunit;

namespace Tests.DebugPanels
{
    public class WindowTests : Kit
    {
        [Fact]
        public void MotorcycleWindowEditsWritesOverridesAndLoadsTheSettings()
        {
            // Build without Open leaves the debug button unclicked; the motorcycle components and
            // the window are added before the first frame.
            Build();
            bike.root.AddComponent<UserVehicleMotorcycle>();
            bike.root.AddComponent<MotorcycleFileSettingsManager>();
            new GameObject("Debugger").AddComponent<MotorcycleFileSettingsWindow>();
            Host.Step();
            // Before any save or load the log field is drawn with an empty text, not null.
            Assert.DoesNotContain(null, Host.drawnGUI);

            // A frame runs after the ▶ clicks and before the values are set, and another runs
            // afterwards, so the window applies them to the bike.
            Host.ClickButton("▶#1");
            Host.ClickButton("▶#3");
            Host.Step();
            Host.SetGUIValue("Max Steer Angle:", "25");
            Host.SetGUIValue("Allow body roll", false);
            Host.SetGUIValue("Value#1", "0.5");
            Host.Step();
            Assert.Equal(25f, bike.vehicle.maxSteerAngle);
            Assert.False(bike.lean.allowBodyRoll);
            Assert.Equal(0.5f, bike.handlebarController.curveAutosteeringPerMotorbikeRoll.keys[0].value);

            string folder = Path.Combine(dir, "configuration", "MotorcycleSettings");
            // Writing creates Motorbike_1.json under configuration/MotorcycleSettings in the data
            // folder. It holds the edited values along with the untouched hardness of 0.8.
            Host.ClickButton("Write To File");
            Host.Step();
            var written = JsonUtility.FromJson<MotorcycleFileSettingsUtils.MotorcycleFileSettings>(File.ReadAllText(Path.Combine(folder, "Motorbike_1.json")));
            Assert.Equal(25f, written.maxSteerAngle);
            Assert.Equal(0.5f, written.curveAutosteeringPerMotorbikeRoll.keys[0].value);
            Assert.Equal(0.8f, written.biasHandlerHardnessPerSpeed);

            // Overriding writes Motorbike.json in the same folder.
            Host.ClickButton("Override default configuration");
            Host.Step();
            Assert.True(File.Exists(Path.Combine(folder, "Motorbike.json")));

            // Spoils four values, including a flip of the front-brake check that was never edited,
            // so Load From File has to restore each one from the file.
            bike.vehicle.maxSteerAngle = 5f;
            bike.lean.allowBodyRoll = true;
            bike.handlebarController.curveAutosteeringPerMotorbikeRoll = new AnimationCurve();
            bike.fallOff.checkFrontBrake = !bike.fallOff.checkFrontBrake;
            Host.ClickButton("Load From File");
            Host.Step();
            Assert.Equal(25f, bike.vehicle.maxSteerAngle);
            Assert.False(bike.lean.allowBodyRoll);
            Assert.Equal(0.5f, bike.handlebarController.curveAutosteeringPerMotorbikeRoll.keys[0].value);
            // The front-brake check comes back as the file's brakesFallOff value.
            Assert.Equal(written.brakesFallOff, bike.fallOff.checkFrontBrake);
            Assert.Empty(Host.errors);
        }

        [Fact]
        public void PhysicsWindowPutsColliderViewersOnEnvironmentCameras()
        {
            // A new scene with two cameras under Layer_LayerEnvironment; the asserts below show
            // these are the cameras the physics window equips.
            Host.NewScene("test scene");
            var env = new GameObject("Layer_LayerEnvironment");
            var cameras = new Camera[2];
            for (int i = 0; i < 2; i++)
            {
                cameras[i] = new GameObject("Camera" + i).AddComponent<Camera>();
                cameras[i].transform.SetParent(env.transform);
            }
            new GameObject("Debugger").AddComponent<PhysicsWindow>();
            Host.Step();

            // Starting adds an enabled CV_Camera with the Boxes and NoGUI flags to each camera.
            Host.ClickButton("Start Debugging Colliders");
            Host.Step();
            foreach (Camera cam in cameras)
            {
                Assert.True(cam.GetComponent<CV_Camera>().enabled);
                Assert.True(cam.GetComponent<CV_Camera>().IsSet(CV_Camera.Flags.Boxes | CV_Camera.Flags.NoGUI));
            }

            // Unticking Boxes clears that flag on both cameras within two frames.
            Host.SetGUIValue("Boxes", false);
            Host.Step(2);
            foreach (Camera cam in cameras)
                Assert.False(cam.GetComponent<CV_Camera>().IsSet(CV_Camera.Flags.Boxes));

            Host.ClickButton("Stop Debugging Colliders");
            Host.Step();
            foreach (Camera cam in cameras)
                Assert.False(cam.GetComponent<CV_Camera>().enabled);
            // Stopping disables the viewers, and camera 0 still holds a single one.
            Assert.Single(cameras[0].GetComponents<CV_Camera>());
        }

        [Fact]
        public void StartLoadsTheSettingsFileGivenAsFirstArgumentAndPrintsThePanels()
        {
            Open();
            // Saves a settings file with the clamped value 12, then quits the scene before the
            // separate process starts.
            string file = Path.Combine(dir, "Start.json");
            Item<ClampedFloatItem>().value = 12f;
            Type(file);
            Settings.Save(false);
            Host.Quit();

            // Runs the example build with dotnet, passing the settings file as the first argument
            // and flags for the debug panels, three frames, speed 10 and port 5799. Standard
            // output is read to the end before WaitForExit, so a full output pipe cannot stall the
            // child.
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, WorkingDirectory = dir };
            foreach (string arg in new[] { Path.Combine(System.AppContext.BaseDirectory, "Example.dll"), file, "--debug-panels", "--frames", "3", "--speed", "10", "--port", "5799" })
                start.ArgumentList.Add(arg);
            using (Process p = Process.Start(start))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
                // The output must include the button caption, 36.0 km/h from speed 10, the
                // settings header naming the loaded file, and the Max roll item with the value 12
                // from the file.
                Assert.Contains("debug button: \"Ocultar panel de debug\"", output);
                Assert.Contains("Speed: 36.0 km/h", output);
                Assert.Contains("dynamics settings (Start.json):", output);
                Assert.Contains("\"caption\":\"Max roll\",\"help\":\"Help: Max roll\",\"initilValue\":0.0,\"value\":12.0", output);
            }
        }
    }
}
