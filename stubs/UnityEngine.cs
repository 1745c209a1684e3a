// Stand-in for the Unity engine: the members that the scripts and the start call, a frame loop and box physics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    /// <summary>
    /// Removes the object at once, where Unity destroys it at the end of the frame. A component
    /// passed here fails the cast, while Unity would destroy just that component.
    /// </summary>
    public static void Destroy(Object obj) => GameObject.all.Remove((GameObject)obj);
    public static void DontDestroyOnLoad(Object target) => ((Component)target).gameObject.kept = true;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        // Components are shallow copies, so reference fields are shared with the original, and
        // children are not copied, unlike Unity's clone.
        copy.components.AddRange(original.components.Select(c => (Component)c.MemberwiseClone()));
        copy.components.ForEach(c => c.gameObject = copy);
        return copy;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class MonoBehaviour : Component
{
    internal bool started;
}

public class GameObject : Object
{
    internal static List<GameObject> all = new();
    internal List<Component> components = new();
    internal bool kept;
    public string tag = "Untagged";
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        all.Add(this);
    }

    public static GameObject Find(string name) => all.Find(g => g.name == name);
    public static GameObject FindGameObjectWithTag(string tag) => all.Find(g => g.tag == tag);
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    List<Transform> children = new();
    public Transform GetChild(int index) => children[index];
    /// <summary>
    /// Returns the direction unchanged, whereas Unity rotates it by the transform's rotation.
    /// </summary>
    public Vector3 TransformDirection(Vector3 direction) => direction;
    public void SetParent(Transform parent) => parent.children.Add(this);
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 down => new Vector2(0, -1);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 down => new Vector3(0, -1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public struct Quaternion { }
public struct Color { public static Color white, red; }
public struct Bounds { public Vector3 extents; }
public class Texture : Object { }
public class Rigidbody2D : Component { public Vector2 velocity; }

public class SpriteRenderer : Component
{
    public Vector2 size;
    public Bounds bounds => new Bounds { extents = size * 0.5f };
}

public class Collision2D
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
}

public struct RaycastHit2D
{
    public Transform transform;
    public float distance;
    public static implicit operator bool(RaycastHit2D hit) => hit.transform != null;
}

public static class Physics2D
{
    static HashSet<(GameObject, GameObject)> touching = new();
    static List<GameObject> Boxes() => GameObject.all.Where(g => g.GetComponent<SpriteRenderer>() != null).ToList();
    static Vector3 Extents(GameObject g) => g.GetComponent<SpriteRenderer>().bounds.extents;

    /// <summary>
    /// Treats every sprite as a box, where Unity hits only objects with a 2D collider.
    /// </summary>
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
    {
        var d = direction * (1 / (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y));
        var hit = new RaycastHit2D { distance = float.PositiveInfinity };
        foreach (var g in Boxes())
        {
            Vector3 p = g.transform.position, e = Extents(g);
            float near = 0, far = float.PositiveInfinity;
            if (Slab(origin.x, d.x, p.x, e.x, ref near, ref far) && Slab(origin.y, d.y, p.y, e.y, ref near, ref far) && near < far && near < hit.distance)
                hit = new RaycastHit2D { transform = g.transform, distance = near };
        }
        return hit;
    }

    static bool Slab(float origin, float direction, float center, float extent, ref float near, ref float far)
    {
        if (direction == 0) return Math.Abs(origin - center) <= extent;
        float a = (center - extent - origin) / direction, b = (center + extent - origin) / direction;
        near = Math.Max(near, Math.Min(a, b));
        far = Math.Min(far, Math.Max(a, b));
        return true;
    }

    internal static void Step()
    {
        var boxes = Boxes();
        foreach (var g in boxes)
        {
            var body = g.GetComponent<Rigidbody2D>();
            if (body == null) continue;
            Vector3 p = g.transform.position, e = Extents(g);
            float bottom = p.y - e.y;
            body.velocity.y -= 9.81f * Time.deltaTime;
            p.x += body.velocity.x * Time.deltaTime;
            p.y += body.velocity.y * Time.deltaTime;
            foreach (var box in boxes.Where(b => b.GetComponent<Rigidbody2D>() == null))
            {
                Vector3 q = box.transform.position, f = Extents(box);
                if (Math.Abs(p.x - q.x) < e.x + f.x && bottom >= q.y + f.y && p.y - e.y < q.y + f.y)
                {
                    p.y = q.y + f.y + e.y;
                    body.velocity = new Vector2();
                }
            }
            g.transform.position = p;
        }
        var now = new HashSet<(GameObject, GameObject)>();
        for (int i = 0; i < boxes.Count; i++)
            for (int j = i + 1; j < boxes.Count; j++)
            {
                GameObject a = boxes[i], b = boxes[j];
                Vector3 p = a.transform.position - b.transform.position, e = Extents(a) + Extents(b);
                if (!GameObject.all.Contains(a) || !GameObject.all.Contains(b) || Math.Abs(p.x) > e.x || Math.Abs(p.y) > e.y) continue;
                now.Add((a, b));
                if (touching.Contains((a, b))) continue;
                Engine.Each(a, m => Engine.Call(m, "OnCollisionEnter2D", new Collision2D { gameObject = b }));
                Engine.Each(b, m => Engine.Call(m, "OnCollisionEnter2D", new Collision2D { gameObject = a }));
            }
        touching = now;
    }
}

internal static class Engine
{
    internal static void Frame()
    {
        Each(m => Call(m, "FixedUpdate"));
        Physics2D.Step();
        Each(m => Call(m, "Update"));
        SceneManagement.SceneManager.Load();
        Each(m => { if (!m.started) { m.started = true; Call(m, "Start"); } });
    }

    static void Each(Action<MonoBehaviour> act) => GameObject.all.ToList().ForEach(g => Each(g, act));

    internal static void Each(GameObject g, Action<MonoBehaviour> act)
    {
        foreach (var m in g.components.OfType<MonoBehaviour>().ToList())
            if (GameObject.all.Contains(g)) act(m);
    }

    internal static void Call(MonoBehaviour m, string method, params object[] args) =>
        m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(m, args);
}

public static class Input
{
    internal static HashSet<string> held = new();
    internal static bool firstFrame;
    static int Held(string key) => held.Contains(key) ? 1 : 0;
    /// <summary>
    /// Gives raw -1, 0 or 1 with no smoothing, unlike Unity's axes. Vertical is never negative
    /// here.
    /// </summary>
    public static float GetAxis(string axisName) => axisName == "Vertical" ? Held("up") : Held("right") - Held("left");
    public static bool GetKeyDown(string name) => firstFrame && held.Contains(name);
    public static bool GetMouseButtonDown(int button) => GetKeyDown("click");
}

public static class Time
{
    /// <summary>
    /// A fixed step, where Unity's varies from frame to frame.
    /// </summary>
    public static float deltaTime = 0.02f;
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
    public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
}

public static class Resources
{
    public static Object Load(string path) =>
        File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture { name = Path.GetFileName(path) } : null;
}

public static class Random
{
    static System.Random random = new();
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}
