/*
 * Shows and hides dashboard indicator images by changing their alpha, driven by data-bus change
 * notifications for the ignition key and the engine-running flag. InitializeComponent creates the
 * needle helper, lets subclasses register images per bus key through AddSprite inside InitDict,
 * and then subscribes to the bus. Setting Initialized to true pushes a simulated engine-off
 * message. A key state of 0 with the engine stopped starts a two-second lamp test that lights
 * every registered image and then restores them from the bus, while key -1 cancels it and blanks
 * them. The needle members forward to the NeedleHandler, and Close, run from OnDestroy, releases
 * subscriptions, coroutines and the image map.
 */
using System.Collections.Generic;
using System.Linq;
using TellaDor.HUD;
using TellaDor.Services;
using TellaDor.Services.MVC;
using UnityEngine;
using UnityEngine.UI;
using VehicleDatabase;
using VehicleDynamics;
using Zenject;

namespace TellaDor.HUD
{
    public class GenericPanelHandler : AbstractHComponent
    {
        [Inject] protected IDataBusService databus;
        [Inject] protected IVehicleDatabaseService vehicledb;
        [Inject] protected IVehicleService vehicleService;
        [Inject] protected ICoroutineService coroutineService;

        private bool _initialized = false;
        private NeedleHandler _needleHandler;
        /// <summary>
        /// Becomes true on the first AddSprite and is never reset here; DisplayIndicators,
        /// ForceDisplayIndicators and the map teardown in Close return early while it is false, so
        /// a panel with no registered images does no image work.
        /// </summary>
        private bool _updateSpriteStates;

        /// <summary>
        /// Maps each bus key to the images whose visibility follows that key; ApplyOnPanel and
        /// ApplyReverseOnPanel index it directly, so they throw KeyNotFoundException for a key that
        /// was never added.
        /// </summary>
        protected Dictionary<DataBusKey, List<Image>> sprites = new Dictionary<DataBusKey, List<Image>>();

        protected virtual bool IsEngineRunning { get; set; }
        protected virtual bool IsInitialAnimation { get; set; }

        /// <summary>
        /// Starts at -1, the value OnEngineRunning treats as key off, so the first engine message
        /// before any key message blanks every image.
        /// </summary>
        protected virtual int KeyState { get; set; } = -1;

        /// <summary>
        /// The setter stores the flag before calling SetInitialValues, so overrides reached from
        /// there already see Initialized as true; each assignment of true, repeated or not, re-runs
        /// SetInitialValues, while false only stores.
        /// </summary>
        protected bool Initialized
        {
            get => _initialized;
            set
            {
                _initialized = value;
                if (value) SetInitialValues();
            }
        }

        public override void ShowComponent(object screenData)
        {
        }

        /// <summary>
        /// The needle helper is built before base initialization, and InitDict runs before
        /// SubscribeToBus, so images are registered by the time the first bus callback is
        /// delivered.
        /// </summary>
        public override void InitializeComponent(IHScreen screen, IHComponentDescriptor descriptor)
        {
            _needleHandler = new NeedleHandler(5f, databus, coroutineService);
            base.InitializeComponent(screen, descriptor);
            InitDict();
            SubscribeToBus();
        }

        protected virtual void InitDict()
        {
        }

        protected void AddSprite(DataBusKey key, Image sprite)
        {
            // Close sets the map to null, so it is rebuilt here if images are added again
            // afterwards.
            sprites ??= new Dictionary<DataBusKey, List<Image>>();
            if (!sprites.ContainsKey(key)) sprites.Add(key, new List<Image>());
            sprites[key].Add(sprite);
            _updateSpriteStates = true;
        }

        protected virtual void SubscribeToBus()
        {
            databus.SubscribeOnChangeValue(DataBusKey.IgnitionKey, OnIgnitionKey);
            databus.SubscribeOnChangeValue(DataBusKey.EngineRunning, OnEngineRunning);
        }


        protected virtual void UnsubscribeToBus()
        {
            databus.UnsubscribeOnChangeValue(DataBusKey.IgnitionKey, OnIgnitionKey);
            databus.UnsubscribeOnChangeValue(DataBusKey.EngineRunning, OnEngineRunning);
        }

        /// <summary>
        /// With KeyState still -1 this forces every image off; with any other key state it
        /// refreshes each image from its current bus value.
        /// </summary>
        protected virtual void SetInitialValues()
        {
            OnEngineRunning(new DataBusObject(DataBusKey.EngineRunning, false));
        }


        /// <summary>
        /// Returns defaultValue when the key is absent from the bus; otherwise it unboxes the
        /// stored object, which throws InvalidCastException if the stored type is not exactly T.
        /// </summary>
        protected T GetValue<T>(DataBusKey id, T defaultValue)
        {
            if (!databus.TryRead(id, out var data)) return defaultValue;
            return (T)data.Value;
        }

        /// <summary>
        /// The condition reduces to engine running or key at 0; in either case each image of the
        /// key follows the boolean value, otherwise all of them are hidden. The value must be a
        /// boxed bool.
        /// </summary>
        protected virtual void ApplyOnPanel(DataBusObject dataBusObject)
        {
            if (IsEngineRunning || KeyState == 0 && !IsEngineRunning)
                foreach (var sprite in sprites[dataBusObject.Id])
                    SetActive(sprite, (bool)dataBusObject.Value);
            else
                foreach (var sprite in sprites[dataBusObject.Id])
                    SetActive(sprite, false);
        }

        /// <summary>
        /// Same gating as ApplyOnPanel, but the images show when the value is false, for example a
        /// bus value of false with the engine running makes them visible.
        /// </summary>
        protected virtual void ApplyReverseOnPanel(DataBusObject dataBusObject)
        {
            if (IsEngineRunning || KeyState == 0 && !IsEngineRunning)
            {
                var result = !(bool)dataBusObject.Value;
                foreach (var sprite in sprites[dataBusObject.Id])
                    SetActive(sprite, result);
            }
            else
            {
                foreach (var sprite in sprites[dataBusObject.Id])
                    SetActive(sprite, false);
            }
        }

        /// <summary>
        /// Hiding sets only alpha to 0 and keeps the red, green and blue channels and the object
        /// active, so showing again restores the original tint at full opacity.
        /// </summary>
        public void SetActive(Image sprite, bool set)
        {
            var color = sprite.color;
            color.a = set ? 1 : 0;
            sprite.color = color;
        }

        /// <summary>
        /// Overload for any Graphic, used by SetTextsActive for Text elements.
        /// </summary>
        public void SetActive(Graphic graphic, bool set)
        {
            var color = graphic.color;
            color.a = set ? 1 : 0;
            graphic.color = color;
        }

        /// <summary>
        /// Key -1 with the engine stopped forces every image off; any other combination, including
        /// engine running, reads each image's value from the bus.
        /// </summary>
        protected virtual void OnEngineRunning(DataBusObject dataBusObject)
        {
            IsEngineRunning = (bool)dataBusObject.Value;
            if (KeyState == -1 && !IsEngineRunning)
                ForceDisplayIndicators(false);
            else
                DisplayIndicators(false);
        }

        /// <summary>
        /// Key 0 with the engine stopped starts the lamp test, and each such message starts another
        /// run; key 0 with the engine running and any value other than 0 or -1 are only stored.
        /// </summary>
        protected virtual void OnIgnitionKey(DataBusObject dataBusObject)
        {
            KeyState = (int)dataBusObject.Value;
            if (KeyState == 0 && !IsEngineRunning)
                coroutineService.StartCoroutine(this, InitialAnimation());
            else if (KeyState == -1)
            {
                coroutineService.StopAllCoroutines(this);
                IsInitialAnimation = false;
                ForceDisplayIndicators(false);
            }
        }

        /// <summary>
        /// The state argument is the fallback for keys that are absent from the bus; present values
        /// are unboxed as bool.
        /// </summary>
        protected virtual void DisplayIndicators(bool state)
        {
            if (!_updateSpriteStates) return;
            foreach (var entry in sprites)
            {
                foreach (var sprite in entry.Value)
                {
                    SetActive(sprite, GetValue(entry.Key, state));
                }
            }
        }

        /// <summary>
        /// Sets every registered image to the same state regardless of bus values.
        /// </summary>
        protected virtual void ForceDisplayIndicators(bool state)
        {
            if (!_updateSpriteStates) return;
            foreach (var entry in sprites)
            {
                foreach (var sprite in entry.Value)
                {
                    SetActive(sprite, state);
                }
            }
        }


        /// <summary>
        /// Runs through the coroutine service: IsInitialAnimation is true while all images are
        /// forced on for the given seconds, then each image returns to its bus value, with absent
        /// keys shown as off.
        /// </summary>
        IEnumerator<float> InitialAnimation(float seconds = 2f)
        {
            IsInitialAnimation = true;
            ForceDisplayIndicators(true);
            yield return CoroutineUtils.WaitForSeconds(seconds);
            IsInitialAnimation = false;
            DisplayIndicators(false);
        }

        /// <summary>
        /// Checks five light keys in order and stops at the first one that is on; absent keys count
        /// as off.
        /// </summary>
        protected bool IsAnyLightOn()
        {
            return TryRead(DataBusKey.PositionLights) ||
                   TryRead(DataBusKey.BeamLights) ||
                   TryRead(DataBusKey.FullBeamLights) ||
                   TryRead(DataBusKey.FrontFogLights) ||
                   TryRead(DataBusKey.RearFogLights);
        }

        /// <summary>
        /// False when the key is absent from the bus; otherwise unboxes the stored value as bool.
        /// </summary>
        protected bool TryRead(DataBusKey id)
        {
            if (!databus.TryRead(id, out var dataBus)) return false;
            return (bool)dataBus.Value;
        }

        /// <summary>
        /// Coroutines are stopped and bus handlers removed before the map is emptied, so no
        /// callback runs against the cleared map; the early return leaves the map untouched when
        /// nothing was registered, otherwise it ends as null.
        /// </summary>
        protected virtual void Close()
        {
            coroutineService.StopAllCoroutines(this);
            UnsubscribeToBus();
            _needleHandler.Close();
            if (!_updateSpriteStates) return;

            foreach (var key in sprites.Keys.ToList())
            {
                sprites[key].Clear();
                sprites[key] = null;
            }

            sprites.Clear();
            sprites = null;
        }

        void OnDestroy()
        {
            Close();
        }

        /// <summary>
        /// Segment i lights when value is at least minValue + i * (maxValue - minValue) / count.
        /// With min 0, max 100 and four segments the thresholds are 0, 25, 50 and 75, so 60 lights
        /// the first three; segment 0 lights whenever value reaches the minimum. The value must be
        /// a boxed float.
        /// </summary>
        protected virtual void DrawBar(DataBusObject dataBusObject, AbstractHComponentDescriptor.Bar bar)
        {
            float value = (float)dataBusObject.Value;
            float minValue = bar.MinValue;
            float maxValue = bar.MaxValue;

            for (int i = 0; i < bar.BarComponents.Length; i++)
            {
                SetActive(bar.BarComponents[i], value >= (maxValue - minValue) / bar.BarComponents.Length * i + minValue);
            }
        }

        protected void SetImagesActive(Image[] images, bool state)
        {
            foreach (var image in images)
                SetActive(image, state);
        }

        protected void SetTextsActive(Text[] text, bool state)
        {
            foreach (var t in text) SetActive(t, state);
        }


        /// <summary>
        /// This and the members below forward to the needle helper created in InitializeComponent,
        /// so they throw NullReferenceException if used before it.
        /// </summary>
        protected float NeedleVelocity
        {
            get => _needleHandler.NeedleVelocity;
            set => _needleHandler.NeedleVelocity = value;
        }

        protected virtual void RegisterNeedle(AbstractHComponentDescriptor.Needle needle, System.Func<float> needleValue)
        {
            _needleHandler.RegisterNeedle(needle, needleValue);
        }

        protected virtual void RegisterNeedleInBounds(AbstractHComponentDescriptor.Needle needle,
            System.Func<float> needleValue)
        {
            _needleHandler.RegisterNeedleInBounds(needle, needleValue);
        }

        protected float NeedleValueFor(DataBusKey id)
        {
            return _needleHandler.NeedleValueFor(id);
        }

        protected void SetRotation(Transform pivot, float rotation)
        {
            _needleHandler.SetRotation(pivot, rotation);
        }

        protected float CalculateRotation(AbstractHComponentDescriptor.Needle needle, float value)
        {
            return _needleHandler.CalculateRotation(needle, value);
        }

        protected float CalculateNeedleValue(AbstractHComponentDescriptor.Needle needle, System.Func<float> value)
        {
            return _needleHandler.CalculateNeedleValue(needle, value);
        }

        protected float KeepAngleInBounds(float currentValue)
        {
            return _needleHandler.KeepAngleInBounds(currentValue);
        }

        protected System.Collections.IEnumerator SmoothRotation(AbstractHComponentDescriptor.Needle needle,
            System.Func<float> needleValue)
        {
            return _needleHandler.SmoothRotation(needle, needleValue);
        }
    }
}
