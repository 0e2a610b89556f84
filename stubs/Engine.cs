// A stand-in for the Unity engine's part in running the scripts: frames, input, a plain 2D physics
// (gravity, landing, trigger enters), coroutines, Destroy and scene loading. No rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new();
        public static (string name, Action layout)[] build;
        internal static int scene = -1, next = -1;
        public static bool quit;

        // The player's input, set by the starting program and read by Input on the next frame.
        public static readonly HashSet<KeyCode> held = new();
        public static Vector3 mouse;
        public static bool mouseHeld;
        internal static HashSet<KeyCode> pressed = new(), before = new();
        internal static bool mouseDown, mouseUp, mouseBefore;

        internal class Pending { public Object obj; public float t; }
        internal static readonly List<Pending> destroys = new();
        class Routine { public MonoBehaviour owner; public IEnumerator steps; public float wait; }
        static readonly List<Routine> routines = new();
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new();
        static GameObject clicked;
        const float Gravity = 9.81f;

        // Starts the game on the build list's first scene.
        public static void Start(params (string name, Action layout)[] list)
        {
            build = list;
            quit = false;
            Time.timeScale = 1;
            held.Clear();
            before.Clear();
            mouse = default;
            mouseHeld = mouseBefore = false;
            Load(0);
        }

        internal static IEnumerable<T> Live<T>() => objects.Where(o => o.active).SelectMany(o => o.GetComponents<T>()).ToArray();
        internal static IEnumerable<CircleCollider2D> Colliders() => Live<CircleCollider2D>().Where(c => c.enabled);
        internal static bool Touch(CircleCollider2D c, Vector2 point, float radius) => ((Vector2)c.transform.position - point).magnitude < c.radius + radius;

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            pressed = new HashSet<KeyCode>(held.Except(before));
            before = new HashSet<KeyCode>(held);
            mouseDown = mouseHeld && !mouseBefore;
            mouseUp = !mouseHeld && mouseBefore;
            mouseBefore = mouseHeld;

            foreach (var body in Live<Rigidbody2D>()) Move(body);
            var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            // Unlike Unity, a trigger enter is sent here even when neither collider has a
            // Rigidbody2D; each pair is tried in both orders, so both objects get the message.
            foreach (var a in Colliders())
                foreach (var b in Colliders())
                    if (a != b && (a.isTrigger || b.isTrigger) && Touch(a, b.transform.position, b.radius) && now.Add((a, b)) && !touching.Contains((a, b)))
                        Send(a.gameObject, "OnTriggerEnter2D", b);
            touching = now;

            if (mouseDown)
            {
                clicked = Colliders().FirstOrDefault(c => Touch(c, mouse, 0))?.gameObject;
                if (clicked) Send(clicked, "OnMouseDown");
            }
            if (mouseUp && clicked) Send(clicked, "OnMouseUp");

            StartScripts();
            foreach (var script in Live<MonoBehaviour>()) if (script.enabled) Call(script, "Update");

            // A routine ends here only when its owner is destroyed, unlike Unity, which also stops
            // it when the owner's object is deactivated.
            foreach (var r in routines.ToArray())
                if (!r.owner || (r.wait -= Time.deltaTime) <= 0 && !Step(r)) routines.Remove(r);
            foreach (var d in destroys.ToArray())
                if ((d.t -= Time.deltaTime) <= 0)
                {
                    destroys.Remove(d);
                    Kill(d.obj);
                }
            if (next >= 0) Load(next);
        }

        // Moves a body by its velocity and gravity; it does not sink into a solid collider beneath it.
        static void Move(Rigidbody2D body)
        {
            body.velocity.y -= Gravity * body.gravityScale * Time.deltaTime;
            body.position += body.velocity * Time.deltaTime;
            var own = body.GetComponent<CircleCollider2D>();
            if (own == null || own.isTrigger) return;
            foreach (var c in Colliders())
            {
                Vector2 centre = c.transform.position;
                // Only solid colliders whose centre lies below the body push it, and only straight
                // out from that centre; Unity's 2D physics resolves contacts on every side.
                if (c.gameObject != body.gameObject && !c.isTrigger && centre.y < body.position.y && Touch(c, body.position, own.radius))
                {
                    var away = body.position - centre;
                    body.position = centre + away / away.magnitude * (c.radius + own.radius);
                    if (body.velocity.y < 0) body.velocity.y = 0;
                }
            }
        }

        static void Load(int index)
        {
            foreach (var o in objects.ToArray()) Kill(o);
            routines.Clear();
            destroys.Clear();
            touching.Clear();
            clicked = null;
            scene = index;
            next = -1;
            Console.WriteLine("Scene: " + build[index].name);
            build[index].layout();
            StartScripts();
        }

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is not GameObject o) return;
            objects.Remove(o);
            foreach (var c in o.components) c.destroyed = true;
        }

        static void StartScripts()
        {
            foreach (var script in Live<MonoBehaviour>())
                if (script.enabled && !script.started)
                {
                    script.started = true;
                    Call(script, "Start");
                }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            if (Step(r)) routines.Add(r);
        }

        // Runs a coroutine to its next yield; WaitForSeconds counts scaled time.
        static bool Step(Routine r)
        {
            if (!r.steps.MoveNext()) return false;
            r.wait = (r.steps.Current as WaitForSeconds)?.seconds ?? 0;
            return true;
        }

        static void Send(GameObject o, string method, params object[] args)
        {
            foreach (var script in o.GetComponents<MonoBehaviour>()) if (script.enabled) Call(script, method, args);
        }

        // Calls a script's message method, public or not; an exception is logged and play goes on, as in Unity.
        static void Call(MonoBehaviour script, string method, params object[] args)
        {
            try
            {
                script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }
}
