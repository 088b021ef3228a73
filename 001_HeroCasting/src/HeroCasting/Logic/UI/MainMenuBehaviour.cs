/*
 * Routes the main menu's four actions to the SceneManagementBehaviour found in Awake: Play,
 * Credits and HowTo switch to the scene of that name, and Quit calls the manager's Quit.
 */
namespace HeroCasting.Logic.UI
{
    using HeroCasting.Unity.Core;

    using UnityEngine;

    public class MainMenuBehaviour : MonoBehaviour
    {
        #region Fields

        private SceneManagementBehaviour sceneManagementBehaviour;
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Each handler depends on Awake having run, since the manager reference is set only there.
        /// </summary>
        public void OnCredits()
        {
            this.sceneManagementBehaviour.ChangeScene(Scene.Credits);
        }

        public void OnPlay()
        {
            this.sceneManagementBehaviour.ChangeScene(Scene.Game);
        }

        public void OnQuit()
        {
            this.sceneManagementBehaviour.Quit();
        }

        public void OnHowTo()
        {
            this.sceneManagementBehaviour.ChangeScene(Scene.HowTo);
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
