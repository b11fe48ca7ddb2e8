/*
 * Makes a data-bus panel that passes the engine flag, ignition key state and an any-light flag to
 * a DashboardHandler rather than using the base image logic. Besides the base engine and key
 * subscriptions it listens to the beam, full-beam and position light keys. Each callback stores
 * its value and calls CheckState only once Initialized is true. _dashboardHandler is not assigned
 * in this class, yet OnDestroy and the initialized callbacks dereference it, so a derived class
 * has to set it.
 */
using TellaDor.HUD;
using TellaDor.Services;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace TellaDor.HUD
{
    public abstract class HCOM_DashboardHandler : GenericPanelHandler
    {
        [Inject] protected IDriverTargetService _driverTargetService;

        protected DashboardHandler _dashboardHandler;
        protected VehicleDatabase.UserVehicleHelper userVehicleHelper;


        /// <summary>
        /// The vehicle helper is read only after base initialization has subscribed to the bus.
        /// </summary>
        public override void InitializeComponent(IHScreen screen, IHComponentDescriptor descriptor)
        {
            base.InitializeComponent(screen, descriptor);
            userVehicleHelper = vehicleService.StaticInfo;
        }

        protected virtual void OnDestroy()
        {
            UnsubscribeToBus();
            _dashboardHandler.OnDestroy();
        }

        protected override void SubscribeToBus()
        {
            base.SubscribeToBus();
            databus.SubscribeOnChangeValue(DataBusKey.BeamLights, OnValueLights);
            databus.SubscribeOnChangeValue(DataBusKey.FullBeamLights, OnValueLights);
            databus.SubscribeOnChangeValue(DataBusKey.PositionLights, OnValueLights);
        }

        protected override void UnsubscribeToBus()
        {
            base.UnsubscribeToBus();
            databus.UnsubscribeOnChangeValue(DataBusKey.BeamLights, OnValueLights);
            databus.UnsubscribeOnChangeValue(DataBusKey.FullBeamLights, OnValueLights);
            databus.UnsubscribeOnChangeValue(DataBusKey.PositionLights, OnValueLights);
        }

        /// <summary>
        /// Changes only in OnValueLights and starts false; fog lights count inside IsAnyLightOn but
        /// are not subscribed, so a fog change alone is picked up on the next change of a
        /// subscribed light key.
        /// </summary>
        protected bool _isAnyLight;

        /// <summary>
        /// SetInitialValues reaches this override after the Initialized flag is already stored, so
        /// the simulated engine-off message produces the first CheckState call.
        /// </summary>
        protected override void OnEngineRunning(DataBusObject dataBusObject)
        {
            IsEngineRunning = (bool)dataBusObject.Value;
            if (!Initialized) return;
            _dashboardHandler.CheckState(IsEngineRunning, KeyState, _isAnyLight);
        }

        protected override void OnIgnitionKey(DataBusObject dataBusObject)
        {
            KeyState = (int)dataBusObject.Value;
            if (!Initialized) return;
            _dashboardHandler.CheckState(IsEngineRunning, KeyState, _isAnyLight);
        }

        /// <summary>
        /// All three light keys share this handler, so the flag is recomputed from the bus each
        /// time instead of taken from dataBusObject.
        /// </summary>
        private void OnValueLights(DataBusObject dataBusObject)
        {
            _isAnyLight = IsAnyLightOn();
            if (!Initialized) return;
            _dashboardHandler.CheckState(IsEngineRunning, KeyState, _isAnyLight);
        }
    }
}
