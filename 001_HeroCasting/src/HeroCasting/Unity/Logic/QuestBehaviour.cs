namespace HeroCasting.Unity.Logic
{
    using HeroCasting.Logic.Events;
    using HeroCasting.Unity.Core;
    using HeroCasting.Unity.UI.Result;

    using Slash.GameBase.Events;

    using UnityEngine;

    /// <summary>
    /// Bridges the quest to the UI: its buttons start the quest or open the quest overview, and a
    /// finished quest opens the result screen.
    /// </summary>
    public class QuestBehaviour : MonoBehaviour
    {
        #region Fields

        private GameBehaviour gameBehaviour;

        private SceneManagementBehaviour sceneManagementBehaviour;

        #endregion

        #region Public Methods and Operators

        public void OnQuests()
        {
            this.sceneManagementBehaviour.AddScene(Scene.QuestOverview);
        }

        public void OnStartQuest()
        {
            this.gameBehaviour.Game.EventManager.QueueEvent(HeroCastingEvent.StartQuest);
        }

        #endregion

        #region Methods

        private void Awake()
        {
            this.gameBehaviour = FindObjectOfType<GameBehaviour>();
            this.gameBehaviour.GameChanged += this.OnGameChanged;
            this.sceneManagementBehaviour = FindObjectOfType<SceneManagementBehaviour>();
        }

        /// <summary>
        /// Listeners move from the old game to the new one.
        /// </summary>
        private void OnGameChanged(Slash.GameBase.Game newGame, Slash.GameBase.Game oldGame)
        {
            if (oldGame != null)
            {
                oldGame.EventManager.RemoveListener(HeroCastingEvent.QuestFinished, this.OnQuestFinished);
            }

            if (newGame != null)
            {
                newGame.EventManager.RegisterListener(HeroCastingEvent.QuestFinished, this.OnQuestFinished);
            }
        }

        /// <summary>
        /// The result screen is shown first, so it has woken up before it is filled.
        /// </summary>
        private void OnQuestFinished(Event e)
        {
            this.sceneManagementBehaviour.AddScene(Scene.QuestResult);
            FindObjectOfType<QuestResultBehaviour>().Init((QuestFinishedEventData)e.EventData);
        }

        #endregion
    }
}
