// ReSharper disable CheckNamespace
namespace HeroCasting.Unity.UI
{
    using System.Collections.Generic;
    using System.Globalization;

    using HeroCasting.Logic.Components;
    using HeroCasting.Unity.Core;
    using HeroCasting.Unity.Logic;
    using HeroCasting.Unity.Util;

    using Slash.Unity.Common.Utils;

    using UnityEngine;

    public class DialogueUIBehaviour : MonoBehaviour
    {
        #region Delegates

        public delegate void DialogueOptionSelectedDelegate(int optionId);

        #endregion

        #region Constants

        /// <summary>
        /// Sentinel for currentOption meaning no option is being answered, so taps are ignored and
        /// the option list is the active view.
        /// </summary>
        private const int NoOption = -1;

        #endregion

        #region Fields

        public UILabel DialogueAnswerLabel;

        /// <summary>
        /// Vertical step between stacked option buttons; the options added since the last layer
        /// change sit at 0, one step, two steps and so on, e.g. 0, -40, -80 for a step of -40.
        /// </summary>
        public float DialogueOptionOffset;

        public GameObject DialogueOptionPrefab;

        public GameObject DialogueOptionsAnchor;

        public UILabel NameLabel;

        public UILabel FlavorTextLabel;

        public GameObject PortraitAnchor;

        /// <summary>
        /// Index of the next answer line to show for the chosen option; reset to 0 on each
        /// selection.
        /// </summary>
        private int currentAnswer;

        private float currentDialogueOptionOffset;

        private int currentOption = NoOption;

        private GameBehaviour gameBehaviour;

        /// <summary>
        /// Options of the current layer keyed by entity id, which ShowNextAnswer looks the chosen
        /// id up in; adding the same id twice within one layer throws from Dictionary.Add.
        /// </summary>
        private readonly Dictionary<int, DialogueOptionComponent> options = new Dictionary<int, DialogueOptionComponent>();
        #endregion

        #region Events

        public event DialogueOptionSelectedDelegate DialogueOptionSelected;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Must be called before the dialogue events fire; DialogueBehaviour does so in its Awake
        /// when this component is assigned.
        /// </summary>
        public void Init(DialogueBehaviour dialogueBehaviour)
        {
            dialogueBehaviour.DialogueStarted += this.OnDialogueStarted;
            dialogueBehaviour.DialogueLayerChanged += this.OnDialogueLayerChanged;
            dialogueBehaviour.DialogueOptionAdded += this.OnDialogueOptionAdded;
        }

        public void SetPortrait(string portraitName)
        {
            // Destroy is deferred by Unity to the end of the frame, so the old portrait children
            // still exist while the new one is added.
            foreach (Transform child in this.PortraitAnchor.transform)
            {
                Destroy(child.gameObject);
            }
            SpriteUtils.AddPortrait(this.PortraitAnchor, portraitName);
        }
        #endregion

        #region Methods

        private void Awake()
        {
            this.gameBehaviour = FindObjectOfType<GameBehaviour>();
        }

        private void ClearAnswerText()
        {
            this.DialogueAnswerLabel.text = string.Empty;
        }

        private void HideOptions()
        {
            this.DialogueOptionsAnchor.SetActive(false);
        }

        private void OnDialogueLayerChanged()
        {
            // Resets all per-layer state in one place: option buttons, their offset, the id map
            // and any answer in progress, so the next added option starts at offset 0.
            foreach (Transform child in this.DialogueOptionsAnchor.transform)
            {
                Destroy(child.gameObject);
            }
            this.currentDialogueOptionOffset = 0;
            this.options.Clear();
            this.currentOption = NoOption;

            this.ClearAnswerText();
        }

        private void OnDialogueOptionAdded(int dialogueOptionId, DialogueOptionComponent dialogueOption)
        {
            var optionGameObject = this.DialogueOptionsAnchor.AddChild(this.DialogueOptionPrefab);
            optionGameObject.transform.localPosition = new Vector3(0, this.currentDialogueOptionOffset, 0);
            // The option id is stored as the object name so OnDialogueOptionSelected can recover
            // it with int.Parse; invariant formatting keeps the digits in a form that parses back.
            optionGameObject.name = dialogueOptionId.ToString(CultureInfo.InvariantCulture);

            var label = optionGameObject.GetComponent<UILabel>();
            label.text = dialogueOption.Question;

            var button = optionGameObject.GetComponent<UIButton>();
            // Clearing first replaces any click handlers the prefab carried, so a click only
            // triggers this class's selection handler.
            button.onClick.Clear();
            button.onClick.Add(new EventDelegate(this.OnDialogueOptionSelected));
            this.currentDialogueOptionOffset += this.DialogueOptionOffset;

            this.options.Add(dialogueOptionId, dialogueOption);
        }
        private void OnDialogueOptionSelected()
        {
            // NGUI sets UIButton.current to the clicked button while its onClick delegates run,
            // which is how the id is found without a per-button closure.
            var button = UIButton.current;
            var optionId = int.Parse(button.name);
            this.currentOption = optionId;
            this.currentAnswer = 0;
            // Options are hidden and the first answer is shown at once; later lines advance
            // through OnFingerDown while an option is active.
            this.HideOptions();
            this.ShowNextAnswer();
        }

        private void OnDialogueStarted(DialogueComponent dialogue)
        {
            this.NameLabel.text = dialogue.HeroName;
        }

        /// <summary>
        /// Ignored unless an option is active, so taps while the option list is shown do nothing.
        /// </summary>
        private void OnFingerDown()
        {
            if (this.currentOption != NoOption)
            {
                this.ShowNextAnswer();
            }
        }

        private void ShowNextAnswer()
        {
            DialogueOptionComponent option = this.options[this.currentOption];
            List<string> answers = option.Answers;
            // Trace: with answers A and B, calls show A (index becomes 1), then B (index 2), and
            // the third call finds 2 >= 2, reports the option, clears the label and shows the
            // options again. An option with no answers finishes on the first call.
            if (this.currentAnswer >= answers.Count)
            {
                var handler = this.DialogueOptionSelected;
                if (handler != null)
                {
                    // The option is reported only after its last answer was read;
                    // DialogueBehaviour then queues it to the game as DialogueOptionSelected.
                    handler(this.currentOption);
                }

                this.ClearAnswerText();
                this.ShowOptions();
                this.currentOption = NoOption;
                return;
            }
            this.DialogueAnswerLabel.text = answers[this.currentAnswer];
            this.currentAnswer++;
        }

        private void ShowOptions()
        {
            this.DialogueOptionsAnchor.SetActive(true);
        }

        public void SetFlavorText(string flavorText)
        {
            this.FlavorTextLabel.text = flavorText;
        }

        #endregion
    }
}
// ReSharper restore CheckNamespace
