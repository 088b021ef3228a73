/*
 * Keeps one character object under this one for each hero of the active quest. Awake subscribes to
 * GameBehaviour's GameChanged, and each change moves the ActiveQuestChanged listener from the old
 * game to the new one. When the game passes that event on during its update, the children are
 * replaced by copies of CharacterPrefab. Each copy is bound to its hero's entity for portrait,
 * dialogue and drag and drop, and CharacterAdded is raised once per copy, in the quest's hero
 * order.
 */
namespace HeroCasting.Unity.Characters
{
    using HeroCasting.Logic.Components;
    using HeroCasting.Logic.Events;
    using HeroCasting.Unity.Core;
    using HeroCasting.Unity.Logic;
    using HeroCasting.Unity.UI.Party;

    using Slash.GameBase;
    using Slash.GameBase.Events;
    using Slash.Unity.Common.Utils;

    using UnityEngine;

    /// <summary>
    /// Shows a character for each hero of the active quest, to talk to and to drag into the party.
    /// </summary>
    public class CharacterVisualizationManagementBehaviour : MonoBehaviour
    {
        #region Fields

        /// <summary>
        /// Copied once per hero; it must carry CharacterPortrait, DialogueDataBehaviour and
        /// HeroDragDropData, because each is fetched and used without a null check.
        /// </summary>
        public GameObject CharacterPrefab;

        private Game game;

        #endregion

        #region Delegates

        public delegate void CharacterAddedDelegate(GameObject characterObject);

        #endregion

        #region Events

        public event CharacterAddedDelegate CharacterAdded;

        #endregion

        #region Methods

        private void Awake()
        {
            // A GameBehaviour must exist when this wakes, and a GameChanged raised before this
            // line runs is never heard here.
            FindObjectOfType<GameBehaviour>().GameChanged += this.OnGameChanged;
        }

        /// <summary>
        /// Replaces the characters by those of the new quest's heroes, each named after its hero.
        /// </summary>
        private void OnActiveQuestChanged(Event e)
        {
            var eventData = (QuestEventData)e.EventData;
            // The quest id must name an entity with a QuestComponent; otherwise GetComponent gives
            // null and reading Heroes throws.
            var quest = this.game.EntityManager.GetComponent<QuestComponent>(eventData.QuestId);
            // Unity destroys the old characters at the end of the frame, so they sit beside the
            // new ones until then.
            this.gameObject.DestroyChildren();
            foreach (QuestComponent.Hero hero in quest.Heroes)
            {
                GameObject characterObject = this.gameObject.AddChild(this.CharacterPrefab);
                // Naming the copy after its hero makes it reachable by that name in object paths;
                // each hero entity needs a HeroComponent here.
                characterObject.name = this.game.EntityManager.GetComponent<HeroComponent>(hero.EntityId).Name;
                characterObject.GetComponent<CharacterPortrait>().Init(this.game, hero.EntityId, null);

                var dialogueData = characterObject.GetComponent<DialogueDataBehaviour>();
                dialogueData.DialogueId = hero.DialogueId;
                dialogueData.HeroId = hero.EntityId;
                characterObject.GetComponent<HeroDragDropData>().HeroId = hero.EntityId;

                // Copied to a local first so the null check and the call see the same subscribers.
                var handler = this.CharacterAdded;
                if (handler != null)
                {
                    handler(characterObject);
                }
            }
        }

        private void OnGameChanged(Game newGame, Game oldGame)
        {
            if (oldGame != null)
            {
                // Unregistering from the replaced game keeps its quest changes from rebuilding
                // these characters.
                oldGame.EventManager.RemoveListener(HeroCastingEvent.ActiveQuestChanged, this.OnActiveQuestChanged);
            }

            // Stored before registering, so the handler reads entities from the game that raised
            // the event.
            this.game = newGame;
            if (newGame != null)
            {
                newGame.EventManager.RegisterListener(HeroCastingEvent.ActiveQuestChanged, this.OnActiveQuestChanged);
            }
        }

        #endregion
    }
}
