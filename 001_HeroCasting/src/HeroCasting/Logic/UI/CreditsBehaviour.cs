/*
 * Back-button handler that returns to the main menu scene through the SceneManagementBehaviour
 * found in Awake.
 */
namespace HeroCasting.Logic.UI
{
    using HeroCasting.Unity.Core;

    using UnityEngine;

    public class CreditsBehaviour : MonoBehaviour
    {
        #region Fields

        private SceneManagementBehaviour sceneManagementBehaviour;
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Relies on Awake having run; the manager reference is set nowhere else, so without one in
        /// the scene it stays null.
        /// </summary>
        public void OnBack()
        {
            this.sceneManagementBehaviour.ChangeScene(Scene.MainMenu);
        }

        #endregion

        #region Methods

        private void Awake()
        {
            this.sceneManagementBehaviour = (SceneManagementBehaviour)FindObjectOfType(typeof(SceneManagementBehaviour));
        }

        private void Start()
        {
        }

        private void Update()
        {
        }

        #endregion
    }
}
