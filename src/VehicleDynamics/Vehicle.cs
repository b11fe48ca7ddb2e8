/*
 * Root of a vehicle. Start passes this object and its physics base to dependent components in its
 * hierarchy, picks an input service, and initialises the serialized modules once that service is
 * ready. The started flag is set only after every module's Init, so Update, FixedUpdate and
 * OnDestroy never tick or dispose modules before then.
 */
using System.Collections.Generic;
using TellaDor.Services;
using UnityEngine;
using VehicleDynamics.Input;
using VehiclePhysics;
using Zenject;

namespace VehicleDynamics
{
    /// <summary>
    /// Root of a vehicle: holds its physics, finds its interior components in its hierarchy and
    /// runs its input modules.
    /// </summary>
    public class Vehicle : MonoBehaviour, IVehicle
    {
        [SerializeField] private VehicleBase vehicleBase;
        /// <summary>
        /// SerializeReference lets the list hold different module subclasses, and they run in list
        /// order.
        /// </summary>
        [SerializeReference] public List<BaseInputModule> inputModules = new List<BaseInputModule>();

        /// <summary>
        /// Optional injection: this stays null when nothing is bound, and Start then searches the
        /// scene.
        /// </summary>
        [InjectOptional] private IInputService inputService;
        private bool started;

        public VehicleBase VehicleBase
        {
            get
            {
                // Falls back to the first VehicleBase on this object or its children and caches
                // it.
                if (vehicleBase == null)
                {
                    vehicleBase = GetComponentInChildren<VehicleBase>();
                }
                return vehicleBase;
            }
        }

        public IVehicleRigidbody VehicleRigidbody => GetInteriorComponent<IVehicleRigidbody>();

        /// <summary>
        /// Not cached: each call searches the hierarchy again and gives null when no child has a T.
        /// </summary>
        public T GetInteriorComponent<T>()
        {
            return GetComponentInChildren<T>();
        }

        private void Start()
        {
            foreach (var reliant in GetComponentsInChildren<IVehicleReliant>())
            {
                reliant.SetVehicle(this);
            }
            foreach (var reliant in GetComponentsInChildren<IVehiclePhysicsReliant>())
            {
                reliant.SetVehiclePhysics(VehicleBase);
            }
            if (inputService == null)
            {
                // If none was found either, modules are initialised at once with a null service.
                inputService = FindObjectOfType<RewiredInputService>();
            }
            // The modules read and subscribe to the input service, so they wait until it is ready.
            if (inputService == null || inputService.IsServiceReady)
            {
                InitModules();
            }
            else
            {
                inputService.OnServiceReady += OnInputServiceReady;
            }
        }

        private void OnInputServiceReady(IService service)
        {
            // Unsubscribes so the modules are initialised once even if the event fires again.
            inputService.OnServiceReady -= OnInputServiceReady;
            InitModules();
        }

        private void InitModules()
        {
            foreach (var module in inputModules)
            {
                module.Init(this, inputService);
            }
            started = true;
        }

        private void Update()
        {
            if (!started)
            {
                return;
            }
            foreach (var module in inputModules)
            {
                module.Update();
            }
        }

        private void FixedUpdate()
        {
            if (!started)
            {
                return;
            }
            foreach (var module in inputModules)
            {
                module.FixedUpdate();
            }
        }

        private void OnDestroy()
        {
            // Drops the ready handler in case the vehicle is destroyed before the service became
            // ready.
            if (inputService != null)
            {
                inputService.OnServiceReady -= OnInputServiceReady;
            }
            if (!started)
            {
                return;
            }
            foreach (var module in inputModules)
            {
                module.Dispose();
            }
            started = false;
        }
    }
}
