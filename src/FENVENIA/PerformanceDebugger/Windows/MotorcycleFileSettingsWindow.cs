/*
 * Runtime tuning window for the player's motorcycle: DoStart locates the motorcycle and its
 * physics, lean, handlebar, fall-off, camber and file-settings components, and PrintWindow then
 * draws collapsible sections whose fields read from and write straight back into those live
 * components every GUI frame. DoStart must run before PrintWindow, since every section
 * dereferences the cached components. File buttons at the bottom copy the current values into a
 * MotorcycleFileSettings object and write it as JSON, or load a JSON file back into the components
 * through MotorcycleFileSettingsUtils. After a load the curve editors are rebuilt so they wrap the
 * controller's curves as they are after loading.
 */
using System;
using TellaDor.Vehicles;
using UnityEngine;
using VehicleDynamics;
using VehiclePhysics;
using static TellaDor.Vehicles.MotorcycleFileSettingsUtils;

namespace FENVENIA.PerformanceDebugger.Windows
{
    public class MotorcycleFileSettingsWindow : BaseWindow
    {
        /// <summary>
        /// Foldout flags for the sections; each is flipped by PrintOpenSymbol and checked before
        /// its section draws its fields.
        /// </summary>
        private bool openTurningParameters = false;
        private bool openCamberForceParameters = false;

        private bool openHandleBarCurveParameters = false;
        private bool openHandleBarParameters = false;
        private bool openInclinationCurveParameters = false;
        private bool openEngineParameters = false;
        private bool openBrakeParameters = false;
        private bool openFallOffParameters = false;
        private bool enableAllFallOff = false;

        private bool openPanelParameters = false;
        private bool lastFallOffValue = false;

        /// <summary>
        /// Text in the save and load name fields; both are edited in place by the text fields in
        /// PrintFileOptions and turned into full paths by GetFullPath.
        /// </summary>
        private string saveName = null;
        private string loadName = null;
        /// <summary>
        /// Message shown by PrintLog, replaced by the save and load buttons.
        /// </summary>
        private string log = null;

        private SMB_Adv.Dynamics.LeanController leanController;
        private VPTwoWheelController vp;

        /// <summary>
        /// Editors wrapping the handlebar controller's two curves; they are built in
        /// CreateCurveEditor and their output is assigned back to the controller while the curve
        /// section is open.
        /// </summary>
        private RuntimeCurveEditor HandlevarHardnessPerSpeedCurveEditor;
        private RuntimeCurveEditor AutosteeringPerMotorbikeRollCurveEditor;

        private SMB_Adv.Dynamics.HandlebarController handlebarController;
        private SMB_Adv.Dynamics.CamberForceController camberForceController;

        private VehicleDynamics.FallOffGenerator fallOffGenerator;

        private VehicleDynamics.MotorcycleFileSettingsManager fileSettingsManager;

        /// <summary>
        /// Scroll position of the parameter list, carried between frames so the view does not jump
        /// back to the top.
        /// </summary>
        private Vector2 scroll = Vector2.zero;
        private Vector2 size = new Vector2(1000, 800);

        /// <summary>
        /// Taken from the file-settings manager in DoStart; it supplies the default and next file
        /// names and resolves names to full paths.
        /// </summary>
        private FilenameExtension filenameExtension;

        protected override Vector2 WindowSize()
        {
            return size;
        }

        /// <summary>
        /// Caches components from the first UserVehicleMotorcycle found in the scene. The save
        /// field starts with the name from GenerateNextFileName, while the load field starts with
        /// the current Filename.
        /// </summary>
        protected override void DoStart()
        {
            var vehMoto = UnityEngine.Object.FindObjectOfType<UserVehicleMotorcycle>();
            this.vp = vehMoto.GetComponentInChildren<VPTwoWheelController>();
            this.leanController = vehMoto.GetComponentInChildren<SMB_Adv.Dynamics.LeanController>();
            this.handlebarController = vehMoto.GetComponentInVehicle<SMB_Adv.Dynamics.HandlebarController>();
            this.fallOffGenerator = vehMoto.GetComponentInChildren<VehicleDynamics.FallOffGenerator>();
            this.camberForceController = vehMoto.GetComponentInChildren<SMB_Adv.Dynamics.CamberForceController>();
            this.fileSettingsManager = vehMoto.GetComponentInChildren<VehicleDynamics.MotorcycleFileSettingsManager>();

            this.filenameExtension = fileSettingsManager.filenameExtension;

            saveName = filenameExtension.GenerateNextFileName();
            loadName = filenameExtension.Filename;
            log = "";

            CreateCurveEditor();
        }

        /// <summary>
        /// Builds a RuntimeCurveEditor for each handlebar curve from whatever curve the controller
        /// holds now and initialises it, so calling it again discards the editors' previous state.
        /// </summary>
        private void CreateCurveEditor()
        {
            this.HandlevarHardnessPerSpeedCurveEditor =
                new RuntimeCurveEditor(handlebarController.curveHandlebarHardnessPerSpeed);
            this.HandlevarHardnessPerSpeedCurveEditor.Init();

            this.AutosteeringPerMotorbikeRollCurveEditor =
                new RuntimeCurveEditor(handlebarController.curveAutosteeringPerMotorbikeRoll);
            this.AutosteeringPerMotorbikeRollCurveEditor.Init();
        }

        /// <summary>
        /// Draws the whole window once per GUI pass. The parameter sections sit inside the scroll
        /// view, while the file buttons and log come after EndScrollView, so they stay visible
        /// however far the list is scrolled.
        /// </summary>
        protected override void PrintWindow()
        {
            // Set again on every pass from whether the two-wheel controller is missing.
            OpenIsDirty = vp == null;

            scroll = GUILayout.BeginScrollView(scroll);
            PrintTurningParameters();
            PrintSpace();
            PrintHandleParameters();
            PrintSpace();
            PrintHandleCurve();
            PrintSpace();
            PrintEngineParameters();
            PrintSpace();
            PrintBrakesParameters();
            PrintSpace();
            PrintFallOffParameters();
            PrintSpace();
            PrintCamberForceParameters();
            PrintSpace();
            GUILayout.EndScrollView();

            PrintFileOptions();

            PrintLog();
        }

        /// <summary>
        /// Each field here follows one pattern: PrintFloat or PrintToogle returns the value
        /// unchanged unless the user edits it, and the result is assigned straight back, so an edit
        /// takes effect on the live component in the same frame.
        /// </summary>
        private void PrintTurningParameters()
        {
            PrintOpenSymbol(ref openTurningParameters, "Turning Parameters");
            if (openTurningParameters)
            {
                GUILayout.Label("Max Steer Angle: ", GUILayout.Width(150));
                vp.maxSteerAngle = PrintFloat(vp.maxSteerAngle, 150);

                GUILayout.BeginHorizontal();
                leanController.allowBodyRoll = PrintToogle("Allow body roll", leanController.allowBodyRoll, 250);
                leanController.allowMotorbikeRoll =
                    PrintToogle("Allow motorbike roll ", leanController.allowMotorbikeRoll, 250);
                leanController.allowPlatformMovement = PrintToogle("Allow platform movement",
                    leanController.allowPlatformMovement, 250);
                GUILayout.EndHorizontal();

                GUILayout.Label("Max roll reference to normalize: ", GUILayout.Width(300));
                leanController.MaxRollReferenceToNormalize = PrintFloat(
                    leanController.MaxRollReferenceToNormalize, 150);

                GUILayout.Label("Max pitch reference to normalize: ", GUILayout.Width(300));
                leanController.MaxPitchReferenceToNormalize = PrintFloat(
                    leanController.MaxPitchReferenceToNormalize, 150);

                GUILayout.Label("DZ Body roll: ", GUILayout.Width(300));
                leanController.DZBodyRoll = PrintFloat(leanController.DZBodyRoll, 150);

                GUILayout.Label("Body roll bias: ", GUILayout.Width(300));
                leanController.bodyRolBias = PrintFloat(leanController.bodyRolBias, 150);

                GUILayout.Label("Acc pitch bias: ", GUILayout.Width(300));
                leanController.accPitchBias = PrintFloat(leanController.accPitchBias, 150);
            }
        }

        /// <summary>
        /// Handlebar autosteering settings; the flag is drawn alone in its own horizontal row and
        /// the float fields are stacked below it.
        /// </summary>
        private void PrintHandleParameters()
        {
            PrintOpenSymbol(ref openHandleBarParameters, "Handle Parameters");
            if (openHandleBarParameters)
            {
                GUILayout.BeginHorizontal();
                handlebarController.allowAutosteering =
                    PrintToogle("Allow auto steering", handlebarController.allowAutosteering, 250);
                GUILayout.EndHorizontal();
                GUILayout.Label("Dead zone Handlebar Autosteering: ", GUILayout.Width(300));
                handlebarController.DZHBAutosteering = PrintFloat(handlebarController.DZHBAutosteering, 150);

                GUILayout.Label("Autosteering bias: ", GUILayout.Width(300));
                handlebarController.autosteeringBias = PrintFloat(handlebarController.autosteeringBias, 150);

                GUILayout.Label("Bias handle hardness per speed: ", GUILayout.Width(300));
                handlebarController.biasHandlebarHardnessPerSpeed =
                    PrintFloat(handlebarController.biasHandlebarHardnessPerSpeed, 150);
            }
        }

        /// <summary>
        /// Opened by openInclinationCurveParameters.
        /// </summary>
        private void PrintHandleCurve()
        {
            PrintOpenSymbol(ref openInclinationCurveParameters, "Handlebar Curve Parameters");

            if (openInclinationCurveParameters)
            {
                GUILayout.Label("Autosteering per Motorbike Roll Curve: ", GUILayout.Width(150));
                // ModifyCurve both draws the editor and returns its curve, which replaces the
                // controller's curve on each frame the section is open.
                handlebarController.curveAutosteeringPerMotorbikeRoll =
                    this.AutosteeringPerMotorbikeRollCurveEditor.ModifyCurve();

                GUILayout.Label("Handlebar Hardness per Speed  Curve: ", GUILayout.Width(150));
                handlebarController.curveHandlebarHardnessPerSpeed =
                    this.HandlevarHardnessPerSpeedCurveEditor.ModifyCurve();
            }
        }

        /// <summary>
        /// RPM and torque fields are paired side by side, idle with peak, with max RPM on a row of
        /// its own after a blank label.
        /// </summary>
        private void PrintEngineParameters()
        {
            PrintOpenSymbol(ref openEngineParameters, "Engine Parameters");

            if (openEngineParameters)
            {
                GUILayout.BeginHorizontal();
                GUILayout.Label("Idle RPM: ", GUILayout.Width(150));
                vp.engine.idleRpm = PrintFloat(vp.engine.idleRpm, 150);

                GUILayout.Label("Peak RPM: ", GUILayout.Width(150));
                vp.engine.peakRpm = PrintFloat(vp.engine.peakRpm, 150);
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                GUILayout.Label("Idle RPM Torque: ", GUILayout.Width(150));
                vp.engine.idleRpmTorque = PrintFloat(vp.engine.idleRpmTorque, 150);

                GUILayout.Label("Peak RPM Torque: ", GUILayout.Width(150));
                vp.engine.peakRpmTorque = PrintFloat(vp.engine.peakRpmTorque, 150);
                GUILayout.EndHorizontal();

                GUILayout.Label(" ");

                GUILayout.BeginHorizontal();
                GUILayout.Label("Max RPM: ", GUILayout.Width(150));
                vp.engine.maxRpm = PrintFloat(vp.engine.maxRpm, 150);
                GUILayout.EndHorizontal();
            }
        }

        /// <summary>
        /// The "Front Brakes" field edits maxBrakeTorque and the "Rear Brakes" field edits
        /// handbrakeTorque.
        /// </summary>
        private void PrintBrakesParameters()
        {
            PrintOpenSymbol(ref openBrakeParameters, "Brakes Parameters");

            if (openBrakeParameters)
            {
                GUILayout.BeginHorizontal();
                GUILayout.Label("Front Brakes: ", GUILayout.Width(150));
                vp.brakes.maxBrakeTorque = PrintFloat(vp.brakes.maxBrakeTorque, 150);

                GUILayout.Label("Rear Brakes: ", GUILayout.Width(150));
                vp.brakes.handbrakeTorque = PrintFloat(vp.brakes.handbrakeTorque, 150);
                GUILayout.EndHorizontal();
            }
        }

        /// <summary>
        /// Fall-off triggers for the generator; the first three toggles share one row.
        /// </summary>
        private void PrintFallOffParameters()
        {
            PrintOpenSymbol(ref openFallOffParameters, "Fall Off Parameters");

            if (openFallOffParameters)
            {
                GUILayout.BeginHorizontal();
                fallOffGenerator.checkBrakesWithLowGrip =
                    PrintToogle("If Brakes Have Low Grip", fallOffGenerator.checkBrakesWithLowGrip, 250);

                fallOffGenerator.checkCollision =
                    PrintToogle("If Collision", fallOffGenerator.checkCollision, 250);

                fallOffGenerator.checkFrontBrake =
                    PrintToogle("If Wrong Braking", fallOffGenerator.checkFrontBrake, 250);

                // The "If Wrong Braking" toggle drives both brake checks: the rear flag is
                // overwritten with the front flag on every frame this section is open.
                fallOffGenerator.checkRearBrake = fallOffGenerator.checkFrontBrake;

                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                fallOffGenerator.checkLean =
                    PrintToogle("Because Lean", fallOffGenerator.checkLean, 250);
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                fallOffGenerator.checkHandlebar =
                    PrintToogle("Because Handlebar", fallOffGenerator.checkHandlebar, 250);

                // The speed and dead-zone fields appear only while the handlebar check is on;
                // their values stay on the generator when hidden and are still written to file.
                if (fallOffGenerator.checkHandlebar)
                {
                    GUILayout.Label("From speed: ", GUILayout.Width(250));
                    fallOffGenerator.startingSpeedForHandlerbarFallOff =
                        PrintFloat(fallOffGenerator.startingSpeedForHandlerbarFallOff, 50);

                    GUILayout.Label("Handlerbar Steer Deadzone: ", GUILayout.Width(250));
                    fallOffGenerator.handlerbarDeadZoneFallOff =
                        PrintFloat(fallOffGenerator.handlerbarDeadZoneFallOff, 50);
                }

                GUILayout.EndHorizontal();
            }
        }

        /// <summary>
        /// Save and load controls. Both save buttons build the path with GetSavePath from saveName,
        /// and the load button uses loadName.
        /// </summary>
        private void PrintFileOptions()
        {
            GUILayout.BeginHorizontal();

            if (GUILayout.Button("Override default configuration"))
            {
                // Overwriting saveName with the default file name makes this save replace that
                // file, and the save field shows that name afterwards.
                saveName = filenameExtension.Filename;
                string fullpath = GetSavePath();
                log = "Saved at: " + fullpath;

                WriteToJSON(fullpath);
            }

            if (GUILayout.Button("Write To File"))
            {
                string fullpath = GetSavePath();
                log = "Saved at: " + fullpath;
                WriteToJSON(fullpath);
            }

            saveName = GUILayout.TextField(saveName, GUILayout.Width(150));
            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal();
            if (GUILayout.Button("Load From File"))
            {
                string fullpath = GetLoadPath();
                log = "Loaded from: " + fullpath;
                LoadFromJSON(fullpath);
                // Loading may replace the controller's curves, so the editors are rebuilt around
                // them; otherwise the next ModifyCurve call would assign the editors' older curves
                // back to the controller.
                CreateCurveEditor();
            }

            loadName = GUILayout.TextField(loadName, GUILayout.Width(150));
            GUILayout.EndHorizontal();
        }

        /// <summary>
        /// Camber force settings: an enable toggle on its own row and the force bias field below
        /// it.
        /// </summary>
        private void PrintCamberForceParameters()
        {
            PrintOpenSymbol(ref openCamberForceParameters, "CamberForce Parameters");

            if (openCamberForceParameters)
            {
                GUILayout.BeginHorizontal();
                camberForceController.allowCamberForce =
                    PrintToogle("Allow camber force", camberForceController.allowCamberForce, 250);
                GUILayout.EndHorizontal();

                GUILayout.Label("Force bias: ", GUILayout.Width(150));
                camberForceController.forceBias = PrintFloat(camberForceController.forceBias, 150);
            }
        }

        /// <summary>
        /// The return value of TextField is discarded, so the text can be selected but any typing
        /// is replaced by log on the next frame.
        /// </summary>
        private void PrintLog()
        {
            GUILayout.TextField(log);
        }

        private void LoadFromJSON(string fullpath)
        {
            MotorcycleFileSettingsUtils.LoadFromJSON(fullpath, vp,
                leanController, handlebarController, fallOffGenerator, camberForceController);
        }

        private void PrintSpace()
        {
            GUILayout.Label(" ", GUILayout.Height(30));
        }

        /// <summary>
        /// Draws a 25-pixel button showing ▼ when open and ▶ when closed, followed by the label; a
        /// click flips the caller's flag through the ref parameter, and the section uses it on the
        /// same pass.
        /// </summary>
        private void PrintOpenSymbol(ref bool openValue, string label)
        {
            GUILayout.BeginHorizontal();
            if (GUILayout.Button(openValue ? "▼" : "▶", GUILayout.Width(25)))
            {
                openValue = !openValue;
            }

            GUILayout.Label(label);
            GUILayout.EndHorizontal();
        }

        private float PrintFloat(float value, float width)
        {
            return GUIFloatFieldHelper.FloatField(value, width);
        }

        /// <summary>
        /// Note that GUILayout.Toggle takes the value before the label, the reverse of this
        /// method's parameter order.
        /// </summary>
        private bool PrintToogle(string label, bool value, float width)
        {
            return GUILayout.Toggle(value, label, GUILayout.Width(width));
        }

        /// <summary>
        /// Copies each editable value from the components into a fresh settings object, then
        /// serialises it.
        /// </summary>
        private void WriteToJSON(string fullpath)
        {
            MotorcycleFileSettingsUtils.MotorcycleFileSettings vehSetting = new MotorcycleFileSettingsUtils.MotorcycleFileSettings();
            vehSetting.maxSteerAngle = vp.maxSteerAngle;
            vehSetting.allowBodyRoll = leanController.allowBodyRoll;
            vehSetting.allowMotorbikeRoll = leanController.allowMotorbikeRoll;
            vehSetting.allowPlatformMovement = leanController.allowPlatformMovement;
            vehSetting.maxRollReferenceToNormalize = leanController.MaxRollReferenceToNormalize;
            vehSetting.maxPitchReferenceToNormalize = leanController.MaxPitchReferenceToNormalize;
            vehSetting.dzBodyRoll = leanController.DZBodyRoll;
            vehSetting.bodyRollBias = leanController.bodyRolBias;
            vehSetting.allowAutosteering = handlebarController.allowAutosteering;
            vehSetting.dzhbAutosteering = handlebarController.DZHBAutosteering;
            vehSetting.autosteeringBias = handlebarController.autosteeringBias;
            vehSetting.curveAutosteeringPerMotorbikeRoll =
                handlebarController.curveAutosteeringPerMotorbikeRoll;
            vehSetting.curveHandlebarHardnessPerSpeed =
                handlebarController.curveHandlebarHardnessPerSpeed;
            vehSetting.biasHandlerHardnessPerSpeed = handlebarController.biasHandlebarHardnessPerSpeed;
            vehSetting.allowCamberForce = camberForceController.allowCamberForce;
            vehSetting.forceBias = camberForceController.forceBias;

            // The fall-off section keeps the rear brake flag equal to the front one, so only the
            // front flag is stored here.
            vehSetting.brakesFallOff = fallOffGenerator.checkFrontBrake;
            vehSetting.brakesLowGripFallOff = fallOffGenerator.checkBrakesWithLowGrip;
            vehSetting.collisionFallOff = fallOffGenerator.checkCollision;
            vehSetting.handlebarFallOff = fallOffGenerator.checkHandlebar;
            vehSetting.leanFallOff = fallOffGenerator.checkLean;
            vehSetting.startingSpeedForHandlerbarFallOff =
                fallOffGenerator.startingSpeedForHandlerbarFallOff;
            vehSetting.handlerbarDeadZoneFallOff = fallOffGenerator.handlerbarDeadZoneFallOff;

            vehSetting.idleRPM = vp.engine.idleRpm;
            vehSetting.idleRPMTorque = vp.engine.idleRpmTorque;
            vehSetting.peakRPM = vp.engine.peakRpm;
            vehSetting.peakRPMTorque = vp.engine.peakRpmTorque;
            vehSetting.maxRPM = vp.engine.maxRpm;

            vehSetting.frontBrakes = vp.brakes.maxBrakeTorque;
            vehSetting.rearBrakes = vp.brakes.handbrakeTorque;

            // Makes sure the target folder exists first, since File.CreateText does not create
            // missing directories.
            WriteTempFileUtils.CreateDirectory(WriteTempFileUtils.ExtractDirectory(fullpath));
            // CreateText truncates an existing file, so a repeated save with the same name
            // replaces the earlier contents.
            System.IO.StreamWriter writer = System.IO.File.CreateText(fullpath);
            // The true argument makes JsonUtility produce indented, human-readable JSON.
            string json = JsonUtility.ToJson(vehSetting, true);
            writer.WriteLine(json);
            writer.Close();
        }

        private string GetSavePath()
        {
            return GetFullPath(saveName);
        }

        private string GetLoadPath()
        {
            return GetFullPath(loadName);
        }

        /// <summary>
        /// Both save and load paths go through the FilenameExtension, so they resolve names the
        /// same way.
        /// </summary>
        private string GetFullPath(string filename)
        {
            return filenameExtension.GetFullPath(filename);
        }
    }
}
