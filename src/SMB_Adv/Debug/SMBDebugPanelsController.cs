/*
 * Finds the rider's vehicle and its lean, handlebar and body-tracking components, then hands
 * itself to each debug panel so they can read those references. DoStart picks how the vehicle is
 * found from the active scene's name, and both paths end in Init. Init must run after the
 * references are set, because each panel's Init copies them at that moment. Close only hides the
 * debug canvas and clears showingPanels.
 */
using UnityEngine;
using VehiclePhysics;
using TellaDor.Services;
using UnityEngine.UI;
using SMB_Adv.Dynamics;
using TellaDor.Vehicles;

namespace SMB_Adv.Debug
{
    public class SMBDebugPanelsController : MonoBehaviour
    {
        [HideInInspector]
        public bool showingPanels = false;

        [SerializeField] SMBDynamicsDataPanelController dynamicsDataPanelController;
        [SerializeField] SMBPermanentDrivingPanelController permanentDrivingPanelController;
        [SerializeField] SMB_Adv.DynamicsFileSettings.SMBDynamicsFileSettingsController fileSettingsController;
        [SerializeField] SMBTopbarTelemetryButton TelemetryButton;
        [SerializeField] SMB_Adv.Motorbike.SMBIgnitionBlockerPanelController ignitionBlockerPanelController;
        
        [SerializeField] GameObject canvasDebug;

        [HideInInspector]
        public ILeanControllerExposedData leanController;    
        [HideInInspector]
        public IHBControllerExposedData handlebarController;
        [HideInInspector]
        public IBodyTrackingService bodytrackingController;
        [HideInInspector]
        public VPTwoWheelController vehicle;

        bool isInsideCore;

        public void DoStart()
        {
            // A scene whose name contains "test scene" counts as outside the core, so the vehicle
            // is looked up directly instead of under a UserVehicleMotorcycle.
            isInsideCore = !UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Contains("test scene");

            if (!isInsideCore)
            {
				print("SMBDebugPanelsController: Out of core");

				// Outside the core the first VPTwoWheelController found is used, and the lean and
				// handlebar components must sit on that same GameObject. bodytrackingController is
				// still unassigned when it is printed below, because Init sets it.
				vehicle = FindObjectOfType<VehiclePhysics.VPTwoWheelController>();
				leanController = vehicle.GetComponent<LeanController>();
				handlebarController = vehicle.GetComponent<HandlebarController>();

				print("leanController " + leanController);
				print("handlebarController " + handlebarController);
				print("BodyTrackingManager " + bodytrackingController);

                print("Init debugPanelController");
                Init();
            }
            else {
                SetVehicleComponents();
            }
        }

        void SetVehicleComponents()
        {
            print("SMBDebugPanelsController: Incore");
            //USERVEHICLE
            UserVehicleMotorcycle userVehicle = FindObjectOfType<UserVehicleMotorcycle>();

            // In the core the controllers may sit anywhere below the UserVehicleMotorcycle, so
            // child searches are used.
            vehicle = userVehicle.GetComponentInChildren<VPTwoWheelController>();
            leanController = userVehicle.GetComponentInChildren<LeanController>();
            handlebarController = userVehicle.GetComponentInChildren<HandlebarController>();

            print("leanController " + leanController);
            print("handlebarController " + handlebarController);
            print("BodyTrackingManager " + bodytrackingController);

            print("Init debugPanelController");
            Init();
        }

        public void Init()
        {
            // Assigned here rather than in the two lookup paths, so both paths have it before any
            // panel reads it.
            bodytrackingController = FindObjectOfType<BodyTrackingService>();

            showingPanels = true;
            canvasDebug.SetActive(true);
            // Each panel copies references from this controller in its Init, so these calls must
            // come after vehicle, leanController and handlebarController are set. The telemetry
            // button dereferences vehicle, so vehicle must be non-null.
            dynamicsDataPanelController.Init(this);
            permanentDrivingPanelController.Init(this);
            fileSettingsController.Init(this);
            ignitionBlockerPanelController.Init(this);
            TelemetryButton.SetTelemtryObject(vehicle.gameObject);

            UnityEngine.Debug.Log("SMBDebugPanelsController initialized");
        }

        /// <summary>
        /// Hides the debug canvas and clears showingPanels. References are kept, so calling Init
        /// again re-runs every panel's Init.
        /// </summary>
        public void Close()
        {
            showingPanels = false;
            canvasDebug.SetActive(false);
        }
    }
}
