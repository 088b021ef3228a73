/*
 * Turns a parameterless UI callback into a DialogueSelected event carrying the dialogue and hero
 * ids from the linked DialogueDataBehaviour; DialogueSelectionBehaviour subscribes to it on each
 * character that has this component.
 */
namespace HeroCasting.Unity.UI
{
    using HeroCasting.Unity.Core;
    using HeroCasting.Unity.Logic;

    using UnityEngine;

    public class DialogueSelectionUIBehaviour : MonoBehaviour
    {
        #region Delegates

        public delegate void DialogueSelectedDelegate(int dialogueId, int heroId);

        #endregion

        #region Fields

        public DialogueDataBehaviour DialogueDataBehaviour;

        private GameBehaviour gameBehaviour;
        #endregion

        #region Events

        public event DialogueSelectedDelegate DialogueSelected; 

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Reads the ids at call time, so changes to the data component after setup are picked up.
        /// </summary>
        public void OnDialogueSelected()
        {
            this.OnDialogueSelected(this.DialogueDataBehaviour.DialogueId, this.DialogueDataBehaviour.HeroId);
        }
        #endregion

        #region Methods

        private void OnDialogueSelected(int dialogueId, int heroId)
        {
            var handler = this.DialogueSelected;
            if (handler != null)
            {
                handler(dialogueId, heroId);
            }
        }
        #endregion
    }
}
