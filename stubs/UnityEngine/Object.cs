// Stand-in for the Unity engine's UnityEngine.Object: Unity itself is not here. Only the members
// that the project's files and the example call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        private bool _destroyed;

        public string name { get; set; }

        /// <summary>
        /// False for null and for a destroyed object, as in Unity.
        /// </summary>
        public static implicit operator bool(Object exists)
        {
            return exists != null && !exists._destroyed;
        }

        public static void Destroy(Object obj)
        {
            obj._destroyed = true;
        }

        /// <summary>
        /// There are no scene loads here, so every object already survives them.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// Clones the original's whole GameObject hierarchy under the parent. References between
        /// objects of the hierarchy point at their clones, events start with no listeners, and
        /// OnEnable runs on each clone as for an active object.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var clones = new Dictionary<Object, Object>();
            Clone(((Component)(Object)original).gameObject, clones).transform.SetParent(parent);
            const BindingFlags fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (var copy in clones.Values.OfType<Component>())
            {
                for (var type = copy.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(fields))
                    {
                        var value = field.GetValue(copy);
                        if (value is Object reference && clones.TryGetValue(reference, out var clone))
                        {
                            field.SetValue(copy, clone);
                        }
                        else if (value is UnityEvent)
                        {
                            field.SetValue(copy, Activator.CreateInstance(value.GetType()));
                        }
                    }
                }
            }
            foreach (var behaviour in clones.Values.OfType<MonoBehaviour>())
            {
                behaviour.GetType().GetMethod("OnEnable", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
            }
            return (T)clones[original];
        }

        private static GameObject Clone(GameObject original, Dictionary<Object, Object> clones)
        {
            var clone = new GameObject(original.name);
            clones[original] = clone;
            foreach (var component in original.components)
            {
                // A transform starts empty: the children are cloned and attached below.
                var copy = component is Transform ? (Component)Activator.CreateInstance(component.GetType()) : (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
                clones[component] = copy;
            }
            for (int i = 0; i < original.transform.childCount; i++)
            {
                Clone(original.transform.GetChild(i).gameObject, clones).transform.SetParent(clone.transform);
            }
            return clone;
        }
    }
}
