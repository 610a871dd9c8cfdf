// Stand-in for Unity's engine: objects and components, the frame and its messages, input, a
// box-only physics step, sound, gizmos and scenes, written from what the game's scripts expect.
// It is not Unity's code. What a player sees and hears is printed as a line, after the frame's
// number. The host (example/) registers the scenes and runs the frames through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool m_Destroyed;

    public virtual string name { get; set; }

    public static implicit operator bool(Object o) => !(o is null) && !o.m_Destroyed;

    // A destroyed object equals null.
    public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
    public static bool operator !=(Object a, Object b) => !(a == b);

    // The object goes, with its components and children, at the end of the frame.
    public static void Destroy(Object obj) => Engine.s_Doomed.Add((GameObject)obj);

    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).m_Kept = true;

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        GameObject copy = Engine.Clone(original as GameObject, null);
        copy.name += "(Clone)";
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.SetActive(true);
        return copy as T;
    }

    // The array's element type is the type asked for.
    public static Object[] FindObjectsOfType(Type type)
    {
        Component[] found = Engine.Components().Where(type.IsInstanceOfType).ToArray();
        Array array = Array.CreateInstance(type, found.Length);
        Array.Copy(found, array, found.Length);
        return (Object[])array;
    }
}

public sealed class GameObject : Object
{
    public string tag = "Untagged";
    internal readonly List<Component> m_Components = new();
    internal bool m_Kept;
    internal bool m_Active = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = (Transform)Engine.Attach(this, new Transform());
        Engine.s_Objects.Add(this);
    }

    public Transform transform { get; }
    public bool activeInHierarchy => m_Active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) => m_Active = value;

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    // What the class requires comes first.
    Component AddComponent(Type type)
    {
        foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            if (!m_Components.Any(required.m_Type.IsInstanceOfType))
                AddComponent(required.m_Type);
        return Engine.Attach(this, (Component)Activator.CreateInstance(type));
    }

    public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();

    public T GetComponentInChildren<T>()
    {
        T found = GetComponent<T>();
        foreach (Transform child in transform)
            if (found == null && child.gameObject.activeInHierarchy)
                found = child.gameObject.GetComponentInChildren<T>();
        return found;
    }

    public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
    public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public bool CompareTag(string tag) => gameObject.tag == tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

    internal Component Copy() => (Component)MemberwiseClone();

    // What the screen shows of this component, after the object's name and position.
    internal virtual string Shown => "";
}

public class Behaviour : Component
{
    public bool enabled = true;
    internal bool m_Started;
}

public class MonoBehaviour : Behaviour
{
    public void Invoke(string methodName, float time) => Engine.s_Timers.Add((this, Time.time + time, null, methodName));

    // Runs to the first yield now; the frame resumes it when it is due.
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
}

public sealed class WaitForSeconds
{
    internal readonly float m_Seconds;

    public WaitForSeconds(float seconds) => m_Seconds = seconds;
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute
{
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class RequireComponent : Attribute
{
    internal readonly Type m_Type;

    public RequireComponent(Type type) => m_Type = type;
}

// A box of this size, centred on its transform and scaled with it; its rotation is ignored.
public class Collider : Component
{
    public bool isTrigger;
    public Vector3 size = Vector3.one;

    internal bool Overlaps(Collider other)
    {
        Vector3 apart = transform.position - other.transform.position;
        Vector3 reach = (Vector3.Scale(size, transform.lossyScale) + Vector3.Scale(other.size, other.transform.lossyScale)) * 0.5f;
        return Math.Abs(apart.x) < Math.Abs(reach.x) && Math.Abs(apart.y) < Math.Abs(reach.y) && Math.Abs(apart.z) < Math.Abs(reach.z);
    }
}

public class Collision
{
    public GameObject gameObject;
}

public enum ForceMode
{
    VelocityChange
}

public class Rigidbody : Component
{
    public bool isKinematic;
    public Vector3 velocity;

    public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
}

// A blank placeholder: a name and a length, made by the host.
public class AudioClip : Object
{
    public AudioClip(string name, float length) => (this.name, this.length) = (name, length);

    public float length { get; }
}

public class AudioSource : Behaviour
{
    public AudioClip clip;

    public void Play() => Engine.Print(name + ": play " + clip.name);
    public void Stop() => Engine.Print(name + ": stop " + clip.name);
    public void PlayOneShot(AudioClip clip) => Engine.Print(name + ": one shot " + clip.name);
}

public class TextMesh : Component
{
    public string text;

    internal override string Shown => " text \"" + text + "\"";
}

public class Animator : Behaviour
{
    readonly SortedDictionary<string, float> m_Floats = new();

    public void SetFloat(string name, float value) => m_Floats[name] = value;

    internal override string Shown => string.Concat(m_Floats.Select(f => " " + f.Key + "=" + f.Value.ToString(CultureInfo.InvariantCulture)));
}

public enum KeyCode
{
    E, Q, Space, Escape, LeftShift
}

// Reads what the host set for the frame; a key is down or up against the frame before.
public static class Input
{
    internal static HashSet<KeyCode> s_Keys = new(), s_LastKeys = new();
    internal static Dictionary<string, float> s_Axes = new();

    public static bool GetKey(KeyCode key) => s_Keys.Contains(key);
    public static bool GetKeyDown(KeyCode key) => s_Keys.Contains(key) && !s_LastKeys.Contains(key);
    public static bool GetKeyUp(KeyCode key) => !s_Keys.Contains(key) && s_LastKeys.Contains(key);
    public static float GetAxis(string axisName) => s_Axes.TryGetValue(axisName, out float value) ? value : 0;
}

public static class Time
{
    public const float deltaTime = 0.02f;
    public static float time => Engine.Frame * deltaTime;
}

public static class Debug
{
    public static void Log(object message) => Engine.Print(message.ToString());
}

public static class Gizmos
{
    public static Color color;

    public static void DrawCube(Vector3 center, Vector3 size) => Engine.Print("gizmo cube at " + center + " size " + size + " " + color);
    public static void DrawRay(Vector3 from, Vector3 direction) => Engine.Print("gizmo ray from " + from + " along " + direction + " " + color);
}

public static class Application
{
    // Also tells the host to stop.
    public static void Quit()
    {
        Engine.Print("Application.Quit");
        Engine.Quitting = true;
    }
}

// The host's side of the stand-in: the scenes it registers and the frames it runs.
public static class Engine
{
    public static readonly Dictionary<string, Action> Scenes = new();
    public static int Frame;
    public static bool Quitting;
    internal static readonly List<GameObject> s_Objects = new();
    internal static readonly List<GameObject> s_Doomed = new();
    internal static readonly List<(MonoBehaviour owner, float due, IEnumerator routine, string method)> s_Timers = new();
    internal static string s_NextScene;
    static readonly List<Behaviour> s_New = new();
    static HashSet<(Collider, Collider)> s_Touching = new();

    public static void Reset()
    {
        Scenes.Clear();
        s_Objects.Clear();
        s_Doomed.Clear();
        s_Timers.Clear();
        s_New.Clear();
        s_Touching.Clear();
        s_NextScene = null;
        Frame = 0;
        Quitting = false;
        Input.s_Keys = new();
    }

    // One frame: the new behaviours' Awake then Start, FixedUpdate, the physics step, the host's
    // clicks, Update, what Invoke and coroutines have due, the selected object's gizmos; then the
    // destroyed objects go and a scene asked for is loaded.
    public static void Step(HashSet<KeyCode> keys, Dictionary<string, float> axes, Action clicks, GameObject selected)
    {
        Frame++;
        Input.s_LastKeys = Input.s_Keys;
        Input.s_Keys = keys;
        Input.s_Axes = axes;
        List<Behaviour> ready;
        while ((ready = s_New.Where(b => b.gameObject.activeInHierarchy).ToList()).Count > 0)
        {
            s_New.RemoveAll(ready.Contains);
            ready.ForEach(b => b.m_Started = true);
            ready.ForEach(b => Send(b, "Awake"));
            ready.ForEach(b => Send(b, "Start"));
        }
        Broadcast("FixedUpdate");
        Physics();
        clicks();
        Broadcast("Update");
        foreach (var timer in s_Timers.Where(t => t.due <= Time.time + 1e-3f).ToList())
        {
            s_Timers.Remove(timer);
            if (timer.routine != null)
                Resume(timer.owner, timer.routine);
            else
                Send(timer.owner, timer.method);
        }
        if (selected)
            selected.m_Components.ForEach(c => Send(c, "OnDrawGizmosSelected"));
        s_Doomed.ForEach(Kill);
        s_Doomed.Clear();
        LoadNext();
    }

    // Loads the scene that SceneManager.LoadScene asked for: every object not kept goes.
    public static void LoadNext()
    {
        if (s_NextScene == null)
            return;
        s_Objects.Where(g => g.transform.parent is null && !g.m_Kept).ToList().ForEach(Kill);
        Scenes[s_NextScene]();
        s_NextScene = null;
    }

    // Prints each active object as the screen shows it.
    public static void Show()
    {
        foreach (GameObject g in Live())
            Print(g.name + " " + g.transform.position + string.Concat(g.m_Components.Select(c => c.Shown)));
    }

    internal static void Print(string line) => Console.WriteLine(Frame + " " + line);

    internal static List<GameObject> Live() => s_Objects.Where(g => g.activeInHierarchy).ToList();

    internal static List<Component> Components() => Live().SelectMany(g => g.m_Components).ToList();

    internal static Component Attach(GameObject g, Component c)
    {
        c.gameObject = g;
        g.m_Components.Add(c);
        if (c is Behaviour b)
            s_New.Add(b);
        return c;
    }

    internal static GameObject Clone(GameObject original, Transform parent)
    {
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.SetActive(original.m_Active);
        Transform from = original.transform, to = copy.transform;
        to.parent = parent;
        to.localPosition = from.localPosition;
        to.localRotation = from.localRotation;
        to.localScale = from.localScale;
        foreach (Component c in original.m_Components.Where(c => c != from))
            Attach(copy, c.Copy());
        foreach (Transform child in from)
            Clone(child.gameObject, to);
        return copy;
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        // A coroutine ends with its object.
        if (owner && routine.MoveNext())
            s_Timers.Add((owner, Time.time + ((routine.Current as WaitForSeconds)?.m_Seconds ?? 0), routine, null));
    }

    static void Kill(GameObject g)
    {
        foreach (Transform child in g.transform)
            Kill(child.gameObject);
        g.m_Destroyed = true;
        g.m_Components.ForEach(c => c.m_Destroyed = true);
        g.transform.parent = null;
        s_Objects.Remove(g);
    }

    // Messages are the scripts' own methods, called by name on enabled behaviours of active objects.
    static void Send(Component c, string message, object argument = null)
    {
        MethodInfo method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method != null && c is Behaviour b && b && b.enabled && b.m_Started && b.gameObject.activeInHierarchy)
            method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { argument });
    }

    static void Broadcast(string message) => Components().ForEach(c => Send(c, message));

    static void Tell(Collider to, Collider other, string message)
    {
        object argument = message == "OnCollisionEnter" ? new Collision { gameObject = other.gameObject } : other;
        to.gameObject.m_Components.ToList().ForEach(c => Send(c, message, argument));
    }

    // Bodies that are not kinematic fall; then the boxes that touch are told, two by two.
    static void Physics()
    {
        foreach (Rigidbody body in Components().OfType<Rigidbody>().Where(r => !r.isKinematic))
        {
            body.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
            body.transform.position += body.velocity * Time.deltaTime;
        }
        List<Collider> colliders = Components().OfType<Collider>().ToList();
        HashSet<(Collider, Collider)> touching = new();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
                if (colliders[i].Overlaps(colliders[j]))
                    touching.Add((colliders[i], colliders[j]));
        foreach (var (a, b) in touching)
        {
            bool met = !s_Touching.Contains((a, b));
            string message = a.isTrigger || b.isTrigger ? (met ? "OnTriggerEnter" : "OnTriggerStay") : met ? "OnCollisionEnter" : null;
            if (message != null)
            {
                Tell(a, b, message);
                Tell(b, a, message);
            }
        }
        // A destroyed object leaves without a word.
        foreach (var (a, b) in s_Touching.Where(p => !touching.Contains(p) && p.Item1 && p.Item2 && (p.Item1.isTrigger || p.Item2.isTrigger)))
        {
            Tell(a, b, "OnTriggerExit");
            Tell(b, a, "OnTriggerExit");
        }
        s_Touching = touching;
    }
}
