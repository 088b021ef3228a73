/*
 * Adds a copy of a prefab under an object and removes all of an object's children.
 */
namespace Slash.Unity.Common.Utils
{
    using UnityEngine;

    public static class GameObjectExtensions
    {
        #region Public Methods and Operators

        /// <summary>
        /// Instantiates the prefab under this object and returns the instance.
        /// </summary>
        public static GameObject AddChild(this GameObject gameObject, GameObject prefab)
        {
            return (GameObject)Object.Instantiate(prefab, gameObject.transform);
        }

        public static void DestroyChildren(this GameObject gameObject)
        {
            foreach (Transform child in gameObject.transform)
            {
                // Unity destroys at the end of the frame, so this enumeration is not disturbed and
                // the children stay until then.
                Object.Destroy(child.gameObject);
            }
        }

        #endregion
    }
}
