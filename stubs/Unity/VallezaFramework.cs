// Stand-in for the VallezaFramework UI framework (and its HotFix.JsonUtil): scenes loaded from the table that
// the Player registers, views made once per scene from a prefab or blank, UI binding by path, entities by
// name, timed tasks, audio as printed lines, device storage, and the routing that ListenerFrameComponent calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace HotFix
{
    public static class JsonUtil
    {
        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}

namespace VallezaFramework
{
    [AttributeUsage(AttributeTargets.Method)]
    public class AddListenerEvent : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ViewGenerateScripts : Attribute
    {
        public ViewGenerateScripts(string path, string nameSpace, string folder)
        {
        }
    }

    // The editor's code generators: nothing at run time.
    public class BaseWindowGenerateScripts : MonoBehaviour
    {
    }

    public class ChildBaseWindowGenerateScripts : MonoBehaviour
    {
    }

    public abstract class BaseWindowTemplate : BaseWindow
    {
    }

    public abstract class SingletonBaseWindow<T> : BaseWindow
    {
    }

    public interface IHotFixAssetBundleLoadProgress
    {
        void AssetBundleLoadProgress(float progress);
    }

    // What views and scene components share: views, scenes, entities and tasks.
    public abstract class FrameMonoBehaviour : MonoBehaviour
    {
        public void ShowView(Type type)
        {
            ViewFrameComponent.Instance.ShowView(type);
        }

        public void HideView(Type type)
        {
            ViewFrameComponent.Instance.HideView(type);
        }

        public void HideAllView()
        {
            ViewFrameComponent.Instance.HideAllView();
        }

        public bool GetViewState(Type type)
        {
            return ViewFrameComponent.Instance.GetViewState(type);
        }

        public void SceneLoad(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            SceneLoadFrameComponent.Instance.SceneLoad(sceneName, mode);
        }

        public EntityItem GetEntity(string entityName)
        {
            return EntityFrameComponent.Instance.GetEntity(entityName);
        }

        public T GetEntity<T>(string entityName)
        {
            var entity = GetEntity(entityName);
            return entity ? entity.GetComponent<T>() : default;
        }

        public void DisplayEntity(bool display, string entityName)
        {
            EntityFrameComponent.Instance.DisplayEntity(display, entityName);
        }

        public bool GetEntityState(string entityName)
        {
            var entity = GetEntity(entityName);
            return entity && entity.gameObject.activeSelf;
        }

        public UniTask AddTask(string taskName, float interval, int count, Action onStart, Action onEnd, Action onUpdate)
        {
            return TaskFrameComponent.Instance.AddTask(this, taskName, interval, count, onStart, onEnd, onUpdate);
        }

        public void RemoveTask(string taskName)
        {
            TaskFrameComponent.Instance.RemoveTask(taskName);
        }
    }

    public abstract class SceneComponent : FrameMonoBehaviour
    {
        public abstract void StartComponent();

        public abstract void EndComponent();
    }

    public abstract class BaseWindow : FrameMonoBehaviour
    {
        private bool viewStarted;

        // Every time the view is shown.
        public abstract void Init();

        protected virtual void InitView()
        {
        }

        protected virtual void InitListener()
        {
        }

        public virtual void OnViewHide()
        {
        }

        public virtual void OnViewDestroy()
        {
        }

        // Once, when the view is made.
        public void ViewStartInit()
        {
            if (viewStarted) return;
            viewStarted = true;
            InitView();
            InitListener();
        }

        public void HideThisView()
        {
            HideView(GetType());
        }

        // The component (or GameObject) at that child path; a path the view lacks is made blank.
        public void BindUi<T>(ref T component, string path)
        {
            var target = transform;
            foreach (var part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                var child = target.Find(part);
                if (child == null)
                {
                    child = new GameObject(part).transform;
                    child.SetParent(target, false);
                }
                target = child;
            }
            if (typeof(T) == typeof(GameObject))
            {
                component = (T)(object)target.gameObject;
                return;
            }
            component = target.GetComponent<T>();
            if (component == null) component = (T)(object)target.gameObject.AddComponent(typeof(T));
        }

        // The T components of the children directly under path, in order.
        public void BindUi<T>(ref List<T> components, string path)
        {
            GameObject parent = null;
            BindUi(ref parent, path);
            components = parent.transform.children.Select(c => c.GetComponent<T>()).Where(c => c != null).ToList();
        }

        public void DisPlayObj(bool display, params GameObject[] objs)
        {
            foreach (var obj in objs) obj.SetActive(display);
        }

        public void DisPlayObj(bool display, params Component[] components)
        {
            foreach (var component in components) component.gameObject.SetActive(display);
        }
    }

    public abstract class ChildBaseWindow : BaseWindow
    {
        public int itemIndex;

        public void InitData(int index)
        {
            itemIndex = index;
        }

        public virtual void OnSelect()
        {
        }

        public virtual void OnUnSelect()
        {
        }
    }

    public class EntityItem : MonoBehaviour
    {
        public string entityName;

        public void AddToEntityList()
        {
            EntityFrameComponent.Instance.Register(this);
        }
    }

    public class ViewFrameComponent
    {
        private static ViewFrameComponent instance;
        private static readonly Dictionary<Type, GameObject> prefabs = new Dictionary<Type, GameObject>();
        private readonly Dictionary<Type, BaseWindow> views = new Dictionary<Type, BaseWindow>();

        public static ViewFrameComponent Instance => instance ??= new ViewFrameComponent();

        // The views made in this scene, in the order they were made.
        public IEnumerable<BaseWindow> Views => views.Values.Where(v => v);

        public static void RegisterPrefab(Type type, GameObject prefab)
        {
            prefabs[type] = prefab;
        }

        public static void Reset()
        {
            instance = null;
            prefabs.Clear();
        }

        public bool GetViewExistence(Type type)
        {
            return typeof(BaseWindow).IsAssignableFrom(type) && !type.IsAbstract;
        }

        // Made hidden the first time it is reached, from its prefab or blank.
        public BaseWindow GetView(Type type)
        {
            if (views.TryGetValue(type, out var view) && view) return view;
            GameObject go;
            if (prefabs.TryGetValue(type, out var prefab))
            {
                go = Object.Instantiate(prefab, null);
                go.name = type.Name;
                go.SetActive(false);
            }
            else
            {
                go = new GameObject(type.Name);
                go.SetActive(false);
                go.AddComponent(type);
            }
            view = (BaseWindow)go.GetComponent(type);
            views[type] = view;
            view.ViewStartInit();
            return view;
        }

        public void ShowView(Type type)
        {
            var view = GetView(type);
            if (view.gameObject.activeSelf) return;
            view.gameObject.SetActive(true);
            view.Init();
        }

        public void HideView(Type type)
        {
            if (!GetViewState(type)) return;
            views[type].gameObject.SetActive(false);
            views[type].OnViewHide();
        }

        public void HideAllView()
        {
            foreach (var type in views.Keys.ToList()) HideView(type);
        }

        public bool GetViewState(Type type)
        {
            return views.TryGetValue(type, out var view) && view && view.gameObject.activeSelf;
        }

        internal void DestroyViews()
        {
            foreach (var view in Views.ToList()) Engine.Guard(view.OnViewDestroy);
            views.Clear();
        }
    }

    public class EntityFrameComponent
    {
        private static EntityFrameComponent instance;
        private readonly Dictionary<string, EntityItem> entities = new Dictionary<string, EntityItem>();

        public static EntityFrameComponent Instance => instance ??= new EntityFrameComponent();

        public static void Reset()
        {
            instance = null;
        }

        internal void Register(EntityItem item)
        {
            entities[string.IsNullOrEmpty(item.entityName) ? item.gameObject.name : item.entityName] = item;
        }

        internal void Clear()
        {
            entities.Clear();
        }

        public EntityItem GetEntity(string entityName)
        {
            return entities.TryGetValue(entityName, out var item) && item ? item : null;
        }

        public void DisplayEntity(bool display, string entityName)
        {
            var entity = GetEntity(entityName);
            if (entity) entity.gameObject.SetActive(display);
            else Debug.LogError("no entity " + entityName);
        }
    }

    public class TaskFrameComponent
    {
        private static TaskFrameComponent instance;
        private readonly List<FrameTask> tasks = new List<FrameTask>();

        public static TaskFrameComponent Instance => instance ??= new TaskFrameComponent();

        public static void Reset()
        {
            instance = null;
        }

        private class FrameTask
        {
            public string name;
            public Object owner;
            public double interval;
            public int count;
            public int done;
            public double elapsed;
            public Action onEnd;
            public Action onUpdate;
            public TaskCompletionSource<bool> source;
        }

        public UniTask AddTask(Object owner, string taskName, float interval, int count, Action onStart, Action onEnd, Action onUpdate)
        {
            RemoveTask(taskName);
            var task = new FrameTask
            {
                name = taskName, owner = owner, interval = Math.Max(interval, Engine.FrameTime / 100), count = count,
                onEnd = onEnd, onUpdate = onUpdate, source = new TaskCompletionSource<bool>()
            };
            tasks.Add(task);
            onStart?.Invoke();
            return new UniTask(task.source.Task);
        }

        public void RemoveTask(string taskName)
        {
            tasks.RemoveAll(t => t.name == taskName);
        }

        // Each frame: the updates that are due, catching up when a frame is longer than the interval.
        internal void OnFrame()
        {
            foreach (var task in tasks.ToList())
            {
                if (!task.owner)
                {
                    tasks.Remove(task);
                    continue;
                }
                task.elapsed += Engine.FrameTime;
                while (task.elapsed + 1e-9 >= task.interval && tasks.Contains(task))
                {
                    task.elapsed -= task.interval;
                    task.done++;
                    if (task.onUpdate != null) Engine.Guard(task.onUpdate);
                    if (task.count > 0 && task.done >= task.count && tasks.Remove(task))
                    {
                        if (task.onEnd != null) Engine.Guard(task.onEnd);
                        task.source.TrySetResult(true);
                    }
                }
            }
        }
    }

    public class SceneLoadFrameComponent
    {
        private const int ProgressSteps = 5;
        private const int FramesPerStep = 10;
        private static SceneLoadFrameComponent instance;
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private string loading;
        private int progressFrame;

        public static SceneLoadFrameComponent Instance => instance ??= new SceneLoadFrameComponent();

        public bool IsLoading => loading != null;

        // The Player's scene table: what each scene holds, made in the order its components start.
        public static void RegisterScene(string sceneName, Action build)
        {
            scenes[sceneName] = build;
        }

        public static void Reset()
        {
            instance = null;
            scenes.Clear();
            ViewFrameComponent.Reset();
            EntityFrameComponent.Reset();
            TaskFrameComponent.Reset();
            Engine.OnFrame += () => TaskFrameComponent.Instance.OnFrame();
            Engine.OnFrame += () => Instance.OnFrame();
        }

        public void SceneLoad(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (loading != null) return;
            loading = sceneName;
            progressFrame = 0;
        }

        public void SceneEsc()
        {
            Engine.quit = true;
        }

        private void OnFrame()
        {
            if (loading == null) return;
            if (progressFrame < ProgressSteps * FramesPerStep)
            {
                if (progressFrame++ % FramesPerStep != 0) return;
                float progress = (float)(progressFrame / FramesPerStep) / (ProgressSteps - 1);
                foreach (var view in ViewFrameComponent.Instance.Views.Where(v => v.gameObject.activeSelf).OfType<IHotFixAssetBundleLoadProgress>().ToList())
                {
                    Engine.Guard(() => view.AssetBundleLoadProgress(progress));
                }
                return;
            }
            var sceneName = loading;
            loading = null;
            if (!scenes.TryGetValue(sceneName, out var build))
            {
                Debug.LogError("no scene " + sceneName);
                return;
            }
            var sceneComponents = DataFrameComponent.Hierarchy_GetAllObjectsInScene<SceneComponent>();
            foreach (var sceneComponent in sceneComponents) Engine.Guard(sceneComponent.EndComponent);
            ViewFrameComponent.Instance.DestroyViews();
            foreach (var root in Engine.Objects.Where(o => o.transform.parent == null).ToList()) Object.Destroy(root);
            EntityFrameComponent.Instance.Clear();
            SceneManager.SetActiveScene(sceneName);
            using (Engine.DeferAwake())
            {
                build();
            }
            foreach (var entity in DataFrameComponent.Hierarchy_GetAllObjectsInScene<EntityItem>()) entity.AddToEntityList();
            foreach (var sceneComponent in DataFrameComponent.Hierarchy_GetAllObjectsInScene<SceneComponent>()) Engine.Guard(sceneComponent.StartComponent);
        }
    }

    public class AudioFrameComponent
    {
        private static AudioFrameComponent instance;
        private string background;

        public static AudioFrameComponent Instance => instance ??= new AudioFrameComponent();

        public static void Reset()
        {
            instance = null;
        }

        public void PlayEffectAudio(AudioClip clip)
        {
            Engine.Print("♪ " + (clip ? clip.name : "(no clip)"));
        }

        public void PlayEffectAudio(string clipName)
        {
            Engine.Print("♪ " + clipName);
        }

        // The clips are missing art: silent, and 0 s long.
        public float GetEffectAudioLength(string clipName)
        {
            return 0;
        }

        public void PlayBackgroundAudio(string clipName)
        {
            background = clipName;
            Engine.Print("♪ " + clipName + " (background, looping)");
        }

        public void StopBackgroundAudio()
        {
            if (background != null) Engine.Print("♪ " + background + " (background) stopped");
            background = null;
        }
    }

    public static class DataFrameComponent
    {
        public static string TimeConversionToString(int seconds)
        {
            return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
        }

        // The device's storage folder: the setting DEVICE_STORAGE, else a folder in the user's home.
        public static string Path_DeviceStorage(bool isUrl)
        {
            var path = Environment.GetEnvironmentVariable("DEVICE_STORAGE");
            if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "GamesDeviceStorage");
            return path.TrimEnd('/');
        }

        // Every T in the current scene, inactive ones too, in the order they were made.
        public static List<T> Hierarchy_GetAllObjectsInScene<T>()
        {
            return Engine.AllComponents(true).OfType<T>().ToList();
        }
    }

    public static class FileOperationComponent
    {
        public static void SaveTextToLoad(string folder, string fileName, string text)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, fileName), text);
        }

        public static string GetTextToLoad(string folder, string fileName)
        {
            return File.ReadAllText(Path.Combine(folder, fileName));
        }
    }

    // Reaches the current scene's instance of a type (a view is made, hidden, if need be) and calls a method
    // of it by name, private ones included: what the generated ListenerFrameComponent forwards to.
    public static class ListenerRouter
    {
        public static T Invoke<T>(Type type, string methodName, params object[] args)
        {
            var result = Invoke(type, methodName, args);
            return result == null ? default : (T)result;
        }

        public static object Invoke(Type type, string methodName, params object[] args)
        {
            object target = typeof(BaseWindow).IsAssignableFrom(type)
                ? ViewFrameComponent.Instance.GetView(type)
                : Engine.AllComponents(true).FirstOrDefault(type.IsInstanceOfType);
            if (target == null)
            {
                Debug.LogError("no " + type.Name + " in the scene for " + methodName);
                return null;
            }
            MethodInfo method = null;
            for (var t = type; t != null && method == null; t = t.BaseType)
            {
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            }
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
