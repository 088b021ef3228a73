/*
 * Turns a DialogueSelected event into a DialogueStarted event carrying the same entity id. It
 * removes the entity held in currentDialogue when a new dialogue is selected or the current one
 * ends.
 */
using HeroCasting.Logic.Core;
using HeroCasting.Logic.Events;
using Slash.Collections.AttributeTables;
using Slash.GameBase.Events;
using Slash.GameBase.Systems;

namespace HeroCasting.Logic.Systems
{
    public class DialogueSystem : SystemBase
    {
        /// <summary>
        /// -1 means no dialogue entity is held, which makes ClearDialogue a no-op.
        /// </summary>
        private const int NoDialogue = -1;

        private int currentDialogue = NoDialogue;

        public override void Init(IAttributeTable configuration)
        {
            base.Init(configuration);
            this.Game.EventManager.RegisterListener(HeroCastingEvent.DialogueSelected, this.OnDialogueSelected);
            this.Game.EventManager.RegisterListener(HeroCastingEvent.DialogueEnded, this.OnDialogueEnded);
        }

        private void ClearDialogue()
        {
            if (this.currentDialogue != NoDialogue)
            {
                this.Game.EntityManager.RemoveEntity(this.currentDialogue);
                this.currentDialogue = NoDialogue;
            }
        }

        private void OnDialogueEnded(Event e)
        {
            this.ClearDialogue();
        }

        private void OnDialogueSelected(Event e)
        {
            this.ClearDialogue();
            int id = (int)e.EventData;
            // The event is queued rather than handled at once, so DialogueLayerSystem builds the
            // first layer when the queue is processed.
            this.Game.EventManager.QueueEvent(HeroCastingEvent.DialogueStarted, id);
        }
    }
}
