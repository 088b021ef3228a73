namespace Slash.GameBase.Blueprints
{
    using System;
    using System.Collections.Generic;

    using Slash.Collections.AttributeTables;

    /// <summary>
    /// What an entity is made of: the types of its components and the attributes they are
    /// initialized with.
    /// </summary>
    public class Blueprint
    {
        #region Constructors and Destructors

        public Blueprint()
        {
            this.ComponentTypes = new List<Type>();
            this.AttributeTable = new AttributeTable();
        }

        #endregion

        #region Public Properties

        public AttributeTable AttributeTable { get; private set; }

        public List<Type> ComponentTypes { get; private set; }

        #endregion
    }
}
