/*
 * Builds and updates the party slot row for the active quest. It follows the GameBehaviour's game
 * like the other views, listening for ActiveQuestChanged, PartyMemberAdded and PartyMemberRemoved.
 * A quest change rebuilds one slot per quest slot, each starting empty. Drops onto a slot are
 * turned into queued remove and add events rather than changing slots directly, and slots are
 * redrawn only when the game answers with PartyMemberAdded or PartyMemberRemoved; SetHero keeps
 * each slot's portrait, drag payload and drag enabling in step.
 */
namespace HeroCasting.Unity.UI.Party
{
    using System.Collections.Generic;

    using HeroCasting.Logic.Components;
    using HeroCasting.Logic.Events;
    using HeroCasting.Unity.Core;

    using Slash.GameBase;
    using Slash.GameBase.Events;
    using Slash.Unity.Common.Utils;

    using UnityEngine;

    public class PartyBehaviour : MonoBehaviour
    {
        #region Fields

        public GameObject SlotPrefab;

        public UIGrid SlotsAnchor;

        private Game game;

        private GameBehaviour gameBehaviour;

        /// <summary>
        /// List position equals slot index; null until the first ActiveQuestChanged, and SetHero
        /// indexes it directly, so slot events must follow a quest change.
        /// </summary>
        private List<GameObject> slots;

        #endregion

        #region Methods

        private void Awake()
        {
            this.gameBehaviour = (GameBehaviour)FindObjectOfType(typeof(GameBehaviour));
            this.gameBehaviour.GameChanged += this.OnGameChanged;
            this.OnGameChanged(this.gameBehaviour.Game, null);
        }

        private void ClearSlots()
        {
            SlotsAnchor.gameObject.DestroyChildren();
        }

        private GameObject CreateSlot(int slotIndex)
        {
            GameObject newGameObject = this.SlotsAnchor.gameObject.AddChild(this.SlotPrefab);
            var dropContainer = newGameObject.GetComponent<HeroDropContainer>();
            dropContainer.SlotIndex = slotIndex;
            // Each new container gets its own subscription; containers are destroyed on the next
            // quest change, not reused.
            dropContainer.HeroDrop += this.OnHeroDrop;
            return newGameObject;
        }

        private void OnActiveQuestChanged(Event e)
        {
            var eventData = (QuestEventData)e.EventData;
            this.ClearSlots();
            var quest = this.gameBehaviour.Game.EntityManager.GetComponent<QuestComponent>(eventData.QuestId);
            this.slots = new List<GameObject>();
            // E.g. a quest with 3 slots yields slots 0, 1 and 2, each set to -1 so it shows the
            // empty portrait and cannot be dragged.
            for (int i = 0; i < quest.Slots; i++)
            {
                this.slots.Add(this.CreateSlot(i));
                this.SetHero(i, -1);
            }

            // Lets the NGUI grid lay out the new children once all of them exist.
            this.SlotsAnchor.Reposition();
        }

        private void OnDestroy()
        {
            this.gameBehaviour.GameChanged -= this.OnGameChanged;
            this.OnGameChanged(null, this.game);
        }

        private void OnGameChanged(Game newGame, Game oldGame)
        {
            // Detaches from the stored game rather than oldGame, since Awake passes null as
            // oldGame.
            if (this.game != null)
            {
                this.game.EventManager.RemoveListener(HeroCastingEvent.ActiveQuestChanged, this.OnActiveQuestChanged);
                this.game.EventManager.RemoveListener(HeroCastingEvent.PartyMemberAdded, this.OnPartyMemberAdded);
                this.game.EventManager.RemoveListener(HeroCastingEvent.PartyMemberRemoved, this.OnPartyMemberRemoved);
            }

            this.game = newGame;
            if (this.game != null)
            {
                this.game.EventManager.RegisterListener(HeroCastingEvent.ActiveQuestChanged, this.OnActiveQuestChanged);
                this.game.EventManager.RegisterListener(HeroCastingEvent.PartyMemberAdded, this.OnPartyMemberAdded);
                this.game.EventManager.RegisterListener(HeroCastingEvent.PartyMemberRemoved, this.OnPartyMemberRemoved);
            }
        }

        /// <summary>
        /// Trace: dragging hero 7 from slot 1 onto slot 3 queues removal of hero 7 from slot 1,
        /// then adding hero 7 to slot 3; a payload whose SlotIndex is -1, such as one from outside
        /// the party, queues only the add.
        /// </summary>
        private void OnHeroDrop(HeroDropContainer dropContainer, HeroDragDropData dragDropData)
        {
            // Remove previous hero.
            if (dragDropData.SlotIndex != -1)
            {
                this.game.EventManager.QueueEvent(
                    HeroCastingEvent.RemovePartyMemeber, 
                    new PartyMemberEventData { HeroId = dragDropData.HeroId, SlotIndex = dragDropData.SlotIndex });
            }

            // Add new hero.
            this.gameBehaviour.Game.EventManager.QueueEvent(
                HeroCastingEvent.AddPartyMember, 
                new PartyMemberEventData { HeroId = dragDropData.HeroId, SlotIndex = dropContainer.SlotIndex });
        }

        private void OnPartyMemberAdded(Event e)
        {
            var eventData = (PartyMemberEventData)e.EventData;
            this.SetHero(eventData.SlotIndex, eventData.HeroId);
        }

        private void OnPartyMemberRemoved(Event e)
        {
            var eventData = (PartyMemberEventData)e.EventData;
            this.SetHero(eventData.SlotIndex, -1);
        }

        private void SetHero(int slotIndex, int heroId)
        {
            GameObject slotObject = this.slots[slotIndex];
            var characterPortrait = slotObject.GetComponent<CharacterPortrait>();
            characterPortrait.Init(this.game, heroId, null);

            var dragDropData = slotObject.GetComponent<HeroDragDropData>();
            // Keeps the payload in step with the slot, so a drag starting here reports the hero
            // and the slot it came from.
            dragDropData.HeroId = heroId;
            dragDropData.SlotIndex = slotIndex;

            UIDragDropItem dragDropItem = slotObject.GetComponent<UIDragDropItem>();
            // Only filled slots can be dragged, so an empty slot never becomes a drag source.
            dragDropItem.enabled = heroId != -1;
        }

        #endregion
    }
}
