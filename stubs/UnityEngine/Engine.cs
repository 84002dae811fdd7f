// Stand-in for the Unity player loop: the host (the example, the tests) drives frames with Engine.Tick and feeds input;
// the engine runs the scripts' messages, coroutines, invokes, tween hooks and deferred destroys in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public static class Engine {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        /// <summary>The objects at the top of the running hierarchy, scene and kept objects alike.</summary>
        public static IReadOnlyList<GameObject> rootObjects => roots;
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        /// <summary>Called once a frame after Update and coroutines (the tween library hooks in here).</summary>
        public static readonly List<Action> frameHooks = new List<Action>();
        /// <summary>Where Debug.Log and Application.OpenURL print; the host may capture it.</summary>
        public static System.IO.TextWriter log = Console.Out;

        static double clock;

        internal class Invocation { public MonoBehaviour owner; public string method; public float next, rate; }

        /// <summary>Runs one frame of dt seconds of game time.</summary>
        public static void Tick(float dt = 1f / 60) {
            Time.deltaTime = dt;
            clock += dt;
            Time.time = (float)clock;
            Time.frameCount++;
            Input.BeginFrame();
            foreach (var b in behaviours.ToList())
                if (b.enabledCalled && !b.started && !b.destroyed) { b.started = true; b.Message("Start"); }
            foreach (var b in behaviours.ToList())
                if (b.enabledCalled && b.started && !b.destroyed) b.Message("Update");
            foreach (var c in coroutines.ToList()) if (!c.done && !c.atEndOfFrame && c.stepFrame < Time.frameCount && c.Ready()) Guard(c.Step);
            foreach (var i in invokes.ToList()) {
                if (!invokes.Contains(i) || Time.time < i.next) continue;
                i.next += i.rate;
                if (i.owner == null) invokes.Remove(i); else i.owner.Message(i.method);
            }
            foreach (var hook in frameHooks.ToList()) Guard(hook);
            foreach (var c in coroutines.ToList()) if (!c.done && c.atEndOfFrame) { c.atEndOfFrame = false; Guard(c.Step); }
            coroutines.RemoveAll(c => c.done);
            while (destroyQueue.Count > 0) {
                var o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            SceneManagement.SceneManager.LoadPending();
            Input.EndFrame();
        }

        /// <summary>Runs frames until the given game time has passed.</summary>
        public static void Run(float seconds, float dt = 1f / 60) {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Tick(dt);
        }

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
        internal static void Guard(Action action) {
            try { action(); } catch (Exception e) {
                if (e is System.Reflection.TargetInvocationException t && t.InnerException != null) e = t.InnerException;
                Debug.LogError(e);
            }
        }

        internal static void Register(Behaviour b) {
            behaviours.Add(b);
            if (b.gameObject.activeInHierarchy) Wake(b);
        }

        /// <summary>A behaviour on an active object: Awake once, then OnEnable if it is enabled.</summary>
        static void Wake(Behaviour b) {
            if (!behaviours.Contains(b)) behaviours.Add(b);
            if (!b.awoken) { b.awoken = true; b.Message("Awake"); }
            if (b.enabled && !b.enabledCalled && b.gameObject.activeInHierarchy && !b.destroyed) Enable(b);
        }

        static void StopCoroutines(Behaviour b) {
            foreach (var c in coroutines) if (c.owner == b) c.done = true;
        }

        internal static void Enable(Behaviour b) { b.enabledCalled = true; b.enabledTime = Time.time; b.Message("OnEnable"); }
        internal static void Disable(Behaviour b) { b.enabledCalled = false; b.Message("OnDisable"); }

        /// <summary>An object became active in the hierarchy: Awake (once) and OnEnable, parents first.</summary>
        internal static void Activate(GameObject go) {
            if (!go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<Behaviour>().ToList())
                if (!b.destroyed && go.activeInHierarchy) Wake(b);
            foreach (Transform child in go.transform) if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        /// <summary>After a change that may have turned an object on or off in the hierarchy.</summary>
        internal static void ActiveChanged(GameObject go, bool wasActive) {
            if (!wasActive && go.activeInHierarchy) Activate(go);
            else if (wasActive && !go.activeInHierarchy) Deactivate(go);
        }

        internal static void Deactivate(GameObject go) {
            foreach (var b in go.components.OfType<Behaviour>().ToList()) {
                if (b.enabledCalled) Disable(b);
                StopCoroutines(b);
            }
            foreach (Transform child in go.transform) if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void ChildrenChanged(Transform parent) {
            if (parent.gameObject.isAsset || Cloner.building) return;
            foreach (var b in parent.GetComponents<Behaviour>()) if (b.awoken) b.Message("OnTransformChildrenChanged");
        }

        static void DestroyNow(Object o) {
            if (o.destroyed) return;
            if (o is GameObject go) {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                go.transform.Detach();
            } else if (o is Component c) {
                if (c is Behaviour b && b.enabledCalled) Disable(b);
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            } else o.destroyed = true;
        }

        static void DestroyTree(GameObject go) {
            foreach (var c in go.components.ToList()) DestroyComponent(c);
            go.destroyed = true;
            foreach (Transform child in go.transform) DestroyTree(child.gameObject);
        }

        static void DestroyComponent(Component c) {
            if (c is Behaviour b) {
                if (b.awoken) b.Message("OnDestroy");
                behaviours.Remove(b);
                StopCoroutines(b);
                invokes.RemoveAll(i => i.owner == b);
            }
            c.destroyed = true;
        }

        /// <summary>Loading a scene destroys every object but those kept by DontDestroyOnLoad.</summary>
        internal static void DestroyScene() {
            foreach (var go in roots.Where(r => !r.dontDestroyOnLoad).ToList()) DestroyNow(go);
        }

        /// <summary>Sends OnApplicationFocus to every script, as the phone does when the game regains or loses focus.</summary>
        public static void SetFocus(bool hasFocus) {
            foreach (var b in behaviours.ToList()) if (b.awoken && !b.destroyed) b.Message("OnApplicationFocus", hasFocus);
        }

        // ---- host input ----
        /// <summary>Presses (or moves the held pointer) at a screen position; the next Tick sees it.</summary>
        public static void PointerDown(Vector3 screen) { Input.mousePosition = screen; Input.held = true; }
        public static void PointerUp() => Input.held = false;

        /// <summary>Presses and releases at a world point, through the main camera, one frame each.</summary>
        public static void ClickWorld(Vector3 world) {
            PointerDown(Camera.main.WorldToScreenPoint(world));
            Tick();
            PointerUp();
            Tick();
        }

        /// <summary>A tap on a UI object as the event system does it: the object's Graphic must be a raycast target,
        /// and the click goes to the nearest IPointerClickHandler on it or above it. False when nothing took it.</summary>
        public static bool ClickUI(GameObject go) {
            var g = go == null ? null : go.GetComponent<UI.Graphic>();
            if (g == null || !go.activeInHierarchy || !g.enabled || !g.raycastTarget) return false;
            for (Transform t = go.transform; t != null; t = t.parent) {
                var handlers = t.GetComponents<EventSystems.IPointerClickHandler>()
                    .Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToArray();
                if (handlers.Length == 0) continue;
                var data = new EventSystems.PointerEventData();
                foreach (var h in handlers) Guard(() => h.OnPointerClick(data));
                return true;
            }
            return false;
        }

        // ---- settings ----
        static string Setting(string name, string fallback) => Environment.GetEnvironmentVariable(name) is string s && s != "" ? s : fallback;
        internal static string playerPrefsFile = Setting("UNITY_PLAYERPREFS",
            System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".escape-room", "playerprefs.json"));
        /// <summary>Base address (on this machine) that every http address is pointed at; null means no network.</summary>
        public static string httpServer = Setting("UNITY_HTTP_SERVER", null);
        /// <summary>Folders searched by Resources.Load, in order.</summary>
        public static readonly List<string> resourceFolders = new List<string> { System.IO.Path.Combine(AppContext.BaseDirectory, "Resources") };
        internal static SystemLanguage language = Enum.Parse<SystemLanguage>(Setting("UNITY_LANGUAGE", "English"));
        internal static string version = Setting("UNITY_APP_VERSION", "1");
    }

    public sealed class Coroutine {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, atEndOfFrame;
        internal int stepFrame;
        float wakeTime;
        Coroutine waitFor;
        WWW waitWww;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal bool Ready() => Time.time >= wakeTime - 1e-5f && (waitFor == null || waitFor.done) && (waitWww == null || waitWww.isDone);

        internal void Step() {
            waitFor = null; waitWww = null;
            stepFrame = Time.frameCount;
            while (stack.Count > 0) {
                if (owner == null) { done = true; return; }
                IEnumerator top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                switch (top.Current) {
                    case WaitForSeconds w: wakeTime = Time.time + w.seconds; return;
                    case WaitForEndOfFrame _: atEndOfFrame = true; return;
                    case IEnumerator nested: stack.Push(nested); continue;
                    case Coroutine c: waitFor = c; return;
                    case WWW www: waitWww = www; return;
                    default: return;
                }
            }
            done = true;
        }
    }

    public sealed class WaitForSeconds { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame { }
}
