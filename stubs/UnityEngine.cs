// Plain stand-in of the Unity engine: only what the game's scripts, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal virtual bool destroyed { get { return false; } }
        static bool IsNull(Object o) { return o is null || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public static T FindObjectOfType<T>() where T : Object { return GameObject.Active().OfType<T>().FirstOrDefault(); }
        /// <summary>
        /// Only a GameObject original works here, and the copy keeps the same name; Unity copies
        /// any Object and appends "(Clone)" to the name.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = (original as GameObject).Clone(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal bool removed;
        internal override bool destroyed { get { return removed; } }
        internal List<Component> components = new List<Component>();
        public Transform transform { get; private set; }
        public int layer;
        public bool activeSelf { get; private set; }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            activeSelf = true;
            all.Add(this);
            transform = new Transform { gameObject = this };
            this.components.Add(transform);
            foreach (var type in components) AddComponent(type);
        }

        internal static IEnumerable<Component> Active() { return all.Where(o => o.activeInHierarchy).SelectMany(o => o.components); }
        IEnumerable<GameObject> Tree() { return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree())); }

        public Component AddComponent(Type type) { return Attach((Component)Activator.CreateInstance(type)); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour) behaviour.SetEnabled(true);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Tree().Where(o => includeInactive || o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }

        public void SetActive(bool value)
        {
            var was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Notify(!was);
        }

        void Notify(bool enabled)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.SetEnabled(enabled);
            foreach (var child in transform.children.ToList()) if (child.gameObject.activeSelf) child.gameObject.Notify(enabled);
        }

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(name) { layer = layer, activeSelf = false };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            foreach (var component in components.Where(c => !(c is Transform))) copy.Attach(component.Copy());
            foreach (var child in transform.children.ToList()) child.gameObject.Clone(copy.transform);
            copy.SetActive(activeSelf);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        internal override bool destroyed { get { return gameObject.destroyed; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        /// <summary>
        /// Fields are copied shallowly, so references to objects in the original hierarchy still
        /// point there; Unity's Instantiate remaps them to the matching objects in the copy.
        /// </summary>
        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class MonoBehaviour : Component
    {
        bool awoken, started;

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }

        internal void SetEnabled(bool enabled)
        {
            if (enabled && !awoken)
            {
                awoken = true;
                Send("Awake");
            }
            Send(enabled ? "OnEnable" : "OnDisable");
        }

        internal void RunStart()
        {
            if (started) return;
            started = true;
            Send("Start");
        }

        internal void Send(string message)
        {
            for (var type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method != null)
                {
                    method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    public static class Engine
    {
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.unscaledTime += deltaTime;
            Time.realtimeSinceStartup += deltaTime;
            var behaviours = GameObject.Active().OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours) if (behaviour.gameObject.activeInHierarchy) behaviour.RunStart();
            foreach (var behaviour in behaviours) if (behaviour.gameObject.activeInHierarchy) behaviour.Send("Update");
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        public Quaternion rotation;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get; private set; }
        public Vector3 position
        {
            // Parent rotation and scale are ignored, and world position is just the parent's plus
            // the local offset; Unity applies the parent's full transform.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void SetParent(Transform newParent)
        {
            var world = position;
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (newParent != null) newParent.children.Add(this);
            position = world;
        }

        public void Translate(Vector3 translation) { position += rotation * translation; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
        public static Vector3 operator *(float f, Vector3 v) { return v * f; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity { get { return new Quaternion(); } }
        static float Wrap(float angle) { return (angle % 360 + 360) % 360; }
        public static Quaternion Euler(Vector3 angles) { return new Quaternion { eulerAngles = new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z)) }; }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var a = q.eulerAngles * (MathF.PI / 180);
            v = new Vector3(v.x * MathF.Cos(a.z) - v.y * MathF.Sin(a.z), v.x * MathF.Sin(a.z) + v.y * MathF.Cos(a.z), v.z);
            v = new Vector3(v.x, v.y * MathF.Cos(a.x) - v.z * MathF.Sin(a.x), v.y * MathF.Sin(a.x) + v.z * MathF.Cos(a.x));
            return new Vector3(v.x * MathF.Cos(a.y) + v.z * MathF.Sin(a.y), v.y, v.z * MathF.Cos(a.y) - v.x * MathF.Sin(a.y));
        }
    }

    public static class Mathf
    {
        public static float Sin(float f) { return MathF.Sin(f); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        /// <summary>
        /// Advances only by the step passed to Engine.Step, whereas in Unity it follows wall-clock
        /// time.
        /// </summary>
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message, Object context) { Console.Error.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory only and are lost when the process ends, unlike Unity, which saves
        /// them to disk.
        /// </summary>
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) { return ints.TryGetValue(key, out var value) ? value : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
        /// <summary>
        /// A fixed mapping of two names; Unity reads layer names from the project's settings.
        /// </summary>
        public static int NameToLayer(string layerName) { return layerName == "Water" ? 4 : layerName == "Default" ? 0 : -1; }
    }

    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>
        /// Only BoxColliders are tested. A box that contains the origin is reported with the origin
        /// as its point, whereas Unity skips colliders the ray starts inside.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            var hits = new List<RaycastHit>();
            foreach (var box in GameObject.Active().OfType<BoxCollider>())
            {
                if ((layerMask & 1 << box.gameObject.layer) == 0 || box.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore) continue;
                Vector3 min = box.min, max = box.max;
                float enter = 0, exit = maxDistance;
                if (Slab(origin.x, direction.x, min.x, max.x, ref enter, ref exit) && Slab(origin.y, direction.y, min.y, max.y, ref enter, ref exit) && Slab(origin.z, direction.z, min.z, max.z, ref enter, ref exit))
                    hits.Add(new RaycastHit { point = origin + direction * enter, collider = box });
            }
            return hits.ToArray();
        }

        static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
        {
            if (direction == 0) return origin >= min && origin <= max;
            float a = (min - origin) / direction, b = (max - origin) / direction;
            enter = Math.Max(enter, Math.Min(a, b));
            exit = Math.Min(exit, Math.Max(a, b));
            return enter <= exit;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        /// <summary>
        /// Bounds ignore the object's rotation and scale, unlike Unity.
        /// </summary>
        internal Vector3 min { get { return transform.position + center - size * 0.5f; } }
        internal Vector3 max { get { return transform.position + center + size * 0.5f; } }
    }

    public class CharacterController : Component
    {
        /// <summary>
        /// Only a downward move is checked, and only against the tops of non-trigger boxes. There
        /// are no side collisions and no returned CollisionFlags, unlike Unity's
        /// CharacterController.
        /// </summary>
        public void Move(Vector3 motion)
        {
            var to = transform.position + motion;
            if (motion.y < 0)
                foreach (var box in GameObject.Active().OfType<BoxCollider>().Where(b => !b.isTrigger))
                {
                    Vector3 min = box.min, max = box.max;
                    if (to.x >= min.x && to.x <= max.x && to.z >= min.z && to.z <= max.z && max.y <= transform.position.y && max.y > to.y) to.y = max.y;
                }
            transform.position = to;
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        bool ownMaterial;
        public Material material
        {
            get
            {
                if (!ownMaterial) sharedMaterial = new Material(sharedMaterial);
                ownMaterial = true;
                return sharedMaterial;
            }
        }
    }

    public class Material
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { color = source.color; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
        public static Color magenta { get { return new Color(1, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1); } }
    }

    public class ParticleSystem : Component
    {
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play and Stop only flip isPlaying, nothing is emitted, and withChildren is ignored,
        /// whereas Unity applies it to child systems.
        /// </summary>
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop(bool withChildren) { isPlaying = false; }
    }

    public class Collision { }
    public class ControllerColliderHit { }
    public class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public class SerializeField : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() { return active; }

        /// <summary>
        /// Takes effect at once and destroys every object; Unity completes a load on the next frame
        /// and keeps objects marked DontDestroyOnLoad.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var gameObject in GameObject.all) gameObject.removed = true;
            GameObject.all.Clear();
            active = new Scene { name = sceneName };
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.UI { }
namespace UnityEngine.Serialization { }
