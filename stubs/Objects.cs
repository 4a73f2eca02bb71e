// Stand-in of the Unity engine's objects and components, written from the game's calls; not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = Instantiate(original, null);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }

    // Field values are copied; references into the cloned hierarchy point at the clone's counterparts.
    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        // Every instance field is copied, private or not, and lists end up shared by the original
        // and the copy; Unity copies only serialized fields, gives each clone its own lists and
        // leaves other fields at their initial values.
        var map = new Dictionary<object, object>();
        var copy = Copy(original, parent, map);
        foreach (var component in map.Values.OfType<Component>())
        {
            foreach (var field in Fields(component.GetType()))
            {
                if (field.GetValue(component) is object value && map.TryGetValue(value, out var counterpart))
                {
                    field.SetValue(component, counterpart);
                }
            }
        }
        return copy;
    }

    public static void Destroy(GameObject obj)
    {
        Engine.destroyed.Add(obj);
    }

    static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map)
    {
        var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
        map[original] = copy;
        foreach (var component in original.components)
        {
            var type = component.GetType();
            var counterpart = type == typeof(Transform) ? copy.transform : copy.Attach((Component)Activator.CreateInstance(type));
            foreach (var field in Fields(type))
            {
                field.SetValue(counterpart, field.GetValue(component));
            }
            map[component] = counterpart;
        }
        copy.transform.localPosition = original.transform.localPosition;
        copy.transform.localRotation = original.transform.localRotation;
        copy.transform.localScale = original.transform.localScale;
        copy.transform.SetParent(parent);
        original.transform.children.ToList().ForEach(child => Copy(child.gameObject, copy.transform, map));
        return copy;
    }

    static IEnumerable<FieldInfo> Fields(Type type)
    {
        for (; type != typeof(Component) && type != typeof(MonoBehaviour) && type != typeof(Transform); type = type.BaseType)
        {
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                yield return field;
            }
        }
    }
}

// An inactive object and its children are out of the frame loop, of Find and of physics.
public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform;
    internal readonly List<Component> components = new List<Component>();
    internal bool active = true;

    public GameObject(string name)
    {
        this.name = name;
        Attach(new Transform());
        Engine.scene.Add(this);
    }

    internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) => active = value;
    public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

    // A RectTransform takes the place of the object's Transform, under the same parent.
    internal Component Attach(Component component)
    {
        component.gameObject = this;
        if (component is Transform t)
        {
            t.SetParent(transform?.parent);
            transform?.SetParent(null);
            components.Remove(transform);
            transform = t;
        }
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public override string name
    {
        get => gameObject.name;
        set => gameObject.name = value;
    }

    public bool CompareTag(string tag) => gameObject.tag == tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public bool TryGetComponent<T>(out T component)
    {
        component = GetComponent<T>();
        return component != null;
    }
}

public class MonoBehaviour : Component
{
    internal bool awoken, started;

    public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
    public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

// Position = parent.position + parent.rotation * localPosition; SetParent keeps the local values.
public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion localRotation;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Transform parent { get; private set; }
    internal readonly List<Transform> children = new List<Transform>();

    public Vector3 position
    {
        // The parent's scale is ignored here, while in Unity a scaled parent also scales the
        // child's offset.
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : new Quaternion(-parent.rotation.angle) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : new Quaternion(value.angle - parent.rotation.angle);
    }

    public Vector3 up => rotation * new Vector3(0, 1, 0);
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
    public void Rotate(float x, float y, float z) => localRotation = new Quaternion(localRotation.angle + z);

    public void SetParent(Transform newParent)
    {
        parent?.children.Remove(this);
        parent = newParent;
        newParent?.children.Add(this);
    }
}

public class RectTransform : Transform
{
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
    internal Vector2 force;

    public void AddForce(Vector2 force) => this.force += force;
    public void SetRotation(float angle) => transform.rotation = new Quaternion(angle);
}

// A circle at the object's position, radius 0.5 times the larger of |localScale.x| and |localScale.y|.
public class Collider2D : Component
{
    public bool enabled = true;
    /// <summary>
    /// Only the object's own localScale counts here; Unity applies the scale of the whole
    /// hierarchy.
    /// </summary>
    internal float radius => 0.5f * Math.Max(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y));
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
    public bool enabled = true;
    public bool flipX;
}

public class Sprite : Object
{
}

public class ScriptableObject : Object
{
}
