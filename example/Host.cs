// Stands in for the engine's loading of the level and prefab files and for its input: builds the
// level and the prefabs as the game's level files hold them, runs frames, and turns typed commands
// into NGUI's and FingerGestures' messages.
namespace HeroCasting.Example
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    using Assets.UI.QuestDetails;

    using HeroCasting.Logic.UI;
    using HeroCasting.Unity.Characters;
    using HeroCasting.Unity.Core;
    using HeroCasting.Unity.Logic;
    using HeroCasting.Unity.UI;
    using HeroCasting.Unity.UI.HowTo;
    using HeroCasting.Unity.UI.Party;
    using HeroCasting.Unity.UI.Quests;
    using HeroCasting.Unity.UI.Result;

    using UnityEngine;

    /// <summary>
    /// Builds the screens in code and drives them through text commands; each command returns what
    /// happened, followed by the tree of active objects.
    /// </summary>
    public class Host
    {
        #region Constants

        /// <summary>
        /// Seconds per simulated frame; every command runs at least one frame of this length.
        /// </summary>
        public const float FrameTime = 0.05f;

        /// <summary>
        /// Returned for an unknown verb or a wrong number of arguments: drag takes two paths, show
        /// none, and the others one.
        /// </summary>
        public const string Usage = "Commands: click PATH, drag FROM TO, tap PATH, wait SECONDS, show";

        #endregion

        #region Fields

        /// <summary>
        /// Root of the scene manager and all screens; Find and Show start below it, so paths never
        /// include Level.
        /// </summary>
        private readonly GameObject level;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Loads the level, the scene manager with the screens as its prefabs, shows the main menu
        /// and runs its first frame.
        /// </summary>
        public Host()
        {
            Engine.Reset();
            // Run stops its frame loop once this flag is set.
            Application.quitting += () => this.Quit = true;
            this.level = new GameObject("Level");
            var scenes = this.level.AddComponent<SceneManagementBehaviour>();
            // The prefabs must be set before ChangeScene, which looks up the MainMenu prefab by
            // name and throws when none matches.
            scenes.ScenePrefabs = ScenePrefabs();
            scenes.ChangeScene(Scene.MainMenu);
            Engine.Frame(FrameTime);
        }

        #endregion

        #region Public Properties

        public bool Quit { get; private set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Runs one command and the frames after it, and returns what it says and the screen.
        /// </summary>
        public string Execute(string command)
        {
            // Runs of spaces count as one, so "click  Play" works, and a blank command runs no
            // frame and returns an empty string.
            string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return string.Empty;
            }

            string message = this.Run(words);
            // Any message comes first, then the screen after the command's frames.
            return message != null ? message + Environment.NewLine + this.Show() : this.Show();
        }

        /// <summary>
        /// The active objects below the level, one a line and indented by depth, with their labels'
        /// texts in quotes and their sprites' names in brackets. Objects that share a name are told
        /// apart by their index, as in paths.
        /// </summary>
        public string Show()
        {
            var text = new StringBuilder();
            // Starts below Level with no indent; each level deeper adds two spaces.
            this.Show(this.level.transform, string.Empty, text);
            // The trailing blank line separates this screen from the next output.
            return text.Append(Environment.NewLine).ToString();
        }

        /// <summary>
        /// The active object at the path of names below the level, joined by '/'; a name followed
        /// by [N] is the Nth of the active objects of that name, counting from 0.
        /// </summary>
        public GameObject Find(string path)
        {
            // An empty path, or one made only of slashes, returns the level itself.
            Transform transform = this.level.transform;
            foreach (string part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string name = part;
                int index = 0;
                int bracket = part.IndexOf('[');
                // Requiring bracket > 0 keeps a part that begins with '[' as a plain name.
                // NumberStyles.None accepts digits only, so for "Slot[-1]" the parse fails,
                // TryParse sets index to 0 and the whole part, brackets included, is the name.
                if (bracket > 0 && part.EndsWith("]")
                    && int.TryParse(part.Substring(bracket + 1, part.Length - bracket - 2), NumberStyles.None, CultureInfo.InvariantCulture, out index))
                {
                    name = part.Substring(0, bracket);
                }

                // Counting only active children keeps indices in step with Show. For example,
                // "A/B[1]" takes the second active child named B under the active child A, and an
                // index past the last one gives null.
                transform = transform.Cast<Transform>()
                    .Where(child => child.gameObject.activeSelf && child.name == name)
                    .Skip(index)
                    .FirstOrDefault();
                if (transform == null)
                {
                    // The first step with no match ends the search.
                    return null;
                }
            }

            return transform.gameObject;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The screens, as the scene manager's prefabs.
        /// </summary>
        private static GameObject[] ScenePrefabs()
        {
            // Each prefab is named after its Scene value, because SceneManagementBehaviour picks
            // prefabs by that name.
            GameObject mainMenu = Engine.CreatePrefab("MainMenu");
            var mainMenuBehaviour = mainMenu.AddComponent<MainMenuBehaviour>();
            Label(mainMenu, "Title", "Hero Casting");
            Button(mainMenu, "Play", mainMenuBehaviour.OnPlay);
            Button(mainMenu, "Credits", mainMenuBehaviour.OnCredits);
            Button(mainMenu, "HowTo", mainMenuBehaviour.OnHowTo);
            Button(mainMenu, "Quit", mainMenuBehaviour.OnQuit);

            GameObject credits = Engine.CreatePrefab("Credits");
            var creditsBehaviour = credits.AddComponent<CreditsBehaviour>();
            Label(credits, "Title", "Credits");
            Label(credits, "Text", "Hero Casting, made with Unity and NGUI.");
            Button(credits, "Back", creditsBehaviour.OnBack);

            GameObject howTo = Engine.CreatePrefab("HowTo");
            var howToBehaviour = howTo.AddComponent<HowToBehaviour>();
            howToBehaviour.ReturnToScene = Scene.MainMenu;
            howToBehaviour.TitleLabel = Label(howTo, "Title", "How to play");
            howToBehaviour.TextLabel = Label(
                howTo,
                "Text",
                "Talk to the heroes to learn what they are good at, drag the right ones into the party slots and start the quest.");
            Button(howTo, "OK", howToBehaviour.OnOk);

            // The Game screen carries GameBehaviour, so each fresh copy of this screen builds a
            // new game in its Start. QuestBehaviour and the character manager below find that
            // GameBehaviour as they wake and learn of the game through GameChanged.
            GameObject game = Engine.CreatePrefab("Game");
            game.AddComponent<GameBehaviour>();
            game.AddComponent<QuestProgressBehaviour>();
            var questBehaviour = game.AddComponent<QuestBehaviour>();
            Child(game, "Background").AddComponent<ScreenBackgroundBehaviour>().TweenDuration = 0.5f;
            var questDetails = Child(game, "QuestDetails").AddComponent<QuestDetailsBehaviour>();
            questDetails.QuestTitle = Label(questDetails.gameObject, "Title", null);
            questDetails.QuestText = Label(questDetails.gameObject, "Text", null);
            var party = Child(game, "Party").AddComponent<PartyBehaviour>();
            party.SlotsAnchor = Child(party.gameObject, "Slots").AddComponent<UIGrid>();
            party.SlotPrefab = PartySlotPrefab();
            GameObject heroSelection = Child(game, "HeroSelection");
            Child(heroSelection, "DialogueSelection").AddComponent<DialogueSelectionBehaviour>();
            // Characters appear under Game/HeroSelection/Characters, named after their heroes,
            // once the active quest changes.
            Child(heroSelection, "Characters").AddComponent<CharacterVisualizationManagementBehaviour>().CharacterPrefab = CharacterPrefab();
            Button(game, "Start", questBehaviour.OnStartQuest);
            Button(game, "Quests", questBehaviour.OnQuests);

            GameObject dialogue = Engine.CreatePrefab("Dialogue");
            var dialogueBehaviour = dialogue.AddComponent<DialogueBehaviour>();
            var dialogueUi = dialogueBehaviour.ui = dialogue.AddComponent<DialogueUIBehaviour>();
            dialogueUi.NameLabel = Label(dialogue, "Name", null);
            dialogueUi.PortraitAnchor = Child(dialogue, "Portrait");
            dialogueUi.FlavorTextLabel = Label(dialogue, "FlavorText", null);
            dialogueUi.DialogueOptionsAnchor = Child(dialogue, "Options");
            dialogueUi.DialogueOptionOffset = -40;
            dialogueUi.DialogueOptionPrefab = Engine.CreatePrefab("DialogueOption");
            dialogueUi.DialogueOptionPrefab.AddComponent<UILabel>();
            dialogueUi.DialogueOptionPrefab.AddComponent<UIButton>();
            dialogueUi.DialogueAnswerLabel = Label(dialogue, "Answer", null);
            Button(dialogue, "Close", dialogueBehaviour.OnDialogueClosed);

            GameObject questOverview = Engine.CreatePrefab("QuestOverview");
            var questOverviewBehaviour = questOverview.AddComponent<QuestOverviewBehaviour>();
            questOverviewBehaviour.QuestGrid = Child(questOverview, "Grid").AddComponent<UIGrid>();
            // QuestHolder0 to QuestHolder2 hold 0 to 2 diamonds; the range value is the target
            // count passed to QuestHolderPrefab.
            questOverviewBehaviour.QuestHolderPrefabs = Enumerable.Range(0, 3).Select(QuestHolderPrefab).ToArray();
            Button(questOverview, "Back", questOverviewBehaviour.OnBack);

            GameObject questResult = Engine.CreatePrefab("QuestResult");
            var questResultBehaviour = questResult.AddComponent<QuestResultBehaviour>();
            questResultBehaviour.ReturnToScene = Scene.Game;
            questResultBehaviour.TitleLabel = Label(questResult, "Title", null);
            questResultBehaviour.TextLabel = Label(questResult, "Text", null);
            questResultBehaviour.DiamondHolderAnchor = Child(questResult, "Diamonds");
            // DiamondHolder0 to DiamondHolder2, each with as many Diamond sprites as the number in
            // its name.
            questResultBehaviour.DiamondHolderPrefabs =
                Enumerable.Range(0, 3).Select(count => Diamonds(Engine.CreatePrefab("DiamondHolder" + count), count)).ToArray();
            GameObject heroMob = Child(questResult, "HeroMob");
            heroMob.AddComponent<UISprite>().spriteName = "HeroMob";
            var heroMobBehaviour = heroMob.AddComponent<HeroMobBehaviour>();
            heroMobBehaviour.Speed = 100;
            heroMobBehaviour.Duration = 2;
            Button(questResult, "OK", questResultBehaviour.OnOk);

            return new[] { mainMenu, credits, howTo, game, dialogue, questOverview, questResult };
        }

        private static void Button(GameObject parent, string name, EventDelegate.Callback onClick)
        {
            // The click command sends OnClick to this object, and NGUI's UIButton answers it by
            // calling its onClick delegates, here the given method.
            Child(parent, name).AddComponent<UIButton>().onClick.Add(new EventDelegate(onClick));
        }

        /// <summary>
        /// A character to talk to, by clicking it, and to drag into a party slot.
        /// </summary>
        private static GameObject CharacterPrefab()
        {
            GameObject character = Engine.CreatePrefab("Character");
            // Clicking the character opens its dialogue. UIDragDropItem lets it be the source of a
            // drag command, and HeroDragDropData carries its hero to the drop target.
            character.AddComponent<CharacterPortrait>().Anchor = Child(character, "Portrait");
            var dialogueSelection = character.AddComponent<DialogueSelectionUIBehaviour>();
            dialogueSelection.DialogueDataBehaviour = character.AddComponent<DialogueDataBehaviour>();
            character.AddComponent<HeroDragDropData>();
            character.AddComponent<UIDragDropItem>();
            character.AddComponent<UIButton>().onClick.Add(new EventDelegate(dialogueSelection.OnDialogueSelected));
            return character;
        }

        private static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.parent = parent.transform;
            return child;
        }

        private static GameObject Diamonds(GameObject holder, int count)
        {
            // A count of 0 leaves the holder empty.
            for (int i = 0; i < count; i++)
            {
                Child(holder, "Diamond" + i).AddComponent<UISprite>().spriteName = "Diamond";
            }

            return holder;
        }

        private static UILabel Label(GameObject parent, string name, string text)
        {
            var label = Child(parent, name).AddComponent<UILabel>();
            label.text = text;
            return label;
        }

        private static GameObject PartySlotPrefab()
        {
            GameObject slot = Engine.CreatePrefab("PartySlot");
            slot.AddComponent<HeroDropContainer>();
            // A slot accepts drops through HeroDropContainer and, carrying UIDragDropItem, can
            // itself be dragged.
            slot.AddComponent<CharacterPortrait>().Anchor = Child(slot, "Portrait");
            slot.AddComponent<HeroDragDropData>();
            slot.AddComponent<UIDragDropItem>();
            return slot;
        }

        private static GameObject QuestHolderPrefab(int targetCount)
        {
            GameObject holder = Engine.CreatePrefab("QuestHolder" + targetCount);
            var questSlot = holder.AddComponent<QuestSlotBehaviour>();
            questSlot.Background = Child(holder, "Background").AddComponent<UISprite>();
            questSlot.Background.spriteName = "QuestHolder";
            questSlot.Sprite = Child(holder, "Sprite").AddComponent<UISprite>();
            return Diamonds(holder, targetCount);
        }

        private string Run(string[] words)
        {
            // Number of arguments for each verb; an unknown verb gets 1 here but is turned away by
            // the verb check below.
            int arguments = words[0] == "drag" ? 2 : words[0] == "show" ? 0 : 1;
            if (words.Length != arguments + 1 || !new[] { "click", "drag", "tap", "wait", "show" }.Contains(words[0]))
            {
                return Usage;
            }

            float seconds = 0;
            // Invariant culture, so "0.5" parses the same everywhere; seconds stays 0 for the
            // other verbs.
            if (words[0] == "wait" && !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                return "Not a number of seconds: " + words[1];
            }

            // wait takes no object, and for show Skip(1) leaves nothing, so both give an empty
            // array.
            GameObject[] objects = words[0] == "wait" ? new GameObject[0] : words.Skip(1).Select(this.Find).ToArray();
            // Reports the first argument with no active object, found by its position among the
            // arguments.
            int missing = Array.IndexOf(objects, null);
            if (missing >= 0)
            {
                return "No active object at " + words[missing + 1];
            }

            switch (words[0])
            {
                case "click":
                    objects[0].SendMessage("OnClick");
                    break;
                case "tap":
                    objects[0].SendMessage("OnFingerDown");
                    break;
                case "drag":
                    var dragDropItem = objects[0].GetComponent<UIDragDropItem>();
                    // Only an enabled UIDragDropItem may be dragged. The drop is then sent to the
                    // target as OnDrop with the dragged object, which UIGenericDropContainer
                    // reads.
                    if (dragDropItem == null || !dragDropItem.enabled)
                    {
                        return words[1] + " can't be dragged";
                    }

                    objects[1].SendMessage("OnDrop", objects[0]);
                    break;
            }

            // At least one frame runs, and a wait runs frames until their total reaches its
            // seconds: wait 0.12 runs frames at 0, 0.05 and 0.10, three in all. A quit ends the
            // loop early.
            for (float time = 0; time < Math.Max(seconds, FrameTime) && !this.Quit; time += FrameTime)
            {
                Engine.Frame(FrameTime);
            }

            return null;
        }

        private void Show(Transform parent, string indent, StringBuilder text)
        {
            // Only active children are listed and counted, matching Find.
            var children = parent.Cast<Transform>().Where(child => child.gameObject.activeSelf).ToList();
            foreach (Transform child in children)
            {
                text.Append(indent).Append(child.name);
                // The index among active namesakes is the one Find's [N] expects.
                var namesakes = children.Where(other => other.name == child.name).ToList();
                if (namesakes.Count > 1)
                {
                    text.Append('[').Append(namesakes.IndexOf(child)).Append(']');
                }

                var label = child.GetComponent<UILabel>();
                if (label != null && !string.IsNullOrEmpty(label.text))
                {
                    // Line breaks in a label become single spaces, and empty lines are dropped, so
                    // each object stays on one line.
                    text.Append(" \"").Append(string.Join(" ", label.text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))).Append('"');
                }

                var sprite = child.GetComponent<UISprite>();
                if (sprite != null)
                {
                    text.Append(" [").Append(sprite.spriteName).Append(']');
                }

                text.Append(Environment.NewLine);
                // Recurses into the child with two more spaces of indent.
                this.Show(child.transform, indent + "  ", text);
            }
        }

        #endregion
    }
}
