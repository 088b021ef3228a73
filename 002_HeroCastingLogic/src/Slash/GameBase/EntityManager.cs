namespace Slash.GameBase
{
    using System.Collections.Generic;
    using System.Linq;

    using Slash.GameBase.Blueprints;
    using Slash.GameBase.Components;
    using Slash.GameBase.Factories;

    /// <summary>
    /// Entities by id, each with the components its blueprint names. Ids start at 1.
    /// </summary>
    public class EntityManager
    {
        #region Fields

        private readonly Dictionary<int, List<IEntityComponent>> entities = new Dictionary<int, List<IEntityComponent>>();

        private int nextEntityId = 1;

        #endregion

        #region Public Methods and Operators

        public int CreateEntity(Blueprint blueprint)
        {
            int entityId = this.nextEntityId++;
            this.entities.Add(
                entityId,
                blueprint.ComponentTypes.Select(
                    componentType => ComponentFactory.CreateComponent(componentType, blueprint.AttributeTable)).ToList());
            return entityId;
        }

        /// <summary>
        /// Null when the entity does not exist or has no component of that type.
        /// </summary>
        public T GetComponent<T>(int entityId) where T : IEntityComponent
        {
            List<IEntityComponent> components;
            return this.entities.TryGetValue(entityId, out components) ? components.OfType<T>().FirstOrDefault() : default(T);
        }

        public void RemoveEntity(int entityId)
        {
            this.entities.Remove(entityId);
        }

        #endregion
    }
}
