// Stand-in for Unity's GameObject: its components, activation (Awake, OnEnable), cloning and destruction.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine;

public sealed class GameObject : Object
{
    private readonly List<Component> components = new List<Component>();

    public string tag;

    public GameObject(string name, params Type[] types)
    {
        this.name = name;
        transform = (Transform)AddComponent(types.FirstOrDefault(IsTransform) ?? typeof(Transform));
        activeSelf = true;
        foreach (Type type in types.Where(type => !IsTransform(type)))
        {
            AddComponent(type);
        }
    }

    public Transform transform { get; }

    public bool activeSelf { get; private set; }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    /// <summary>
    /// Only activation is handled: switching off calls nothing here, whereas Unity sends OnDisable
    /// to the object's components.
    /// </summary>
    public void SetActive(bool value)
    {
        bool wasActive = activeInHierarchy;
        activeSelf = value;
        if (!wasActive && activeInHierarchy)
        {
            Activate();
        }
    }

    public T AddComponent<T>() where T : Component
    {
        return (T)AddComponent(typeof(T));
    }

    public T GetComponent<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }

    internal void Activate()
    {
        foreach (Component component in components.ToList().Where(component => activeInHierarchy))
        {
            component.Activate();
        }
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeInHierarchy)
            {
                child.gameObject.Activate();
            }
        }
    }

    internal void Destroy()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.Destroy();
        }
        foreach (Component component in components)
        {
            component.Destroy();
        }
    }

    internal GameObject Clone(Dictionary<Object, Object> clones)
    {
        GameObject clone = new GameObject(name, transform.GetType()) { tag = tag, activeSelf = false };
        clones[this] = clone;
        clones[transform] = clone.transform;
        foreach (Component component in components.Skip(1))
        {
            clones[component] = clone.AddComponent(component.GetType());
        }
        foreach (Transform child in transform)
        {
            GameObject childClone = child.gameObject.Clone(clones);
            childClone.transform.SetParent(clone.transform, false);
            childClone.activeSelf = child.gameObject.activeSelf;
        }
        return clone;
    }

    internal static void CopyFields(Component source, Object target, Dictionary<Object, Object> clones)
    {
        for (Type type = source.GetType(); type != typeof(Object); type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(field.FieldType)
                    || !field.IsPublic && !field.IsDefined(typeof(SerializeField)))
                {
                    continue;
                }

                object value = field.GetValue(source);
                if (value is Object reference && clones.TryGetValue(reference, out Object clone))
                {
                    value = clone;
                }
                else if (value is UnityEventBase unityEvent)
                {
                    value = unityEvent.Clone(clones);
                }
                // Values other than engine objects and events are assigned by reference, so a
                // cloned list or class instance is shared with the original, unlike Unity, which
                // serializes and so copies them.
                field.SetValue(target, value);
            }
        }
    }

    private static bool IsTransform(Type type)
    {
        return typeof(Transform).IsAssignableFrom(type);
    }

    internal Component AddComponent(Type type)
    {
        Component component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        Engine.Components.Add(component);
        if (activeInHierarchy)
        {
            component.Activate();
        }

        return component;
    }
}
