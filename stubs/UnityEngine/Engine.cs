// A stand-in for the Unity engine, written for these scripts; it is not Unity.
// It holds only what the scripts call, and the host's part: Engine.Frame and Engine.Clear.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static void Destroy(Object obj)
        {
            obj?.destroyed = true;
        }

        // copies the original's object: its name + "(Clone)", its scale and its components with their field values
        public static Transform Instantiate(Transform original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.localScale;
            foreach (var component in original.gameObject.components)
            {
                // The copy keeps the original's field values as they are, so a field pointing at
                // the original's own transform still points there, unlike Unity, which points such
                // references at the copy.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script)
                {
                    script.started = false;
                }
                copy.components.Add(clone);
            }
            return copy.transform;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        public Transform transform { get; }

        public static GameObject Find(string name) => all.Find(go => !go.destroyed && go.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name => gameObject.name;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            // Writes straight to standard output, unlike Unity, which sends it to the log.
            Console.WriteLine(message);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Quaternion turn = Quaternion.identity;

        public Quaternion rotation
        {
            get => turn;
            // the scripts' placeholder, new Quaternion(0, 0, 0, 0), is no rotation
            set => turn = value.x == 0 && value.y == 0 && value.z == 0 && value.w == 0 ? Quaternion.identity : value;
        }

        public void Translate(float x, float y, float z, Space relativeTo = Space.Self)
        {
            var move = new Vector3(x, y, z);
            position += relativeTo == Space.Self ? turn * move : move;
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            var by = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
            turn = relativeTo == Space.Self ? turn * by : by * turn;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var by = Quaternion.AngleAxis(angle, axis);
            position = point + by * (position - point);
            turn = by * turn;
        }

        // turns +z towards the point, keeping no roll about it
        public void LookAt(Vector3 point)
        {
            var to = point - position;
            turn = Quaternion.Euler(-MathF.Asin(to.y / to.magnitude) * 180 / MathF.PI, MathF.Atan2(to.x, to.z) * 180 / MathF.PI, 0);
        }
    }

    public class Camera : Component
    {
        public float orthographicSize;
        public float aspect;

        public Camera()
        {
            main = this;
        }

        /// <summary>
        /// This is the last Camera made, with no tag check, unlike Unity, which looks for an
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get; private set; }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
    }

    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();

        public static bool GetKey(string name) => held.Contains(name);

        public static bool GetKeyDown(string name) => held.Contains(name) && !before.Contains(name);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);

        public static float Range(float min, float max) => min + (max - min) * random.NextSingle();
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 1/60 s, unlike Unity, where deltaTime is the measured frame
        /// time.
        /// </summary>
        public static float deltaTime => 1 / 60f;
    }

    // The host's part: what the Unity player did around the scripts.
    public static class Engine
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void Clear()
        {
            GameObject.all.Clear();
            Input.held.Clear();
        }

        // one frame with these keys held: Start, Update, then collisions; what was destroyed is removed at its end
        public static void Frame(params string[] keys)
        {
            Input.before = Input.held;
            Input.held = new HashSet<string>(keys);
            var objects = GameObject.all.ToList();
            var scripts = objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts.Where(script => !script.started))
            {
                script.started = Call(script, "Start");
            }
            foreach (var script in scripts.Where(script => script.started))
            {
                Call(script, "Update");
            }
            var colliders = objects.SelectMany(go => go.components.OfType<Collider>()).Where(Live).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if (!Overlap(pair.Item1.transform, pair.Item2.transform))
                    {
                        continue;
                    }
                    now.Add(pair);
                    // Two overlapping colliders get OnCollisionEnter once, when they begin to
                    // touch, with no Rigidbody needed, unlike Unity, which sends it only when one
                    // of them has a non-kinematic Rigidbody.
                    if (!touching.Contains(pair))
                    {
                        Collide(pair.Item1, pair.Item2);
                        Collide(pair.Item2, pair.Item1);
                    }
                }
            }
            touching = now;
            GameObject.all.RemoveAll(go => go.destroyed);
            GameObject.all.ForEach(go => go.components.RemoveAll(component => component.destroyed));
        }

        static bool Live(Component component) => !component.destroyed && !component.gameObject.destroyed;

        static bool Call(MonoBehaviour script, string method, params object[] args)
        {
            if (!Live(script))
            {
                return false;
            }
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }

        static void Collide(Collider self, Collider other)
        {
            foreach (var script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Call(script, "OnCollisionEnter", new Collision { collider = other });
            }
        }

        // the axis-aligned bounds of each box: centred on its position, sized by its scale, turned by its rotation
        static bool Overlap(Transform a, Transform b)
        {
            Vector3 gap = a.position - b.position, reach = HalfSize(a) + HalfSize(b);
            return MathF.Abs(gap.x) < reach.x && MathF.Abs(gap.y) < reach.y && MathF.Abs(gap.z) < reach.z;
        }

        static Vector3 HalfSize(Transform box)
        {
            return Abs(box.rotation * new Vector3(box.localScale.x / 2, 0, 0)) + Abs(box.rotation * new Vector3(0, box.localScale.y / 2, 0))
                + Abs(box.rotation * new Vector3(0, 0, box.localScale.z / 2));
        }

        static Vector3 Abs(Vector3 v) => new Vector3(MathF.Abs(v.x), MathF.Abs(v.y), MathF.Abs(v.z));
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
