// Stand-in for the Unity engine (UnityEngine): the host's frame loop, scenes, prefabs, resources and reset, and the object lifecycle behind them. Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        private sealed class PendingDestroy
        {
            internal Object target;
            internal float time;
        }

        private sealed class PendingInvoke
        {
            internal MonoBehaviour owner;
            internal string methodName;
            internal float time;
            internal int frame;
        }

        // Awoken, not destroyed scripts in the order they woke.
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<GameObject> s_Deferred = new List<GameObject>();
        private static readonly List<GameObject> s_Assets = new List<GameObject>();
        private static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
        private static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
        private static readonly Dictionary<int, Action> s_Scenes = new Dictionary<int, Action>();
        private static readonly List<AsyncOperation> s_PendingOps = new List<AsyncOperation>();
        private static int s_DeferDepth;
        private static int s_PendingLevel = -1;
        private static double s_FixedTime;
        private static string s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "UnityEngineStandIn");

        // True between frames and from the end-of-frame stage on: WaitForEndOfFrame then waits for the next frame.
        internal static bool EndOfFramePassed = true;

        // Exceptions thrown by scripts in messages and coroutines (also logged); the loop goes on.
        public static List<Exception> Exceptions { get; } = new List<Exception>();

        public static string PersistentDataPath
        {
            get { return s_PersistentDataPath; }
            set
            {
                s_PersistentDataPath = value;
                PlayerPrefs.Forget();
            }
        }

        // Destroys everything (with OnDisable/OnDestroy), forgets scenes, resources, timers and coroutines.
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (!go.destroyed && go.transform.parentRef is null)
                {
                    DestroyObject(go);
                }
            }
            foreach (GameObject asset in s_Assets)
            {
                var tree = new List<GameObject>();
                CollectTree(asset.transform, tree);
                foreach (GameObject go in tree)
                {
                    go.destroyed = true;
                    foreach (Component c in go.components)
                    {
                        c.destroyed = true;
                    }
                }
            }
            GameObject.all.Clear();
            s_Behaviours.Clear();
            s_Deferred.Clear();
            s_Assets.Clear();
            s_Destroys.Clear();
            s_Invokes.Clear();
            s_Scenes.Clear();
            s_PendingOps.Clear();
            Coroutines.Clear();
            Resources.assets.Clear();
            s_DeferDepth = 0;
            s_PendingLevel = -1;
            s_FixedTime = 0;
            EndOfFramePassed = true;
            Time.ResetState();
            Application.loadedLevel = 0;
            PlayerPrefs.Forget();
            RenderSettings.ResetState();
            ResetInput();
            Exceptions.Clear();
        }

        public static void RegisterScene(int buildIndex, Action build)
        {
            s_Scenes[buildIndex] = build;
        }

        // Right away: destroys what was not kept with DontDestroyOnLoad, then builds the scene.
        public static void LoadScene(int buildIndex)
        {
            Action build;
            if (!s_Scenes.TryGetValue(buildIndex, out build))
            {
                Debug.LogError("LoadLevel: no scene registered for build index " + buildIndex);
                return;
            }
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (!go.destroyed && go.transform.parentRef is null && !go.persistent)
                {
                    DestroyObject(go);
                }
            }
            Application.loadedLevel = buildIndex;
            Build(build);
        }

        // Runs a builder; Awake/OnEnable of what it creates come after it returns, as in a scene load.
        public static void Build(Action build)
        {
            s_DeferDepth++;
            try
            {
                build();
            }
            finally
            {
                s_DeferDepth--;
                if (s_DeferDepth == 0)
                {
                    GameObject[] list = s_Deferred.ToArray();
                    s_Deferred.Clear();
                    foreach (GameObject go in list)
                    {
                        go.deferred = false;
                    }
                    foreach (GameObject go in list)
                    {
                        if (go.IsLive)
                        {
                            SyncObject(go);
                        }
                    }
                }
            }
        }

        // Takes a built object (and its children) out of the scene as an asset: it gets no messages, its Instantiate copies are live.
        public static GameObject MakePrefab(GameObject go)
        {
            Transform t = go.transform;
            if (!(t.parentRef is null))
            {
                t.parentRef.children.Remove(t);
                t.parentRef = null;
            }
            var tree = new List<GameObject>();
            CollectTree(t, tree);
            foreach (GameObject g in tree)
            {
                g.isAsset = true;
                foreach (Component c in g.components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (!(mb is null))
                    {
                        Coroutines.StopAll(mb);
                        mb.enableCalled = false;
                    }
                }
            }
            GameObject.all.RemoveAll(g => g.isAsset);
            s_Behaviours.RemoveAll(b => b.gameObjectRef.isAsset);
            s_Assets.Add(go);
            return go;
        }

        // For Resources.Load(path); a GameObject becomes a prefab.
        public static void RegisterResource(string path, Object asset)
        {
            GameObject go = asset as GameObject;
            if (!(go is null) && !go.isAsset)
            {
                MakePrefab(go);
            }
            Resources.assets[path] = asset;
        }

        public static void Step(int frames = 1, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < frames; i++)
            {
                Frame(deltaTime);
            }
        }

        // Frames of 1/60 s until the given time has passed.
        public static void StepSeconds(float seconds)
        {
            Step(Math.Max(0, (int)Math.Ceiling(seconds * 60f - 0.001f)));
        }

        private static void Frame(float dt)
        {
            Time.frameCount++;
            EndOfFramePassed = false;
            Time.realtime += dt;
            Time.unscaledDeltaTime = dt;
            float delta = dt * Time.timeScale;
            Time.deltaTime = delta;
            Time.time += delta;
            s_FixedTime += delta;

            Input.BeginFrame();
            RunStarts();
            float step = Time.fixedDeltaTime;
            // This loop runs as many fixed steps as the accumulated time allows, with no cap,
            // unlike Unity, which limits the time one frame can add with Time.maximumDeltaTime. A
            // long step therefore runs FixedUpdate and Physics.Step many times in a row.
            while (step > 0f && s_FixedTime + 1e-6 >= step)
            {
                s_FixedTime -= step;
                Time.deltaTime = step;
                RunStage(t => t.FixedUpdate, true);
                Physics.Step();
            }
            Time.deltaTime = delta;

            RunStarts();
            RunStage(t => t.Update, true);
            Coroutines.RunFrame();
            RunInvokes();
            RunStage(t => t.LateUpdate, true);
            // OnGUI runs once per frame here, unlike Unity, which calls it several times per
            // frame, once for each GUI event such as layout and repaint.
            RunStage(t => t.OnGUI, false);

            EndOfFramePassed = true;
            Coroutines.RunEndOfFrame();
            RunDestroys();
            // A requested load, whether it was asked for asynchronously or not, happens whole at
            // the end of the frame. Each waiting operation then jumps straight to progress 1 and
            // isDone. In Unity, an asynchronous load can take several frames, and its progress
            // rises during them.
            if (s_PendingLevel >= 0)
            {
                int level = s_PendingLevel;
                s_PendingLevel = -1;
                LoadScene(level);
                foreach (AsyncOperation op in s_PendingOps)
                {
                    op.progress = 1f;
                    op.isDone = true;
                }
                s_PendingOps.Clear();
            }
            Input.EndFrame();
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.started || !mb.enableCalled || mb.destroyed)
                {
                    continue;
                }
                mb.started = true;
                MethodInfo start = mb.table.Start;
                if (start != null)
                {
                    IEnumerator routine = Call(mb, start, null) as IEnumerator;
                    if (routine != null)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
        }

        private static void RunStage(Func<MessageTable, MethodInfo> select, bool needsStart)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.destroyed || !mb.enableCalled || (needsStart && !mb.started))
                {
                    continue;
                }
                MethodInfo m = select(mb.table);
                if (m != null)
                {
                    Call(mb, m, null);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time)
        {
            s_Invokes.Add(new PendingInvoke { owner = owner, methodName = methodName, time = Time.time + time, frame = Time.frameCount });
        }

        private static void RunInvokes()
        {
            foreach (PendingInvoke pending in s_Invokes.ToArray())
            {
                if (pending.frame >= Time.frameCount || Time.time < pending.time)
                {
                    continue;
                }
                s_Invokes.Remove(pending);
                if (pending.owner.destroyed)
                {
                    continue;
                }
                MethodInfo m = Messages.FindNoArgs(pending.owner.GetType(), pending.methodName);
                if (m == null)
                {
                    Debug.LogError("Invoke: no method " + pending.owner.GetType().Name + "." + pending.methodName);
                    continue;
                }
                Call(pending.owner, m, null);
            }
        }

        internal static void RequestLoad(int index, AsyncOperation op)
        {
            s_PendingLevel = index;
            if (op != null)
            {
                s_PendingOps.Add(op);
            }
        }

        // ---- lifecycle ----

        // Newly made objects: messages now, or when the build in progress ends.
        internal static void Created(List<GameObject> objects)
        {
            if (s_DeferDepth > 0)
            {
                foreach (GameObject go in objects)
                {
                    go.deferred = true;
                    s_Deferred.Add(go);
                }
                return;
            }
            foreach (GameObject go in objects)
            {
                go.deferred = false;
            }
            foreach (GameObject go in objects)
            {
                if (go.IsLive)
                {
                    SyncObject(go);
                }
            }
        }

        internal static void ComponentAdded(GameObject go, Component c)
        {
            if (go.deferred || go.isAsset)
            {
                return;
            }
            if (s_DeferDepth > 0)
            {
                go.deferred = true;
                s_Deferred.Add(go);
                return;
            }
            Behaviour b = c as Behaviour;
            if (!(b is null))
            {
                Sync(b);
            }
        }

        // activeInHierarchy changed for the object and the children under it.
        internal static void ActiveChanged(GameObject root)
        {
            var tree = new List<GameObject>();
            CollectTree(root.transform, tree);
            foreach (GameObject go in tree)
            {
                if (go.destroyed)
                {
                    continue;
                }
                if (!go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is MonoBehaviour)
                        {
                            Coroutines.StopAll((MonoBehaviour)c);
                        }
                    }
                }
                SyncObject(go);
            }
        }

        private static void SyncObject(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (!(b is null))
                {
                    Sync(b);
                }
            }
        }

        // Awake the first time the object is active; OnEnable/OnDisable as active-and-enabled changes.
        internal static void Sync(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb is null || mb.destroyed || mb.gameObjectRef is null)
            {
                return;
            }
            GameObject go = mb.gameObjectRef;
            bool active = go.IsLive && go.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                s_Behaviours.Add(mb);
                if (mb.table.Awake != null)
                {
                    Call(mb, mb.table.Awake, null);
                }
                active = !mb.destroyed && go.IsLive && go.activeInHierarchy;
            }
            bool want = active && mb.awoken && mb.enabledFlag;
            if (want != mb.enableCalled)
            {
                mb.enableCalled = want;
                MethodInfo m = want ? mb.table.OnEnable : mb.table.OnDisable;
                if (m != null)
                {
                    Call(mb, m, null);
                }
            }
        }

        internal static void QueueDestroy(Object target, float t)
        {
            s_Destroys.Add(new PendingDestroy { target = target, time = Time.time + t });
        }

        private static void RunDestroys()
        {
            while (true)
            {
                var due = new List<Object>();
                s_Destroys.RemoveAll(d =>
                {
                    if (d.time > Time.time)
                    {
                        return false;
                    }
                    due.Add(d.target);
                    return true;
                });
                if (due.Count == 0)
                {
                    return;
                }
                foreach (Object target in due)
                {
                    DestroyNow(target);
                }
            }
        }

        private static void DestroyNow(Object target)
        {
            if (target.destroyed)
            {
                return;
            }
            if (target is GameObject)
            {
                DestroyObject((GameObject)target);
            }
            else if (target is Transform)
            {
                Debug.LogError("Destroy: a Transform goes only with its GameObject");
            }
            else if (target is Component)
            {
                DestroyComponent((Component)target);
            }
            else
            {
                target.destroyed = true;
            }
        }

        // OnDisable on the whole tree, then OnDestroy, then everything in it compares equal to null.
        private static void DestroyObject(GameObject root)
        {
            var tree = new List<GameObject>();
            CollectTree(root.transform, tree);
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (!(mb is null))
                    {
                        StopAndDisable(mb);
                    }
                }
            }
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (!(mb is null) && mb.awoken && mb.table.OnDestroy != null)
                    {
                        Call(mb, mb.table.OnDestroy, null);
                    }
                }
            }
            foreach (GameObject go in tree)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour)
                    {
                        Coroutines.StopAll((MonoBehaviour)c);
                    }
                }
            }
            Transform t = root.transform;
            if (!(t.parentRef is null))
            {
                t.parentRef.children.Remove(t);
                t.parentRef = null;
            }
            GameObject.all.RemoveAll(g => g.destroyed);
            s_Behaviours.RemoveAll(b => b.destroyed);
        }

        private static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (!(mb is null))
            {
                StopAndDisable(mb);
                if (mb.awoken && mb.table.OnDestroy != null)
                {
                    Call(mb, mb.table.OnDestroy, null);
                }
                s_Behaviours.Remove(mb);
            }
            c.destroyed = true;
            c.gameObjectRef.components.Remove(c);
        }

        // Stops the script's coroutines and sends OnDisable when it had OnEnable.
        private static void StopAndDisable(MonoBehaviour mb)
        {
            Coroutines.StopAll(mb);
            if (mb.enableCalled)
            {
                mb.enableCalled = false;
                if (mb.table.OnDisable != null)
                {
                    Call(mb, mb.table.OnDisable, null);
                }
            }
        }

        private static void CollectTree(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform child in t.children.ToArray())
            {
                CollectTree(child, list);
            }
        }

        // Calls a script method; an exception is logged and kept, and the caller goes on.
        internal static object Call(MonoBehaviour mb, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(mb, args);
            }
            catch (Exception e)
            {
                ReportException(e);
                return null;
            }
        }

        internal static void ReportException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Exceptions.Add(e);
            Debug.LogError(e);
        }
    }
}
