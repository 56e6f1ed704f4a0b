// Stand-in for UnityEngine.GameObject (Unity can't be had here): a named object in the one scene, with its Transform and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly long order;
        private bool active;
        private Transform ownTransform;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool isActive)
        {
            this.name = name;
            active = isActive;
            order = Player.NextOrder();
            ownTransform = (Transform)Attach(new Transform());
            Player.objects.Add(this);
        }

        public Transform transform
        {
            get { return ownTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !isDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            // Unity also sends OnEnable and OnDisable when the object becomes active or inactive
            // in the hierarchy; this stub sends neither.
            Player.OnHierarchyChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            // Unity's serialiser gives a new component empty arrays and lists, never null ones.
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.GetValue(component) == null && (field.FieldType.IsArray || typeof(IList).IsAssignableFrom(field.FieldType)))
                {
                    field.SetValue(component, field.FieldType.IsArray
                        ? Array.CreateInstance(field.FieldType.GetElementType(), 0)
                        : Activator.CreateInstance(field.FieldType));
                }
            }
            Attach(component);
            if (activeInHierarchy)
            {
                Player.Awake(component);
            }
            return component;
        }

        internal Component Attach(Component component)
        {
            component.owner = this;
            // The name is copied once here. In Unity a component's name is always its game
            // object's, so a later rename, such as the "(Clone)" that Instantiate adds, leaves
            // these components with the old name.
            component.name = name;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T && !component.isDestroyed)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        // Active objects only, this one included.
        public T[] GetComponentsInChildren<T>()
        {
            var result = new List<T>();
            CollectActive(this, result);
            return result.ToArray();
        }

        private static void CollectActive<T>(GameObject obj, List<T> result)
        {
            if (!obj.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in obj.components)
            {
                if (component is T)
                {
                    result.Add((T)(object)component);
                }
            }
            foreach (Transform child in obj.transform.children.ToArray())
            {
                CollectActive(child.gameObject, result);
            }
        }
    }
}
