// Stand-in for Unity's UnityEngine.GameObject. A new object is a root of the level; a root outside
// the level (a prefab, or a destroyed object) is never active in the hierarchy.
namespace UnityEngine
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public sealed class GameObject : Object
    {
        #region Fields

        internal readonly List<Component> components = new List<Component>();

        #endregion

        #region Constructors and Destructors

        public GameObject(string name)
        {
            this.name = name;
            this.activeSelf = true;
            this.transform = new Transform { gameObject = this };
            Engine.Roots.Add(this);
        }

        #endregion

        #region Public Properties

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = this.transform.parent;
                return this.activeSelf && (parent != null ? parent.gameObject.activeInHierarchy : Engine.Roots.Contains(this));
            }
        }

        public bool activeSelf { get; internal set; }

        public GameObject gameObject
        {
            get
            {
                return this;
            }
        }

        public Transform transform { get; private set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Adds the components it requires first; wakes the new one when the object is active.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (this.GetComponent(required.RequiredType) == null)
                {
                    this.AddComponent(required.RequiredType);
                }
            }

            var component = (Component)Activator.CreateInstance(componentType, true);
            component.gameObject = this;
            this.components.Add(component);
            Wake(this);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)this.AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return this.components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponent<T>()
        {
            return this.components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return this.Hierarchy().SelectMany(gameObject => gameObject.components.OfType<T>()).FirstOrDefault();
        }

        /// <summary>
        /// Calls the method of that name, with the value if it takes one, on each behaviour here.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in this.components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Receive(methodName, value);
            }
        }

        public void SetActive(bool value)
        {
            if (this.activeSelf != value)
            {
                this.activeSelf = value;
                Wake(this);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Awakes the behaviours that have not woken yet, where the hierarchy is active.
        /// </summary>
        internal static void Wake(GameObject gameObject)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }

            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Wake();
            }

            foreach (Transform child in gameObject.transform)
            {
                Wake(child.gameObject);
            }
        }

        /// <summary>
        /// This object and all below it, depth first.
        /// </summary>
        internal IEnumerable<GameObject> Hierarchy()
        {
            return new[] { this }.Concat(this.transform.children.ToList().SelectMany(child => child.gameObject.Hierarchy()));
        }

        #endregion
    }
}
