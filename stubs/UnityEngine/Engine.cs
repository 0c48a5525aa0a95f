// Stand-in for the Unity engine (UnityEngine): time, coroutine waits, scene loading, PlayerPrefs,
// physics on sphere colliders, animation states, audio and the other engine services that the
// game's scripts call. Not Unity's code: only what the scripts and the other stand-ins use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Scaled: each frame adds the frame step times timeScale.
        /// </summary>
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale = 1f;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal bool stopped;
        internal int phase, frame;
        internal float time;
        internal AsyncOperation operation;
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public enum RuntimePlatform { Android }

    public enum KeyCode { Escape }

    public static class Application
    {
        /// <summary>
        /// The platform is fixed at Android here, unlike Unity, which reports the platform the game
        /// is running on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// A fixed identifier, unlike Unity, which gives the built application's own identifier.
        /// </summary>
        public static string identifier { get { return "com.studio.example.sniper"; } }
        public static int targetFrameRate { get; set; }
        public static int loadedLevel { get { return Driver.LoadedScene; } }

        public static void LoadLevel(int index) { Driver.Request(index, null); }

        /// <summary>
        /// Only writes the URL to the console, unlike Unity, which hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }

        public static void Quit() { Driver.QuitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// Screen size is fixed at 1280 by 720 here, unlike Unity, which reports the real screen or
        /// window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>
    /// Kept in a file in the working folder, so the next start sees what Save wrote.
    /// </summary>
    public static class PlayerPrefs
    {
        public const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, object> prefs;

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, object>();
                    if (File.Exists(FileName))
                        foreach (string[] f in File.ReadAllLines(FileName).Select(l => l.Split('\t')).Where(f => f.Length == 3))
                            prefs[f[1]] = f[0] == "int" ? int.Parse(f[2]) : f[0] == "float" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
                }
                return prefs;
            }
        }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static void SetInt(string key, int value) { Prefs[key] = value; }

        public static void SetFloat(string key, float value) { Prefs[key] = value; }

        public static void SetString(string key, string value) { Prefs[key] = value; }

        public static void DeleteAll() { Prefs.Clear(); }

        public static void Save()
        {
            File.WriteAllLines(FileName, Prefs.Select(p => (p.Value is int ? "int" : p.Value is float ? "float" : "string")
                + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }

    public class WWW
    {
        /// <summary>
        /// Form-style escaping: a space becomes '+'.
        /// </summary>
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    /// <summary>
    /// Every collider is a sphere around its object's position.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public float radius = 0.5f;
    }

    public class SphereCollider : Collider { }

    public class CharacterController : Collider { }

    public static class Physics
    {
        /// <summary>
        /// The nearest enabled collider of an active object along the ray within the distance. A
        /// collider that holds the ray's start is not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction.normalized;
            foreach (Collider c in Driver.Active().SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled))
            {
                Vector3 oc = origin - c.transform.position;
                float b = Vector3.Dot(oc, d), inside = oc.sqrMagnitude - c.radius * c.radius, disc = b * b - inside;
                if (inside <= 0f || disc < 0f)
                    continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t >= 0f && t <= maxDistance && t < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = c, point = origin + d * t, distance = t };
            }
            return hitInfo.collider != null;
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1f, weight;
        public bool enabled;
    }

    /// <summary>
    /// Play and CrossFade make the named state the one enabled at full weight.
    /// </summary>
    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();

        public AnimationClip clip { get; private set; }

        public void AddClip(AnimationClip newClip, string newName)
        {
            newClip.name = newName;
            states.Add(new AnimationState { name = newName, clip = newClip });
            if (clip == null)
                clip = newClip;
        }

        public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

        public AnimationClip GetClip(string name) { return this[name]?.clip; }

        public bool Play(string animation)
        {
            CrossFade(animation);
            return this[animation] != null;
        }

        /// <summary>
        /// The switch is instant, unlike Unity, which fades the state in over a fade length of 0.3
        /// seconds by default.
        /// </summary>
        public void CrossFade(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
                return;
            Stop();
            state.enabled = true;
            state.weight = 1f;
        }

        public void Stop()
        {
            foreach (AnimationState s in states)
            {
                s.enabled = false;
                s.weight = 0f;
            }
        }

        public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
    }

    /// <summary>
    /// There is no sound device here: playing is silent.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public void Play() { }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Camera : Behaviour { }

    public class Texture2D : Object { }

    public class Sprite : Object { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so adding a script never adds the component it requires, unlike
        /// Unity, which adds it.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Driver.Request(Driver.IndexOf(sceneName), null); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation();
            Driver.Request(Driver.IndexOf(sceneName), operation);
            return operation;
        }
    }
}

namespace UnityEngine.Analytics { }

namespace UnityEngine.Advertisements { }
