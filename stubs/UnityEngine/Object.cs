// Stands in for the Unity engine's UnityEngine.Object: a plain replacement, not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> doomed = new List<Object>();
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// A destroyed object compares equal to null, as in Unity.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Clone(original, (position, rotation));
        }

        /// <summary>
        /// Destroys the object (with its children) or the component at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) doomed.Add(obj);
        }

        internal static void DestroyPending()
        {
            foreach (var obj in doomed)
            {
                if (obj.destroyed) continue;
                if (obj is GameObject gameObject)
                {
                    gameObject.transform.Attach(null);
                    Mark(gameObject);
                }
                else if (obj is Component component)
                {
                    // In this stub a Transform is removed like any component, while Unity refuses
                    // to destroy a Transform.
                    component.destroyed = true;
                    component.gameObject.components.Remove(component);
                }
            }
            doomed.Clear();
            GameObject.all.RemoveAll(g => g.destroyed);
        }

        internal static void Mark(GameObject gameObject)
        {
            gameObject.destroyed = true;
            foreach (var component in gameObject.components) component.destroyed = true;
            foreach (var child in gameObject.transform.children) Mark(child.gameObject);
        }

        /// <summary>
        /// Copies the object and its children: serialized fields are copied (arrays and lists as new
        /// ones), references into the copied object point at the copy, then the copy gets Awake.
        /// </summary>
        static T Clone<T>(T original, (Vector3, Quaternion)? place) where T : Object
        {
            // Only GameObjects and components can be cloned in this stub. Unity's Instantiate also
            // copies other objects, such as materials.
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<object, object>();
            var copy = Copy(source, map);
            copy.name = source.name + "(Clone)";
            (copy.transform.localPosition, copy.transform.localRotation) = place ?? (source.transform.position, source.transform.rotation);
            foreach (var pair in map)
                if (pair.Key is Component from) CopyFields(from, pair.Value, map);
            foreach (var pair in map)
                if (pair.Key is Component) Application.Message((Component)pair.Value, "Awake");
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (var component in source.components)
                if (!(component is Transform))
                    map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            foreach (var child in source.transform.children)
                Copy(child.gameObject, map).transform.Attach(copy.transform);
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var field in SerializedFields(from.GetType()))
                field.SetValue(to, CopyValue(field.GetValue(from), field.FieldType, map));
        }

        static object CopyValue(object value, Type type, Dictionary<object, object> map)
        {
            if (type.IsArray)
            {
                var from = (Array)value ?? Array.CreateInstance(type.GetElementType(), 0);
                var to = Array.CreateInstance(type.GetElementType(), from.Length);
                for (int i = 0; i < from.Length; i++)
                    to.SetValue(CopyValue(from.GetValue(i), type.GetElementType(), map), i);
                return to;
            }
            if (type.IsGenericType)
            {
                var to = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value ?? to)
                    to.Add(CopyValue(item, type.GetGenericArguments()[0], map));
                return to;
            }
            if (value is Object obj) return map.TryGetValue(obj, out var mapped) ? mapped : obj;
            if (value == null || type.IsValueType || type == typeof(string)) return value;
            var copy = Activator.CreateInstance(type, true);
            CopyFields(value, copy, map);
            return copy;
        }

        /// <summary>
        /// As Unity's serializer does, a null serialized array or list on a scene's component is an
        /// empty one.
        /// </summary>
        internal static void FillEmpty(Component component)
        {
            foreach (var field in SerializedFields(component.GetType()))
                if ((field.FieldType.IsArray || field.FieldType.IsGenericType) && field.GetValue(component) == null)
                    field.SetValue(component, CopyValue(null, field.FieldType, null));
        }

        /// <summary>
        /// Public or [SerializeField] fields of the types Unity serializes.
        /// </summary>
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly && Serialized(field.FieldType))
                        yield return field;
        }

        static bool Serialized(Type type) => type.IsArray ? Serialized(type.GetElementType())
            : type.IsGenericType ? type.GetGenericTypeDefinition() == typeof(List<>) && Serialized(type.GetGenericArguments()[0])
            : typeof(Object).IsAssignableFrom(type) || type.IsEnum || (type.Attributes & TypeAttributes.Serializable) != 0;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
