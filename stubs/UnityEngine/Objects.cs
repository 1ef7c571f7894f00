// Stand-in for the Unity engine, written from the scripts' calls: not Unity's code.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject original)
    {
        return Instantiate(original, original.transform.position, Quaternion.identity);
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = new GameObject(original.name) { tag = original.tag };
        copy.transform.position = position;
        copy.transform.localScale = original.transform.localScale;
        foreach (Component component in original.components.Where(c => !(c is Transform)))
        {
            copy.components.Add(component.CopyTo(copy));
        }
        Engine.Wake(copy);
        return copy;
    }

    public static void Destroy(GameObject obj, float t = 0f)
    {
        Engine.destroys.Add((obj, Time.time + t));
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public readonly Transform transform;
    public bool activeSelf { get; private set; } = true;
    internal readonly List<Component> components = new List<Component>();
    internal bool awake;
    internal bool started;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public static GameObject Find(string name)
    {
        return Engine.Active().FirstOrDefault(o => o.name == name);
    }

    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
        return Engine.Active().Where(o => o.CompareTag(tag)).ToArray();
    }

    public void SetActive(bool value)
    {
        activeSelf = value;
    }

    public bool CompareTag(string tag)
    {
        return this.tag == tag;
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }

    public void SendMessage(string methodName, object value = null)
    {
        if (!Engine.Send(this, methodName, value))
        {
            Engine.log.Add($"{name} has no receiver for {methodName}");
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>()
    {
        return gameObject.GetComponent<T>();
    }

    public T GetComponentInChildren<T>()
    {
        return GetComponentsInChildren<T>().FirstOrDefault();
    }

    public T[] GetComponentsInChildren<T>()
    {
        return transform.Family().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
    }

    public T GetComponentInParent<T>()
    {
        T found = GetComponent<T>();
        return found != null || transform.parent == null ? found : transform.parent.GetComponentInParent<T>();
    }

    internal Component CopyTo(GameObject owner)
    {
        Component copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        return copy;
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    public void StartCoroutine(IEnumerator routine)
    {
        Engine.Resume(this, routine);
    }
}

public class Transform : Component, IEnumerable
{
    public Vector3 position;
    public Vector3 localScale = new Vector3(1f, 1f, 1f);
    public Transform parent { get; private set; }
    private readonly List<Transform> children = new List<Transform>();

    public void SetParent(Transform parent)
    {
        this.parent?.children.Remove(this);
        this.parent = parent;
        parent?.children.Add(this);
    }

    public IEnumerator GetEnumerator()
    {
        return children.ToArray().GetEnumerator();
    }

    internal IEnumerable<Transform> Family()
    {
        return children.SelectMany(c => c.Family()).Prepend(this);
    }
}
