// A plain stand-in, not Unity, for the part of its engine that src/ and the example call: no
// rendering, collisions, audio or editor. A 2D vector is a 3D one with z 0.
global using Vector2 = UnityEngine.Vector3;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    private bool _destroyed;

    public static implicit operator bool(Object obj) => obj is not null && !obj._destroyed;

    public static GameObject Instantiate(GameObject original, Vector3 position, float rotation)
    {
        // The copy here is always active, because a new GameObject starts active; Unity gives a
        // clone the original's active state.
        var copy = new GameObject(original.name) { tag = original.tag, transform = { position = position, rotation = rotation } };
        foreach (var component in original._components)
            copy.Add((Component)component.MemberwiseClone());
        return copy;
    }

    public static void Destroy(Object obj)
    {
        // Destruction takes effect at once here; Unity defers it until after the current frame's
        // update loop.
        obj._destroyed = true;
        if (obj is GameObject gameObject && Engine.Scene.Remove(gameObject))
            gameObject._components.ForEach(Destroy);
    }
}

public class GameObject : Object
{
    internal readonly List<Component> _components = new();

    public readonly Transform transform = new();

    public string tag;

    public bool activeSelf = true;

    public GameObject(string name, params Type[] components)
    {
        this.name = name;
        Engine.Scene.Add(this);
        foreach (var type in components)
            Add((Component)Activator.CreateInstance(type));
    }

    internal void Add(Component component)
    {
        component.gameObject = this;
        _components.Add(component);
    }

    public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value) => activeSelf = value;

    public void SendMessage(string methodName, object value) => Engine.Call(methodName, _components, value);
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public string tag => gameObject.tag;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    public void Invoke(string methodName, float time) => Engine.Invokes.Add((this, methodName, Time.time + time));
}

// The host's side.
public static class Engine
{
    public static readonly List<GameObject> Scene = new();

    internal static readonly List<(MonoBehaviour target, string method, float time)> Invokes = new();

    private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    private static readonly HashSet<Component> _started = new();

    public static void Set(object component, params object[] namesAndValues)
    {
        for (int i = 0; i < namesAndValues.Length; i += 2)
            component.GetType().GetField((string)namesAndValues[i], Members).SetValue(component, namesAndValues[i + 1]);
    }

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        var running = Scene.Where(o => o.activeSelf).SelectMany(o => o._components).ToList();
        var fresh = running.Where(_started.Add).ToList();
        // Awake runs here on an object's first active frame, just before Start; Unity calls Awake
        // when the object is created or activated.
        Call("Awake", fresh);
        Call("Start", fresh);
        Call("Update", running);
        Call("FixedUpdate", running);
        foreach (var body in running.OfType<Rigidbody2D>())
            body.transform.position += body.velocity * deltaTime;
        var due = Invokes.FindAll(invoke => invoke.time <= Time.time);
        Invokes.RemoveAll(due.Contains);
        due.ForEach(invoke => Call(invoke.method, new[] { invoke.target }));
    }

    internal static void Call(string method, IEnumerable<Component> components, params object[] args)
    {
        foreach (var component in components)
            component.GetType().GetMethod(method, Members)?.Invoke(component, args);
    }
}

public class Transform
{
    public Vector3 position;

    public float rotation;

    public Vector3 right
    {
        get => Direction(0);
        set => rotation = Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg;
    }

    public Vector3 up => Direction(90);

    private Vector3 Direction(float degrees)
    {
        float radians = (rotation + degrees) / Mathf.Rad2Deg;
        return new(MathF.Cos(radians), MathF.Sin(radians));
    }
}

public record struct Vector3(float x, float y, float z = 0)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;

    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
}

// Rotations are angles about z, in degrees.
public static class Quaternion
{
    public static float Euler(float x, float y, float z) => z;
}

public static class Mathf
{
    public const float Rad2Deg = 180 / MathF.PI;

    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
}

public static class Random
{
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
}

public static class Time
{
    public static float deltaTime, time;
}

public static class Input
{
    public static Vector3 mousePosition;
}

public static class Resources
{
    // Art is not loaded: a prefab is an empty object outside the scene.
    public static Object Load(string path)
    {
        var prefab = new GameObject(path);
        Engine.Scene.Remove(prefab);
        return System.IO.File.Exists($"{AppContext.BaseDirectory}Resources/{path}.prefab") ? prefab : null;
    }
}

public class Camera : Component
{
    // The last camera made.
    public static Camera main;

    /// <summary>
    /// Unity's Camera.main instead returns the first enabled camera tagged MainCamera.
    /// </summary>
    public Camera() => main = this;

    // Its position is the screen's bottom-left corner; 100 pixels make a unit.
    public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position * 0.01f;
}

public enum ForceMode2D { Force, Impulse }

public class Rigidbody2D : Component
{
    public Vector2 velocity;

    /// <summary>
    /// Mass is taken as 1 here; Unity divides the force by the body's mass.
    /// </summary>
    public void AddForce(Vector2 force, ForceMode2D mode) =>
        velocity += force * (mode == ForceMode2D.Impulse ? 1.0f : Time.deltaTime);
}

public class Collider2D : Component { }

public class AudioClip : Object { }

public class AudioSource : Component
{
    public AudioClip clip;

    public void Play() => Console.WriteLine("Sound: " + clip.name);
}

public class ScriptableObject : Object { }

public class Sprite : Object { }

public class SerializeFieldAttribute : Attribute { }

public class CreateAssetMenuAttribute : Attribute
{
    public string fileName, menuName;
}
