/*
 * Creates the option entities for the current dialogue layer and removes them again when the layer
 * changes or the dialogue ends. The ids of the live option entities are kept in currentOptions
 * between these events.
 */
using System.Collections.Generic;
using HeroCasting.Logic.Components;
using HeroCasting.Logic.Core;
using HeroCasting.Logic.Events;
using Slash.Collections.AttributeTables;
using Slash.GameBase.Blueprints;
using Slash.GameBase.Events;
using Slash.GameBase.Systems;

namespace HeroCasting.Logic.Systems
{
    public class DialogueOptionSystem : SystemBase
    {
        private readonly List<int> currentOptions = new List<int>();

        public override void Init(IAttributeTable configuration)
        {
            base.Init(configuration);
            this.Game.EventManager.RegisterListener(HeroCastingEvent.DialogueLayerChanged, this.OnDialogueLayerChanged);
            this.Game.EventManager.RegisterListener(HeroCastingEvent.DialogueEnded, this.OnDialogueEnded);
        }

        private void ClearOptions()
        {
            foreach (int num in this.currentOptions)
            {
                this.Game.EntityManager.RemoveEntity(num);
            }
            // Clearing after the loop avoids modifying the list while it is being enumerated.
            this.currentOptions.Clear();
        }

        private void OnDialogueEnded(Event e)
        {
            this.ClearOptions();
        }

        private void OnDialogueLayerChanged(Event e)
        {
            // Old options are removed first, so options from two layers never coexist.
            this.ClearOptions();
            int entityId = (int)e.EventData;
            DialogueLayerComponent dialogueLayerComponent = this.Game.EntityManager.GetComponent<DialogueLayerComponent>(entityId);
            // One entity is created per listed blueprint id, duplicates included, and each new id
            // is queued in a DialogueOptionAdded event. An empty Options list leaves no options.
            foreach (string selectedId in dialogueLayerComponent.Options)
            {
                Blueprint blueprint = this.Game.BlueprintManager.GetBlueprint(selectedId);
                int num = this.Game.EntityManager.CreateEntity(blueprint);
                this.Game.EventManager.QueueEvent(HeroCastingEvent.DialogueOptionAdded, num);
                this.currentOptions.Add(num);
            }
        }
    }
}
