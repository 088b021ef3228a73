/*
 * Component describing a hero's display data: name, image path and flavor text. The constructor
 * fills in the declared defaults, and InitComponent replaces each one only when the attribute
 * table has that key.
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
    public class HeroComponent : IEntityComponent
    {
        public const string AttributeFlavorText = "HeroComponent.FlavorText";

        public const string AttributeImage = "HeroComponent.Image";

        public const string AttributeName = "HeroComponent.Name";

        public const string DefaultFlavorText = "";

        /// <summary>
        /// DefaultImage is a relative file name used when no image path is given.
        /// </summary>
        public const string DefaultImage = "hero.png";

        public const string DefaultName = "Conan";

        [InspectorString(AttributeFlavorText,
            Default = DefaultFlavorText,
            Description = "About this hero.")]
        public string FlavorText { get; set; }

        [InspectorString(AttributeImage, Description = "Path to image.", Default=DefaultImage)]
        public string Image { get; set; }

        [InspectorString(AttributeName, Description = "Name of hero", Default=DefaultName)]
        public string Name { get; set; }

        public HeroComponent()
        {
            this.Name = DefaultName;
            this.Image = DefaultImage;
            this.FlavorText = DefaultFlavorText;
        }

        public void InitComponent(IAttributeTable attributeTable)
        {
            object obj;
            // Name is read as an object and cast, so a non-string value throws an
            // InvalidCastException here.
            if (attributeTable.TryGetValue(AttributeName, out obj))
            {
                this.Name = (string)obj;
            }
            // Image and FlavorText use the typed TryGetValue overload into outStr, which is reused
            // for both lookups. A missing key leaves the constructor's default in place.
            string outStr;
            if (attributeTable.TryGetValue(AttributeImage, out outStr))
            {
                this.Image = outStr;
            }
            if (attributeTable.TryGetValue(AttributeFlavorText, out outStr))
            {
                this.FlavorText = outStr;
            }
        }
    }
}
