// Stand-in for the Unity engine (UnityEngine), the part that is not Unity API: the small driver
// that the host and the tests use to register scenes in build order, load them, step frames, tap
// buttons and feed the device input that ControlFreak2 reads. It runs the life cycle of the
// scripts as Unity does: Awake and OnEnable when a script first becomes enabled in an active
// hierarchy, every pending Start before a frame's Updates, then coroutines, OnGUI, end of frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Driver
    {
        public const float FrameStep = 0.02f;
        const int Fixed = 1, Frame = 2, EndOfFrame = 3;
        const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame, pendingScene = -1;
        static bool beforeEndOfFrame;
        static AsyncOperation pendingOperation;
        static bool building;

        public static int LoadedScene { get; private set; } = -1;
        public static bool QuitRequested;
        public static event Action<string> SceneLoaded;
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>
        /// The device's input for this frame: keys and buttons held, touches and a one-finger drag.
        /// </summary>
        public static readonly HashSet<string> Held = new HashSet<string>();
        public static int TouchCount;
        public static Vector2 DragDelta;
        public static Vector2 TouchPosition { get { return new Vector2(Screen.width / 2f, Screen.height / 2f); } }

        /// <summary>
        /// Scenes are registered in build order; the builder lays out the scene's objects.
        /// </summary>
        public static void AddScene(string name, Action build)
        {
            if (IndexOf(name) < 0)
                scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static string SceneName { get { return LoadedScene < 0 ? null : scenes[LoadedScene].Key; } }

        public static int IndexOf(string name) { return scenes.FindIndex(s => s.Key == name); }

        internal static void Request(int index, AsyncOperation operation)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.Log("Scene " + index + " is not in the build");
                return;
            }
            pendingScene = index;
            pendingOperation = operation;
        }

        public static void Load(string name) { Load(IndexOf(name)); }

        /// <summary>
        /// Destroys every object of the old scene, builds the new one, then wakes and starts its scripts.
        /// </summary>
        public static void Load(int index)
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList())
                DestroyNow(g);
            objects.Clear();
            coroutines.Clear();
            destroys.Clear();
            pendingScene = -1;
            if (pendingOperation != null)
            {
                pendingOperation.progress = 1f;
                pendingOperation.isDone = true;
                pendingOperation = null;
            }
            LoadedScene = index;
            Time.timeSinceLevelLoad = 0f;
            SceneLoaded?.Invoke(scenes[index].Key);
            building = true;
            try
            {
                scenes[index].Value();
            }
            finally
            {
                building = false;
            }
            foreach (MonoBehaviour b in Behaviours())
                Sync(b);
            RunStarts();
        }

        /// <summary>
        /// Runs one frame.
        /// </summary>
        public static void Step()
        {
            frame++;
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            beforeEndOfFrame = true;
            RunStarts();
            Resume(Fixed);
            foreach (MonoBehaviour b in Behaviours())
                if (b.live && b.started)
                    Call(b, "Update");
            Resume(Frame);
            foreach (MonoBehaviour b in Behaviours())
                if (b.live)
                    Call(b, "OnGUI");
            beforeEndOfFrame = false;
            Resume(EndOfFrame);
            foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= Time.time + 1e-4f).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
            Held.Clear();
            TouchCount = 0;
            DragDelta = Vector2.zero;
            if (pendingOperation != null && pendingOperation.progress < 0.9f)
                pendingOperation.progress = 0.9f;
            else if (pendingScene >= 0)
                Load(pendingScene);
        }

        /// <summary>
        /// Runs frames for the seconds given, on unscaled time, until the game quits.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameStep); n > 0 && !QuitRequested; n--)
                Step();
        }

        /// <summary>
        /// Clicks the button of that name, as a finger would: only while it is active in its
        /// hierarchy, enabled and interactable. Then runs one frame.
        /// </summary>
        public static bool Tap(string name)
        {
            Button button = Active().Where(g => g.name == name).Select(g => g.GetComponent<Button>())
                .FirstOrDefault(b => b != null && b.enabled && b.interactable);
            if (button == null)
            {
                Console.WriteLine(name + " does not respond");
                return false;
            }
            button.onClick.Invoke();
            Step();
            return true;
        }

        /// <summary>
        /// Holds a key or a button for one frame.
        /// </summary>
        public static void Key(string name)
        {
            Held.Add(name);
            Step();
        }

        /// <summary>
        /// One finger drags by the given amount for one frame.
        /// </summary>
        public static void Drag(float dx, float dy)
        {
            TouchCount = 1;
            DragDelta = new Vector2(dx, dy);
            Step();
        }

        /// <summary>
        /// Each active object that has a button, text, slider or bar: its name, "off" for a button
        /// that won't respond, the text or value.
        /// </summary>
        public static string Show()
        {
            StringBuilder s = new StringBuilder();
            foreach (GameObject g in Active())
                foreach (Component c in g.components)
                {
                    if (c is Button b)
                        s.AppendLine(g.name + (b.enabled && b.interactable ? "" : " off"));
                    else if (c is Text t && t.enabled)
                        s.AppendLine(g.name + ": " + t.text);
                    else if (c is Slider slider)
                        s.AppendLine(g.name + ": " + slider.value);
                    else if (c is Image i && i.enabled)
                        s.AppendLine(g.name + ": " + i.fillAmount.ToString("0.00"));
                }
            return s.ToString();
        }

        internal static List<GameObject> Active() { return objects.Where(g => g.activeInHierarchy).ToList(); }

        static List<MonoBehaviour> Behaviours() { return objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList(); }

        internal static IEnumerable<GameObject> Tree(GameObject g)
        {
            return new[] { g }.Concat(g.transform.children.SelectMany(t => Tree(t.gameObject)));
        }

        internal static void SyncTree(GameObject g)
        {
            foreach (MonoBehaviour b in Tree(g).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
                Sync(b);
        }

        /// <summary>
        /// Calls Awake the first time and OnEnable each time the script becomes enabled in an
        /// active hierarchy, OnDisable when it stops being so. A deactivated object's coroutines stop.
        /// </summary>
        internal static void Sync(MonoBehaviour b)
        {
            if (building || ReferenceEquals(b, null))
                return;
            bool active = b.gameObject.activeInHierarchy, live = active && b.enabled;
            if (!active)
                StopRoutines(b, null);
            if (live == b.live)
                return;
            b.live = live;
            if (live && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            Call(b, live ? "OnEnable" : "OnDisable");
        }

        static void RunStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour b in Behaviours())
                    if (b.live && !b.started)
                    {
                        b.started = any = true;
                        Call(b, "Start");
                    }
            }
        }

        static void DestroyNow(Object o)
        {
            if (o is GameObject g)
            {
                foreach (GameObject t in Tree(g))
                {
                    t.destroyed = true;
                    foreach (Component c in t.components)
                        c.destroyed = true;
                    objects.Remove(t);
                }
                SyncTree(g);
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                Sync(c as MonoBehaviour);
            }
        }

        /// <summary>
        /// Calls a script's own method by name, public or not, as Unity's messages do. An exception
        /// is printed, as in Unity's console, and the game goes on.
        /// </summary>
        internal static object Call(MonoBehaviour b, string method)
        {
            (Type, string) key = (b.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = b.GetType().GetMethod(method, Methods, null, Type.EmptyTypes, null);
            try
            {
                return m?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            Console.WriteLine(e);
        }

        /// <summary>
        /// Runs the coroutine to its first yield at once, as Unity does.
        /// </summary>
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine, method = method };
            coroutines.Add(co);
            if (routine == null || !Advance(co))
                coroutines.Remove(co);
            return co;
        }

        /// <summary>
        /// A coroutine that stops itself ends at its next yield.
        /// </summary>
        internal static void StopRoutines(MonoBehaviour owner, string method)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == owner && (method == null || c.method == method)))
                co.stopped = true;
        }

        static bool Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext() || co.stopped)
                    return false;
            }
            catch (Exception e)
            {
                Report(e);
                return false;
            }
            object wait = co.routine.Current;
            co.phase = wait is WaitForFixedUpdate ? Fixed : wait is WaitForEndOfFrame ? EndOfFrame : Frame;
            co.frame = co.phase == EndOfFrame && beforeEndOfFrame ? frame : frame + 1;
            co.time = wait is WaitForSeconds w ? Time.time + w.seconds : 0f;
            co.operation = wait as AsyncOperation;
            return true;
        }

        static void Resume(int which)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.stopped)
                    coroutines.Remove(co);
                else if (co.phase == which && co.frame <= frame && Time.time + 1e-4f >= co.time
                    && (co.operation == null || co.operation.isDone) && !Advance(co))
                    coroutines.Remove(co);
            }
        }
    }
}
