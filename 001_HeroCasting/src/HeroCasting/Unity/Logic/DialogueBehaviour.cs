/*
 * Bridges the game's dialogue events and the dialogue UI. Awake finds the GameBehaviour, follows
 * GameChanged (replaying the current game once), and wires the assigned DialogueUIBehaviour both
 * ways: Init lets the UI subscribe to this class's C# events, and the UI's option choices are
 * forwarded back. Incoming DialogueStarted, DialogueLayerChanged and DialogueOptionAdded game
 * events become those C# events, with entity ids resolved to components first. In the other
 * direction, option choices and closing the dialogue are queued as game events, and SetHero fills
 * the UI with a hero's flavor text and portrait.
 */
namespace HeroCasting.Unity.Logic
{
    using HeroCasting.Logic.Components;
    using HeroCasting.Logic.Events;
    using HeroCasting.Unity.Core;
    using HeroCasting.Unity.UI;

    using Slash.GameBase.Events;

    using UnityEngine;

    public class DialogueBehaviour : MonoBehaviour
    {
        #region Delegates

        /// <summary>
        /// Raised with no arguments when the game signals a new dialogue layer; DialogueUIBehaviour
        /// reacts by clearing its option buttons and answer text.
        /// </summary>
        public delegate void DialogueLayerChangedDelegate();

        public delegate void DialogueOptionAddedDelegate(int dialogueOptionId, DialogueOptionComponent dialogueOption);

        public delegate void DialogueStartedDelegate(DialogueComponent dialogue);

        #endregion

        #region Fields

        /// <summary>
        /// When left unassigned, Awake skips both the Init call and the option-selection
        /// subscription.
        /// </summary>
        public DialogueUIBehaviour ui;

        private GameBehaviour gameBehaviour;

        #endregion

        #region Events

        public event DialogueLayerChangedDelegate DialogueLayerChanged;

        public event DialogueOptionAddedDelegate DialogueOptionAdded;

        public event DialogueStartedDelegate DialogueStarted;
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Queues DialogueEnded on the current game's event manager; DialogueSelectionBehaviour
        /// listens for it to bring back the hero selection view.
        /// </summary>
        public void OnDialogueClosed()
        {
            this.gameBehaviour.Game.EventManager.QueueEvent(HeroCastingEvent.DialogueEnded);
        }

        public void SetHero(int heroId)
        {
            // Negative ids are rejected with a warning and leave the previous flavor text and
            // portrait in place; any other id is looked up as a hero entity.
            if (heroId < 0)
            {
                Debug.LogWarning(string.Format("Unknown hero: {0}", heroId));
                return;
            }

            HeroComponent hero = this.gameBehaviour.Game.EntityManager.GetComponent<HeroComponent>(heroId);
            this.ui.SetFlavorText(hero.FlavorText);
            this.ui.SetPortrait(hero.Image);
        }

        #endregion

        #region Methods

        private void Awake()
        {
            this.gameBehaviour = FindObjectOfType<GameBehaviour>();
            this.gameBehaviour.GameChanged += this.OnGameChanged;
            this.OnGameChanged(this.gameBehaviour.Game, null);

            if (this.ui != null)
            {
                this.ui.Init(this);
                this.ui.DialogueOptionSelected += this.OnDialogueOptionSelected;
            }
        }

        private void OnDialogueLayerChanged(Event e)
        {
            var handler = this.DialogueLayerChanged;
            if (handler != null)
            {
                handler();

            }
        }

        private void OnDialogueOptionAdded(Event e)
        {
            // The payload is the option's entity id as a boxed int; the component is fetched
            // before subscribers are called, so they get both the id and the data.
            int dialogueOptionId = (int)e.EventData;
            var dialogueOption = this.gameBehaviour.Game.EntityManager.GetComponent<DialogueOptionComponent>(dialogueOptionId);
            var handler = this.DialogueOptionAdded;
            if (handler != null)
            {
                handler(dialogueOptionId, dialogueOption);
            }
        }

        private void OnDialogueOptionSelected(int optionId)
        {
            this.gameBehaviour.Game.EventManager.QueueEvent(HeroCastingEvent.DialogueOptionSelected, optionId);
        }

        private void OnDialogueStarted(Event e)
        {
            // Same pattern: the event carries the dialogue's entity id, which is resolved to its
            // DialogueComponent before subscribers see it.
            int dialogueId = (int)e.EventData;
            var dialogue = this.gameBehaviour.Game.EntityManager.GetComponent<DialogueComponent>(dialogueId);
            var handler = this.DialogueStarted;
            if (handler != null)
            {
                handler(dialogue);
            }
        }

        private void OnGameChanged(Slash.GameBase.Game newGame, Slash.GameBase.Game oldGame)
        {
            // Uses the oldGame argument to detach; on the first call from Awake it is null, so
            // only registration happens.
            if (oldGame != null)
            {
                oldGame.EventManager.RemoveListener(HeroCastingEvent.DialogueStarted, this.OnDialogueStarted);
                oldGame.EventManager.RemoveListener(HeroCastingEvent.DialogueLayerChanged, this.OnDialogueLayerChanged);
                oldGame.EventManager.RemoveListener(HeroCastingEvent.DialogueOptionAdded,  this.OnDialogueOptionAdded);
            }

            if (newGame != null)
            {
                newGame.EventManager.RegisterListener(HeroCastingEvent.DialogueStarted, this.OnDialogueStarted);
                newGame.EventManager.RegisterListener(HeroCastingEvent.DialogueLayerChanged, this.OnDialogueLayerChanged);
                newGame.EventManager.RegisterListener(HeroCastingEvent.DialogueOptionAdded, this.OnDialogueOptionAdded);
            }
        }

        #endregion
    }
}
