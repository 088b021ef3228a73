/*
 * Component naming, by blueprint id, a hero available on a quest and the dialogue blueprint used
 * with that hero. Both start as empty strings, and InitComponent replaces each only when the
 * attribute table has its key.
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
    public class QuestHeroComponent : IEntityComponent
    {
        public const string AttributeDialogueId = "QuestHeroComponent.DialogueId";

        public const string AttributeHeroId = "QuestHeroComponent.HeroId";

        public const string DefaultDialogueId = "";

        public const string DefaultHeroId = "";

        [InspectorString(AttributeDialogueId, Default=DefaultDialogueId, Description="Blueprint id of the dialogue for the hero on the quest.")]
        public string DialogueId { get; set; }

        [InspectorString(AttributeHeroId, Default=DefaultHeroId, Description="Blueprint id of the hero that is available on the quest..")]
        public string HeroId { get; set; }

        public QuestHeroComponent()
        {
            this.HeroId = DefaultHeroId;
            this.DialogueId = DefaultDialogueId;
        }

        /// <summary>
        /// Values are read as objects and cast to string, so a stored value of another type throws.
        /// The hero id is read before the dialogue id, though neither depends on the other.
        /// </summary>
        public void InitComponent(IAttributeTable attributeTable)
        {
            object obj;
            if (attributeTable.TryGetValue(AttributeHeroId, out obj))
            {
                this.HeroId = (string)obj;
            }
            if (attributeTable.TryGetValue(AttributeDialogueId, out obj))
            {
                this.DialogueId = (string)obj;
            }
        }
    }
}
