/*
 * Component listing the blueprint ids of the per-hero outcomes of one quest target; its inspector
 * attribute requires each of them to carry a HeroTargetComponent.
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
    public class TargetComponent : IEntityComponent
    {
        public const string AttributeHeroTargetBlueprints = "TargetComponent.HeroTargetBlueprints";

        /// <summary>
        /// As a const of a list type, the default can only be null, so a target without the key has
        /// no list.
        /// </summary>
        public const List<string> DefaultHeroTargetBlueprints = null;

        [InspectorBlueprint(AttributeHeroTargetBlueprints,
            Description = "Outcome for target for a hero.",
            List = true,
            Default = DefaultHeroTargetBlueprints,
            RequiredComponents = new[] { typeof(HeroTargetComponent) })]
        public List<string> HeroTargetBlueprints { get; set; }

        /// <summary>
        /// HeroTargets is never assigned in this class and is null on a new instance.
        /// </summary>
        public List<int> HeroTargets { get; set; }

        public TargetComponent()
        {
            this.HeroTargetBlueprints = DefaultHeroTargetBlueprints;
        }

        public void InitComponent(IAttributeTable attributeTable)
        {
            List<string> list;
            if (attributeTable.TryGetValue(AttributeHeroTargetBlueprints, out list))
            {
                this.HeroTargetBlueprints = list;
            }
        }
    }
}
