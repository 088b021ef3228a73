/*
 * Creates a component by reflection and hands it the blueprint's attributes.
 */
namespace Slash.GameBase.Factories
{
    using System;

    using Slash.Collections.AttributeTables;
    using Slash.GameBase.Components;

    /// <summary>
    /// Makes the components of new entities.
    /// </summary>
    public static class ComponentFactory
    {
        #region Public Methods and Operators

        public static IEntityComponent CreateComponent(Type componentType, IAttributeTable attributeTable)
        {
            // The type needs a public parameterless constructor and must implement
            // IEntityComponent; otherwise this throws.
            var component = (IEntityComponent)Activator.CreateInstance(componentType);
            // Each component gets the whole table and reads only the keys it needs.
            component.InitComponent(attributeTable);
            return component;
        }

        #endregion
    }
}
