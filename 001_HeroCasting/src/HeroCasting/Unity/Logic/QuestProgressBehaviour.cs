/*
 * Keeps each quest's best result in PlayerPrefs, keyed by the quest title. Awake takes the
 * GameBehaviour on the same object, which the attribute requires, and follows GameChanged to keep
 * a QuestFinished listener on the current game. When a quest finishes, its SuccessfulTargets count
 * is stored only if it beats the saved value, and the prefs are written out at once with
 * PlayerPrefs.Save.
 */
namespace HeroCasting.Unity.Logic
{
    using HeroCasting.Logic.Components;
    using HeroCasting.Logic.Events;
    using HeroCasting.Unity.Core;

    using Slash.GameBase;
    using Slash.GameBase.Events;

    using UnityEngine;

    [RequireComponent(typeof(GameBehaviour))]
    public class QuestProgressBehaviour : MonoBehaviour
    {
        #region Fields

        private GameBehaviour gameBehaviour;

        #endregion

        #region Methods

        private void Awake()
        {
            this.gameBehaviour = this.GetComponent<GameBehaviour>();
            this.gameBehaviour.GameChanged += this.OnGameChanged;
        }

        public int GetQuestProgress(string questTitle)
        {
            // Quests never finished read as 0; e.g. a stored 2 followed by a finish with 1 target
            // keeps 2, while a finish with 3 replaces it.
            return PlayerPrefs.HasKey(questTitle) ? PlayerPrefs.GetInt(questTitle) : 0;
        }

        private void OnGameChanged(Game newGame, Game oldGame)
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

        private void OnQuestFinished(Event e)
        {
            var eventData = (QuestFinishedEventData)e.EventData;
            var quest = this.gameBehaviour.Game.EntityManager.GetComponent<QuestComponent>(eventData.QuestId);
            int currentProgress = this.GetQuestProgress(quest.Title);
            if (eventData.SuccessfulTargets > currentProgress)
            {
                this.SetQuestProgress(quest.Title, eventData.SuccessfulTargets);
            }
        }

        private void SetQuestProgress(string questTitle, int progress)
        {
            PlayerPrefs.SetInt(questTitle, progress);
            PlayerPrefs.Save();
            Debug.LogWarning(string.Format("Set quest {0} progress to {1}", questTitle, progress));
        }

        #endregion
    }
}
