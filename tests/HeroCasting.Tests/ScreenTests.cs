/*
 * Plays the example's screens through a Host that takes text commands (click, drag, tap, wait) and
 * finds objects by slash-separated paths, on the shipped game data. Parallel test runs are turned
 * off because PlayerPrefs is static and every test points it at the same temp file. The
 * constructor deletes that file and makes a new Host, and xUnit makes a new instance per test, so
 * each test starts at the main menu with no saved results. Children lists active child names,
 * Screens the root's, Text a UILabel's text, and Option, Options and Party build on the dialogue
 * and slot paths.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace HeroCasting.Tests
{
    using System.IO;
    using System.Linq;

    using HeroCasting.Example;
    using HeroCasting.Unity.UI;

    using UnityEngine;

    using Xunit;

    /// <summary>
    /// The screens, through the example's level and its commands, on the shipped game data.
    /// </summary>
    public class ScreenTests
    {
        #region Constants

        /// <summary>
        /// Every party slot is a clone of this name; appending "[i]" picks the i-th one, e.g. Slot
        /// + "[1]" is the second slot.
        /// </summary>
        private const string Slot = "Game/Party/Slots/PartySlot(Clone)";

        #endregion

        #region Fields

        private readonly Host host;

        #endregion

        #region Constructors and Destructors

        public ScreenTests()
        {
            // Setting FilePath also drops any table cached by an earlier test, so the deleted file
            // really means no saved results.
            PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "HeroCastingTests.PlayerPrefs.txt");
            File.Delete(PlayerPrefs.FilePath);
            this.host = new Host();
        }

        #endregion

        #region Public Methods and Operators

        [Fact]
        public void MainMenuButtonsOpenTheirScreensAndQuit()
        {
            // Credits replaces the main menu rather than opening over it, so the root holds only
            // Credits until Back.
            this.host.Execute("click MainMenu/Credits");
            Assert.Equal(new[] { "Credits" }, this.Screens());
            this.host.Execute("click Credits/Back");
            this.host.Execute("click MainMenu/HowTo");
            Assert.Equal("How to play", this.Text("HowTo/Title"));
            this.host.Execute("click HowTo/OK");
            Assert.Equal(new[] { "MainMenu" }, this.Screens());

            this.host.Execute("click MainMenu/Quit");
            // The Host's Quit flag is expected to be set by the Quit button.
            Assert.True(this.host.Quit);
        }

        [Fact]
        public void PlayShowsTheInitialQuestItsSlotsAndItsHeroes()
        {
            this.host.Execute("click MainMenu/Play");

            // The initial quest of the shipped data has two slots, and Characters lists the heroes
            // it offers, each with a portrait clone.
            Assert.Equal(new[] { "Game" }, this.Screens());
            Assert.Equal("The Dragon of Greyhill", this.Text("Game/QuestDetails/Title"));
            Assert.Equal(2, this.Children("Game/Party/Slots").Length);
            Assert.Equal(new[] { "Aldric", "Brynja", "Cedric" }, this.Children("Game/HeroSelection/Characters"));
            Assert.NotNull(this.host.Find("Game/HeroSelection/Characters/Aldric/Portrait/Aldric(Clone)"));
        }

        [Fact]
        public void HeroesAreDraggedIntoAndBetweenPartySlots()
        {
            this.host.Execute("click MainMenu/Play");
            // An empty slot has nothing to drag: Execute returns a message beginning with the
            // slot's path and moves nothing.
            Assert.StartsWith(Slot + "[0] can't be dragged", this.host.Execute("drag " + Slot + "[0] " + Slot + "[1]"));

            this.host.Execute("drag Game/HeroSelection/Characters/Brynja " + Slot + "[0]");
            Assert.Equal(new[] { "Brynja(Clone)" }, this.Children(Slot + "[0]/Portrait"));

            // Dragging a filled slot onto another moves the portrait, so slot 0 becomes empty and
            // slot 1 holds Brynja.
            this.host.Execute("drag " + Slot + "[0] " + Slot + "[1]");
            Assert.Empty(this.Children(Slot + "[0]/Portrait"));
            Assert.Equal(new[] { "Brynja(Clone)" }, this.Children(Slot + "[1]/Portrait"));
        }

        [Fact]
        public void DropsThatIsDroppableRejectsChangeNoSlot()
        {
            this.host.Execute("click MainMenu/Play");
            this.host.Execute("drag Game/HeroSelection/Characters/Brynja " + Slot + "[1]");

            // Neither an empty slot nor a non-slot object such as the Start button may be dropped
            // onto slot 1; the wait lets any resulting events be handled before Brynja is checked
            // to still be there.
            this.host.Find(Slot + "[1]").SendMessage("OnDrop", this.host.Find(Slot + "[0]"));
            this.host.Find(Slot + "[1]").SendMessage("OnDrop", this.host.Find("Game/Start"));
            this.host.Execute("wait 0.1");

            Assert.Equal(new[] { "Brynja(Clone)" }, this.Children(Slot + "[1]/Portrait"));
        }

        [Fact]
        public void TalkingToAHeroGoesThroughAnswersAndLayersToTheEnd()
        {
            this.host.Execute("click MainMenu/Play");
            // Clicking a hero opens the dialogue above the game screen and removes the hero
            // selection until the dialogue ends.
            this.host.Execute("click Game/HeroSelection/Characters/Brynja");
            Assert.Equal(new[] { "Game", "Dialogue" }, this.Screens());
            Assert.Null(this.host.Find("Game/HeroSelection"));
            Assert.Equal("Brynja", this.Text("Dialogue/Name"));
            Assert.Equal("A ranger who reads tracks like others read books.", this.Text("Dialogue/FlavorText"));
            Assert.NotNull(this.host.Find("Dialogue/Portrait/Brynja(Clone)"));
            Assert.Equal(new[] { "Who are you?", "Goodbye." }, this.Options());

            // Choosing a question shows its answer with the options hidden; each tap moves on,
            // here through two answer lines and then to the next layer's options.
            this.host.Execute("click " + this.Option("Who are you?"));
            Assert.Equal("Brynja. I hunt in these hills.", this.Text("Dialogue/Answer"));
            Assert.Null(this.host.Find("Dialogue/Options"));
            this.host.Execute("tap Dialogue");
            Assert.Equal("There is no track I cannot follow.", this.Text("Dialogue/Answer"));
            this.host.Execute("tap Dialogue");
            Assert.Equal(new[] { "Can you fight a dragon?", "Goodbye." }, this.Options());

            // Goodbye ends the dialogue after one more tap, and the hero selection comes back with
            // its characters.
            this.host.Execute("click " + this.Option("Goodbye."));
            this.host.Execute("tap Dialogue");
            Assert.Equal(new[] { "Game" }, this.Screens());
            Assert.NotNull(this.host.Find("Game/HeroSelection/Characters"));
        }

        [Fact]
        public void ClosingTheDialogueReturnsToTheHeroes()
        {
            this.host.Execute("click MainMenu/Play");
            this.host.Execute("click Game/HeroSelection/Characters/Aldric");

            // The Close button instead returns to DialogueSelection inside the hero selection.
            this.host.Execute("click Dialogue/Close");

            Assert.Equal(new[] { "Game" }, this.Screens());
            Assert.NotNull(this.host.Find("Game/HeroSelection/DialogueSelection"));
        }

        [Fact]
        public void StartingAQuestShowsItsResult()
        {
            this.host.Execute("click MainMenu/Play");
            this.Party("Brynja", "Aldric");

            this.host.Execute("click Game/Start");

            // The result opens above the game screen with one diamond per successful target, here
            // two.
            Assert.Equal(new[] { "Game", "QuestResult" }, this.Screens());
            Assert.Equal("The Dragon of Greyhill", this.Text("QuestResult/Title"));
            Assert.Equal(
                "Brynja follows the dragon's tracks straight to its cave.\n\nAldric raises his shield and drives the dragon away.\n\n",
                this.Text("QuestResult/Text"));
            Assert.Equal(new[] { "Diamond0", "Diamond1" }, this.Children("QuestResult/Diamonds/DiamondHolder2(Clone)"));
            // The hero mob is expected to move right: its x after a one-second wait is larger.
            float x = this.host.Find("QuestResult/HeroMob").transform.position.x;
            this.host.Execute("wait 1");
            Assert.True(this.host.Find("QuestResult/HeroMob").transform.position.x > x);

            this.host.Execute("click QuestResult/OK");
            Assert.Equal(new[] { "Game" }, this.Screens());
        }

        [Fact]
        public void OnlyTheBestResultOfAQuestIsKept()
        {
            this.host.Execute("click MainMenu/Play");
            this.Party("Brynja", "Aldric");
            this.host.Execute("click Game/Start");
            // The wait lets the first result play out before OK; that run, with both targets met,
            // stores 2 under the quest's title.
            this.host.Execute("wait 5");
            this.host.Execute("click QuestResult/OK");

            // Brynja in both slots meets only one target, so the screen shows one diamond, but the
            // stored best stays 2.
            this.Party("Brynja", "Brynja");
            this.host.Execute("click Game/Start");

            Assert.Equal(new[] { "Diamond0" }, this.Children("QuestResult/Diamonds/DiamondHolder2(Clone)"));
            Assert.NotNull(this.host.Find("QuestResult/HeroMob"));
            // Assigning FilePath to itself drops the cached table, so GetInt reads what was
            // written to the file rather than memory.
            PlayerPrefs.FilePath = PlayerPrefs.FilePath;
            Assert.Equal(2, PlayerPrefs.GetInt("The Dragon of Greyhill"));
        }

        [Fact]
        public void TheQuestOverviewShowsProgressAndChangesTheQuest()
        {
            // A saved best of 1 for the second quest, written before Play; re-assigning FilePath
            // makes PlayerPrefs read it.
            File.WriteAllText(PlayerPrefs.FilePath, "The Troll Bridge\t1\n");
            PlayerPrefs.FilePath = PlayerPrefs.FilePath;
            this.host.Execute("click MainMenu/Play");
            this.host.Execute("drag Game/HeroSelection/Characters/Brynja " + Slot + "[0]");

            this.host.Execute("click Game/Quests");
            Assert.Equal(new[] { "Game", "QuestOverview" }, this.Screens());
            // The first quest has no saved result, so its holder shows only background and sprite,
            // while the second shows one diamond for its saved 1.
            Assert.Equal("Quest1", this.host.Find("QuestOverview/Grid/QuestHolder2(Clone)[0]/Sprite").GetComponent<UISprite>().spriteName);
            Assert.Equal(new[] { "Background", "Sprite" }, this.Children("QuestOverview/Grid/QuestHolder2(Clone)[0]"));
            Assert.Equal(new[] { "Background", "Sprite", "Diamond0" }, this.Children("QuestOverview/Grid/QuestHolder2(Clone)[1]"));

            // Choosing a quest closes the overview and rebuilds the game screen: three slots, the
            // earlier Brynja gone from slot 0, and that quest's own heroes.
            this.host.Execute("click QuestOverview/Grid/QuestHolder2(Clone)[1]");
            Assert.Equal(new[] { "Game" }, this.Screens());
            Assert.Equal("The Troll Bridge", this.Text("Game/QuestDetails/Title"));
            Assert.Equal(3, this.Children("Game/Party/Slots").Length);
            Assert.Empty(this.Children(Slot + "[0]/Portrait"));
            Assert.Equal(new[] { "Brynja", "Cedric", "Dora" }, this.Children("Game/HeroSelection/Characters"));

            this.Party("Dora", "Cedric", "Brynja");
            this.host.Execute("click Game/Start");
            this.host.Execute("click QuestResult/OK");
            this.host.Execute("click Game/Quests");
            // After a run of Dora, Cedric and Brynja, the second quest's holder shows two
            // diamonds.
            Assert.Equal(new[] { "Background", "Sprite", "Diamond0", "Diamond1" }, this.Children("QuestOverview/Grid/QuestHolder2(Clone)[1]"));
            this.host.Execute("click QuestOverview/Back");
            Assert.Equal(new[] { "Game" }, this.Screens());
        }

        [Fact]
        public void QuestDetailsAndPartyFollowTheGameOnlyWhileTheyExist()
        {
            this.host.Execute("click MainMenu/Play");
            // A second QuestDetails is cloned and Party destroyed, keeping a reference to its
            // Slots; after the quest change the clone shows the new title, while the detached
            // slots keep their two children instead of becoming three.
            Object.Instantiate(this.host.Find("Game/QuestDetails"), this.host.Find("Game").transform);
            GameObject slots = this.host.Find("Game/Party/Slots");
            Object.Destroy(this.host.Find("Game/Party"));

            this.host.Execute("click Game/Quests");
            this.host.Execute("click QuestOverview/Grid/QuestHolder2(Clone)[1]");

            Assert.Equal("The Troll Bridge", this.Text("Game/QuestDetails(Clone)/Title"));
            Assert.Equal(2, slots.transform.Cast<Transform>().Count());
        }

        [Fact]
        public void TheBackgroundTweensToAPosition()
        {
            this.host.Execute("click MainMenu/Play");
            GameObject background = this.host.Find("Game/Background");

            // A quarter second into the tween x lies between 200 and 400, and after 0.55 seconds
            // in all it rests exactly at 600.
            background.GetComponent<ScreenBackgroundBehaviour>().TweenToPosition(new Vector3(600, 0, 0));
            this.host.Execute("wait 0.25");
            Assert.InRange(background.transform.localPosition.x, 200, 400);
            this.host.Execute("wait 0.3");

            Assert.Equal(600, background.transform.localPosition.x);
        }

        #endregion

        #region Methods

        private string[] Children(string path)
        {
            // Only active children are listed; with the empty path, as in Screens, Find gives the
            // root, whose children are the open screens.
            return this.host.Find(path).transform.Cast<Transform>().Where(child => child.gameObject.activeSelf).Select(child => child.name).ToArray();
        }

        private string Option(string question)
        {
            // Single throws unless exactly one option's label has this text; the result is a path
            // a click command can use.
            return "Dialogue/Options/" + this.host.Find("Dialogue/Options").transform.Cast<Transform>().Single(option => option.GetComponent<UILabel>().text == question).name;
        }

        private string[] Options()
        {
            // Unlike Children, this lists inactive options too, in hierarchy order.
            return this.host.Find("Dialogue/Options").transform.Cast<Transform>().Select(option => option.GetComponent<UILabel>().text).ToArray();
        }

        private void Party(params string[] heroes)
        {
            for (int i = 0; i < heroes.Length; i++)
            {
                // Hero i goes to slot i, e.g. Party("Brynja", "Aldric") drags Brynja to Slot +
                // "[0]".
                this.host.Execute(string.Format("drag Game/HeroSelection/Characters/{0} {1}[{2}]", heroes[i], Slot, i));
            }
        }

        private string[] Screens()
        {
            return this.Children(string.Empty);
        }

        private string Text(string path)
        {
            return this.host.Find(path).GetComponent<UILabel>().text;
        }

        #endregion
    }
}
