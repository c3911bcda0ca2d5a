// Stand-in for Unity's engine core (UnityEngine): objects, the hierarchy, components and their messages,
// small value types, Debug, Random and JsonUtility. Only what the scripts and the Player use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        internal bool destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && !this;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<object, object>();
            GameObject clone;
            using (Engine.DeferAwake())
            {
                clone = Clone(source, parent, map);
                clone.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                {
                    if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
                }
            }
            return original is Component ? (T)map[original] : (T)(Object)clone;
        }

        private static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var clone = new GameObject(source.name);
            clone.activeSelf = source.activeSelf;
            clone.transform.SetParent(parent, false);
            map[source] = clone;
            foreach (var component in source.components)
            {
                var copy = component is Transform ? clone.transform : clone.AddComponent(component.GetType());
                map[component] = copy;
            }
            var t = clone.transform;
            t.localPosition = source.transform.localPosition;
            t.localEulerAngles = source.transform.localEulerAngles;
            t.localScale = source.transform.localScale;
            foreach (var child in source.transform.children)
            {
                Clone(child.gameObject, t, map);
            }
            return clone;
        }

        /// <summary>
        /// Copies only public or [SerializeField] fields whose type is a value type, string or an
        /// engine Object, remapping references into the copied hierarchy. Lists, arrays and nested
        /// serializable classes keep the clone's defaults, while Unity would copy them.
        /// </summary>
        private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (var type = from.GetType(); type != null && type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
                    var ft = field.FieldType;
                    if (!(ft.IsValueType || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft))) continue;
                    var value = field.GetValue(from);
                    if (value != null && map.TryGetValue(value, out var mapped)) value = mapped;
                    field.SetValue(to, value);
                }
            }
        }

        /// <summary>
        /// Tears the object down at once, sending OnDestroy, marking it destroyed and detaching it
        /// before returning. Unity defers destruction until after the current Update loop, so code
        /// after the call still finds the object there but not here.
        /// </summary>
        public static void Destroy(GameObject go)
        {
            if (!go) return;
            foreach (var child in go.transform.children.ToList())
            {
                Destroy(child.gameObject);
            }
            foreach (var component in go.components.ToList())
            {
                Engine.SendMessage(component, "OnDestroy");
                component.destroyed = true;
            }
            go.transform.SetParent(null, false);
            go.destroyed = true;
            Engine.objects.Remove(go);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.AllComponents(true).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Track(this);
        }

        public GameObject gameObject => this;

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating only clears the flag and sends no OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (value && activeInHierarchy) Engine.AwakeAll(this);
        }

        public T GetComponent<T>()
        {
            if (typeof(T) == typeof(GameObject)) return (T)(object)this;
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (var require in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (GetComponent(require.m_Type0) == null) AddComponent(require.m_Type0);
            }
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && !Engine.awakeDeferred) Engine.Awake(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Searches inactive children too; Unity's call without includeInactive skips components on
        /// inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            var own = gameObject.GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                var found = child.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Quaternion localRotation
        {
            get { return new Quaternion(localEulerAngles); }
            set { localEulerAngles = value.euler; }
        }

        /// <summary>
        /// Adds the parent's position to the local one, leaving out the parent's rotation and
        /// scale, which Unity applies. A child at local (1, 0, 0) under a parent at (5, 0, 0)
        /// turned 90° about y is at (6, 0, 0) here but at (5, 0, -1) in Unity.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 eulerAngles
        {
            get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
            set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var world = position;
            var worldEuler = eulerAngles;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
                eulerAngles = worldEuler;
            }
            if (gameObject.activeInHierarchy) Engine.AwakeAll(gameObject);
        }

        /// <summary>
        /// Adds the angles to the Euler values; Unity's Rotate composes rotations in local space,
        /// which differs once more than one axis turns.
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            localEulerAngles += eulers;
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (var part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                current = current.children.FirstOrDefault(c => c.gameObject.name == part);
                if (current == null) return null;
            }
            return current;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        internal Vector3 euler;

        internal Quaternion(Vector3 euler)
        {
            this.euler = euler;
        }

        public static Quaternion identity => new Quaternion(Vector3.zero);
    }

    public struct Rect
    {
        public float width { get; set; }
        public float height { get; set; }

        /// <summary>
        /// x and y are dropped; Unity's Rect keeps them as its position.
        /// </summary>
        public Rect(float x, float y, float width, float height)
        {
            this.width = width;
            this.height = height;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0} x {1})", width, height);
        }
    }

    public class RectTransform : Component
    {
        public Rect rect { get; set; }
    }

    public class Camera : Behaviour
    {
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class Material : Object
    {
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public enum ParticleSystemScalingMode
    {
        Hierarchy,
        Local,
        Shape
    }

    public class ParticleSystem : Component
    {
        public ParticleSystemScalingMode scalingMode { get; set; } = ParticleSystemScalingMode.Local;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print(Convert.ToString(message, CultureInfo.InvariantCulture));
        }

        public static void LogError(object message)
        {
            Engine.Print("error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Engine.Print("exception: " + exception.GetBaseException().GetType().Name + ": " + exception.GetBaseException().Message);
        }
    }

    public static class Random
    {
        internal static System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    /// <summary>
    /// Json.NET does the work here, so dictionaries, top-level arrays and nested classes without
    /// [Serializable] are read and written, whereas Unity's JsonUtility skips or rejects them.
    /// </summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsResolver()
        };

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        // Unity serializes public fields and [SerializeField] ones, not properties.
        private class FieldsResolver : Newtonsoft.Json.Serialization.DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return objectType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => f.IsPublic || f.GetCustomAttribute<SerializeField>() != null).Cast<MemberInfo>().ToList();
            }

            protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                return property;
            }
        }
    }
}
