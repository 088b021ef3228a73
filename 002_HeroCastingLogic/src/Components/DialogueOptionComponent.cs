/*
 * Component for one selectable dialogue option: the question text shown to the player, the hero's
 * answers, and what happens next. DialogueLayerSystem reads EndDialogue and NewDialogueLayer when
 * the option is selected. EndDialogue wins and ends the dialogue; otherwise a non-empty
 * NewDialogueLayer switches layers, and with neither set the current layer stays. Values start at
 * the declared defaults, and InitComponent overwrites those found in the attribute table.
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
    public class DialogueOptionComponent : IEntityComponent
    {
        public const string AttributeAnswers = "DialogueOptionComponent.Answers";

        public const string AttributeEndDialogue = "DialogueOptionComponent.EndDialogue";

        public const string AttributeNewDialogueLayer = "DialogueOptionComponent.NewDialogueLayer";

        public const string AttributeQuestion = "DialogueOptionComponent.Question";

        public const bool DefaultEndDialogue = false;

        public static readonly List<string> DefaultAnswers = new List<string>();

        public const string DefaultNewDialogueLayer = "";

        public const string DefaultQuestion = "";

        [InspectorString(AttributeAnswers,
            Default = null,
            Description = "HeroBlueprint answers to the dialogue option.",
            List = true)]
        public List<string> Answers { get; set; }

        [InspectorBool(AttributeEndDialogue, Default = DefaultEndDialogue, Description="Whether to end the dialogue after this option, or not.")]
        public bool EndDialogue { get; set; }

        [InspectorString(AttributeNewDialogueLayer, Default=DefaultNewDialogueLayer, Description="Blueprint id of the layer to switch to after all answers have been shown.")]
        public string NewDialogueLayer { get; set; }

        [InspectorString(AttributeQuestion, Default=DefaultQuestion, Description="Dialogue option text as it is represented to the player.")]
        public string Question { get; set; }

        public DialogueOptionComponent()
        {
            this.Question = DefaultQuestion;
            // Answers starts as the static DefaultAnswers list, which is shared by every instance
            // whose table gives no answers.
            this.Answers = DefaultAnswers;
            this.NewDialogueLayer = DefaultNewDialogueLayer;
            this.EndDialogue = DefaultEndDialogue;
        }

        public void InitComponent(IAttributeTable attributeTable)
        {
            object obj;
            // Each string or list value is cast directly, so a stored value of another type
            // throws.
            if (attributeTable.TryGetValue(AttributeQuestion, out obj))
            {
                this.Question = (string)obj;
            }
            if (attributeTable.TryGetValue(AttributeAnswers, out obj))
            {
                this.Answers = (List<string>)obj;
            }
            if (attributeTable.TryGetValue(AttributeNewDialogueLayer, out obj))
            {
                this.NewDialogueLayer = (string)obj;
            }
            // A ref argument must be definitely assigned, so outBool starts at false; EndDialogue
            // changes only if TryGetBool reports the key was found.
            bool outBool = false;
            if (attributeTable.TryGetBool(AttributeEndDialogue, ref outBool))
            {
                this.EndDialogue = outBool;
            }
        }
    }
}
