/*
 * Loads a prefab from Resources at "Heroes/<spriteName>" and adds an instance under parent. It
 * returns the loaded prefab asset, not the added instance, or null when the name is empty or
 * nothing is found.
 */
using Slash.Unity.Common.Utils;

using UnityEngine;

namespace HeroCasting.Unity.Util
{
    public class SpriteUtils
    {
        #region Public Methods and Operators

        public static GameObject AddPortrait(GameObject parent, string spriteName)
        {
            if (!string.IsNullOrEmpty(spriteName))
            {
                string resourceName = string.Format("Heroes/{0}", spriteName);
                var prefab = (GameObject)Resources.Load(resourceName);
                if (prefab != null)
                {
                    parent.AddChild(prefab);
                    return prefab;
                }

                Debug.LogWarning(string.Format("Hero prefab not found: " + resourceName));
            }

            return null;
        }

        #endregion
    }
}
