/*
 * Component for the outcome of one hero attempting a quest target: which hero blueprint it applies
 * to, whether the attempt succeeds, and the text shown. TargetComponent lists such blueprints, and
 * its inspector attribute requires them to carry this component.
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
    public class HeroTargetComponent : IEntityComponent
    {
        public const string AttributeHeroBlueprint = "HeroTargetComponent.HeroBlueprint";

        public const string AttributeIsSuccessful = "HeroTargetComponent.IsSuccessful";

        public const string AttributeText = "HeroTargetComponent.Text";

        public const string DefaultHero = null;

        public const bool DefaultIsSuccessful = false;

        public const string DefaultText = "Frank failed furiously";

        /// <summary>
        /// Hero has no inspector attribute, and nothing in this class assigns it, so it is 0 on a
        /// new instance.
        /// </summary>
        public int Hero { get; set; }

        [InspectorString(AttributeHeroBlueprint,
            Description = "HeroBlueprint this assignment is for.",
            Default = DefaultHero)]
        public string HeroBlueprint { get; set; }

        [InspectorBool(AttributeIsSuccessful,
            Description = "IsSuccessful", Default = DefaultIsSuccessful)]
        public bool IsSuccessful { get; set; }

        [InspectorString(AttributeText,
            Description = "Text when hero tried to fulfill target.",
            Default = DefaultText)]
        public string Text { get; set; }

        public HeroTargetComponent()
        {
            // HeroBlueprint starts as null, not an empty string, and stays so when the table has
            // no entry for it.
            this.HeroBlueprint = DefaultHero;
            this.IsSuccessful = DefaultIsSuccessful;
            this.Text = DefaultText;
        }

        public void InitComponent(IAttributeTable attributeTable)
        {
            string outStr;
            if (attributeTable.TryGetValue(AttributeHeroBlueprint, out outStr))
            {
                this.HeroBlueprint = outStr;
            }
            // outBool must be assigned before being passed by ref; IsSuccessful only changes when
            // the key is found.
            bool outBool = false;
            if (attributeTable.TryGetBool(AttributeIsSuccessful, ref outBool))
            {
                this.IsSuccessful = outBool;
            }
            if (attributeTable.TryGetValue(AttributeText, out outStr))
            {
                this.Text = outStr;
            }
        }
    }
}
