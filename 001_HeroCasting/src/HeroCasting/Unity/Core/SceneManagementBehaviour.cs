namespace HeroCasting.Unity.Core
{
    using System.Linq;

    using Slash.Unity.Common.Utils;

    using UnityEngine;

    /// <summary>
    /// Shows and hides the screens, which are the children of this object named after a Scene. Each
    /// time a screen is shown it is a fresh copy of its prefab, as a loaded level is.
    /// </summary>
    public class SceneManagementBehaviour : MonoBehaviour
    {
        #region Fields

        /// <summary>
        /// The screens, each named after its Scene.
        /// </summary>
        public GameObject[] ScenePrefabs;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Shows the screen beside the ones already shown: a fresh copy of it, unless it is shown.
        /// </summary>
        public void AddScene(Scene scene)
        {
            string sceneName = scene.ToString();
            Transform screen = this.transform.FindChild(sceneName);
            if (screen != null)
            {
                if (screen.gameObject.activeSelf)
                {
                    return;
                }

                Destroy(screen.gameObject);
            }

            GameObject prefab = this.ScenePrefabs.First(scenePrefab => scenePrefab.name == sceneName);
            this.gameObject.AddChild(prefab).name = sceneName;
        }

        /// <summary>
        /// Hides the other screens, then shows this one, so the screens it adds as it wakes stay.
        /// </summary>
        public void ChangeScene(Scene scene)
        {
            foreach (Transform child in this.transform)
            {
                if (child.name != scene.ToString())
                {
                    child.gameObject.SetActive(false);
                }
            }

            this.AddScene(scene);
        }

        public void Quit()
        {
            Application.Quit();
        }

        #endregion
    }
}
