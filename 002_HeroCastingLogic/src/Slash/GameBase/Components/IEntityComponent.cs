namespace Slash.GameBase.Components
{
    using Slash.Collections.AttributeTables;

    /// <summary>
    /// Data of an entity, initialized from the attributes of the blueprint it is made from.
    /// </summary>
    public interface IEntityComponent
    {
        #region Public Methods and Operators

        void InitComponent(IAttributeTable attributeTable);

        #endregion
    }
}
