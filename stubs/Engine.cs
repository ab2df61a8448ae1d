// Stand-in for the Unity engine's player loop: loads the host's scenes, runs the scripts' Awake,
// Start, FixedUpdate, Update, LateUpdate and OnGUI and their coroutines frame by frame, keeps time,
// copies templates and destroys objects, running their OnDestroy. The host (examples/Host) and the
// tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
    /// <summary>
    /// Steps the game one frame at a time: Frame swaps in the keys pressed for this frame and
    /// finishes a pending async load. It then runs Start on awoken scripts that haven't started and
    /// as many FixedUpdate passes as game time allows. After that come Update, due coroutines,
    /// LateUpdate and OnGUI, and last the destruction of objects whose delay has run out.
    /// LoadScene, Awaken, Copy and Destroy all work on the shared objects list, and scripts are
    /// reached only by method name through Call.
    /// </summary>
    public static class Engine
    {
        public const float FixedStep = 0.02f;

        /// <summary>
        /// The build list: each scene's name and the code that builds its objects.
        /// </summary>
        public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();

        public static Action<string> SceneLoaded;
        public static Action Quit;

        public static int SceneIndex { get; private set; } = -1;
        public static string SceneName => SceneIndex >= 0 ? Scenes[SceneIndex].name : "";

        /// <summary>
        /// The GUI buttons drawn in the last OnGUI pass.
        /// </summary>
        public static int GuiButtons { get; private set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(GameObject target, float time)> doomed = new List<(GameObject, float)>();
        static AsyncOperation pendingLoad;
        static bool loading;
        static int frame;
        static double gameTime, realTime, fixedTime;

        public static IReadOnlyList<GameObject> Objects => objects;
        public static IEnumerable<KeyValuePair<string, object>> Prefs => PlayerPrefs.values;

        /// <summary>
        /// Clears every object, scene, saved preference, setting and clock, as a fresh start of the
        /// game does.
        /// </summary>
        public static void Reset()
        {
            foreach (var o in objects.ToList())
                Destroy(o);
            Scenes.Clear();
            routines.Clear();
            doomed.Clear();
            pendingLoad = null;
            SceneLoaded = null;
            Quit = null;
            SceneIndex = -1;
            frame = 0;
            gameTime = realTime = fixedTime = 0;
            Time.timeScale = 1f;
            Time.deltaTime = Time.time = Time.unscaledTime = Time.realtimeSinceStartup = 0f;
            PlayerPrefs.values.Clear();
            Input.down.Clear();
            Input.next.Clear();
            GUILayout.clicked = -1;
            QualitySettings.level = 0;
            Screen.SetResolution(1280, 720, false);
            AudioListener.volume = 1f;
            AudioListener.pause = false;
            CrossPlatformInputManager.axes.Clear();
            CrossPlatformInputManager.buttons.Clear();
            admob.Admob.Reset();
        }

        /// <summary>
        /// Presses a key (a KeyCode name or a key name such as "e") for the next frame.
        /// </summary>
        public static void Press(string key) => Input.next.Add(key.ToLowerInvariant());

        /// <summary>
        /// Clicks the Nth GUI button of the next OnGUI pass.
        /// </summary>
        public static void ClickGui(int index) => GUILayout.clicked = index;

        /// <summary>
        /// Takes a built object out of the scene as a template (a prefab) for Object.Instantiate.
        /// </summary>
        public static void Template(GameObject template)
        {
            foreach (var o in Hierarchy(template))
                objects.Remove(o);
        }

        static IEnumerable<GameObject> Hierarchy(GameObject root) =>
            new[] { root }.Concat(root.transform.children.ToList().SelectMany(c => Hierarchy(c.gameObject)));

        public static void LoadScene(int index)
        {
            pendingLoad = null;
            // Unlike Unity, where SceneManager.LoadScene completes in the next frame, the old
            // scene is torn down and the new one built and awoken at once, within the caller's own
            // frame.
            foreach (var o in objects.Where(o => o.scene != -1 && o.transform.parent == null).ToList())
                Destroy(o);
            SceneIndex = index;
            loading = true;
            try { Scenes[index].build(); }
            finally { loading = false; }
            foreach (var o in objects.Where(o => o.scene == index && o.transform.parent == null).ToList())
                Awaken(o);
            SceneLoaded?.Invoke(SceneName);
        }

        internal static AsyncOperation LoadSceneAsync(string name) =>
            pendingLoad = new AsyncOperation { scene = Scenes.FindIndex(s => s.name == name) };

        /// <summary>
        /// Runs one frame that took the given step of real time.
        /// </summary>
        public static void Frame(float step)
        {
            frame++;
            realTime += step;
            Time.unscaledTime = Time.realtimeSinceStartup = (float)realTime;
            gameTime += step * Time.timeScale;
            Time.time = (float)gameTime;
            (Input.down, Input.next) = (Input.next, Input.down);
            Input.next.Clear();

            if (pendingLoad is AsyncOperation load)
            {
                if (load.allowSceneActivation && load.progress >= 0.9f)
                {
                    LoadScene(load.scene);
                    load.isDone = true;
                }
                else
                    load.steps++;
            }

            foreach (var behaviour in Behaviours(false))
                if (behaviour.enabled && Live(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }

            Time.deltaTime = FixedStep;
            // Unity caps the fixed steps in one frame with Time.maximumDeltaTime, but no cap
            // applies here, so a frame step of 1 at time scale 1 runs 50 FixedUpdate passes.
            while (fixedTime + FixedStep <= gameTime + 1e-6)
            {
                fixedTime += FixedStep;
                Run("FixedUpdate");
            }
            Time.deltaTime = step * Time.timeScale;

            Run("Update");
            foreach (var routine in routines.ToList())
                if (!routine.done && Live(routine.owner) && frame >= routine.resumeFrame && Time.time >= routine.resumeTime)
                    Step(routine);
            routines.RemoveAll(r => r.done || !Live(r.owner));
            Run("LateUpdate");

            GUILayout.buttons = 0;
            Run("OnGUI");
            GuiButtons = GUILayout.buttons;
            GUILayout.clicked = -1;

            foreach (var (target, time) in doomed.Where(d => d.time <= Time.time).ToList())
                Destroy(target);
        }

        static bool Live(MonoBehaviour behaviour) => behaviour && behaviour.gameObject.activeInHierarchy;

        static List<MonoBehaviour> Behaviours(bool started) => objects.ToList()
            .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.awoken && b.started == started).ToList();

        static void Run(string method)
        {
            foreach (var behaviour in Behaviours(true))
                if (behaviour.enabled && Live(behaviour))
                    Call(behaviour, method);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Calls a script's own method by name, private or public, with or without the argument.
        /// </summary>
        internal static void Call(MonoBehaviour behaviour, string name, object argument = null)
        {
            var type = behaviour.GetType();
            if (!methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[(type, name)] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>
        /// Runs Awake, once, on the scripts of an active object and its active children.
        /// </summary>
        internal static void Awaken(GameObject target)
        {
            if (loading || !target.activeInHierarchy)
                return;
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (var child in target.transform.children.ToList())
                Awaken(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            routines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Stops the coroutines of objects that are no longer active.
        /// </summary>
        internal static void StopCoroutines() => routines.ForEach(r => r.done |= !Live(r.owner));

        static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutine.done = true;
                return;
            }
            coroutine.resumeFrame = frame + 1;
            // Only WaitForSeconds delays a coroutine past the next frame. Any other yielded value,
            // a nested coroutine or WaitForFixedUpdate among them, resumes one frame later,
            // whereas Unity waits for a nested coroutine to finish.
            coroutine.resumeTime = coroutine.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : float.MinValue;
        }

        internal static void Destroy(GameObject target, float delay = 0f)
        {
            if (delay > 0f)
            {
                doomed.Add((target, Time.time + delay));
                return;
            }
            // Unity's Object.Destroy defers destruction to the end of the current frame, but here
            // OnDestroy runs and the object leaves the scene at once, inside the caller's own
            // call.
            doomed.RemoveAll(d => ReferenceEquals(d.target, target));
            target.transform.parent?.children.Remove(target.transform);
            foreach (var o in Hierarchy(target))
            {
                foreach (var behaviour in o.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList())
                    Call(behaviour, "OnDestroy");
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                objects.Remove(o);
            }
        }

        /// <summary>
        /// Copies a template with its children, components and field values into the scene; fields
        /// that point inside the template point at the copy's own parts.
        /// </summary>
        internal static GameObject Copy(GameObject template)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(template, null, map);
            foreach (var component in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (var t = component.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(component) is Object value && map.TryGetValue(value, out var own))
                            field.SetValue(component, own);
            copy.name = template.name + "(Clone)";
            return copy;
        }

        static GameObject CopyTree(GameObject template, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(template.name) { tag = template.tag, layer = template.layer };
            copy.SetActive(template.activeSelf);
            map[template] = copy;
            map[template.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = template.transform.localPosition;
            copy.transform.localRotation = template.transform.localRotation;
            copy.transform.localScale = template.transform.localScale;
            foreach (var component in template.components.Where(c => !(c is Transform)))
                copy.components.Add((Component)(map[component] = component.CloneFor(copy)));
            foreach (var child in template.transform.children)
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }
    }
}
