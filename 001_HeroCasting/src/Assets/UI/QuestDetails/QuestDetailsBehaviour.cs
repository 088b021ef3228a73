/*
 * Mirrors the active quest's title and text into two labels. Awake finds the scene's
 * GameBehaviour, subscribes to GameChanged and replays the current game so an already running game
 * is picked up; OnDestroy unsubscribes and replays null. Each ActiveQuestChanged event looks up
 * the quest's component by id and copies its Title and Text across.
 */
namespace Assets.UI.QuestDetails
{
    using HeroCasting.Logic.Components;
    using HeroCasting.Logic.Events;
    using HeroCasting.Unity.Core;

    using Slash.GameBase;
    using Slash.GameBase.Events;

    using UnityEngine;

    public class QuestDetailsBehaviour : MonoBehaviour
    {
        #region Fields

        public UILabel QuestTitle;

        public UILabel QuestText;

        private GameBehaviour gameBehaviour;

        private Game game;

        #endregion

        #region Methods

        private void Awake()
        {
            this.gameBehaviour = (GameBehaviour)FindObjectOfType(typeof(GameBehaviour));
            this.gameBehaviour.GameChanged += this.OnGameChanged;
            this.OnGameChanged(this.gameBehaviour.Game, null);
        }

        private void OnDestroy()
        {
            this.gameBehaviour.GameChanged -= this.OnGameChanged;
            this.OnGameChanged(null, this.game);
        }

        private void OnGameChanged(Game newGame, Game oldGame)
        {
            // Detaches from the game held in the field rather than from oldGame, which Awake
            // passes as null; this way the listener is always moved off the game it was registered
            // on.
            if (this.game != null)
            {
                this.game.EventManager.RemoveListener(HeroCastingEvent.ActiveQuestChanged, this.OnActiveQuestChanged);
            }

            this.game = newGame;
            if (this.game != null)
            {
                this.game.EventManager.RegisterListener(HeroCastingEvent.ActiveQuestChanged, this.OnActiveQuestChanged);
            }
        }

        private void OnActiveQuestChanged(Event e)
        {
            var eventData = (QuestEventData)e.EventData;
            var quest = this.game.EntityManager.GetComponent<QuestComponent>(eventData.QuestId);

            this.QuestTitle.text = quest.Title;
            this.QuestText.text = quest.Text;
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
