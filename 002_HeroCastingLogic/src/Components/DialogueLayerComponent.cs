/*
 * Component listing the dialogue option blueprint ids offered on one dialogue layer;
 * DialogueOptionSystem creates one entity per entry when this layer becomes current.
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
    public class DialogueLayerComponent : IEntityComponent
    {
        public const string AttributeOptions = "DialogueLayerComponent.Options";

        public static readonly List<string> DefaultOptions = new List<string>();

        [InspectorString(AttributeOptions,
            Default = null,
            Description = "Dialogue options that are available at this dialogue level.",
            List = true)]
        public List<string> Options { get; set; }

        public DialogueLayerComponent()
        {
            // Each new instance points at the one shared static DefaultOptions list until
            // InitComponent replaces it, so a layer without the key offers no options.
            this.Options = DefaultOptions;
        }

        public void InitComponent(IAttributeTable attributeTable)
        {
            object obj;
            if (attributeTable.TryGetValue(AttributeOptions, out obj))
            {
                // The table's list object is stored by reference.
                this.Options = (List<string>)obj;
            }
        }
    }
}
