// Stand-in for the Unity engine: only what src/ and Program.cs call, so the game runs without Unity.
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }
}

public class Transform
{
    public Vector3 position;
}

public enum KeyCode
{
    None, UpArrow, DownArrow, Space
}

public static class Time
{
    public static float deltaTime;
    internal static double time;
}

public static class Input
{
    internal static KeyCode down;

    public static bool GetKeyDown(KeyCode key)
    {
        return key == down;
    }
}

public class Object
{
    internal static List<GameObject> scene = new();

    /// <summary>
    /// The object is removed immediately here, unlike Unity, which destroys it at the end of the
    /// current frame. PlayerLoop.Send then skips its handlers at once.
    /// </summary>
    public static void Destroy(GameObject obj)
    {
        scene.Remove(obj);
    }

    /// <summary>
    /// The copy is always active, unlike Unity, where a clone of an inactive object stays inactive.
    /// Here the inactive beer and glass templates yield active copies.
    /// </summary>
    public static GameObject Instantiate(GameObject original)
    {
        GameObject copy = new GameObject { tag = original.tag };
        copy.transform.position = original.transform.position;
        foreach (Component c in original.components)
        {
            Component k = (Component)c.MemberwiseClone();
            k.gameObject = copy;
            copy.components.Add(k);
        }
        return copy;
    }

    public static T[] FindObjectsOfType<T>()
    {
        return scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public bool activeSelf = true;
    public Transform transform = new();
    internal List<Component> components = new();

    public GameObject()
    {
        scene.Add(this);
    }

    public void SetActive(bool value)
    {
        activeSelf = value;
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T();
        c.gameObject = this;
        components.Add(c);
        return c;
    }

    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
        return scene.Where(g => g.activeSelf && g.tag == tag).ToArray();
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform
    {
        get { return gameObject.transform; }
    }

    public bool CompareTag(string tag)
    {
        return gameObject.tag == tag;
    }

    public T GetComponent<T>()
    {
        return gameObject.components.OfType<T>().FirstOrDefault();
    }
}

public class Collider2D : Component
{
    public float radius;
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void Invoke(string methodName, float time)
    {
        PlayerLoop.invokes.Add((this, methodName, Time.time + time));
    }
}

public static class Application
{
    public static void LoadLevel(string name)
    {
        // The scene is cleared and rebuilt during this call, unlike Unity, which finishes loading
        // a scene in the next frame.
        SceneManagement.SceneManager.LoadScene(name);
    }
}

public static class PlayerLoop
{
    internal static List<(MonoBehaviour b, string method, double due)> invokes = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();

    public static void Frame(float deltaTime, KeyCode key)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        Input.down = key;
        MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
        foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
        {
            b.started = true;
            Send(b, "Start");
        }
        foreach (MonoBehaviour b in behaviours)
        {
            Send(b, "Update");
        }

        Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
        HashSet<(Collider2D, Collider2D)> now = new();
        for (int i = 0; i < colliders.Length; i++)
        {
            for (int j = i + 1; j < colliders.Length; j++)
            {
                Collider2D a = colliders[i], b = colliders[j];
                float dx = a.transform.position.x - b.transform.position.x;
                float dy = a.transform.position.y - b.transform.position.y;
                if (Math.Sqrt(dx * dx + dy * dy) < a.radius + b.radius && now.Add((a, b)) && !touching.Contains((a, b)))
                {
                    foreach (Component c in a.gameObject.components.Concat(b.gameObject.components).ToArray())
                    {
                        Send(c, "OnTriggerEnter2D", c.gameObject == a.gameObject ? b : a);
                    }
                }
            }
        }
        touching = now;

        foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
        {
            invokes.Remove(i);
            Send(i.b, i.method);
        }
    }

    static void Send(Component c, string method, Collider2D other = null)
    {
        MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (m != null && Object.scene.Contains(c.gameObject) && (other == null || Object.scene.Contains(other.gameObject)))
        {
            m.Invoke(c, other == null ? null : new object[] { other });
        }
    }
}
