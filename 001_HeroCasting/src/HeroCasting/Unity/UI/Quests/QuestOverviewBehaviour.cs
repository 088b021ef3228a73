/*
 * Fills the quest overview grid with one clickable slot per quest and sends the player back to the
 * Game scene. Awake caches the scene's GameBehaviour and SceneManagementBehaviour, which Start and
 * the handlers rely on, so Awake must run first. Start clears the grid and builds a slot for each
 * id in QuestSystem.Quests. Each slot gets a prefab chosen by the quest's target count and shows
 * one diamond per point of progress. Clicking a slot queues a ChangeQuest event with that quest's
 * id before the scene change.
 */
using HeroCasting.Logic.Components;
using HeroCasting.Logic.Events;
using HeroCasting.Logic.Systems;
using HeroCasting.Unity.Core;
using HeroCasting.Unity.Logic;
using Slash.GameBase;
using Slash.Unity.Common.Utils;
using UnityEngine;
namespace HeroCasting.Unity.UI.Quests
{
    using HeroCasting.Unity.Core;

    public class QuestOverviewBehaviour : MonoBehaviour
    {
        public UIGrid QuestGrid;

        public GameObject[] QuestHolderPrefabs;

        private GameBehaviour gameBehaviour;

        private SceneManagementBehaviour sceneManagementBehaviour;

        #region Public Methods and Operators

        public void Awake()
        {
            // If no such object exists in the scene, the field stays null and later calls on it
            // throw.
            this.gameBehaviour = (GameBehaviour)FindObjectOfType(typeof(GameBehaviour));
            this.sceneManagementBehaviour =
                (SceneManagementBehaviour)FindObjectOfType(typeof(SceneManagementBehaviour));
        }

        /// <summary>
        /// Called when the user clicked on the back button.
        /// </summary>
        public void OnBack()
        {
            this.sceneManagementBehaviour.ChangeScene(Scene.Game);
        }

        #endregion

        #region Methods

        private void CreateQuestSlot(Slash.GameBase.Game game, int questId)
        {
            // Add quest slot.
            QuestComponent questComponent = game.EntityManager.GetComponent<QuestComponent>(questId);

            // Get quest progress.
            QuestProgressBehaviour questProgressBehaviour = FindObjectOfType<QuestProgressBehaviour>();
            int progress = questProgressBehaviour.GetQuestProgress(questComponent.Title);

            // Create slot.
            int count = questComponent.TargetCount;
            // The prefab array is indexed directly by the target count, so it needs at least
            // TargetCount + 1 entries. For example, a quest with 3 targets uses
            // QuestHolderPrefabs[3].
            GameObject questSlotPrefab = this.QuestHolderPrefabs[count];
            GameObject questSlot = this.QuestGrid.gameObject.AddChild(questSlotPrefab);

            // Set progress.
            for (int i = 0; i < count; i++)
            {
                // Find diamond (maybe their number varies).
                Transform diamondTransform = questSlot.transform.FindChild(string.Format("Diamond{0}", i));
                if (diamondTransform != null)
                {
                    // Only diamonds below the progress value are shown: with progress 2 and count
                    // 3, Diamond0 and Diamond1 are active and Diamond2 is hidden. A missing child
                    // is silently skipped.
                    diamondTransform.gameObject.SetActive(i < progress);
                }
            }

            QuestSlotBehaviour questSlotBehaviour = questSlot.GetComponent<QuestSlotBehaviour>();
            questSlotBehaviour.QuestId = questId;
            questSlotBehaviour.Click += this.OnQuestHolderClick;
        }

        private void OnQuestHolderClick(QuestSlotBehaviour questSlotBehaviour)
        {
            // The event carries the clicked slot's quest id and is queued rather than handled
            // here, before the scene switch.
            this.gameBehaviour.Game.EventManager.QueueEvent(HeroCastingEvent.ChangeQuest, questSlotBehaviour.QuestId);
            this.sceneManagementBehaviour.ChangeScene(Scene.Game);
        }

        /// <summary>
        /// Clearing the grid first means only the generated slots remain before Reposition lays
        /// them out.
        /// </summary>
        private void Start()
        {
            // Remove all existing slots.
            this.QuestGrid.gameObject.DestroyChildren();

            // Create new slots for quests.
            QuestSystem questSystem = gameBehaviour.Game.SystemManager.GetSystem<QuestSystem>();
            foreach (int questId in questSystem.Quests)
            {
                this.CreateQuestSlot(this.gameBehaviour.Game, questId);
            }

            // Reposition quests.
            this.QuestGrid.Reposition();
        }

        #endregion
    }
}
