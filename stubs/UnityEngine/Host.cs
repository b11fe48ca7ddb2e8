// The host's part of the engine stand-in: scene, frame loop, input and device values (the engine is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> assets = new List<Object>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, object> guiAnswers = new Dictionary<string, object>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static bool loading;
        internal static string sceneName = "";

        // Messages written through Debug.LogError/LogException (also the exceptions thrown by messages).
        public static readonly List<string> errors = new List<string>();
        // Length of one frame in seconds (Time.deltaTime).
        public static float frameTime = 0.02f;
        public static Vector3 mousePosition;
        public static string dataPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Data");
        public static string version = "1.0";
        public static int screenWidth = 1920;
        public static int screenHeight = 1080;
        public static WebCamDevice[] webCamDevices = new WebCamDevice[0];

        // Starts an empty scene of the given name: every object is destroyed, time, input and the
        // pending work are reset. Components added before the first Step get Awake/OnEnable there,
        // as when a scene is loaded (their fields can be set first).
        public static void NewScene(string name)
        {
            loading = false;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null)
                    DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            axes.Clear();
            held.Clear();
            pressed.Clear();
            guiAnswers.Clear();
            errors.Clear();
            Time.now = Time.fixedNow = 0;
            Time.frameCount = 0;
            fixedAccumulator = 0;
            sceneName = name;
            loading = true;
        }

        private static double fixedAccumulator;

        // Runs frames as the engine does; frame n of a scene runs at Time.time = (n - 1) * frameTime.
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
                Frame();
        }

        private static void Frame()
        {
            if (loading)
            {
                loading = false;
                foreach (Component c in Scripts())
                    if (!c.awoken && c.gameObject.activeInHierarchy && !c.destroyed)
                        Activate(c);
            }
            Time.frameCount++;
            Time.deltaTime = frameTime;
            double dt = (double)(decimal)frameTime, fixedDt = (double)(decimal)Time.fixedDeltaTime;
            if (Time.frameCount > 1)
                Time.now += dt;
            RunStarts();
            fixedAccumulator += dt;
            // Every fixed step that fits into the frame is run, however long frameTime is; Unity
            // caps the time one frame feeds to fixed steps at Time.maximumDeltaTime.
            while (fixedDt > 0 && fixedAccumulator >= fixedDt - 1e-6)
            {
                fixedAccumulator -= fixedDt;
                Time.inFixedStep = true;
                foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
                    rb.appliedForces.Clear();
                try
                {
                    // Unity runs its physics simulation right after FixedUpdate; this loop only
                    // advances Time.fixedNow before the next step.
                    Broadcast("FixedUpdate");
                }
                finally
                {
                    Time.inFixedStep = false;
                }
                Time.fixedNow += fixedDt;
            }
            RunStarts();
            Broadcast("Update");
            RunCoroutines(1);
            Broadcast("LateUpdate");
            GUI.BeginFrame();
            // OnGUI is sent once per frame here; Unity sends it once per GUI event, usually at
            // least a layout and a repaint pass each frame.
            Broadcast("OnGUI");
            guiAnswers.Clear();
            RunCoroutines(2);
            foreach (Object o in pendingDestroy.ToArray())
                DestroyNow(o);
            pendingDestroy.Clear();
            coroutines.RemoveAll(c => c.done);
            pressed.Clear();
        }

        // Calls OnApplicationQuit on the live scripts, then destroys the scene as the engine does when it closes.
        public static void Quit()
        {
            Broadcast("OnApplicationQuit", false);
            foreach (GameObject go in objects.ToArray())
                if (go && go.transform.parent == null)
                    DestroyNow(go);
        }

        public static void SetAxis(string name, float value) { axes[name] = value; }

        // Presses or releases a key; Input.GetKeyDown answers true during the next frame after a press.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && held.Add(key))
                pressed.Add(key);
            else if (!down)
                held.Remove(key);
        }

        public static void SetNetworkRole(Networking.NetworkIdentity identity, bool isServer, bool isClient, bool hasAuthority)
        {
            identity.isServer = isServer;
            identity.isClient = isClient;
            identity.hasAuthority = hasAuthority;
        }

        // The texts of the IMGUI controls drawn in the last frame.
        public static readonly List<string> drawnGUI = new List<string>();

        // IMGUI answers for the next frame: a button with this text is clicked; a toggle with this text
        // or a text field after a label with this text returns the value ("text#2": its second control).
        public static void ClickButton(string text) { guiAnswers[text.Trim()] = true; }
        public static void SetGUIValue(string label, object value) { guiAnswers[label.Trim()] = value; }

        // Registers an asset for Resources.Load; a GameObject given here leaves the scene and becomes a prefab
        // (build it before the first Step so that its scripts do not wake).
        public static void AddResource(string path, Object asset)
        {
            resources[path] = asset;
            if (asset is GameObject go)
                foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
                    objects.Remove(t.gameObject);
        }

        internal static void Broadcast(string message, bool startedOnly = true)
        {
            foreach (Component c in Scripts())
                if (c is MonoBehaviour m && (m.started || !startedOnly) && m.awoken && m.isActiveAndEnabled && !m.destroyed)
                    Send(m, message);
        }

        private static readonly Dictionary<Type, int> executionOrder = new Dictionary<Type, int>();

        // Every component of the scene, in the order the scripts run: DefaultExecutionOrder, then creation.
        private static List<Component> Scripts()
        {
            var all = new List<Component>();
            foreach (GameObject go in objects.ToArray())
                all.AddRange(go.components);
            var keys = new int[all.Count];
            for (int i = 0; i < all.Count; i++)
            {
                Type t = all[i].GetType();
                if (!executionOrder.TryGetValue(t, out int order))
                    executionOrder[t] = order = (t.GetCustomAttributes(typeof(DefaultExecutionOrder), true) is object[] a && a.Length > 0) ? ((DefaultExecutionOrder)a[0]).order : 0;
                keys[i] = order;
            }
            var indexes = new int[all.Count];
            for (int i = 0; i < indexes.Length; i++)
                indexes[i] = i;
            Array.Sort(indexes, (x, y) => keys[x] != keys[y] ? keys[x].CompareTo(keys[y]) : x.CompareTo(y));
            return new List<Component>(Array.ConvertAll(indexes, i => all[i]));
        }

        private static void RunStarts()
        {
            foreach (Component c in Scripts())
                if (c is MonoBehaviour m && !m.started && m.awoken && m.isActiveAndEnabled && !m.destroyed)
                {
                    m.started = true;
                    if (Send(m, "Start") is IEnumerator routine)
                        m.StartCoroutine(routine);
                }
        }

        private static void RunCoroutines(int phase)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.Ready(phase))
                    c.MoveNext();
        }

        internal static object Send(object c, string message)
        {
            Type type = c.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == message && m.GetParameters().Length == 0 && !m.ContainsGenericParameters)
                        {
                            method = m;
                            break;
                        }
                messages[(type, message)] = method;
            }
            if (method == null)
                return null;
            try
            {
                return method.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void Activate(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy && !c.destroyed)
                Send(b, "OnEnable");
        }

        private static void Deactivate(Component c)
        {
            if (c.awoken && c is Behaviour b && b.enabled)
                Send(b, "OnDisable");
            if (c is MonoBehaviour m)
                m.StopAllCoroutines();
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
                if (go.activeInHierarchy == active && !c.destroyed)
                {
                    if (!active)
                        Deactivate(c);
                    else if (!loading)
                        Activate(c);
                }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    ActiveChanged(child.gameObject, active);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            if (obj is GameObject go)
            {
                bool active = go.activeInHierarchy;
                go.dying = true;
                if (active)
                    ActiveChanged(go, false);
                Dispose(go);
                go.transform.parent?.children.RemoveAll(t => ReferenceEquals(t, go.transform));
                go.transform.m_Parent = null;
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not permitted. Destroy the game object instead.");
            else if (obj is Component c)
            {
                if (c.gameObject.activeInHierarchy)
                    Deactivate(c);
                if (c.awoken)
                    Send(c, "OnDestroy");
                Forget(c);
                c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));
            }
            else
            {
                // No message is sent to a destroyed asset here, while Unity calls OnDisable and
                // OnDestroy on a ScriptableObject.
                obj.destroyed = true;
                assets.RemoveAll(x => ReferenceEquals(x, obj));
            }
        }

        private static void Dispose(GameObject go)
        {
            go.dying = true;
            foreach (Component c in go.components.ToArray())
                if (c.awoken && !c.destroyed)
                    Send(c, "OnDestroy");
            foreach (Transform child in go.transform.children.ToArray())
                Dispose(child.gameObject);
            foreach (Component c in go.components)
                Forget(c);
            go.destroyed = true;
            objects.RemoveAll(x => ReferenceEquals(x, go));
        }

        private static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour m)
                m.StopAllCoroutines();
        }
    }
}
