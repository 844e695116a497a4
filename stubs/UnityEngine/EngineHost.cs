// Stands in for the Unity player itself (not Unity API): the frame loop that calls Awake/OnEnable/Start/
// Update/LateUpdate/FixedUpdate/OnGUI/OnDisable/OnDestroy, coroutines, end-of-frame destroys, scene loading
// by the builders that the game's start registers, Instantiate's cloning, message delivery, and the
// host's typed commands (click, type, key, wait, show, quit) in place of a screen and a mouse.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<Object> s_destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        private static readonly List<KeyValuePair<string, AsyncOperation>> s_pendingLoads = new List<KeyValuePair<string, AsyncOperation>>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
        private static readonly Stopwatch s_clock = Stopwatch.StartNew();
        private static double s_lastFrame = -1;
        private static float s_fixedAccum;
        private static bool s_quit;
        // Above 0 while a scene builder runs: Awake/OnEnable wait until it has finished.
        internal static int s_building;
        private static int s_serial;

        internal static float RealTime { get { return (float)s_clock.Elapsed.TotalSeconds; } }

        // ---------------------------------------------------------------- contract

        // Main registers one builder per scene name; a builder creates that scene's GameObjects/components.
        public static void RegisterScene(string name, Action build)
        {
            s_scenes[name] = build;
        }

        // Loads a scene now: destroys every object not kept by DontDestroyOnLoad, then runs its builder.
        public static void LoadScene(string name)
        {
            Action build;
            if (!s_scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in s_objects.ToArray())
                if ((object)go.transform.m_parent == null && !go.m_keep && !go.m_destroyed)
                    DestroyNow(go);
            Time.s_levelLoadTime = Time.s_time;
            // As when Unity loads a scene: every object of it is made and its values set before any
            // Awake/OnEnable runs; then they run in the order the components were added.
            s_building++;
            try
            {
                build();
            }
            finally
            {
                s_building--;
            }
            if (s_building == 0)
                ActivatePending();
        }

        private static void ActivatePending()
        {
            List<Component> pending = new List<Component>();
            foreach (GameObject go in s_objects.ToArray())
                if (!go.m_destroyed && go.activeInHierarchy)
                    foreach (Component c in go.m_components)
                        if (c is MonoBehaviour && !c.m_awoken)
                            pending.Add(c);
            pending.Sort((a, b) => a.m_serial.CompareTo(b.m_serial));
            foreach (Component c in pending)
                if (!c.m_destroyed && c.m_gameObject.activeInHierarchy)
                    Activate(c);
        }

        // One frame: pending Start, Update, coroutines, LateUpdate, FixedUpdate (with trigger checks), OnGUI,
        // then end-of-frame destroys and pending scene loads.
        public static void Frame()
        {
            double now = s_clock.Elapsed.TotalSeconds;
            float dt = s_lastFrame < 0 ? 1f / 60f : (float)(now - s_lastFrame);
            s_lastFrame = now;
            if (dt > Time.maximumDeltaTime)
                dt = Time.maximumDeltaTime;
            Time.s_deltaTime = dt;
            Time.s_time += dt;
            Time.s_frameCount++;
            Input.BeginFrame();

            foreach (MonoBehaviour b in Running())
                if (b.m_enabledState && !b.m_started && !b.m_destroyed)
                {
                    b.m_started = true;
                    // A Start that returns IEnumerator is invoked like any other Start and its
                    // result is dropped, so its body never runs. Unity would run such a Start as a
                    // coroutine.
                    Call(b, "Start");
                }
            foreach (MonoBehaviour b in Running())
                if (b.m_enabledState && b.m_started && !b.m_destroyed)
                    Call(b, "Update");
            foreach (GameObject go in s_objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_components.ToArray())
                        if (c is NavMeshAgent)
                            ((NavMeshAgent)c).Step(dt);
            StepCoroutines();
            foreach (MonoBehaviour b in Running())
                if (b.m_enabledState && b.m_started && !b.m_destroyed)
                    Call(b, "LateUpdate");

            // FixedUpdate and the trigger checks run after Update and LateUpdate here. Unity runs
            // its fixed steps before Update in the frame. A frame shorter than fixedDeltaTime runs
            // no fixed step, and a long one runs several.
            s_fixedAccum += dt;
            while (s_fixedAccum >= Time.fixedDeltaTime)
            {
                s_fixedAccum -= Time.fixedDeltaTime;
                Time.s_deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour b in Running())
                    if (b.m_enabledState && b.m_started && !b.m_destroyed)
                        Call(b, "FixedUpdate");
                Physics.StepTriggers();
            }
            Time.s_deltaTime = dt;

            GUI.s_labels.Clear();
            // OnGUI is called once per frame here. Unity calls it at least twice a frame, once for
            // layout and once for repaint, and again for each input event.
            foreach (MonoBehaviour b in Running())
                if (b.m_enabledState && b.m_started && !b.m_destroyed)
                {
                    GUI.s_drawer = b.gameObject;
                    Call(b, "OnGUI");
                }

            EndOfFrame();
        }

        // Runs frames (about 60 a second, sleeping between them) for that many real seconds.
        public static void Wait(float seconds)
        {
            double end = s_clock.Elapsed.TotalSeconds + seconds;
            do
            {
                double start = s_clock.Elapsed.TotalSeconds;
                Frame();
                int ms = (int)((1.0 / 60.0 - (s_clock.Elapsed.TotalSeconds - start)) * 1000.0);
                if (ms > 0)
                    System.Threading.Thread.Sleep(ms);
            }
            while (s_clock.Elapsed.TotalSeconds < end);
        }

        // Finds an object by hierarchy path "Root/Child/Leaf"; an active match is preferred; null if none.
        public static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;
            path = path.Trim('/');
            int slash = path.IndexOf('/');
            string rootName = slash < 0 ? path : path.Substring(0, slash);
            GameObject inactive = null;
            foreach (GameObject go in s_objects.ToArray())
            {
                if ((object)go.transform.m_parent != null || go.m_destroyed || go.name != rootName)
                    continue;
                Transform t = slash < 0 ? go.transform : go.transform.Find(path.Substring(slash + 1));
                if ((object)t == null)
                    continue;
                if (t.gameObject.activeInHierarchy)
                    return t.gameObject;
                if ((object)inactive == null)
                    inactive = t.gameObject;
            }
            return inactive;
        }

        // Runs one typed command and returns what it printed.
        public static string Execute(string commandLine)
        {
            string line = (commandLine ?? "").Trim();
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line : line.Substring(0, sp);
            string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            switch (cmd)
            {
                case "":
                    return "";
                case "click":
                    {
                        // click PATH [X Y]: the pointer at that screen point in pixels (from the bottom left), else the centre
                        string[] args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        Vector2 point = new Vector2(Screen.width / 2f, Screen.height / 2f);
                        if (args.Length == 3)
                        {
                            if (!float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out point.x)
                                || !float.TryParse(args[2], NumberStyles.Float, CultureInfo.InvariantCulture, out point.y))
                                return "bad point " + rest;
                            rest = args[0];
                        }
                        GameObject go = Find(rest);
                        if ((object)go == null)
                            return "no object " + rest;
                        if (!go.activeInHierarchy)
                            return "inactive " + rest;
                        if (!ButtonEnabled(go))
                            return "disabled " + rest;
                        UICamera.currentTouchID = -1;
                        UICamera.lastTouchPosition = point;
                        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                        Frames(3);
                        return "clicked " + rest;
                    }
                case "type":
                    {
                        // The path has no spaces; the text is everything after it.
                        int sp2 = rest.IndexOf(' ');
                        string path = sp2 < 0 ? rest : rest.Substring(0, sp2);
                        string text = sp2 < 0 ? "" : rest.Substring(sp2 + 1);
                        GameObject go = Find(path);
                        if ((object)go == null)
                            return "no object " + path;
                        UIInput input = go.GetComponent<UIInput>();
                        if ((object)input != null)
                        {
                            input.text = text;
                            go.SendMessage("OnInput", text, SendMessageOptions.DontRequireReceiver);
                            go.SendMessage("OnSubmit", text, SendMessageOptions.DontRequireReceiver);
                        }
                        else if ((object)go.GetComponent<UISlider>() != null)
                        {
                            float v;
                            if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                                return "bad value " + text;
                            go.GetComponent<UISlider>().sliderValue = v;
                        }
                        else if ((object)go.GetComponent<UIPopupList>() != null)
                        {
                            // a popup list offers only its items
                            if (!go.GetComponent<UIPopupList>().items.Contains(text))
                                return "not in the list " + text;
                            go.GetComponent<UIPopupList>().selection = text;
                        }
                        else
                        {
                            UILabel label = go.GetComponent<UILabel>();
                            if ((object)label == null)
                                return "no input at " + path;
                            label.text = text;
                        }
                        Frames(3);
                        return "typed " + path;
                    }
                case "key":
                    {
                        // Keys held together are joined by '+', e.g. LeftControl+G.
                        List<KeyCode> keys = new List<KeyCode>();
                        foreach (string name in rest.Split('+'))
                        {
                            try
                            {
                                keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), name, true));
                            }
                            catch (ArgumentException)
                            {
                                return "no key " + name;
                            }
                        }
                        foreach (KeyCode key in keys)
                            Input.Press(key);
                        Frames(3);
                        return "key " + string.Join("+", keys.ConvertAll(k => k.ToString()).ToArray());
                    }
                case "wait":
                    {
                        float s;
                        if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out s))
                            return "bad seconds " + rest;
                        Wait(s);
                        return "";
                    }
                case "show":
                    return Show(rest);
                case "quit":
                    Quit();
                    return "";
                default:
                    return "unknown command " + cmd;
            }
        }

        // Reads commands one a line from input until quit or end of input, writing what each prints to output.
        // The end of input quits as `quit` does.
        public static void Run(System.IO.TextReader input, System.IO.TextWriter output)
        {
            s_quit = false;
            string line;
            while (!s_quit && (line = input.ReadLine()) != null)
            {
                string result = Execute(line);
                if (result.Length > 0)
                    output.WriteLine(result);
                output.Flush();
            }
            if (!s_quit)
                Quit();
        }

        // For tests: destroys every object (kept ones too) and forgets pending loads; registered scenes stay.
        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray())
                if ((object)go.transform.m_parent == null && !go.m_destroyed)
                    DestroyNow(go);
            s_objects.Clear();
            s_destroyQueue.Clear();
            s_coroutines.Clear();
            s_pendingLoads.Clear();
            Physics.Reset();
            Input.Reset();
            UICamera.fallThrough = null;
            s_quit = false;
        }

        // Not Unity API: marks a GameObject as a prefab (an asset): it and its children take no part in
        // the frame loop (no Awake, Start, Update...), in FindObjectsOfType or in physics, while
        // Instantiate makes live copies of it. Call it before adding the components.
        public static GameObject MakePrefab(GameObject go)
        {
            List<KeyValuePair<GameObject, bool>> before = ActivityOf(go);
            go.m_isPrefab = true;
            ApplyActivity(before);
            return go;
        }

        // Application.Quit and the `quit` command: OnApplicationQuit to every running MonoBehaviour; Run stops.
        internal static void Quit()
        {
            foreach (MonoBehaviour b in Running())
                Call(b, "OnApplicationQuit");
            s_quit = true;
        }

        // ---------------------------------------------------------------- frame loop parts

        private static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
                Frame();
        }

        // Every MonoBehaviour on an active object, in creation order.
        private static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in s_objects.ToArray())
            {
                if (go.m_destroyed || !go.activeInHierarchy)
                    continue;
                foreach (Component c in go.m_components)
                    if (c is MonoBehaviour && c.m_enabledState)
                        list.Add((MonoBehaviour)c);
            }
            return list;
        }

        private static void EndOfFrame()
        {
            while (s_destroyQueue.Count > 0)
            {
                Object[] batch = s_destroyQueue.ToArray();
                s_destroyQueue.Clear();
                foreach (Object o in batch)
                    DestroyNow(o);
            }
            while (s_pendingLoads.Count > 0)
            {
                KeyValuePair<string, AsyncOperation> load = s_pendingLoads[0];
                s_pendingLoads.RemoveAt(0);
                LoadScene(load.Key);
                if (s_scenes.ContainsKey(load.Key))
                    load.Value.m_isDone = true;
            }
        }

        internal static AsyncOperation QueueLoad(string name)
        {
            AsyncOperation op = new AsyncOperation();
            s_pendingLoads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
            return op;
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_destroyed)
                return;
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                List<GameObject> tree = Subtree(go);
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_components.ToArray())
                        Deactivate(c);
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_components.ToArray())
                        if (c.m_awoken && !c.m_destroyed)
                            Call(c, "OnDestroy");
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_components)
                        c.m_destroyed = true;
                    g.m_destroyed = true;
                }
                if ((object)go.transform.m_parent != null)
                    go.transform.m_parent.m_children.Remove(go.transform);
                s_objects.RemoveAll(g => g.m_destroyed);
                return;
            }
            Component comp = obj as Component;
            if ((object)comp != null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Destroying the transform component is not allowed.");
                    return;
                }
                Deactivate(comp);
                if (comp.m_awoken)
                    Call(comp, "OnDestroy");
                comp.m_destroyed = true;
                if ((object)comp.m_gameObject != null)
                    comp.m_gameObject.m_components.Remove(comp);
                return;
            }
            obj.m_destroyed = true;
        }

        // ---------------------------------------------------------------- activation

        internal static List<GameObject> Subtree(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            AddSubtree(root.transform, list);
            return list;
        }

        private static void AddSubtree(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform c in t.m_children.ToArray())
                AddSubtree(c, list);
        }

        internal static List<KeyValuePair<GameObject, bool>> ActivityOf(GameObject go)
        {
            List<KeyValuePair<GameObject, bool>> list = new List<KeyValuePair<GameObject, bool>>();
            foreach (GameObject g in Subtree(go))
                list.Add(new KeyValuePair<GameObject, bool>(g, g.activeInHierarchy));
            return list;
        }

        internal static void ApplyActivity(List<KeyValuePair<GameObject, bool>> before)
        {
            foreach (KeyValuePair<GameObject, bool> e in before)
            {
                GameObject g = e.Key;
                if (g.m_destroyed)
                    continue;
                bool now = g.activeInHierarchy;
                if (now == e.Value)
                    continue;
                foreach (Component c in g.m_components.ToArray())
                {
                    if (now && g.activeInHierarchy && s_building == 0)
                        Activate(c);
                    else if (!now)
                        Deactivate(c);
                }
            }
        }

        internal static Component CreateComponent(Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
                throw new ArgumentException("Can't add component of type " + type);
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                c = (Component)FormatterServices.GetUninitializedObject(type);
            }
            c.m_serial = ++s_serial;
            return c;
        }

        // Awake (once), then OnEnable if the component is enabled and its object active.
        internal static void Activate(Component c)
        {
            if (!(c is MonoBehaviour) || c.m_destroyed)
                return;
            if (!c.m_awoken)
            {
                c.m_awoken = true;
                Call(c, "Awake");
            }
            if (!c.m_destroyed && c.m_gameObject.activeInHierarchy)
                RefreshEnabled((Behaviour)c);
        }

        internal static void Deactivate(Component c)
        {
            if (c.m_enabledState)
            {
                c.m_enabledState = false;
                StopCoroutines(c);
                Call(c, "OnDisable");
            }
        }

        internal static void RefreshEnabled(Behaviour b)
        {
            if (!(b is MonoBehaviour) || !b.m_awoken)
                return;
            bool should = b.m_enabled && !b.m_destroyed && b.m_gameObject.activeInHierarchy;
            if (should && !b.m_enabledState)
            {
                b.m_enabledState = true;
                Call(b, "OnEnable");
            }
            else if (!should && b.m_enabledState)
            {
                b.m_enabledState = false;
                Call(b, "OnDisable");
            }
        }

        // ---------------------------------------------------------------- messages

        // The instance methods of that name with no or one parameter, public or not, most derived first.
        private static MethodInfo[] Methods(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!s_methodCache.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo[]>();
                s_methodCache[type] = byName;
            }
            MethodInfo[] found;
            if (byName.TryGetValue(name, out found))
                return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                        list.Add(m);
            found = list.ToArray();
            byName[name] = found;
            return found;
        }

        internal static MethodInfo FindMessage(Type type, string name, object value, bool hasValue)
        {
            MethodInfo[] ms = Methods(type, name);
            if (hasValue)
            {
                foreach (MethodInfo m in ms)
                    if (m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                        return m;
            }
            foreach (MethodInfo m in ms)
                if (m.GetParameters().Length == 0)
                    return m;
            if (!hasValue)
                foreach (MethodInfo m in ms)
                    if (m.GetParameters().Length == 1)
                        return m;
            return null;
        }

        private static void Invoke(Component c, MethodInfo m, object value)
        {
            object[] args = null;
            if (m.GetParameters().Length == 1)
            {
                Type pt = m.GetParameters()[0].ParameterType;
                if (value == null && pt.IsValueType)
                    value = Activator.CreateInstance(pt);
                args = new object[] { value };
            }
            try
            {
                m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        private static void Call(Component c, string name)
        {
            MethodInfo[] ms = Methods(c.GetType(), name);
            foreach (MethodInfo m in ms)
                if (m.GetParameters().Length == 0)
                {
                    Invoke(c, m, null);
                    return;
                }
        }

        // SendMessage to one object: every MonoBehaviour with that method gets it; true if any had it.
        internal static bool Deliver(GameObject go, string name, object value, bool hasValue)
        {
            if (go.m_destroyed || !go.activeInHierarchy)
                return false;
            bool received = false;
            foreach (Component c in go.m_components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_destroyed)
                    continue;
                MethodInfo m = FindMessage(c.GetType(), name, value, hasValue);
                if (m == null)
                    continue;
                received = true;
                Invoke(c, m, value);
            }
            return received;
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                return null;
            Coroutine c = new Coroutine();
            c.m_routine = routine;
            c.m_owner = owner;
            s_coroutines.Add(c);
            Advance(c);
            c.m_startFrame = Time.s_frameCount;
            return c;
        }

        private static void Advance(Coroutine c)
        {
            try
            {
                if (c.m_routine.MoveNext())
                {
                    c.m_wait = c.m_routine.Current;
                    IEnumerator nested = c.m_wait as IEnumerator;
                    if (nested != null)
                        c.m_wait = StartCoroutine(c.m_owner, nested);
                }
                else
                    c.m_done = true;
            }
            catch (Exception e)
            {
                c.m_done = true;
                Debug.LogException(e);
            }
        }

        private static void StepCoroutines()
        {
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (c.m_done || c.m_startFrame == Time.s_frameCount)
                    continue;
                if (c.m_owner == null || !c.m_owner.gameObject.activeInHierarchy)
                {
                    c.m_done = true;
                    continue;
                }
                object w = c.m_wait;
                if (w is AsyncOperation && !((AsyncOperation)w).isDone)
                    continue;
                if (w is Coroutine && !((Coroutine)w).m_done)
                    continue;
                Advance(c);
            }
            s_coroutines.RemoveAll(c => c.m_done);
        }

        private static void StopCoroutines(Component owner)
        {
            foreach (Coroutine c in s_coroutines)
                if ((object)c.m_owner == (object)owner)
                    c.m_done = true;
        }

        // ---------------------------------------------------------------- Instantiate

        private sealed class RefEq : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }

        // Clones the hierarchy with its components' field values; references that point inside the
        // original hierarchy point at the clone's objects. The clone's Awake/OnEnable run when it is ready.
        internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if ((object)original == null || original.m_destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            Component srcComp = original as Component;
            GameObject src = (object)srcComp != null ? srcComp.gameObject : original as GameObject;
            if ((object)src == null)
            {
                Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(new RefEq());
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(src, map, pairs);
            root.name = src.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs)
                CopyFields(p.Key, p.Value, p.Key.GetType(), map);
            if (place)
            {
                root.transform.localPosition = position;
                root.transform.localRotation = rotation;
            }
            else
            {
                root.transform.localPosition = src.transform.position;
                root.transform.localRotation = src.transform.rotation;
            }
            root.transform.localScale = src.transform.lossyScale;
            root.SetActive(src.m_activeSelf);
            return (object)srcComp != null ? (Object)map[srcComp] : root;
        }

        private static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject g = new GameObject(src.name, false);
            g.layer = src.layer;
            g.tag = src.tag;
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed)
                    continue;
                Component n = CreateComponent(c.GetType());
                n.m_gameObject = g;
                if (c is Behaviour)
                    ((Behaviour)n).m_enabled = ((Behaviour)c).m_enabled;
                g.m_components.Add(n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in src.transform.m_children)
            {
                if (child.m_gameObject.m_destroyed)
                    continue;
                GameObject cg = CloneTree(child.m_gameObject, map, pairs);
                cg.m_activeSelf = child.m_gameObject.m_activeSelf;
                cg.transform.m_parent = g.transform;
                g.transform.m_children.Add(cg.transform);
            }
            return g;
        }

        private static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields are copied as well. Unity's Instantiate carries only public
                    // fields and fields marked [SerializeField], so other fields keep the values
                    // their constructor gave them.
                    if (f.IsNotSerialized)
                        continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), f.GetValue(dst), map));
                }
        }

        // What Unity's serialisation carries into a clone: values, strings, arrays and lists (copied),
        // the project's [Serializable] classes (copied), engine objects (remapped into the clone).
        // Anything else is not serialised, so the clone keeps what its own constructor gave it.
        private static object CopyValue(object v, object current, Dictionary<object, object> map)
        {
            if (v == null)
                return null;
            object mapped;
            if (v is Object)
                return map.TryGetValue(v, out mapped) ? mapped : v;
            Type t = v.GetType();
            if (t.IsValueType || v is string)
                return v;
            if (map.TryGetValue(v, out mapped))
                return mapped;
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                Array a = (Array)v;
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = n;
                for (int i = 0; i < a.Length; i++)
                    n.SetValue(CopyValue(a.GetValue(i), null, map), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                map[v] = n;
                foreach (object e in (IList)v)
                    n.Add(CopyValue(e, null, map));
                return n;
            }
            if (t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly
                && (t.Namespace == null || !t.Namespace.StartsWith("System")))
            {
                object n;
                try
                {
                    n = Activator.CreateInstance(t, true);
                }
                catch (MissingMethodException)
                {
                    n = FormatterServices.GetUninitializedObject(t);
                }
                map[v] = n;
                CopyFields(v, n, t, map);
                return n;
            }
            return current;
        }

        // ---------------------------------------------------------------- show

        private static bool ButtonEnabled(GameObject go)
        {
            UIButton b = go.GetComponent<UIButton>();
            if ((object)b != null && !b.isEnabled)
                return false;
            UIImageButton ib = go.GetComponent<UIImageButton>();
            if ((object)ib != null && !ib.isEnabled)
                return false;
            return true;
        }

        private static string Show(string path)
        {
            StringBuilder sb = new StringBuilder();
            if (path.Length > 0)
            {
                GameObject go = Find(path);
                if ((object)go == null)
                    return "no object " + path;
                Transform parent = go.transform.m_parent;
                ShowTree(go, (object)parent == null ? "" : PathOf(parent.gameObject) + "/", sb);
            }
            else
            {
                foreach (GameObject go in s_objects.ToArray())
                    if ((object)go.transform.m_parent == null && !go.m_destroyed)
                        ShowTree(go, "", sb);
            }
            return sb.ToString().TrimEnd('\n');
        }

        private static string PathOf(GameObject go)
        {
            Transform p = go.transform.m_parent;
            return (object)p == null ? go.name : PathOf(p.gameObject) + "/" + go.name;
        }

        private static void ShowTree(GameObject go, string prefix, StringBuilder sb)
        {
            if (!go.activeInHierarchy)
                return;
            string path = prefix + go.name;
            sb.Append(path);
            // the size a widget or a UI root is drawn at, where it isn't 1
            Vector3 scale = go.transform.localScale;
            if (scale != Vector3.one)
                sb.Append(string.Format(CultureInfo.InvariantCulture, " scale={0:0.###}x{1:0.###}", scale.x, scale.y));
            foreach (Component c in go.m_components)
            {
                if (c is UILabel && ((UILabel)c).enabled)
                    sb.Append(" label=\"").Append(((UILabel)c).text).Append('"');
                else if (c is UISprite && ((UISprite)c).enabled)
                    sb.Append(" sprite=").Append(((UISprite)c).spriteName);
                else if (c is UIInput)
                    sb.Append(" input=\"").Append(((UIInput)c).text).Append('"');
                else if (c is UIButton)
                    sb.Append(((UIButton)c).isEnabled ? " button=enabled" : " button=disabled");
                else if (c is UIImageButton)
                    sb.Append(((UIImageButton)c).isEnabled ? " button=enabled" : " button=disabled");
                else if (c is UISlider)
                    sb.Append(" slider=").Append(((UISlider)c).sliderValue.ToString(CultureInfo.InvariantCulture));
                else if (c is UIPopupList)
                    sb.Append(" selection=\"").Append(((UIPopupList)c).selection).Append('"');
            }
            foreach (KeyValuePair<GameObject, string> label in GUI.s_labels)
                if (label.Key == go)
                    sb.Append(" gui=\"").Append(label.Value).Append('"');
            sb.Append('\n');
            foreach (Transform child in go.transform.m_children.ToArray())
                ShowTree(child.gameObject, path + "/", sb);
        }
    }
}
