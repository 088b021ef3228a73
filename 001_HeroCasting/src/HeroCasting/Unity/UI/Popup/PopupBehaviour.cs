/*
 * Popup base with settable text and an OK handler that changes to ReturnToScene unless it is
 * Scene.None, in which case OK does nothing here. Subclasses may override OnOk and Awake; an
 * overriding Awake has to call the base one, since the scene manager is looked up only there.
 */
namespace HeroCasting.Unity.UI.Popup
{
    using HeroCasting.Unity.Core;

    using UnityEngine;

    /// <summary>
    /// View controller for the popup.
    /// </summary>
    public class PopupBehaviour : MonoBehaviour
    {
        #region Fields

        public Scene ReturnToScene;

        public UILabel TextLabel;

        public UILabel TitleLabel;

        protected SceneManagementBehaviour SceneManagementBehaviour;

        #endregion

        #region Properties

        public string Text
        {
            set
            {
                // Write-only; the label keeps whatever was set last.
                this.TextLabel.text = value;
            }
        }
        #endregion

        #region Public Methods and Operators

        public virtual void OnOk()
        {
            if(this.ReturnToScene != Scene.None)
            {
                SceneManagementBehaviour.ChangeScene(this.ReturnToScene);
            }
        }

        #endregion

        #region Methods

        protected virtual void Awake()
        {
            this.SceneManagementBehaviour = (SceneManagementBehaviour)FindObjectOfType(typeof(SceneManagementBehaviour));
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
