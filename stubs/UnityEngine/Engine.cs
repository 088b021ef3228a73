// Not part of Unity: what the host needs to play the engine's part, running frames and making
// prefabs outside the level.
namespace UnityEngine
{
    using System.Collections.Generic;
    using System.Linq;

    public static class Engine
    {
        #region Static Fields

        internal static readonly List<GameObject> Roots = new List<GameObject>();

        #endregion

        #region Public Methods and Operators

        public static GameObject CreatePrefab(string name)
        {
            var prefab = new GameObject(name);
            Roots.Remove(prefab);
            return prefab;
        }

        /// <summary>
        /// Starts the behaviours that have not started, then updates them all, where they are
        /// enabled and their objects active.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> behaviours = LevelObjects()
                .SelectMany(gameObject => gameObject.components.OfType<MonoBehaviour>())
                .ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.started && IsRunning(behaviour)))
            {
                behaviour.started = true;
                behaviour.Receive("Start", null);
            }

            foreach (MonoBehaviour behaviour in behaviours.Where(IsRunning))
            {
                behaviour.Receive("Update", null);
            }
        }

        /// <summary>
        /// Empties the level.
        /// </summary>
        public static void Reset()
        {
            Roots.Clear();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The objects of the level as they are now, depth first.
        /// </summary>
        internal static IEnumerable<GameObject> LevelObjects()
        {
            return Roots.ToList().SelectMany(root => root.Hierarchy());
        }

        private static bool IsRunning(MonoBehaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        #endregion
    }
}
