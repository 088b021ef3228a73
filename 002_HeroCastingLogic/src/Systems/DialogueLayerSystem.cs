/*
 * Keeps at most one dialogue layer entity alive while a dialogue runs. DialogueStarted creates the
 * layer named by the dialogue's InitialDialogueLayer, a selected option either ends the dialogue
 * or swaps in its NewDialogueLayer, and DialogueEnded removes the layer. Each new layer is
 * announced with DialogueLayerChanged, which DialogueOptionSystem uses to build that layer's
 * options.
 */
using HeroCasting.Logic.Components;
using HeroCasting.Logic.Core;
using HeroCasting.Logic.Events;
using Slash.Collections.AttributeTables;
using Slash.GameBase.Blueprints;
using Slash.GameBase.Events;
using Slash.GameBase.Systems;

namespace HeroCasting.Logic.Systems
{
    public class DialogueLayerSystem : SystemBase
    {
        /// <summary>
        /// -1 marks that no layer entity is currently held.
        /// </summary>
        private const int NoDialogueLayer = -1;

        private int currentLayerId = NoDialogueLayer;

        public override void Init(IAttributeTable configuration)
        {
            base.Init(configuration);
            this.Game.EventManager.RegisterListener(HeroCastingEvent.DialogueStarted, this.OnDialogueStarted);
            this.Game.EventManager.RegisterListener(HeroCastingEvent.DialogueOptionSelected, this.OnDialogueOptionSelected);
            this.Game.EventManager.RegisterListener(HeroCastingEvent.DialogueEnded, this.OnDialogueEnded);
        }

        /// <summary>
        /// The old layer is removed before the new one is created, so at most one layer entity
        /// exists; the new entity's id is queued as the event data.
        /// </summary>
        private void ChangeLayer(string layerBlueprintId)
        {
            this.ClearLayer();
            Blueprint blueprint = this.Game.BlueprintManager.GetBlueprint(layerBlueprintId);
            this.currentLayerId = this.Game.EntityManager.CreateEntity(blueprint);
            this.Game.EventManager.QueueEvent(HeroCastingEvent.DialogueLayerChanged, this.currentLayerId);
        }

        private void ClearLayer()
        {
            if (this.currentLayerId != NoDialogueLayer)
            {
                this.Game.EntityManager.RemoveEntity(this.currentLayerId);
                this.currentLayerId = NoDialogueLayer;
            }
        }

        private void OnDialogueEnded(Event e)
        {
            this.ClearLayer();
        }

        private void OnDialogueOptionSelected(Event e)
        {
            int entityId = (int)e.EventData;
            DialogueOptionComponent dialogueOptionComponent = this.Game.EntityManager.GetComponent<DialogueOptionComponent>(entityId);
            // EndDialogue is checked first, so an option with both set ends the dialogue and
            // ignores NewDialogueLayer. An option with neither set leaves the current layer and
            // its options in place.
            if (dialogueOptionComponent.EndDialogue)
            {
                this.Game.EventManager.QueueEvent(HeroCastingEvent.DialogueEnded);
            }
            else if (!string.IsNullOrEmpty(dialogueOptionComponent.NewDialogueLayer))
            {
                this.ChangeLayer(dialogueOptionComponent.NewDialogueLayer);
            }
        }

        private void OnDialogueStarted(Event e)
        {
            int id = (int)e.EventData;
            DialogueComponent dialogueComponent = this.Game.EntityManager.GetComponent<DialogueComponent>(id);
            this.ChangeLayer(dialogueComponent.InitialDialogueLayer);
        }
    }
}
