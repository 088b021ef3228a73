/*
 * Keeps the game's systems in a list, so StartGame can enumerate them for Init and callers can
 * fetch one by type.
 */
namespace Slash.GameBase.Systems
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The systems of a game, in the order they were added.
    /// </summary>
    public class SystemManager : IEnumerable<SystemBase>
    {
        #region Fields

        private readonly List<SystemBase> systems = new List<SystemBase>();

        #endregion

        #region Public Methods and Operators

        public void AddSystem(SystemBase system)
        {
            // Duplicates are not checked; a system added twice is enumerated twice.
            this.systems.Add(system);
        }

        public IEnumerator<SystemBase> GetEnumerator()
        {
            // Adding a system while this enumeration runs makes the list enumerator throw.
            return this.systems.GetEnumerator();
        }

        public T GetSystem<T>() where T : SystemBase
        {
            // Matches subclasses too and returns the first one added, or null when none fits.
            return this.systems.OfType<T>().FirstOrDefault();
        }

        #endregion

        #region Explicit Interface Methods

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
    }
}
