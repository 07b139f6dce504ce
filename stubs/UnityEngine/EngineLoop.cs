// Stand-in for the Unity player loop: the one class beyond Unity's own names. The start and the
// tests drive it: build scenes, run frames, register resources and animation clips, reset all.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Component> pendingActivation = new List<Component>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        // Loaded scenes in load order: a name, or name#n for a further copy of a scene already loaded.
        static readonly List<string> loadedScenes = new List<string>();
        static int sceneCopies;
        static readonly List<KeyValuePair<string, AsyncOperation>> pendingLoads = new List<KeyValuePair<string, AsyncOperation>>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<string, KeyValuePair<float, AnimationEvent[]>> clips = new Dictionary<string, KeyValuePair<float, AnimationEvent[]>>();
        static readonly List<ScheduledEvent> animationEvents = new List<ScheduledEvent>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        static readonly Assembly engineAssembly = typeof(EngineLoop).Assembly;
        static int suppress;
        static string buildingScene;
        static bool makingAssets;
        static string pendingLevel;
        static float fixedAccumulator;

        /// <summary>Exceptions that scripts threw (Unity logs them and goes on).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>The scene that objects made at run time belong to.</summary>
        public static string ActiveScene = "0";

        class ScheduledEvent
        {
            public Component player;
            public float at;
            public AnimationEvent ev;
        }

        // ---- objects ----

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            go.scene = buildingScene ?? ActiveScene;
            go.isAsset = makingAssets;
            go.wasActive = suppress == 0 && !makingAssets;
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            GameObject go = c.m_GameObject;
            if (go.isAsset) return;
            if (suppress > 0) { pendingActivation.Add(c); return; }
            if (go.activeInHierarchy) { go.wasActive = true; Activate(c); }
        }

        static void Activate(Component c)
        {
            if (c.destroyed || !c.m_GameObject.activeInHierarchy) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake", null);
            }
            if (c is Behaviour b && b.m_Enabled && !c.destroyed && c.m_GameObject.activeInHierarchy) Call(c, "OnEnable", null);
        }

        internal static void UpdateActivation(GameObject go)
        {
            if (suppress > 0 || go.isAsset) return;
            bool now = go.activeInHierarchy;
            if (now != go.wasActive)
            {
                go.wasActive = now;
                foreach (Component c in go.components.ToArray())
                {
                    if (now) Activate(c);
                    else
                    {
                        if (c is Behaviour b && b.m_Enabled && c.awoken) Call(c, "OnDisable", null);
                        if (c is MonoBehaviour mb) StopCoroutines(mb);
                    }
                }
            }
            foreach (Transform child in go.m_Transform.children.ToArray())
                UpdateActivation(child.m_GameObject);
        }

        static void Flush()
        {
            if (suppress > 0) return;
            Component[] list = pendingActivation.ToArray();
            pendingActivation.Clear();
            foreach (Component c in list)
            {
                GameObject go = c.m_GameObject;
                if (go.destroyed || go.isAsset) continue;
                if (go.activeInHierarchy) { go.wasActive = true; Activate(c); }
            }
        }

        /// <summary>Builds objects as assets (prefabs, Resources): never awake, never updated.</summary>
        public static T MakeAsset<T>(Func<T> build)
        {
            bool was = makingAssets;
            makingAssets = true;
            try { return build(); }
            finally { makingAssets = was; }
        }

        /// <summary>Components of that type on live, active objects.</summary>
        public static IEnumerable<T> Live<T>()
        {
            for (int i = 0; i < objects.Count; i++)
            {
                GameObject go = objects[i];
                if (go.destroyed || go.isAsset || !go.activeInHierarchy) continue;
                for (int j = 0; j < go.components.Count; j++)
                    if (!go.components[j].destroyed && go.components[j] is T t) yield return t;
            }
        }

        internal static void InitSerialized(Component c)
        {
            if (c.GetType().Assembly == engineAssembly) return;
            InitFields(c, 0);
        }

        static void InitFields(object target, int depth)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType(), false))
            {
                if (f.GetValue(target) != null) continue;
                object v = NewEmpty(f.FieldType, depth);
                if (v != null) f.SetValue(target, v);
            }
        }

        static object NewEmpty(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            // Nested [Serializable] objects are filled in only three levels deep here (depth 0, 1
            // and 2), while Unity's serializer goes down ten levels.
            if (depth < 3 && IsSerializableClass(t) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                object o = Activator.CreateInstance(t);
                InitFields(o, depth + 1);
                return o;
            }
            return null;
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && t.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Delegate).IsAssignableFrom(t);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (t.IsValueType) return t.Assembly == engineAssembly || t.IsDefined(typeof(SerializableAttribute), false);
            return IsSerializableClass(t);
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type, bool engineAll)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == engineAssembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (engine && engineAll) { yield return f; continue; }
                    if (engine) continue;
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializableType(f.FieldType)) yield return f;
                }
            }
        }

        // ---- instantiate ----

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation, bool place)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
            if (src == null)
            {
                Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            suppress++;
            // Inside MakeAsset the copy is an asset too: a prefab variant made from another prefab.
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone;
            try
            {
                clone = CloneTree(src, map);
                foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
                clone.name = src.name + "(Clone)";
                if (place)
                {
                    clone.m_Transform.localPosition = position;
                    clone.m_Transform.localRotation = rotation;
                }
                else
                {
                    clone.m_Transform.localPosition = src.m_Transform.position;
                    clone.m_Transform.localRotation = src.m_Transform.rotation;
                }
            }
            finally
            {
                suppress--;
            }
            Flush();
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_Active = src.m_Active;
            map[src] = go;
            map[src.m_Transform] = go.m_Transform;
            go.m_Transform.CopyLocal(src.m_Transform);
            foreach (Component c in src.components)
            {
                if (c.destroyed || c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in src.m_Transform.children)
            {
                GameObject ch = CloneTree(child.m_GameObject, map);
                ch.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.children.Add(ch.m_Transform);
            }
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType(), true))
                f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
            if (to is Component c)
            {
                if (c is MonoBehaviour mb) behaviours.Add(mb);
                pendingActivation.Add(c);
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsArray)
            {
                Array a = (Array)v;
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) list.Add(CopyValue(e, map, depth));
                return list;
            }
            // Below depth three a nested serializable object is not copied: the clone shares that
            // object with the original by reference. Unity's serializer copies ten levels deep.
            if (depth < 3 && IsSerializableClass(t) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                object copy = Activator.CreateInstance(t);
                foreach (FieldInfo f in SerializedFields(t, true))
                    f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
                return copy;
            }
            return v;
        }

        // ---- messages ----

        static MethodInfo FindMethod(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            if (methods.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.ContainsGenericParameters) { m = mi; break; }
            methods[key] = m;
            return m;
        }

        /// <summary>Calls a message on a component as Unity does: any visibility, exceptions logged.</summary>
        internal static void Call(Component c, string name, object arg)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1) args = new object[] { Convert(arg, ps[0].ParameterType) };
            try
            {
                object result = m.Invoke(c, args);
                // Here any message that returns an IEnumerator starts it as a coroutine. Unity
                // allows this for Start and for event messages, but reports an error for Update,
                // LateUpdate and FixedUpdate.
                if (result is IEnumerator e && c is MonoBehaviour mb && !c.destroyed) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex)
            {
                Report(ex.InnerException ?? ex);
            }
        }

        static object Convert(object arg, Type to)
        {
            if (arg is AnimationEvent ev && to != typeof(AnimationEvent))
            {
                if (to == typeof(string)) return ev.stringParameter;
                if (to == typeof(float)) return ev.floatParameter;
                if (to == typeof(int)) return ev.intParameter;
                return ev.objectReferenceParameter;
            }
            if (arg == null) return to.IsValueType ? Activator.CreateInstance(to) : null;
            if (to.IsInstanceOfType(arg)) return arg;
            try { return System.Convert.ChangeType(arg, to, System.Globalization.CultureInfo.InvariantCulture); }
            catch (Exception) { return to.IsValueType ? Activator.CreateInstance(to) : null; }
        }

        static void Report(Exception ex)
        {
            // Unity logs a script's exception and carries on. Here the exception is also kept in
            // Errors, so a test can check it after a frame.
            Errors.Add(ex);
            Console.WriteLine(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.m_GameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            routines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in routines)
                if (co.owner == owner || ReferenceEquals(co.owner, owner)) co.done = true;
        }

        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception ex) { Report(ex); more = false; }
            if (!more) { co.done = true; return; }
            object y = co.routine.Current;
            co.kind = 0;
            // Yielded values that none of the branches below match resume like null, on the next
            // frame's coroutine pass after Update. They get none of the waiting Unity might give
            // them.
            co.resumeFrame = Time.frameCount + 1;
            co.waitFor = null;
            if (y is WaitForSeconds w) { co.kind = 1; co.resumeAt = Time.time + w.seconds; }
            else if (y is WaitForFixedUpdate) co.kind = 2;
            else if (y is WaitForEndOfFrame) co.kind = 3;
            else if (y is Coroutine || y is AsyncOperation) { co.kind = 4; co.waitFor = y; }
            else if (y is IEnumerator nested)
            {
                co.kind = 4;
                co.waitFor = StartCoroutine(co.owner, nested);
            }
        }

        static bool Ready(Coroutine co, int phase)
        {
            if (co.kind == 2 || co.kind == 3) return co.kind == phase;
            if (phase != 0 || Time.frameCount < co.resumeFrame) return false;
            if (co.kind == 1) return Time.time >= co.resumeAt;
            if (co.kind == 4)
            {
                if (co.waitFor is Coroutine c) return c.done;
                if (co.waitFor is AsyncOperation op) return op.isDone;
                return true;
            }
            return true;
        }

        static void RunRoutines(int phase)
        {
            foreach (Coroutine co in routines.ToArray())
            {
                if (co.done) continue;
                if (co.owner == null || !co.owner.m_GameObject.activeInHierarchy) { co.done = true; continue; }
                if (Ready(co, phase)) Step(co);
            }
            routines.RemoveAll(c => c.done);
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void ProcessDestroys()
        {
            List<Object> due = new List<Object>();
            for (int i = pendingDestroy.Count - 1; i >= 0; i--)
                if (pendingDestroy[i].Value <= Time.time) { due.Insert(0, pendingDestroy[i].Key); pendingDestroy.RemoveAt(i); }
            foreach (Object o in due) DestroyNow(o);
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject go)
            {
                DisableTree(go);
                DestroyTree(go);
                Transform p = go.m_Transform.m_Parent;
                if (!ReferenceEquals(p, null)) p.children.Remove(go.m_Transform);
            }
            else if (o is Transform t) DestroyNow(t.m_GameObject);
            else if (o is Component c)
            {
                if (c is Behaviour b && b.m_Enabled && c.awoken && c.m_GameObject.activeInHierarchy) Call(c, "OnDisable", null);
                if (c.awoken) Call(c, "OnDestroy", null);
                if (c is MonoBehaviour mb) StopCoroutines(mb);
                c.destroyed = true;
                c.m_GameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DisableTree(GameObject go)
        {
            if (!go.activeInHierarchy || go.isAsset) return;
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b && b.m_Enabled && c.awoken && !c.destroyed) Call(c, "OnDisable", null);
            foreach (Transform child in go.m_Transform.children.ToArray()) DisableTree(child.m_GameObject);
        }

        static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c.awoken && !c.destroyed) Call(c, "OnDestroy", null);
                if (c is MonoBehaviour mb) StopCoroutines(mb);
                c.destroyed = true;
            }
            go.destroyed = true;
            foreach (Transform child in go.m_Transform.children.ToArray()) DestroyTree(child.m_GameObject);
        }

        // ---- scenes and resources ----

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void RegisterScene(int index, Action build) { scenes[index.ToString()] = build; }

        /// <summary>Builds a scene now: its objects wake once all of them are made, as in a loaded scene.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            string key = loadedScenes.Contains(name) ? name + "#" + (++sceneCopies) : name;
            suppress++;
            string was = buildingScene;
            buildingScene = key;
            try { build(); }
            finally { buildingScene = was; suppress--; }
            loadedScenes.Add(key);
            Flush();
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            pendingLoads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
            return op;
        }

        /// <summary>Unloads the first loaded copy of the named scene, as Unity does when a name is loaded twice.</summary>
        internal static bool UnloadScene(string name)
        {
            string key = loadedScenes.Find(k => k == name || k.StartsWith(name + "#", StringComparison.Ordinal));
            if (key == null) return false;
            loadedScenes.Remove(key);
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !go.isAsset && go.scene == key && ReferenceEquals(go.m_Transform.m_Parent, null)) DestroyNow(go);
            return true;
        }

        internal static void LoadLevel(int index) { pendingLevel = index.ToString(); }

        static void ProcessSceneLoads()
        {
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                pendingLoads.Clear();
                foreach (GameObject go in objects.ToArray())
                    if (!go.destroyed && !go.isAsset && ReferenceEquals(go.m_Transform.m_Parent, null)) DestroyNow(go);
                routines.Clear();
                pendingDestroy.Clear();
                animationEvents.Clear();
                loadedScenes.Clear();
                objects.RemoveAll(g => g.destroyed);
                behaviours.RemoveAll(b => b.destroyed);
                LoadScene(level);
            }
            KeyValuePair<string, AsyncOperation>[] loads = pendingLoads.ToArray();
            pendingLoads.Clear();
            foreach (KeyValuePair<string, AsyncOperation> load in loads)
            {
                LoadScene(load.Key);
                // An async load finishes all at once when the next frame starts, with progress
                // jumping straight to 1. Unity's LoadSceneAsync can take several frames, and its
                // progress rises along the way.
                load.Value.isDone = true;
                load.Value.progress = 1f;
            }
        }

        public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

        internal static Object LoadResource(string path, Type type)
        {
            string key = path + "|" + type.FullName;
            if (resources.TryGetValue(path, out Object found) && found != null)
            {
                if (type.IsInstanceOfType(found)) return found;
                if (found is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
                if (found is Component c && type == typeof(GameObject)) return c.m_GameObject;
            }
            if (resources.TryGetValue(key, out Object placeholder) && placeholder != null) return placeholder;
            // For a path with no registered asset, a blank asset asset of the asked type is made,
            // named after the path, and cached under path|type, so repeated loads return the same
            // object. Unity's Resources.Load returns null when nothing is at the path.
            Object blank = MakeAsset(() => Placeholder(path, type));
            resources[key] = blank;
            return blank;
        }

        static Object Placeholder(string path, Type type)
        {
            if (type == typeof(GameObject)) return new GameObject(path);
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(path);
                return type == typeof(Transform) ? go.transform : go.AddComponent(type);
            }
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = path;
            return o;
        }

        // ---- animation events ----

        /// <summary>A clip or state's length and events, as its art would give them.</summary>
        public static void RegisterClip(string name, float length, params AnimationEvent[] events)
        {
            clips[name] = new KeyValuePair<float, AnimationEvent[]>(length, events);
        }

        /// <summary>Plays a clip on a player component; returns its length (0 when unknown).</summary>
        internal static float PlayClip(Component player, string clip, float delay)
        {
            animationEvents.RemoveAll(e => ReferenceEquals(e.player, player) && e.at >= Time.time + delay);
            if (clip == null || !clips.TryGetValue(clip, out KeyValuePair<float, AnimationEvent[]> c)) return 0f;
            foreach (AnimationEvent ev in c.Value)
                animationEvents.Add(new ScheduledEvent { player = player, at = Time.time + delay + ev.time, ev = ev });
            return c.Key;
        }

        static void FireAnimationEvents()
        {
            foreach (ScheduledEvent e in animationEvents.ToArray())
            {
                if (e.at > Time.time) continue;
                animationEvents.Remove(e);
                Component p = e.player;
                if (p == null || !p.m_GameObject.activeInHierarchy || (p is Behaviour b && !b.m_Enabled)) continue;
                p.m_GameObject.SendMessage(e.ev.functionName, e.ev);
            }
        }

        // ---- the loop ----

        /// <summary>Runs one frame: fixed steps, Start/Update, coroutines, LateUpdate, visibility, end of frame.</summary>
        public static void Frame()
        {
            ProcessSceneLoads();
            // As Unity's delayed start-up (EarlyUpdate): every new script starts before this frame's fixed steps.
            foreach (MonoBehaviour mb in LiveBehaviours()) StartIfNeeded(mb);
            float dt = Time.realFrame * Time.timeScale;
            fixedAccumulator += dt;
            int steps = 0;
            while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                // This allows at most 10 fixed steps in a frame and then drops the rest of the
                // built-up time. Unity instead limits catch-up through Time.maximumDeltaTime. For
                // example, with a 0.02 s fixed step, a 0.5 s frame runs 10 steps and the other 0.3
                // s is lost.
                if (++steps > 10) { fixedAccumulator = 0f; break; }
                // Time.time is not moved forward per fixed step, so FixedUpdate sees the previous
                // frame's time. In Unity, Time.time inside FixedUpdate returns Time.fixedTime,
                // which advances by one step on each call.
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour mb in LiveBehaviours()) { StartIfNeeded(mb); if (Runs(mb)) Call(mb, "FixedUpdate", null); }
                Physics2D.Simulate(Time.fixedDeltaTime);
                RunRoutines(2);
            }
            Time.deltaTime = dt;
            Time.time += dt;
            Time.unscaledTime += Time.realFrame;
            foreach (MonoBehaviour mb in LiveBehaviours()) { StartIfNeeded(mb); if (Runs(mb)) Call(mb, "Update", null); }
            if (Time.frameCount == 0)
                foreach (MonoBehaviour mb in LiveBehaviours()) if (Runs(mb)) Call(mb, "OnApplicationFocus", true);
            RunRoutines(0);
            FireAnimationEvents();
            foreach (MonoBehaviour mb in LiveBehaviours()) if (Runs(mb) && mb.started) Call(mb, "LateUpdate", null);
            // Visibility here is tested on the renderer's transform position only. The camera's
            // viewport is widened by a tenth on each side and the camera's rotation is ignored.
            // Unity instead tests the renderer's bounds against each camera's full view, the
            // editor's scene view included.
            UpdateVisibility();
            // Unity starts a script on the frame it is enabled: one enabled during this frame's
            // Update, coroutines or LateUpdate starts before the frame ends (a WaitForEndOfFrame it
            // began in OnEnable sees its Start done).
            foreach (MonoBehaviour mb in LiveBehaviours()) StartIfNeeded(mb);
            RunRoutines(3);
            ProcessDestroys();
            Input.EndFrame();
            Time.frameCount++;
        }

        /// <summary>Runs frames for that many seconds of real time (60 frames a second).</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60f);
            for (int i = 0; i < frames; i++) Frame();
        }

        static MonoBehaviour[] LiveBehaviours() { return behaviours.ToArray(); }

        static bool Runs(MonoBehaviour mb)
        {
            // Update, FixedUpdate and LateUpdate reach only scripts that are awake, enabled and on
            // objects active in the hierarchy, as in Unity. Coroutines of a disabled script still
            // run, because RunRoutines checks only the object's active state.
            return !mb.destroyed && mb.awoken && mb.m_Enabled && !mb.m_GameObject.isAsset && mb.m_GameObject.activeInHierarchy;
        }

        static void StartIfNeeded(MonoBehaviour mb)
        {
            if (mb.started || !Runs(mb)) return;
            mb.started = true;
            Call(mb, "Start", null);
        }

        static void UpdateVisibility()
        {
            List<Camera> cams = new List<Camera>();
            foreach (Camera c in Live<Camera>()) if (c.enabled) cams.Add(c);
            foreach (Renderer r in Live<Renderer>())
            {
                bool seen = false;
                if (r.enabled)
                    foreach (Camera c in cams)
                        if (c.Sees(r.transform.position, r.gameObject.layer)) { seen = true; break; }
                if (seen == r.visible) continue;
                r.visible = seen;
                r.gameObject.SendMessage(seen ? "OnBecameVisible" : "OnBecameInvisible", null);
            }
        }

        /// <summary>Destroys everything, assets included, and clears all state between runs and tests.</summary>
        public static void Reset()
        {
            suppress = 0;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !go.isAsset && ReferenceEquals(go.m_Transform.m_Parent, null)) DestroyNow(go);
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            pendingActivation.Clear();
            routines.Clear();
            pendingDestroy.Clear();
            scenes.Clear();
            loadedScenes.Clear();
            sceneCopies = 0;
            pendingLoads.Clear();
            resources.Clear();
            clips.Clear();
            animationEvents.Clear();
            Errors.Clear();
            suppress = 0;
            buildingScene = null;
            makingAssets = false;
            pendingLevel = null;
            fixedAccumulator = 0f;
            ActiveScene = "0";
            Time.ResetState();
            Input.EndFrame();
            AudioListener.pause = false;
            AudioListener.volume = 1f;
            Physics2D.ResetState();
            ResetStandIns();
        }

        static void ResetStandIns()
        {
            PathologicalGames.PoolManager.ResetState();
            Prime31.PlayGameServices.ResetState();
            Prime31.GoogleIAB.ResetState();
            Prime31.AdMobAndroid.ResetState();
            UnityEngine.Advertisements.Advertisement.ResetState();
            Go.ResetState();
            EasyTouch.ResetState();
        }
    }

    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
        public float floatParameter;
        public int intParameter;
        public Object objectReferenceParameter;

        public AnimationEvent() { }

        public AnimationEvent(float time, string functionName)
        {
            this.time = time;
            this.functionName = functionName;
        }
    }
}
