/*
 * Shows or hides its GameObject when a pedal indication message arrives and passes driver target
 * changes to per-pedal handler components as a min-max range. ShowComponent looks up the
 * accelerator, clutch and brake handler components on the same GameObject and then hides the panel
 * until a matching message shows it. Target changes arrive through the driver target service event
 * subscribed in InitializeComponent.
 */
using System.Collections.Generic;
using TellaDor.HUD;
using TellaDor.ScriptableObjects.Data.MessageData;
using TellaDor.Services;

namespace TellaDor.HUD
{
    public class HCOM_PedalIndicationPanel : AbstractHComponentWithMessagingSupport
    {
        /// <summary>
        /// Filled by ShowComponent; before that, target changes find no handler and are ignored.
        /// </summary>
        private Dictionary<DriverTargetService.TargetKey, HCOM_PedalHandler> _handlers =
            new Dictionary<DriverTargetService.TargetKey, HCOM_PedalHandler>();

        [Zenject.InjectOptional] private IDriverTargetService _driverTargetService;

        public override void InitializeComponent(IHScreen screen, IHComponentDescriptor descriptor)
        {
            _driverTargetService.OnTargetChange += DriverTargetServiceOnTargetChange;
            base.InitializeComponent(screen, descriptor);
        }

        public override void ShowComponent(object screenData)
        {
            // The handlers are set here, so a later ShowComponent call replaces them.
            _handlers[DriverTargetService.TargetKey.Accelerator] =
                GetComponent<HCOM_AcceleratorHandler>();
            _handlers[DriverTargetService.TargetKey.Clutch] = GetComponent<HCOM_ClutchHandler>();
            _handlers[DriverTargetService.TargetKey.Brake] = GetComponent<HCOM_BrakeHandler>();
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Messages of any other type leave the visibility unchanged, and the same holds for
        /// HideMessage.
        /// </summary>
        public override void ShowMessage(IHUDMessage message)
        {
            if (message is PedalIndicationMessageData)
            {
                HUDTools.SetActive(gameObject, true);
            }
        }

        public override void HideMessage(IHUDMessage message)
        {
            if (message is PedalIndicationMessageData)
            {
                HUDTools.SetActive(gameObject, false);
            }
        }

        /// <summary>
        /// The value is cast to RangeTargetValue before the lookup, so any other implementation
        /// throws InvalidCastException even for a key with no handler.
        /// </summary>
        void DriverTargetServiceOnTargetChange(DriverTargetService.TargetKey targetType, ITargetValue targetValue)
        {
            var rangeTargetValue = (RangeTargetValue)targetValue;
            if (_handlers.TryGetValue(targetType, out var handler))
            {
                handler.SetObjetive(targetType, rangeTargetValue.MinValue, rangeTargetValue.MaxValue);
            }
        }
    }
}
