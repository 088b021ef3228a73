/*
 * Component holding a quest's configuration: title, text, sprite, number of party slots, and the
 * blueprint ids of its targets and dialogues. The blueprint id lists come from the attribute
 * table. The id lists Dialogues and Targets and the Heroes list are never assigned in this class
 * and are null on a new instance. TargetCount turns a missing TargetBlueprints list into zero.
 */
using System.Collections.Generic;
using HeroCasting.Logic.Core;
using HeroCasting.Logic.Events;
using Slash.Collections.AttributeTables;
using Slash.GameBase.Components;
using Slash.GameBase.Factories;
using Slash.GameBase.Inspector.Attributes;

namespace HeroCasting.Logic.Components
{
    [InspectorComponent]
    public class QuestComponent : IEntityComponent
    {
        public const string AttributeDialogueBlueprints = "QuestComponent.Dialogues";

        public const string AttributeSlots = "QuestComponent.Slots";

        public const string AttributeSpriteName = "QuestComponent.SpriteName";

        public const string AttributeTargetBlueprints = "QuestComponent.TargetBlueprints";

        public const string AttributeText = "QuestComponent.Text";
        
        public const string AttributeTitle = "QuestComponent.Title";
        
        /// <summary>
        /// A const of a reference type can only be null, so these defaults mean no list at all
        /// rather than an empty one.
        /// </summary>
        public const List<string> DefaultDialogues = null;

        public const List<string> DefaultTargetBlueprints = null;

        public const int DefaultSlots = 3;

        public const string DefaultSpriteName = "quest";

        public const string DefaultText = "A marvelous adventure!";

        public const string DefaultTitle = "Great quest!";

        /// <summary>
        /// DialogueBlueprints is not set in the constructor, so it stays null unless the table has
        /// the key.
        /// </summary>
        [InspectorString(AttributeDialogueBlueprints, Default = null, Description = "DialogueBlueprints available for this quest.", List = true)]
        public List<string> DialogueBlueprints { get; set; }

        public List<int> Dialogues { get; set; }

        /// <summary>
        /// Min 1 and Max 8 bound the value in the inspector, and the constructor's default is 3.
        /// </summary>
        [InspectorInt(AttributeSlots, Description = "Slots", Default = DefaultSlots, Min = 1, Max = 8)]
        public int Slots { get; set; }

        [InspectorString(AttributeSpriteName, Description = "Sprite name", Default = DefaultSpriteName)]
        public string SpriteName { get; set; }

        [InspectorString(AttributeTargetBlueprints, Description = "TargetBlueprints", Default = DefaultTargetBlueprints, List = true)]
        public List<string> TargetBlueprints { get; set; }

        public int TargetCount
        {
            get
            {
                // For example, three target blueprints give 3, and a null list gives 0 instead of
                // throwing.
                return this.TargetBlueprints != null ? this.TargetBlueprints.Count : 0;
            }
        }

        public List<int> Targets { get; set; }

        [InspectorString(AttributeText, Default = DefaultText, Description = "Quest text")]
        public string Text { get; set; }

        [InspectorString(AttributeTitle, Description = "Title", Default = DefaultTitle)]
        public string Title { get; set; }

        public List<Hero> Heroes;

        /// <summary>
        /// Nested record tying a needed hero blueprint to the dialogue id and hero entity id used
        /// for it on this quest.
        /// </summary>
        public class Hero
        {
            /// <summary>
            /// HeroBlueprint of the hero that is needed.
            /// </summary>
            public string Blueprint { get; set; }

            /// <summary>
            /// Id of the dialogue that is used.
            /// </summary>
            public int DialogueId { get; set; }

            /// <summary>
            /// Id of the hero entity.
            /// </summary>
            public int EntityId { get; set; }
        }

        public QuestComponent()
        {
            this.Text = DefaultText;
            this.TargetBlueprints = DefaultTargetBlueprints;
            this.Slots = DefaultSlots;
            this.Title = DefaultTitle;
            this.SpriteName = DefaultSpriteName;
        }

        public void InitComponent(IAttributeTable attributeTable)
        {
            string outStr;
            if (attributeTable.TryGetValue(AttributeText, out outStr))
            {
                this.Text = outStr;
            }
            List<string> outList;
            if (attributeTable.TryGetValue(AttributeTargetBlueprints, out outList))
            {
                this.TargetBlueprints = outList;
            }
            if (attributeTable.TryGetValue(AttributeDialogueBlueprints, out outList))
            {
                this.DialogueBlueprints = outList;
            }
            // outInt is assigned first because TryGetInt takes it by ref; Slots keeps its default
            // of 3 when the key is absent.
            int outInt = 0;
            if (attributeTable.TryGetInt(AttributeSlots, ref outInt))
            {
                this.Slots = outInt;
            }
            if (attributeTable.TryGetValue(AttributeTitle, out outStr))
            {
                this.Title = outStr;
            }
            
            // Unlike the other fields, SpriteName is assigned unconditionally, falling back to
            // DefaultSpriteName when the key is missing.
            this.SpriteName = attributeTable.GetValueOrDefault(AttributeSpriteName, DefaultSpriteName);
        }
    }
}
