// A stand-in for the Unity engine, which can't be had here: only the members that the game's
// scripts call, written from their calls. Engine.cs runs them as Unity would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Gives the bare name, unlike Unity, whose ToString adds the type in parentheses.
        /// </summary>
        public override string ToString() => name;

        // A destroyed object tests false, as in Unity.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// Child objects are not copied, unlike Unity, which clones the whole hierarchy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name + "(Clone)");
            foreach (var c in original.components.Skip(1)) copy.Add((Component)c.MemberwiseClone());
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            return copy;
        }

        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add(new Engine.Pending { obj = obj, t = t });
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal bool active = true;
        public int layer;

        // Unity's constructor: the object joins the scene that is being laid out or played.
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Add(new Transform());
            foreach (var t in types) Add((Component)Activator.CreateInstance(t));
            Engine.objects.Add(this);
        }

        internal void Add(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        /// <summary>
        /// Only this object's own flag changes: no OnEnable or OnDisable runs, and its children
        /// stay live and findable, unlike Unity, where they go inactive with it.
        /// </summary>
        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.active && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void StartCoroutine(System.Collections.IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// Only the parent's position is added; unlike Unity, the parent's rotation and scale play
        /// no part.
        /// </summary>
        public Vector3 position
        {
            get => parent ? parent.position + localPosition : localPosition;
            set => localPosition = parent ? value - parent.position : value;
        }

        // Keeps the world position, as Unity's SetParent does.
        public void SetParent(Transform p)
        {
            var at = position;
            parent = p;
            position = at;
        }
    }

    public class RectTransform : Component
    {
        public Vector2 anchoredPosition;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public Vector2 position { get => transform.position; set => transform.position = value; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Any live camera is taken, enabled or not, with no check for the MainCamera tag, unlike
        /// Unity.
        /// </summary>
        public static Camera main => Engine.Live<Camera>().FirstOrDefault();
        // One world unit a pixel.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, float> floats = new();
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }

    public enum KeyCode { UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, Escape }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.mouse;
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.pressed.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && Engine.mouseUp;
        // Unsmoothed, as GetAxisRaw.
        public static float GetAxis(string axisName) => GetAxisRaw(axisName);

        /// <summary>
        /// Any name but "Horizontal" reads the up and down arrows, unlike Unity, which throws for
        /// an axis that is not set up; the A, D, W and S keys are not read.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.LeftArrow, KeyCode.RightArrow)
            : Axis(KeyCode.DownArrow, KeyCode.UpArrow);

        static float Axis(KeyCode minus, KeyCode plus) => (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new();
        // The upper bound is excluded, as in Unity's integer Range.
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Physics2D
    {
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Engine.Colliders().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && Engine.Touch(c, point, radius));
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class SerializeField : Attribute { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 up => new Vector2(0, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => $"({x}, {y})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x}, {y}, {z})";
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta;
        public GameObject pointerDrag;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };
        public static void LoadScene(string sceneName) => Load(Array.FindIndex(Engine.build, b => b.name == sceneName), sceneName);
        public static void LoadScene(int sceneBuildIndex) => Load(sceneBuildIndex, sceneBuildIndex.ToString());

        // Takes effect at the frame's end.
        static void Load(int index, string scene)
        {
            if (index < 0 || index >= Engine.build.Length) Console.WriteLine($"Error: scene '{scene}' is not in the build list");
            else Engine.next = index;
        }
    }
}
