/*
 * Drives the same indicator logic as the data-bus panel from a telemetry service that is polled
 * each frame and supplies float values, converted through ParseDataToT. On initialization it waits
 * for the service to become ready if needed, then disables and destroys its GameObject when the
 * service reports no telemetry info. Once Initialized is true, Update compares the engine and
 * ignition readings with the cached values and calls OnEngineRunning or OnIgnitionKey only on a
 * change. The lamp test, forced blanking and alpha-based show and hide follow the data-bus
 * variant, and Close releases the ready handler, coroutines, needle helper and image map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TellaDor.HUD;
using TellaDor.Services;
using TellaDor.Services.MVC;
using TellaDor.Services.Telemetry;
using UnityEngine;
using UnityEngine.UI;
using VehicleDatabase;
using Zenject;

namespace TellaDor.HUD
{
    public class GenericPanelHandlerPI : AbstractHComponent
    {
        [Inject] protected ITelemetryService _telemetryService;
        [Inject] protected ICoroutineService coroutineService;
        private bool _initialized;
        private NeedleHandler _needleHandler;
        /// <summary>
        /// Set by the first AddSprite; the display methods and the map teardown in Close return
        /// early while it is false.
        /// </summary>
        private bool _updateSpriteStates;

        /// <summary>
        /// Maps each telemetry id to the images that follow it; the ApplyOnPanel and
        /// ApplyReverseOnPanel overloads index it directly and throw KeyNotFoundException for an id
        /// that was never added.
        /// </summary>
        protected Dictionary<TelemetryId, List<Image>> sprites = new Dictionary<TelemetryId, List<Image>>();

        protected virtual bool IsEngineRunning { get; set; }
        protected virtual bool IsInitialAnimation { get; set; }
        /// <summary>
        /// Starts at -2, a value no branch of OnIgnitionKey or OnEngineRunning handles, so
        /// SetInitialValues refreshes images from telemetry rather than blanking them, and the
        /// first polled key reading other than -2 counts as a change.
        /// </summary>
        protected virtual int KeyState { get; set; } = -2;

        /// <summary>
        /// The flag is stored before SetInitialValues runs; Update does nothing until it is true.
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
        /// The needle helper exists before base initialization, and InitDict registers images
        /// before the telemetry check can destroy the component.
        /// </summary>
        public override void InitializeComponent(IHScreen screen, IHComponentDescriptor descriptor)
        {
            _needleHandler = new NeedleHandler(5, _telemetryService ,coroutineService);
            base.InitializeComponent(screen, descriptor);
            InitDict();
            if (_telemetryService.IsServiceReady)
                CheckTelemetry();
            else
                _telemetryService.OnServiceReady += OnServiceReady;
        }

        /// <summary>
        /// Detaches itself first so the check runs once per subscription.
        /// </summary>
        private void OnServiceReady(IService service)
        {
            _telemetryService.OnServiceReady -= OnServiceReady;
            CheckTelemetry();
        }

        private void CheckTelemetry()
        {
            if (!_telemetryService.ExistsTelemetryInfo())
                RemoveController();
        }

        /// <summary>
        /// Disabling stops further Update calls at once, since Unity's Destroy takes effect only at
        /// the end of the frame; destruction then reaches Close through OnDestroy.
        /// </summary>
        private void RemoveController()
        {
            enabled = false;
            Destroy(gameObject);
        }

        /// <summary>
        /// With KeyState at -2 this takes the DisplayIndicators branch, so each image shows its
        /// current telemetry value, with missing ids off.
        /// </summary>
        protected virtual void SetInitialValues()
        {
            OnEngineRunning(false);
        }

        protected virtual void InitDict()
        {
        }

        protected void AddSprite(TelemetryId key, Image sprite)
        {
            sprites ??= new Dictionary<TelemetryId, List<Image>>();
            if (!sprites.ContainsKey(key)) sprites.Add(key, new List<Image>());
            sprites[key].Add(sprite);
            _updateSpriteStates = true;
        }

        /// <summary>
        /// Returns defaultValue when the id has no reading; otherwise converts the float. A type
        /// ParseDataToT does not handle yields null, which the cast turns into null for reference
        /// types and a NullReferenceException for value types.
        /// </summary>
        protected T GetValue<T>(TelemetryId id, T defaultValue)
        {
            if (_telemetryService.TryGetValue(id, out var value))
            {
                defaultValue = (T)ParseDataToT(value, typeof(T));
            }
            return defaultValue;
        }

        /// <summary>
        /// Booleans are true only for exactly 1, so 0.5 or 2 read as false; int truncates toward
        /// zero, 2.9 becoming 2; a Vector3 repeats the float in all three components.
        /// </summary>
        protected object ParseDataToT(float data, Type type)
        {
            if (type == typeof(float))
                return data;

            if (type == typeof(int))
                return (int)data;

            if (type == typeof(bool))
                return data == 1;

            if (type == typeof(Vector3))
                return new Vector3(data, data, data);

            return null;
        }

        /// <summary>
        /// Shows each image of the id by its current telemetry value when the engine runs or the
        /// key is at 0, and hides them otherwise.
        /// </summary>
        protected virtual void ApplyOnPanel(TelemetryId id)
        {
            if (IsEngineRunning || KeyState == 0 && !IsEngineRunning)
                foreach (var sprite in sprites[id])
                    SetActive(sprite, GetValue(id, false));
            else
                foreach (var sprite in sprites[id])
                    SetActive(sprite, false);
        }

        /// <summary>
        /// Same as the overload above but uses the supplied value, which counts as true only when
        /// exactly 1.
        /// </summary>
        protected virtual void ApplyOnPanel(TelemetryId id, float value)
        {
            var data = (bool)ParseDataToT(value, typeof(bool));
            if (IsEngineRunning || KeyState == 0 && !IsEngineRunning)
                foreach (var sprite in sprites[id])
                    SetActive(sprite, data);
            else
                foreach (var sprite in sprites[id])
                    SetActive(sprite, false);
        }

        /// <summary>
        /// Inverted form: with the gate open the images show when the reading is not 1, including
        /// when the id has no reading.
        /// </summary>
        protected virtual void ApplyReverseOnPanel(TelemetryId id)
        {
            if (IsEngineRunning || KeyState == 0 && !IsEngineRunning)
            {
                var result = !GetValue(id, false);
                foreach (var sprite in sprites[id])
                    SetActive(sprite, result);
            }
            else
            {
                foreach (var sprite in sprites[id])
                    SetActive(sprite, false);
            }
        }

        /// <summary>
        /// Inverted form for a supplied value, so a value of 0 with the engine running shows the
        /// images.
        /// </summary>
        protected virtual void ApplyReverseOnPanel(TelemetryId id, float value)
        {
            if (IsEngineRunning || KeyState == 0 && !IsEngineRunning)
            {
                var result = !(bool)ParseDataToT(value, typeof(bool));
                foreach (var sprite in sprites[id])
                    SetActive(sprite, result);
            }
            else
            {
                foreach (var sprite in sprites[id])
                    SetActive(sprite, false);
            }
        }

        /// <summary>
        /// Only alpha changes, so showing again restores the original tint at full opacity.
        /// </summary>
        public void SetActive(Image sprite, bool set)
        {
            var color = sprite.color;
            color.a = set ? 1 : 0;
            sprite.color = color;
        }

        public void SetActive(Graphic graphic, bool set)
        {
            var color = graphic.color;
            color.a = set ? 1 : 0;
            graphic.color = color;
        }

        /// <summary>
        /// The engine is checked before the key, so a frame in which both change handles the
        /// lamp-test condition with the new engine state.
        /// </summary>
        protected virtual void Update()
        {
            if (!Initialized) return;
            CheckEngineRunning();
            CheckIgnitionKey();
        }

        private void CheckEngineRunning()
        {
            if (_telemetryService.TryGetValue(TelemetryId.EngineRunning, out var value))
            {
                // Any nonzero reading counts as running, unlike TryRead, which needs exactly 1.
                bool isRunning = value != 0f;
                if (IsEngineRunning != isRunning)
                    OnEngineRunning(isRunning);
            }
        }

        private void CheckIgnitionKey()
        {
            if (_telemetryService.TryGetValue(TelemetryId.IgnitionKey, out var value))
            {
                // The cast truncates toward zero, so a reading of -0.5 becomes key 0.
                int keyState = (int)value;
                if (KeyState != keyState)
                    OnIgnitionKey(keyState);
            }
        }

        /// <summary>
        /// Key -1 with the engine stopped forces every image off; otherwise each image reads its
        /// telemetry value.
        /// </summary>
        protected virtual void OnEngineRunning(bool isEngineRunning)
        {
            IsEngineRunning = isEngineRunning;

            if (KeyState == -1 && !IsEngineRunning)
                ForceDisplayIndicators(false);
            else
                DisplayIndicators(false);
        }

        protected virtual void OnIgnitionKey(int keyState)
        {
            KeyState = keyState;

            // As in the data-bus variant, key -1 stops a running lamp test and blanks the panel.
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
        /// The state argument is used for ids with no telemetry reading.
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
        /// Forces all images on for the given seconds with IsInitialAnimation set, then restores
        /// them from telemetry.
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
        /// Stops at the first light that reads exactly 1; ids with no reading count as off.
        /// </summary>
        protected bool IsAnyLightOn()
        {
            return TryRead(TelemetryId.PositionLights) ||
                   TryRead(TelemetryId.DipLights) ||
                   TryRead(TelemetryId.HighBeam) ||
                   TryRead(TelemetryId.FrontFogLights) ||
                   TryRead(TelemetryId.RearFogLights);
        }

        protected bool TryRead(TelemetryId id)
        {
            if (!_telemetryService.TryGetValue(id, out var data)) return false;
            return data == 1;
        }

        /// <summary>
        /// Also removes the ready handler so a late ready event cannot reach a destroyed component;
        /// the null check covers destruction before InitializeComponent, when no needle helper
        /// exists.
        /// </summary>
        protected virtual void Close()
        {
            _telemetryService.OnServiceReady -= OnServiceReady;
            coroutineService.StopAllCoroutines(this);
            _needleHandler?.Close();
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
        /// This and the members below forward to the needle helper and need InitializeComponent to
        /// have run.
        /// </summary>
        protected float NeedleVelocity
        {
            get => _needleHandler.NeedleVelocity;
            set => _needleHandler.NeedleVelocity = value;
        }

        protected virtual void RegisterNeedle(AbstractHComponentDescriptor.Needle needle, Func<float> needleValue)
        {
            _needleHandler.RegisterNeedle(needle, needleValue);
        }

        protected virtual void RegisterNeedleInBounds(AbstractHComponentDescriptor.Needle needle,
            System.Func<float> needleValue)
        {
            _needleHandler.RegisterNeedleInBounds(needle, needleValue);
        }

        protected float NeedleValueFor(TelemetryId id)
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

        protected float CalculateNeedleValue(AbstractHComponentDescriptor.Needle needle, Func<float> value)
        {
            return _needleHandler.CalculateNeedleValue(needle, value);
        }

        protected float KeepAngleInBounds(float currentValue)
        {
            return _needleHandler.KeepAngleInBounds(currentValue);
        }

        protected IEnumerator SmoothRotation(AbstractHComponentDescriptor.Needle needle,
            Func<float> needleValue)
        {
            return _needleHandler.SmoothRotation(needle, needleValue);
        }
    }
}
