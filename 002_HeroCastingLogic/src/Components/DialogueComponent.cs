/*
 * Component holding which dialogue layer blueprint a dialogue opens with and the name of the hero
 * being talked to. The constructor sets both to empty strings. InitComponent then overwrites each
 * one only if the attribute table holds its key, so a blueprint can set either, both or neither.
 */
using HeroCasting.Logic.Core;
using HeroCasting.Logic.Events;
using Slash.Collections.AttributeTables;
using Slash.GameBase.Components;
using Slash.GameBase.Factories;
using Slash.GameBase.Inspector.Attributes;

namespace HeroCasting.Logic.Components
{
    [InspectorComponent]
    public class DialogueComponent : IEntityComponent
    {
        public const string AttributeHeroName = "DialogueComponent.HeroName";

        public const string AttributeInitialDialogueLayer = "DialogueComponent.InitialDialogueLayer";

        public const string DefaultHeroName = "";

        public const string DefaultInitialDialogueLayer = "";

        [InspectorString(AttributeInitialDialogueLayer,
            Default = DefaultInitialDialogueLayer,
            Description = "Initial dialogue layer.")]
        public string InitialDialogueLayer { get; set; }

        [InspectorString(AttributeHeroName, Default=DefaultHeroName, Description="Name of the hero the player is talking to.")]
        public string HeroName { get; set; }

        public DialogueComponent()
        {
            this.InitialDialogueLayer = DefaultInitialDialogueLayer;
            this.HeroName = DefaultHeroName;
        }

        /// <summary>
        /// Each key is looked up by its constant name. A value that is present but not a string
        /// makes the cast throw an InvalidCastException.
        /// </summary>
        public void InitComponent(IAttributeTable attributeTable)
        {
            object obj;
            if (attributeTable.TryGetValue(AttributeInitialDialogueLayer, out obj))
            {
                this.InitialDialogueLayer = (string)obj;
            }
            if (attributeTable.TryGetValue(AttributeHeroName, out obj))
            {
                this.HeroName = (string)obj;
            }
        }
    }
}
