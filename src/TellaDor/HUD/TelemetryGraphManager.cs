/*
 * Base for panels that plot telemetry on the sibling Graph component. Awake calls the subclass's
 * CreateChannels, which registers plotted series with AddChannel and text-only readouts with
 * AddValue. OnPlay starts a coroutine only after injection, when telemetry is not paused, the
 * service is ready or subscribed, the panel is enabled and no run is active. Each tick samples
 * every entry, updates the texts, adds graph points and refreshes. Service events drive readiness
 * and pause or play, and losing the service stops sampling, clears the channels and destroys this
 * component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TellaDor.Services;
using TellaDor.Services.Telemetry;
using Zenject;

namespace TellaDor.HUD
{
    [RequireComponent(typeof(Graph))]
    public abstract class TelemetryGraphManager : MonoBehaviour
    {
        /// <summary>
        /// Read once when the coroutine starts: the default 3 gives a wait of about 0.333 s between
        /// samples, and 0 makes the wait infinite, so only one sample is taken.
        /// </summary>
        public float fps = 3f;

        private IGlobalTelemetryService _globalTelemetryService;
        private bool _telemetryReady = false;
        private bool _initialized = false;
        private bool _panelEnabled;
        private bool _isRunning;

        /// <summary>
        /// Kept so FinalizedGraphSimulation can stop the same coroutine instance that
        /// InitializeGraphSimulation started.
        /// </summary>
        IEnumerator updateGraphCoroutine;

        // Graph Channels
        private Graph graph;

        /// <summary>
        /// Holds both kinds of entry; channelId is the graph channel, or -1 for text-only entries.
        /// </summary>
        private List<TelemetryToGraph> channels;

        private class TelemetryToGraph
        {
            public int channelId;
            public TelemetryId telemetryId;
            public Text text;

            // 1) Gets the value from the service using the telemetryId matching the specific graph channel
            // 2) Shows the updated value on the GUI
            public float value;

            public TelemetryToGraph(int channelId, TelemetryId telemetryId)
            {
                this.channelId = channelId;
                this.telemetryId = telemetryId;
            }

            /// <summary>
            /// A channelId of -1 marks a text-only entry, which UpdateGraph skips when adding
            /// points.
            /// </summary>
            public TelemetryToGraph(Text text, TelemetryId telemetryId)
            {
                this.channelId = -1;
                this.telemetryId = telemetryId;
                this.text = text;
            }

            /// <summary>
            /// The value is always refreshed, but the text changes only on a successful read and
            /// only when a Text is attached. Example: 3.14159 is shown as "3.14".
            /// </summary>
            public void UpdateValue(IGlobalTelemetryService telemetry)
            {
                if (telemetry.TryGetValue(telemetryId, out value) && ObjectUtil.IsNotNull(text))
                {
                    text.text = string.Format("{0:0.00}", value);
                }
            }
        }

        protected abstract void CreateChannels();

        /// <summary>
        /// graph must be fetched before CreateChannels, because AddChannel calls
        /// graph.CreateChannel.
        /// </summary>
        private void Awake()
        {
            graph = GetComponent<Graph>();
            CreateChannels();
        }

        /// <summary>
        /// Subscribes to the service events. Any OnEnable that ran before injection returned early
        /// in OnPlay because _initialized was false, so play is retried here.
        /// </summary>
        [Inject]
        private void Inject(IGlobalTelemetryService globalTelemetryService)
        {
            _globalTelemetryService = globalTelemetryService;

            _globalTelemetryService.OnSceneTelemetryServiceReady += OnReadyTelemetryService;
            _globalTelemetryService.OnSceneTelemetryServiceNoReady += OnNoReadyTelemetryService;
            _globalTelemetryService.OnPauseGraph += OnPause;
            _globalTelemetryService.OnPlayGraph += OnPlay;

            _initialized = true;
            if (enabled)
            {
                OnPlay();
            }
        }

        private void OnPlay()
        {
            if (_initialized == false)
            {
                return;
            }

            if (_globalTelemetryService.TelemetryPaused())
            {
                return;
            }

            // Problema: Solo pintar si el servicio de telemetría está activo o cuando el usuario pleguea (cambia de form/panel/grid)

            if (_telemetryReady == false && _globalTelemetryService.AmSubscribedToService() == false)
            {
                return;
            }

            if (_panelEnabled != true)
            {
                return;
            }

            // Prevents a second coroutine from sampling the same channels.
            if (_isRunning)
            {
                return;
            }

            graph.PlayGraph();
            InitializeGraphSimulation();
        }

        /// <summary>
        /// Does nothing when no run is active, so repeated pauses are harmless.
        /// </summary>
        private void OnPause()
        {
            if (_isRunning == false)
            {
                return;
            }

            graph.PauseGraph();
            FinalizedGraphSimulation();
        }
        
        public void ShowChannel(int id, bool isVisible)
        {
            graph.SetChannelVisible(id, isVisible);
        }

        protected void AddChannel(Color c, TelemetryId telemetryId, bool useSecondYaxis)
        {
            if (channels == null)
            {
                channels = new List<TelemetryToGraph>();
            }

            //add channel to graph
            int id = channels.Count; // Next channel ID to create
            channels.Add(new TelemetryToGraph(id, telemetryId));
            graph.CreateChannel(id, c, useSecondYaxis);
        }

        protected void AddValue(Text text, TelemetryId telemetryId)
        {
            if (channels == null)
            {
                channels = new List<TelemetryToGraph>();
            }

            //only show value as text
            channels.Add(new TelemetryToGraph(text, telemetryId));
        }

        // loop through the channels
        private IEnumerator UpdateGraph()
        {
            _isRunning = true;
            // One wait object is created per run and reused on every tick.
            WaitForSeconds wait = new WaitForSeconds(1f/fps);

            while(_isRunning)
            {
                // The x axis is the time in seconds since the level loaded, shared by every
                // channel in one tick.
                float time = Time.timeSinceLevelLoad;

                //update each TelemetryToGraph element (up-to-date telemetry values)
                for (int i=0; i < channels.Count; ++i)
                {
                    TelemetryToGraph channel = channels[i];

                    //Get actual values of the telemetry
                    channel.UpdateValue(_globalTelemetryService);

                    if (channel.channelId.Equals(-1))
                    {
                        // Only shows text value -> do not add point.
                        continue;
                    }

                    //Show the actual values in the graph
                    graph.AddPoint(channel.channelId, new Vector2(time, channel.value));
                }

                // Refresh the graph
                graph.Refresh();

                yield return wait;
            }
        }

        private void OnEnable()
        {
            _panelEnabled = true;
            OnPlay();
        }

        /// <summary>
        /// Disabling the panel pauses the graph and stops sampling; a later OnEnable resumes it
        /// only if every OnPlay condition holds.
        /// </summary>
        private void OnDisable()
        {
            _panelEnabled = false;
            OnPause();
        }

        /// <summary>
        /// Unsubscribes from the service so its events stop reaching this destroyed component.
        /// </summary>
        private void OnDestroy()
        {
            _initialized = false;
            _telemetryReady = false;
            FinalizedGraphSimulation();
            RemoveChannels();

            if (ObjectUtil.IsNotNull(_globalTelemetryService))
            {
                _globalTelemetryService.OnSceneTelemetryServiceReady -= OnReadyTelemetryService;
                _globalTelemetryService.OnSceneTelemetryServiceNoReady -= OnNoReadyTelemetryService;
                _globalTelemetryService.OnPauseGraph -= OnPause;
                _globalTelemetryService.OnPlayGraph -= OnPlay;
            }
        }

        private void OnReadyTelemetryService()
        {
            _telemetryReady = true;
        }

        /// <summary>
        /// Ignored until injection has happened.
        /// </summary>
        private void OnNoReadyTelemetryService()
        {
            if (_initialized == false)
            {
                return;
            }

            _telemetryReady = false;
            FinalizedGraphSimulation();
            RemoveChannels();
            // Destroys only this component, not its GameObject or Graph. Its OnDestroy then runs,
            // stopping nothing new but unsubscribing from the service.
            Destroy(this);
        }

        private void FinalizedGraphSimulation()
        {
            // The coroutine reference is null until the first run; _isRunning is cleared in every
            // case, which also ends the while loop.
            if (ObjectUtil.IsNotNull(updateGraphCoroutine))
            {
                StopCoroutine(updateGraphCoroutine);
            }

            _isRunning = false;
        }

        private void RemoveChannels()
        {
            // channels is null when a subclass registered no entries.
            if (!ObjectUtil.IsNotNull(channels))
            {
                return;
            }

            for(int i = 0; i < channels.Count; i++)
            {
                graph.SetChannelVisible(channels[i].channelId, false);
            }

            channels.Clear();
        }

        private void InitializeGraphSimulation()
        {
            // A new enumerator is created for each run because a finished or stopped one cannot be
            // restarted.
            updateGraphCoroutine = UpdateGraph();
            StartCoroutine(updateGraphCoroutine);
        }
    }
}
