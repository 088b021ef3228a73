// Stand-in for Unity's UnityEngine.Object: names, Destroy (calling OnDestroy on the behaviours that
// woke), Instantiate (a copy of a hierarchy with its components' public fields, under a parent if
// given, references inside it pointing at the copies) and FindObjectOfType over the active objects
// of the level.
namespace UnityEngine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Destroy, Instantiate and FindObjectOfType work directly on the level kept by Engine, and
    /// Destroy acts within the call, where Unity waits until the end of the frame.
    /// </summary>
    public class Object
    {
        #region Public Properties

        public virtual string name { get; set; }

        #endregion

        #region Public Methods and Operators

        public static void Destroy(Object obj)
        {
            // A component passed here destroys its whole object, unlike Unity, which removes only
            // that component.
            var gameObject = obj as GameObject ?? ((Component)obj).gameObject;
            gameObject.transform.Detach();
            foreach (MonoBehaviour behaviour in gameObject.Hierarchy().SelectMany(child => child.components.OfType<MonoBehaviour>()).Where(behaviour => behaviour.awoken))
            {
                behaviour.Receive("OnDestroy", null);
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.LevelObjects()
                .Where(gameObject => gameObject.activeInHierarchy)
                .SelectMany(gameObject => gameObject.components)
                .FirstOrDefault(type.IsInstanceOfType);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object Instantiate(Object original)
        {
            return Instantiate(original, null);
        }

        /// <summary>
        /// The copy is put under the parent before it wakes.
        /// </summary>
        public static Object Instantiate(Object original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            // Only a GameObject can be copied here, and a component as original throws on this
            // cast, while Unity copies its object and returns the copy's component.
            GameObject copy = CopyHierarchy((GameObject)original, parent, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.Where(pair => pair.Key is Component))
            {
                CopyFields(pair.Key, pair.Value, map);
            }

            GameObject.Wake(copy);
            return copy;
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", this.name, this.GetType().Name);
        }

        #endregion

        #region Methods

        private static object Copy(object value, Dictionary<Object, Object> map)
        {
            Object mapped;
            var obj = value as Object;
            if (obj != null)
            {
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }

            var list = value as IList;
            if (list != null)
            {
                IList copy = list is Array
                                 ? Array.CreateInstance(value.GetType().GetElementType(), list.Count)
                                 : (IList)Activator.CreateInstance(value.GetType());
                for (int i = 0; i < list.Count; i++)
                {
                    object item = Copy(list[i], map);
                    if (copy is Array)
                    {
                        copy[i] = item;
                    }
                    else
                    {
                        copy.Add(item);
                    }
                }

                return copy;
            }

            // A plain class marked [Serializable] is copied by value, as Unity serializes it.
            if (value != null && !(value is string) && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, copy, map);
                return copy;
            }

            return value;
        }

        /// <summary>
        /// Copies the public fields that Unity serializes (not read-only, not delegates), with
        /// references into the copied hierarchy pointing at the copies.
        /// </summary>
        private static void CopyFields(object original, object copy, Dictionary<Object, Object> map)
        {
            // Private fields marked SerializeField are not copied in this stub, unlike Unity,
            // which copies them.
            foreach (FieldInfo field in original.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!field.IsInitOnly && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(copy, Copy(field.GetValue(original), map));
                }
            }
        }

        private static GameObject CopyHierarchy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name);
            if (parent != null)
            {
                copy.transform.parent = parent;
            }

            copy.activeSelf = original.activeSelf;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            map[original] = copy;
            foreach (Component component in original.components)
            {
                var componentCopy = (Component)Activator.CreateInstance(component.GetType(), true);
                componentCopy.gameObject = copy;
                var behaviour = component as Behaviour;
                if (behaviour != null)
                {
                    ((Behaviour)componentCopy).enabled = behaviour.enabled;
                }

                copy.components.Add(componentCopy);
                map[component] = componentCopy;
            }

            foreach (Transform child in original.transform)
            {
                CopyHierarchy(child.gameObject, copy.transform, map);
            }

            return copy;
        }

        #endregion
    }
}
