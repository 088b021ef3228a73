namespace HeroCasting.Unity.Core
{
    using UnityEngine;

    /// <summary>
    /// Shows and hides the screens, which are the children of this object named after a Scene.
    /// </summary>
    public class SceneManagementBehaviour : MonoBehaviour
    {
        #region Public Methods and Operators

        /// <summary>
        /// Shows the screen beside the ones already shown.
        /// </summary>
        public void AddScene(Scene scene)
        {
            this.transform.FindChild(scene.ToString()).gameObject.SetActive(true);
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
