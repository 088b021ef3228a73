namespace Slash.GameBase.Systems
{
    using Slash.Collections.AttributeTables;

    /// <summary>
    /// Game logic that works on the entities of its game, mostly by listening to events.
    /// </summary>
    public abstract class SystemBase
    {
        #region Public Properties

        public Game Game { get; set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Called once when the game starts, with the game's configuration.
        /// </summary>
        public virtual void Init(IAttributeTable configuration)
        {
        }

        #endregion
    }
}
