// A plain stand-in for the Unity engine, the host program that is not rebuilt here: only the members
// that the scripts, the start and the tests use. Engine.Step is the host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    // As in the engine, a destroyed object equals null.
    public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static void Destroy(Object obj) => Engine.doomed.Add(obj);
    public static Object FindObjectOfType(Type type) => Engine.Live<Component>().Find(type.IsInstanceOfType);

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        var source = original as GameObject ?? ((Component)original).gameObject;
        // The copy is always active, even from an inactive original, unlike Unity, whose clone
        // keeps the original's active state.
        var copy = new GameObject(source.name) { tag = source.tag };
        copy.components.Clear();
        foreach (var component in source.components)
        {
            var twin = (Component)component.MemberwiseClone();
            twin.gameObject = copy;
            copy.components.Add(twin);
        }
        copy.transform.position = position;
        return original is Component part ? copy.components[source.components.IndexOf(part)] : copy;
    }
}

public class GameObject : Object
{
    internal List<Component> components = new();
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        Engine.objects.Add(this);
        AddComponent<Transform>();
    }

    public Transform transform => GetComponent<Transform>();
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component
    {
        var component = (T)Activator.CreateInstance(typeof(T), true);
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    /// <summary>
    /// A tag that no active object carries gives an empty array here, unlike Unity, which throws
    /// for a tag the project does not define.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;

    public void StartCoroutine(string methodName) => Engine.Run(this, methodName, (IEnumerator)Engine.Call(this, methodName));
    public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Run(this, methodName, Repeat(methodName, time, repeatRate));
    public void CancelInvoke(string methodName) => Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);

    IEnumerator Repeat(string methodName, float time, float repeatRate)
    {
        yield return new WaitForSeconds(time);
        while (true)
        {
            Engine.Call(this, methodName);
            yield return new WaitForSeconds(repeatRate);
        }
    }
}

public class Transform : Component
{
    public Vector3 position, localScale = new(1, 1, 1), eulerAngles;
    /// <summary>
    /// Angles add up without wrapping, unlike Unity, which composes rotations and reports angles
    /// between 0 and 360.
    /// </summary>
    public void Rotate(Vector3 eulers) => eulerAngles += eulers;
}

public class Rigidbody : Component
{
    public float mass = 1;
    public Vector3 velocity;
    internal Vector3 force;
    public void AddForce(Vector3 force) => this.force += force;
}

public class Collider : Behaviour
{
    public bool isTrigger;
    public float radius = 0.5f;
}

public class Collision
{
    public GameObject gameObject;
    public Rigidbody rigidbody;
}

public class Renderer : Behaviour
{
    public Material material = new();
}

public class Material : Object
{
    public Color color = new(1, 1, 1);
}

public class Light : Behaviour
{
    public Color color;
}

public class ParticleSystem : Component
{
    public float startSize;
}

public class TextMesh : Component
{
    public string text;
}

public class AudioClip : Object
{
    public float length = 1;
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public bool loop;
    public float volume = 1, pitch = 1;
    float end;

    public bool isPlaying => Time.time < end;
    public void Play() => end = Time.time + (loop ? float.PositiveInfinity : clip.length);
    // Nothing is heard here.
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
}

public class Camera : Behaviour
{
    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    // A view down z, one world unit a pixel.
    public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, position.z);
}

public static class Screen
{
    /// <summary>
    /// These are fixed at 80 by 60, unlike Unity, which gives the window's size.
    /// </summary>
    public const int width = 80, height = 60;
}

public class RequireComponent : Attribute
{
    /// <summary>
    /// The type is ignored, unlike Unity, which adds the required component along with the script.
    /// </summary>
    public RequireComponent(Type type) { }
}

public class WaitForSeconds
{
    internal float end;
    public WaitForSeconds(float seconds) => end = Time.time + seconds;
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    /// <summary>
    /// A zero vector gives NaN here, unlike Unity, which returns a zero vector.
    /// </summary>
    public Vector3 normalized => this / magnitude;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
    public static Vector3 operator -(Vector3 a) => a * -1;
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => a * (1 / d);
}

public struct Quaternion
{
    public static Quaternion identity;
}

public struct Color
{
    public float r, g, b;
    public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
    public static Color grey => new(0.5f, 0.5f, 0.5f);
    public static Color operator +(Color a, Color b) => new(a.r + b.r, a.g + b.g, a.b + b.b);
    public static Color operator *(Color a, float d) => new(a.r * d, a.g * d, a.b * d);
}

public static class Random
{
    static readonly System.Random source = new System.Random();
    public static float value => (float)source.NextDouble();
    public static float Range(float min, float max) => min + (max - min) * value;
    public static int Range(int min, int max) => source.Next(min, max);
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    public static int Min(int a, int b) => Math.Min(a, b);
}

public static class RenderSettings
{
    public static Color ambientLight;
}

public static class Time
{
    public static float timeScale = 1, deltaTime, unscaledDeltaTime, time;
}

// Set by the host.
public static class Input
{
    public static Vector3 mousePosition;
    internal static bool held;
    /// <summary>
    /// The button number is ignored, unlike Unity, which checks the given button.
    /// </summary>
    public static bool GetMouseButton(int button) => held;
}

public static class PlayerPrefs
{
    const string file = "PlayerPrefs.txt";
    static Dictionary<string, int> prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();

    public static int GetInt(string key, int defaultValue) => prefs.GetValueOrDefault(key, defaultValue);

    public static void SetInt(string key, int value)
    {
        prefs[key] = value;
        File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
    }
}

// The host's part: the scene and its frame loop.
public static class Engine
{
    internal static List<GameObject> objects = new();
    internal static List<Object> doomed = new();
    internal static List<(MonoBehaviour owner, string name, IEnumerator body)> routines = new();

    internal static List<T> Live<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();
    internal static object Call(object target, string method, params object[] args) => target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);

    internal static void Run(MonoBehaviour owner, string name, IEnumerator body)
    {
        if (body.MoveNext()) routines.Add((owner, name, body));
    }

    public static void Step(float seconds)
    {
        Time.unscaledDeltaTime = seconds;
        Time.deltaTime = seconds * Time.timeScale;
        Time.time += Time.deltaTime;
        foreach (var script in Live<MonoBehaviour>().FindAll(s => s.enabled && !s.started))
        {
            script.started = true;
            Call(script, "Start");
        }
        foreach (var body in Live<Rigidbody>())
        {
            // No gravity or drag acts, unlike a default Unity Rigidbody, which falls under
            // gravity.
            body.velocity += body.force / body.mass * Time.deltaTime;
            body.force = new Vector3();
            body.transform.position += body.velocity * Time.deltaTime;
        }
        var colliders = Live<Collider>().FindAll(c => c.enabled);
        foreach (var a in colliders)
        {
            foreach (var b in colliders)
            {
                // Every collider is a sphere of radius times x scale, and the callback fires on
                // each step the two overlap, unlike Unity, where an Enter message comes only when
                // contact begins.
                if (a != b && (a.transform.position - b.transform.position).magnitude < a.radius * a.transform.localScale.x + b.radius * b.transform.localScale.x) Touch(a, b);
            }
        }
        foreach (var script in Live<MonoBehaviour>().FindAll(s => s.enabled && s.started)) Call(script, "Update");
        foreach (var r in routines.ToList())
        {
            if (r.owner == null || Time.time >= ((r.body.Current as WaitForSeconds)?.end ?? 0) && !r.body.MoveNext()) routines.Remove(r);
        }
        doomed.ForEach(Kill);
        doomed.Clear();
    }

    static void Touch(Collider a, Collider b)
    {
        object other = a.isTrigger || b.isTrigger ? b : new Collision { gameObject = b.gameObject, rigidbody = b.GetComponent<Rigidbody>() };
        foreach (var script in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(script, other is Collider ? "OnTriggerEnter" : "OnCollisionEnter", other);
    }

    static void Kill(Object obj)
    {
        obj.destroyed = true;
        if (obj is GameObject gameObject)
        {
            objects.Remove(gameObject);
            gameObject.components.ForEach(c => c.destroyed = true);
        }
        else if (obj is Component component) component.gameObject.components.Remove(component);
    }

    public static void Clear()
    {
        objects.ToList().ForEach(Kill);
        routines.Clear();
        doomed.Clear();
        Time.timeScale = 1;
        Input.held = false;
    }
}
