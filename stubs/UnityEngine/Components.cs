// Stand-ins for Unity's UnityEngine.Component, Behaviour, MonoBehaviour (Awake when its object is
// first active, Start once before its first Update, messages to its methods by name), Transform and
// RequireComponent.
namespace UnityEngine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    public class Component : Object
    {
        #region Public Properties

        public GameObject gameObject { get; internal set; }

        public override string name
        {
            get
            {
                return this.gameObject.name;
            }
            set
            {
                this.gameObject.name = value;
            }
        }

        public Transform transform
        {
            get
            {
                return this.gameObject.transform;
            }
        }

        #endregion

        #region Public Methods and Operators

        public T GetComponent<T>()
        {
            return this.gameObject.GetComponent<T>();
        }

        #endregion
    }

    public class Behaviour : Component
    {
        #region Constructors and Destructors

        public Behaviour()
        {
            this.enabled = true;
        }

        #endregion

        #region Public Properties

        public bool enabled { get; set; }

        #endregion
    }

    public class MonoBehaviour : Behaviour
    {
        #region Fields

        internal bool awoken;

        internal bool started;

        #endregion

        #region Methods

        /// <summary>
        /// Calls the method of that name, private or inherited too, with the value if it takes one.
        /// </summary>
        internal void Receive(string methodName, object value)
        {
            for (Type type = this.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (value == null ? 0 : 1));
                if (method != null)
                {
                    method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, value == null ? null : new[] { value }, null);
                    return;
                }
            }
        }

        internal void Wake()
        {
            if (!this.awoken)
            {
                this.awoken = true;
                this.Receive("Awake", null);
            }
        }

        #endregion
    }

    public class Transform : Component, IEnumerable
    {
        #region Fields

        internal readonly List<Transform> children = new List<Transform>();

        private Transform parentTransform;

        #endregion

        #region Constructors and Destructors

        public Transform()
        {
            this.localRotation = Quaternion.identity;
        }

        #endregion

        #region Public Properties

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; }

        /// <summary>
        /// Null for a root; a root put under nothing becomes a root of the level.
        /// </summary>
        public Transform parent
        {
            get
            {
                return this.parentTransform;
            }
            set
            {
                this.Detach();
                this.parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                else
                {
                    Engine.Roots.Add(this.gameObject);
                }

                GameObject.Wake(this.gameObject);
            }
        }

        /// <summary>
        /// The position in the level: the parents' positions added up, as no parent is rotated or
        /// scaled here.
        /// </summary>
        public Vector3 position
        {
            get
            {
                return this.parent != null ? this.parent.position + this.localPosition : this.localPosition;
            }
            set
            {
                this.localPosition = this.parent != null ? value - this.parent.position : value;
            }
        }

        #endregion

        #region Public Methods and Operators

        public Transform FindChild(string childName)
        {
            return this.children.FirstOrDefault(child => child.name == childName);
        }

        /// <summary>
        /// The children as they are now, so they can be destroyed while enumerating.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return this.children.ToList().GetEnumerator();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Takes this object out of its parent, or out of the level's roots.
        /// </summary>
        internal void Detach()
        {
            if (this.parentTransform != null)
            {
                this.parentTransform.children.Remove(this);
                this.parentTransform = null;
            }
            else
            {
                Engine.Roots.Remove(this.gameObject);
            }
        }

        #endregion
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        #region Fields

        public Type RequiredType;

        #endregion

        #region Constructors and Destructors

        public RequireComponent(Type requiredComponent)
        {
            this.RequiredType = requiredComponent;
        }

        #endregion
    }
}
