// Stand-in for the Unity player itself: the frame loop (Awake, OnEnable, Start, Update, LateUpdate,
// OnGUI, OnDisable, OnDestroy), coroutines, animations, destruction at the end of the frame, Instantiate,
// scenes built by name and prefabs built from the data files under Resources/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(string scene, bool additive, AsyncOperation op)> loads = new List<(string, bool, AsyncOperation)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Scenes whose root class is not named as the scene.</summary>
        public static readonly Dictionary<string, string> sceneClasses = new Dictionary<string, string>
        {
            { "Loading", "LoadingScene" },
            { "Game", "GameScene" },
        };

        /// <summary>Folders of art the game loads by path: each asset there is a blank one of that type.</summary>
        public static readonly Dictionary<string, Type> artFolders = new Dictionary<string, Type>
        {
            { "MonkeySkins", typeof(Texture2D) },
        };

        /// <summary>Raised for the main camera of each scene that is loaded (not added).</summary>
        public static event Action<Camera> sceneCameraCreated;

        public static bool quitRequested { get; internal set; }

        /// <summary>The folder that holds the game's data files (Resources/).</summary>
        public static string resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>The folder of the scenes' data files (Scenes/NAME.json, as the prefabs' under Resources/).</summary>
        public static string scenesPath = Path.Combine(AppContext.BaseDirectory, "Scenes");

        // As the player keeps a crash report, a run that ends on an exception leaves one for the next start.
        static Engine() { AppDomain.CurrentDomain.UnhandledException += (sender, e) => CrashReport.Add(e.ExceptionObject.ToString()); }

        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

        // ---------------------------------------------------------------- frame loop

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            Time.Advance();
            Input.BeginFrame();
            foreach (MonoBehaviour m in Live())
                if (!m.started && m.awoken && Running(m))
                {
                    m.started = true;
                    object r = Send(m, "Start");
                    if (r is IEnumerator e) StartCoroutine(m, e, null);
                }
            // FixedUpdate runs once per frame here, and not at all while timeScale is 0; Unity
            // runs it on its own fixed time step, which can mean no calls or several in one frame.
            if (Time.timeScale > 0) Broadcast("FixedUpdate");
            Broadcast("Update");
            ResumeCoroutines();
            RunInvokes();
            Animation.Advance();
            Broadcast("LateUpdate");
            // OnGUI gets one call a frame here; Unity calls it once per GUI event, usually several
            // times a frame.
            Broadcast("OnGUI");
            FlushDestroyed();
            RunLoads();
        }

        /// <summary>
        /// Runs frames for that many seconds of game time (30 frames a second), as fast as it can,
        /// but in real time while a web request is under way, so the network keeps pace.
        /// </summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.frameLength);
            for (int i = 0; i < frames && !quitRequested; i++)
            {
                Step();
                if (WWW.pending > 0) System.Threading.Thread.Sleep((int)(Time.frameLength * 1000));
            }
        }

        static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in roots.ToArray()) Gather(go, all);
            return all;
        }

        static void Gather(GameObject go, List<MonoBehaviour> all)
        {
            if (go.destroyed || !go.activeSelfValue) return;
            foreach (Component c in go.components)
                if (c is MonoBehaviour m && !m.destroyed) all.Add(m);
            foreach (Transform child in go.transform.children.ToArray()) Gather(child.gameObject, all);
        }

        static bool Running(MonoBehaviour m)
        {
            return m.IsAlive() && m.enabledValue && m.gameObject.activeInHierarchy;
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour m in Live())
                if (m.started && Running(m)) Send(m, message);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Calls a message method by name, as Unity does; an exception is logged and the frame goes on.</summary>
        internal static object Send(Object c, string message)
        {
            MethodInfo m = FindMethod(c.GetType(), message);
            if (m == null) return null;
            try { return m.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        // ---------------------------------------------------------------- activation

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                Activate(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfValue && go.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Activate(Component c)
        {
            if (!(c is MonoBehaviour m) || m.destroyed) return;
            if (!m.awoken)
            {
                m.awoken = true;
                Send(m, "Awake");
            }
            if (m.enabledValue && m.gameObject.activeInHierarchy && !m.destroyed) Send(m, "OnEnable");
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour m && m.awoken && !m.destroyed)
                {
                    if (m.enabledValue) Send(m, "OnDisable");
                    StopCoroutines(m, null);
                }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfValue) Deactivate(child.gameObject);
        }

        // ---------------------------------------------------------------- coroutines and invokes

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Resume(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == (object)owner && (methodName == null || co.methodName == methodName)) Finish(co);
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        static void ResumeCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (!co.owner.IsAlive() || !co.owner.gameObject.activeInHierarchy) { Finish(co); continue; }
                if (co.ready == null || co.ready()) Resume(co);
            }
        }

        static void Resume(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (!moved) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.ready = Until(y);
                return;
            }
            Finish(co);
        }

        static Func<bool> Until(object y)
        {
            int frame = Time.frameCount;
            switch (y)
            {
                case WaitForSeconds w:
                    float due = Time.time + w.seconds;
                    return () => Time.time >= due;
                case Coroutine c:
                    return () => c.done;
                case AsyncOperation a:
                    return () => a.isDone;
                case WWW www:
                    return () => www.isDone;
                default:
                    // Any other yielded value, null included, waits for the next frame; Unity
                    // resumes WaitForEndOfFrame later in the same frame and WaitForFixedUpdate
                    // after the physics step.
                    return () => Time.frameCount > frame;
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add((owner, method, Time.time + time));
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (Time.time < i.due) continue;
                invokes.Remove(i);
                if (i.owner.IsAlive()) Send(i.owner, i.method);
            }
        }

        // ---------------------------------------------------------------- destruction

        internal static void QueueDestroy(Object obj)
        {
            if (obj is GameObject || obj is Component) { if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj); }
            else obj.destroyed = true;
        }

        static void FlushDestroyed()
        {
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            // A Transform passed in falls to the last branch and is only flagged destroyed,
            // staying on its object; Unity refuses to destroy a Transform and logs an error.
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go, false);
                DestroyTree(go, true);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour m && m.awoken)
                {
                    if (m.enabledValue && m.gameObject.activeInHierarchy) Send(m, "OnDisable");
                    StopCoroutines(m, null);
                    Send(m, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // As in Unity, the whole tree gets OnDestroy before any of it is gone (a window unhooks from its buttons).
        static void DestroyTree(GameObject go, bool gone)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject, gone);
            foreach (Component c in go.components.ToArray())
            {
                if (gone) c.destroyed = true;
                else if (c is MonoBehaviour m && m.awoken) { StopCoroutines(m, null); Send(m, "OnDestroy"); }
            }
            if (gone) go.destroyed = true;
        }

        // ---------------------------------------------------------------- Instantiate

        internal static Object Copy(Object original)
        {
            if (original is Component comp)
            {
                GameObject copy = (GameObject)Copy(comp.gameObject);
                return copy.components[comp.gameObject.components.IndexOf(comp)];
            }
            if (!(original is GameObject source))
            {
                Object clone = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                return clone;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(source, null, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            root.activeSelfValue = source.activeSelfValue;
            if (root.activeInHierarchy) Activate(root);
            return root;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name) { activeSelfValue = parent == null ? false : source.activeSelfValue };
            go.layer = source.layer;
            go.tag = source.tag;
            go.isStatic = source.isStatic;
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null) go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObjectValue = go;
                if (c is Behaviour b) ((Behaviour)copy).enabledValue = b.enabledValue;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>The fields Unity serializes: public or [SerializeField], not static, const or [NonSerialized].</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType))
                        yield return f;
        }

        /// <summary>What Unity's serializer keeps: plain values, strings, engine objects, serializable classes and structs, and one-dimensional arrays and lists of them.</summary>
        static bool Serializable(Type type)
        {
            if (type.IsArray) return type.GetArrayRank() == 1 && Serializable(type.GetElementType());
            if (type.IsGenericType) return type.GetGenericTypeDefinition() == typeof(List<>) && Serializable(type.GetGenericArguments()[0]);
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || (type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && !type.IsInterface);
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (value.GetType().IsSerializable)
            {
                object copy = Activator.CreateInstance(value.GetType(), true);
                // Every field of a nested serializable object is copied, private, non-serialized
                // and readonly ones too; Unity's Instantiate copies only the fields its serializer
                // keeps.
                foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(copy, CopyValue(f.GetValue(value), map));
                return copy;
            }
            return value;
        }

        // ---------------------------------------------------------------- scenes

        internal static AsyncOperation RequestLoad(string scene, bool additive)
        {
            AsyncOperation op = new AsyncOperation();
            loads.Add((scene, additive, op));
            return op;
        }

        static void RunLoads()
        {
            while (loads.Count > 0)
            {
                var load = loads[0];
                loads.RemoveAt(0);
                LoadScene(load.scene, load.additive);
                // A queued load is built whole at the end of the frame it was asked in, so
                // LoadLevelAsync's operation is done by the next frame; Unity can spread an async
                // load over several frames.
                load.op.isDone = true;
            }
        }

        /// <summary>Builds the scene of that name: its root object with the game's class of that name and its data file if any, and, unless added, a fresh main camera.</summary>
        public static void LoadScene(string scene, bool additive)
        {
            Debug.Log("[Engine] load scene " + scene + (additive ? " (additive)" : ""));
            if (!additive)
            {
                foreach (GameObject go in roots.ToArray())
                    if (!go.keptOnLoad) DestroyNow(go);
                GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
                Camera camera = cam.AddComponent<Camera>();
                cam.AddComponent<AudioListener>();
                sceneCameraCreated?.Invoke(camera);
            }
            string file = Path.Combine(scenesPath, scene + ".json");
            JsonElement? data = File.Exists(file) ? JsonDocument.Parse(File.ReadAllText(file)).RootElement : null;
            GameObject root = Build(scene, sceneClasses.TryGetValue(scene, out string cls) ? cls : scene, data, false);
            root.SetActive(true);
        }

        /// <summary>A prefab asset: built once by name, never awake, used through Instantiate.</summary>
        internal static Object LoadAsset(string path)
        {
            if (!assets.TryGetValue(path, out Object asset))
            {
                string name = path.Substring(path.LastIndexOf('/') + 1);
                if (path.Contains('/') && artFolders.TryGetValue(path.Substring(0, path.IndexOf('/')), out Type art))
                    return assets[path] = Blank(art, name);
                string file = Path.Combine(resourcesPath, path + ".json");
                JsonElement? data = File.Exists(file) ? JsonDocument.Parse(File.ReadAllText(file)).RootElement : null;
                // A path with neither a data file nor a class of that name still yields an empty
                // GameObject (after Build's log line), and a path under an art folder always
                // yields a blank asset, so this never returns null; Unity's Resources.Load returns
                // null for a path with no asset.
                asset = Build(name, name, data, true);
                assets[path] = asset;
            }
            return asset;
        }

        /// <summary>An asset built from data in the form of the files under Resources/ (an asset bundle's main asset).</summary>
        internal static GameObject BuildAsset(string name, JsonElement data) { return Build(name, name, data, true); }

        static GameObject Build(string name, string className, JsonElement? data, bool isAsset)
        {
            GameObject root = new GameObject(name, isAsset) { activeSelfValue = false };
            Type type = GameType(className);
            if (type != null) root.AddComponent(type);
            else if (data == null) Debug.Log("[Engine] nothing named " + className + " to build");
            if (data != null) Apply(root, data.Value);
            Placeholders(root, 0);
            root.activeSelfValue = isAsset;
            return root;
        }

        static Assembly gameAssembly;

        /// <summary>A class of the game's own (the Game assembly) deriving from MonoBehaviour.</summary>
        internal static Type GameType(string name)
        {
            if (gameAssembly == null)
            {
                try { gameAssembly = Assembly.Load("Game"); } catch (IOException) { return null; }
            }
            Type t = gameAssembly.GetType(name) ?? typeof(Engine).Assembly.GetType(name) ?? typeof(Engine).Assembly.GetType("UnityEngine." + name);
            return t != null && typeof(Component).IsAssignableFrom(t) ? t : null;
        }

        // The data file: { "components": [ { "type": "X", "fields": { ... } } ], "children": [ { "name": "c", "tag": "t", "active": false, ... } ] }
        // A Component or GameObject field names a child (or the object itself), or "Resources/PATH" for a prefab.
        static void Apply(GameObject go, JsonElement data)
        {
            if (data.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
            if (data.TryGetProperty("active", out JsonElement active)) go.activeSelfValue = active.GetBoolean();
            if (data.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray())
                {
                    GameObject c = new GameObject(child.GetProperty("name").GetString()) { activeSelfValue = true };
                    c.isAsset = go.isAsset;
                    c.transform.parent = go.transform;
                    Apply(c, child);
                }
            if (data.TryGetProperty("components", out JsonElement components))
                foreach (JsonElement entry in components.EnumerateArray())
                {
                    string typeName = entry.GetProperty("type").GetString();
                    Type type = GameType(typeName) ?? throw new InvalidDataException("no component " + typeName);
                    Component c = go.GetComponent(type) ?? go.AddComponent(type);
                    if (entry.TryGetProperty("fields", out JsonElement fields)) SetFields(c, fields, go);
                }
        }

        static void SetFields(object target, JsonElement fields, GameObject go)
        {
            foreach (JsonProperty p in fields.EnumerateObject())
            {
                FieldInfo f = target.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                PropertyInfo property = f == null ? target.GetType().GetProperty(p.Name) : null;
                if (f != null) f.SetValue(target, Convert(p.Value, f.FieldType, go));
                else if (property != null) property.SetValue(target, Convert(p.Value, property.PropertyType, go));
                else throw new InvalidDataException(target.GetType().Name + " has no field " + p.Name);
            }
        }

        static object Convert(JsonElement v, Type type, GameObject go)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return v.GetString();
            if (type == typeof(bool)) return v.GetBoolean();
            if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt32());
            if (type.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), type, System.Globalization.CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
                return Blank(type, v.GetString());
            if (typeof(GameObject) == type || typeof(Component).IsAssignableFrom(type))
            {
                // "Resources/PATH" names a prefab of its own (as Resources.Load builds it), not a child.
                string name = v.GetString();
                GameObject found = name.StartsWith("Resources/") ? (GameObject)LoadAsset(name.Substring(10)) : go.name == name ? go : FindChild(go, name);
                if (found == null) return null;
                return type == typeof(GameObject) ? found : (object)(found.GetComponent(type) ?? found.AddComponent(type));
            }
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                JsonElement[] items = v.EnumerateArray().ToArray();
                Array a = Array.CreateInstance(element, items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(Convert(items[i], element, go), i);
                return a;
            }
            if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement item in v.EnumerateArray()) list.Add(Convert(item, type.GetGenericArguments()[0], go));
                return list;
            }
            object obj = Activator.CreateInstance(type, true);
            SetFields(obj, v, go);
            return obj;
        }

        /// <summary>A blank asset of that type (missing art), named as asked.</summary>
        static Object Blank(Type type, string name)
        {
            Object blank = (Object)Activator.CreateInstance(type, true);
            blank.name = name;
            if (blank is Texture t) t.width = t.height = 1024;
            return blank;
        }

        static GameObject FindChild(GameObject go, string name)
        {
            foreach (Transform child in go.transform.children)
            {
                if (child.gameObject.name == name) return child.gameObject;
                GameObject deeper = FindChild(child.gameObject, name);
                if (deeper != null) return deeper;
            }
            return null;
        }

        /// <summary>
        /// Each serialized Component or GameObject field of the game's components that is still null
        /// gets the child named as the field, or the component of that type on the same object or a
        /// parent, or else a blank placeholder: a child named as the field, carrying that type.
        /// </summary>
        static void Placeholders(GameObject go, int depth)
        {
            if (depth > 3) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c.GetType().Assembly == typeof(Engine).Assembly) continue;
                foreach (FieldInfo f in SerializedFields(c.GetType()))
                {
                    Type type = f.FieldType;
                    if (f.GetValue(c) == null && type.IsClass && type.IsSerializable && !type.IsArray && !type.IsGenericType && type != typeof(string) && !typeof(Object).IsAssignableFrom(type))
                    {
                        object inline = Activator.CreateInstance(type, true);
                        f.SetValue(c, inline);
                        InlinePlaceholders(go, inline, f.Name);
                    }
                    if (f.GetValue(c) != null || type.IsAbstract || !(type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))) continue;
                    GameObject child = FindChild(go, f.Name);
                    // A component of that type on this object or above it is the one meant (a button's
                    // own InputElement, a selector's window); one of the holder's own kind is another.
                    for (Transform up = go.transform; child == null && up != null && type != typeof(Transform) && !type.IsInstanceOfType(c); up = up.parent)
                        if (up.gameObject.GetComponent(type) != null) child = up.gameObject;
                    if (child == null)
                    {
                        child = new GameObject(f.Name) { activeSelfValue = true };
                        child.isAsset = go.isAsset;
                        child.transform.parent = go.transform;
                        if (type != typeof(GameObject) && type != typeof(Transform)) child.AddComponent(type);
                    }
                    // A field filled here is no longer null, where Unity would leave an unassigned
                    // reference null; fields on objects more than three levels below the root, and
                    // fields of abstract types, stay null as in Unity.
                    f.SetValue(c, type == typeof(GameObject) ? child : (object)(child.GetComponent(type) ?? child.AddComponent(type)));
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) Placeholders(child.gameObject, depth + 1);
        }

        /// <summary>The GameObject and Component fields of a class serialized inside a component get children named "outer.inner".</summary>
        static void InlinePlaceholders(GameObject go, object inline, string outer)
        {
            foreach (FieldInfo f in SerializedFields(inline.GetType()))
            {
                Type type = f.FieldType;
                if (f.GetValue(inline) != null || type.IsAbstract || !(type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))) continue;
                GameObject child = new GameObject(outer + "." + f.Name) { activeSelfValue = true };
                child.isAsset = go.isAsset;
                child.transform.parent = go.transform;
                f.SetValue(inline, type == typeof(GameObject) ? child : (object)(child.GetComponent(type) ?? child.AddComponent(type)));
            }
        }

        internal static List<GameObject> FindWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
                foreach (Transform t in root.GetComponentsInChildren<Transform>())
                    if (t.gameObject.tag == tag && t.gameObject.activeInHierarchy) found.Add(t.gameObject);
            return found;
        }

        internal static Camera MainCamera()
        {
            foreach (GameObject go in FindWithTag("MainCamera"))
            {
                Camera c = go.GetComponent<Camera>();
                if (c != null && c.enabled) return c;
            }
            return null;
        }

        /// <summary>The live object named so (the index-th of that name, 0 first), searched from the scene roots.</summary>
        public static GameObject Find(string name, int index = 0)
        {
            foreach (GameObject root in roots.ToArray())
                foreach (Transform t in root.GetComponentsInChildren<Transform>())
                    if (t.gameObject.name == name && t.gameObject.activeInHierarchy && index-- == 0) return t.gameObject;
            return null;
        }
    }
}
