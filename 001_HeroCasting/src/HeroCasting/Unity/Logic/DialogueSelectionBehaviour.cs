/*
 * Switches between hero selection and the dialogue view. Awake finds the game, scene and character
 * visualization managers, registers the Dialogue scene, and hooks each newly added character
 * object that carries a DialogueSelectionUIBehaviour. When one of those reports a selection, this
 * object and the selection UI are hidden, the DialogueBehaviour object is shown, the hero is set
 * and DialogueSelected is queued with the dialogue id; the game's DialogueEnded event reverses the
 * visibility. Start looks up and hides the DialogueBehaviour and takes the parent object as the
 * selection UI.
 */
namespace HeroCasting.Unity.Logic
{
    using HeroCasting.Logic.Events;
    using HeroCasting.Unity.Characters;
    using HeroCasting.Unity.Core;
    using HeroCasting.Unity.UI;

    using Slash.GameBase.Events;

    using UnityEngine;

    public class DialogueSelectionBehaviour : MonoBehaviour
    {
        #region Fields

        public GameObject HeroSelectionUI;

        private CharacterVisualizationManagementBehaviour characterVisualizationManagementBehaviour;

        private DialogueBehaviour dialogueBehaviour;

        private GameBehaviour gameBehaviour;

        private SceneManagementBehaviour sceneManagementBehaviour; 

        #endregion

        #region Methods

        private void Awake()
        {
            this.gameBehaviour = FindObjectOfType<GameBehaviour>();
            // No initial call with the current game follows, so DialogueEnded is only registered
            // once GameChanged next fires.
            this.gameBehaviour.GameChanged += this.OnGameChanged;

            this.sceneManagementBehaviour = FindObjectOfType<SceneManagementBehaviour>();
            this.characterVisualizationManagementBehaviour = FindObjectOfType<CharacterVisualizationManagementBehaviour>();
            this.characterVisualizationManagementBehaviour.CharacterAdded += this.OnCharacterAdded;
            this.sceneManagementBehaviour.AddScene(Scene.Dialogue);
        }

        private void OnCharacterAdded(GameObject characterObject)
        {
            var dialogueSelectionUiBehaviour = characterObject.GetComponentInChildren<DialogueSelectionUIBehaviour>();
            // Characters without a selection UI in their hierarchy are skipped; each one that has
            // one gets a subscription per CharacterAdded call.
            if (dialogueSelectionUiBehaviour == null)
            {
                return;
            }
            dialogueSelectionUiBehaviour.DialogueSelected += this.OnDialogueSelected;
        }

        private void OnDialogueEnded(Event e)
        {
            // Runs even while this object is inactive, because the listener is held by the game's
            // event manager rather than delivered as a Unity message.
            this.gameObject.SetActive(true);
            this.dialogueBehaviour.gameObject.SetActive(false);
            this.HeroSelectionUI.gameObject.SetActive(true);
        }

        private void OnDialogueSelected(int dialogueId, int heroId)
        {
            this.gameObject.SetActive(false);
            this.dialogueBehaviour.gameObject.SetActive(true);

            this.HeroSelectionUI.gameObject.SetActive(false);

            this.dialogueBehaviour.SetHero(heroId);
            this.gameBehaviour.Game.EventManager.QueueEvent(HeroCastingEvent.DialogueSelected, dialogueId);
        }

        private void OnGameChanged(Slash.GameBase.Game newGame, Slash.GameBase.Game oldGame)
        {
            if (oldGame != null)
            {
                oldGame.EventManager.RemoveListener(HeroCastingEvent.DialogueEnded, this.OnDialogueEnded);
            }

            if (newGame != null)
            {
                newGame.EventManager.RegisterListener(HeroCastingEvent.DialogueEnded, this.OnDialogueEnded);
            }
        }

        private void Start()
        {
            this.dialogueBehaviour = FindObjectOfType<DialogueBehaviour>();
            // FindObjectOfType only finds active objects, so the DialogueBehaviour must start
            // active; it is hidden here, after its own Awake has already subscribed to the game
            // and its UI.
            this.dialogueBehaviour.gameObject.SetActive(false);

            // Replaces any assigned HeroSelectionUI with the parent object, so after Start the
            // field is the direct parent.
            this.HeroSelectionUI = this.transform.parent.gameObject;
        }
        #endregion
    }
}
