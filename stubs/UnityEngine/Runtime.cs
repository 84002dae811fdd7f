// Stand-in for Unity's runtime services the scripts call: time, input, screen and camera, 2D physics queries,
// PlayerPrefs (kept in a file), JsonUtility, logging, Application, and WWW (files, or http pointed at this machine).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine {
    public static class Time {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Input {
        public static Vector3 mousePosition { get; internal set; }
        internal static bool held;
        static bool wasHeld, down, up;
        internal static void BeginFrame() { down = held && !wasHeld; up = !held && wasHeld; }
        internal static void EndFrame() => wasHeld = held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        /// <summary>
        /// Always 0 here, and only button 0 is tracked above; Unity reports real touches and the
        /// other mouse buttons.
        /// </summary>
        public static int touchCount => 0;
    }

    public static class Screen {
        /// <summary>
        /// Settable here so a test can try another aspect; Unity's Screen.width and height are
        /// read-only.
        /// </summary>
        public static int width { get; set; } = 1136;
        public static int height { get; set; } = 640;
    }

    public sealed class Camera : Behaviour {
        public float orthographicSize = 5;
        /// <summary>
        /// Takes the first active, enabled camera whatever its tag; Unity's Camera.main looks for
        /// the camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.behaviours.OfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled);

        float UnitsPerPixel => 2 * orthographicSize / Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p) {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w) {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
        }
    }

    public static class LayerMask {
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Clickable" };
        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (m, n) => m | 1 << NameToLayer(n));
    }

    public class Collider2D : Behaviour {
        public Vector2 offset;
        /// <summary>
        /// Only BoxCollider2D overrides this, so any other 2D collider is never hit by
        /// Physics2D.Raycast here, unlike Unity.
        /// </summary>
        internal virtual bool Overlaps(Vector2 from, Vector2 to) => false;
    }

    public sealed class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1, 1);
        internal override bool Overlaps(Vector2 from, Vector2 to) {
            Vector3 s = transform.lossyScale, p = transform.position;
            float cx = p.x + offset.x * s.x, cy = p.y + offset.y * s.y, hx = Math.Abs(size.x * s.x) / 2, hy = Math.Abs(size.y * s.y) / 2;
            float t0 = 0, t1 = 1;
            return Slab(from.x, to.x - from.x, cx - hx, cx + hx, ref t0, ref t1) && Slab(from.y, to.y - from.y, cy - hy, cy + hy, ref t0, ref t1);
        }
        static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1) {
            if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            t0 = Math.Max(t0, Math.Min(a, b)); t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }
    }

    public struct RaycastHit2D {
        public Collider2D collider;
        public Transform transform => collider == null ? null : collider.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D {
        /// <summary>The enabled colliders of active objects on the mask's layers that the segment touches; the one
        /// nearest the camera (lowest z), and the one drawn last among equals, is hit.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = ~4) {
            Vector2 to = new Vector2(origin.x + direction.x * distance, origin.y + direction.y * distance);
            var hits = Engine.behaviours.OfType<Collider2D>()
                .Where(c => c.isActiveAndEnabled && (layerMask & 1 << c.gameObject.layer) != 0 && c.Overlaps(origin, to)).ToList();
            return new RaycastHit2D { collider = hits.OrderBy(c => c.transform.position.z).ThenByDescending(hits.IndexOf).FirstOrDefault() };
        }
    }

    public static class PlayerPrefs {
        static Dictionary<string, JsonElement> prefs;
        static Dictionary<string, JsonElement> All {
            get {
                if (prefs == null)
                    prefs = File.Exists(Engine.playerPrefsFile)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(Engine.playerPrefsFile))
                        : new Dictionary<string, JsonElement>();
                return prefs;
            }
        }
        /// <summary>
        /// Each set rewrites the whole file at once; Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        static void Put(string key, object value) {
            All[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }
        static void Save() {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(Engine.playerPrefsFile)));
            File.WriteAllText(Engine.playerPrefsFile, JsonSerializer.Serialize(All));
        }
        public static int GetInt(string key, int defaultValue = 0) =>
            All.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            All.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static void SetInt(string key, int value) => Put(key, value);
        public static void SetString(string key, string value) => Put(key, value);
        public static void DeleteAll() { All.Clear(); Save(); }
    }

    public static class JsonUtility {
        /// <summary>
        /// IncludeFields also writes public properties and skips private [SerializeField] fields,
        /// where Unity's JsonUtility does the reverse.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Debug {
        public static void Log(object message) => Engine.log.WriteLine(message);
        public static void LogError(object message) => Engine.log.WriteLine("Error: " + message);
    }

    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application {
        /// <summary>
        /// Settable here; in Unity systemLanguage is read-only and comes from the device.
        /// </summary>
        public static SystemLanguage systemLanguage { get => Engine.language; set => Engine.language = value; }
        public static string version => Engine.version;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static NetworkReachability internetReachability =>
            Engine.httpServer == null ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        public static void OpenURL(string url) => Engine.log.WriteLine("OpenURL " + url);
    }

    /// <summary>A local path or file:// address reads the file; an http address goes to Engine.httpServer on this
    /// machine, keeping the path and query (no server: it fails at once, as with no network).</summary>
    public class WWW {
        static readonly System.Net.Http.HttpClient http = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        byte[] data;
        public string error { get; private set; }
        /// <summary>
        /// The request finishes inside the constructor, so isDone is always true; Unity's WWW loads
        /// in the background.
        /// </summary>
        public bool isDone => true;

        public WWW(string url) {
            try {
                if (url.StartsWith("http://") || url.StartsWith("https://")) {
                    if (Engine.httpServer == null) { error = "Cannot resolve destination host"; return; }
                    var uri = new Uri(url);
                    var response = http.GetAsync(Engine.httpServer.TrimEnd('/') + uri.PathAndQuery).GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode) { error = (int)response.StatusCode + " " + response.ReasonPhrase; return; }
                    data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                } else data = File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
            } catch (Exception e) when (e is IOException || e is System.Net.Http.HttpRequestException || e is System.Threading.Tasks.TaskCanceledException || e is UnauthorizedAccessException) {
                error = e.Message;
            }
        }
        public string text => data == null ? "" : System.Text.Encoding.UTF8.GetString(data);
        public Texture2D texture => data == null ? null : Texture2D.FromPng(data, "");
    }
}
