namespace Slash.GameBase.Inspector.Attributes
{
    using System;

    /// <summary>
    /// Marks a component that can be edited in an inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class InspectorComponentAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks another type, such as a system, whose properties can be edited in an inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class InspectorTypeAttribute : Attribute
    {
    }

    /// <summary>
    /// Describes a property by the attribute key it is read from.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public abstract class InspectorPropertyAttribute : Attribute
    {
        #region Constructors and Destructors

        protected InspectorPropertyAttribute(string name)
        {
            this.Name = name;
        }

        #endregion

        #region Public Properties

        public object Default { get; set; }

        public string Description { get; set; }

        public bool List { get; set; }

        public string Name { get; private set; }

        #endregion
    }

    public class InspectorStringAttribute : InspectorPropertyAttribute
    {
        public InspectorStringAttribute(string name)
            : base(name)
        {
        }
    }

    public class InspectorBoolAttribute : InspectorPropertyAttribute
    {
        public InspectorBoolAttribute(string name)
            : base(name)
        {
        }
    }

    public class InspectorIntAttribute : InspectorPropertyAttribute
    {
        public InspectorIntAttribute(string name)
            : base(name)
        {
        }

        public int Max { get; set; }

        public int Min { get; set; }
    }

    /// <summary>
    /// A property holding blueprint ids; the blueprints need the required components.
    /// </summary>
    public class InspectorBlueprintAttribute : InspectorPropertyAttribute
    {
        public InspectorBlueprintAttribute(string name)
            : base(name)
        {
        }

        public Type[] RequiredComponents { get; set; }
    }
}
