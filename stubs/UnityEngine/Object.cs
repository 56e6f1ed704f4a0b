// Stand-in for UnityEngine.Object (Unity can't be had here): names, Destroy at the end of the frame,
// Instantiate that clones a GameObject hierarchy as Unity's serialisation does, and Unity's null for destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal bool isDestroyed;

        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Player.pendingDestroys.Add(obj);
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        // Keeps the clone's local transform under the parent, and the template's active state.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject;
            if (source == null)
            {
                source = (original as Component).gameObject;
            }

            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneObjects(source, map, false);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            copy.SetActive(source.activeSelf);
            return (T)map[original];
        }

        private static GameObject CloneObjects(GameObject source, Dictionary<Object, Object> map, bool isActive)
        {
            var copy = new GameObject(source.name, isActive);
            map[source] = copy;
            Transform from = source.transform;
            Transform to = copy.transform;
            map[from] = to;
            foreach (Component component in source.components)
            {
                if (component != from)
                {
                    map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
                }
            }
            foreach (Transform child in from.children)
            {
                CloneObjects(child.gameObject, map, child.gameObject.activeSelf).transform.SetParent(to, false);
            }
            return copy;
        }

        // Public fields are what Unity serialises; plain class instances that Unity wouldn't serialise keep the new object's own.
        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            // Only public instance fields are read here. Private fields marked [SerializeField]
            // are not copied, unlike Unity, which copies them. Public fields marked
            // [NonSerialized] are copied, which Unity leaves at their initial values.
            foreach (FieldInfo field in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = field.GetValue(from);
                // A plain class instance is never copied here, while Unity copies the fields of a
                // [Serializable] class into a new instance.
                if (value == null || value is Object || value is Array || value is IList || value is string || field.FieldType.IsValueType)
                {
                    field.SetValue(to, MapValue(value, map));
                }
            }
        }

        private static object MapValue(object value, Dictionary<Object, Object> map)
        {
            Object obj = value as Object;
            if (obj is not null)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(MapValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(list.GetType());
                foreach (object item in list)
                {
                    copy.Add(MapValue(item, map));
                }
                return copy;
            }
            return value;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.isDestroyed;
            bool bNull = ReferenceEquals(b, null) || b.isDestroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object ? (Object)other == this : other == null && isDestroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
