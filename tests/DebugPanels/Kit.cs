using System;
using System.IO;
using BabelSystem.LowLevel;
using SMB_Adv.Debug;
using SMB_Adv.DynamicsFileSettings;
using UnityEngine;

namespace Tests.DebugPanels
{
    /// <summary>
    /// The motorbike test scene with the debug button and panels prefab, in a fresh data folder
    /// (PlayerPrefs and settings files live there).
    /// </summary>
    public abstract class Kit : IDisposable
    {
        private static int port = 5731;
        private readonly string oldDataPath = Host.dataPath;
        protected readonly string dir = Path.Combine(Path.GetTempPath(), "debugpanels-" + Guid.NewGuid().ToString("N"));
        protected MotorbikeScene.Handles bike;
        protected DebugPanelsScene.Handles debug;

        protected void Build()
        {
            Host.dataPath = dir;
            JALTALORBabel.Reset();
            bike = MotorbikeScene.Build("test scene", false, port++);
            debug = DebugPanelsScene.Add(bike, Path.Combine(dir, "settings"));
        }

        /// <summary>
        /// Builds the scene, runs a frame and clicks the debug button.
        /// </summary>
        protected SMBDebugPanelsController Open()
        {
            Build();
            Host.Step();
            debug.button.onClick.Invoke();
            Host.Step();
            return debug.Panels;
        }

        protected SMBDynamicsFileSettingsController Settings => debug.Panels.GetComponentInChildren<SMBDynamicsFileSettingsController>(true);

        protected T Item<T>() where T : BaseItem => Settings.GetComponentInChildren<T>(true);

        protected T View<T>(BaseItem item) => Field<T>(item, "itemView");

        protected static T Field<T>(object target, string field) => MotorbikeScene.GetField<T>(target, field);

        /// <summary>
        /// The file panel stand-in reads the path the user types on the console.
        /// </summary>
        protected static void Type(string line) => Console.SetIn(new StringReader(line + "\n"));

        public void Dispose()
        {
            Host.Quit();
            Host.dataPath = oldDataPath;
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
        }
    }
}
