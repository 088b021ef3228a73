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
        /// Shows only this screen.
        /// </summary>
        public void ChangeScene(Scene scene)
        {
            foreach (Transform child in this.transform)
            {
                child.gameObject.SetActive(child.name == scene.ToString());
            }
        }

        public void Quit()
        {
            Application.Quit();
        }

        #endregion
    }
}
