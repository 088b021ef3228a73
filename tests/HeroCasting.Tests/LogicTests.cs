/*
 * Exercises HeroCastingGame only through its event manager, on blueprints the tests register
 * themselves. Start registers one listener for every HeroCastingEvent and FrameworkEventType
 * value, each appending to the events list, then starts the game and updates once. Send queues one
 * event and updates once, and the tests expect that event's effects to be in the list when Send
 * returns. Hero, ActiveQuest, Option and Options read entity ids back out of that list and look up
 * components, so they only work after Start has run. xUnit makes a new instance for each test, so
 * the list and the game start empty every time.
 */
namespace HeroCasting.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using HeroCasting.Logic.Components;
    using HeroCasting.Logic.Core;
    using HeroCasting.Logic.Events;
    using HeroCasting.Logic.Systems;

    using Slash.Collections.AttributeTables;
    using Slash.GameBase.Blueprints;
    using Slash.GameBase.Events;

    using Xunit;

    /// <summary>
    /// The game logic through HeroCastingGame's events, on blueprints made here.
    /// </summary>
    public class LogicTests
    {
        #region Fields

        /// <summary>
        /// Every event the listeners saw, in arrival order; the helpers search it, and one test
        /// clears it so that it can compare a whole sequence.
        /// </summary>
        private readonly List<Event> events = new List<Event>();

        private readonly HeroCastingGame game = new HeroCastingGame();

        #endregion

        #region Public Methods and Operators

        [Fact]
        public void StartingTheGameActivatesTheInitialQuest()
        {
            // The second of the two configured quests is the initial one here, so the active quest
            // must be Quests[1]: the quest list keeps the order of "First;Second".
            this.Start("Second");

            QuestSystem questSystem = this.game.SystemManager.GetSystem<QuestSystem>();
            Assert.Equal(2, questSystem.Quests.Count);
            // Single also checks that starting raised ActiveQuestChanged exactly once.
            var activeQuest = (QuestEventData)this.Single(HeroCastingEvent.ActiveQuestChanged).EventData;
            Assert.Equal(questSystem.Quests[1], activeQuest.QuestId);
            QuestComponent quest = this.game.EntityManager.GetComponent<QuestComponent>(activeQuest.QuestId);
            Assert.Equal("The second quest", quest.Title);
            Assert.Single(quest.Targets);
            // The test expects the heroes in the order Ann, Bob, and the first hero to hold the
            // first dialogue id of the quest.
            Assert.Equal(new[] { "HeroAnn", "HeroBob" }, quest.Heroes.Select(hero => hero.Blueprint));
            Assert.Equal(quest.Dialogues[0], quest.Heroes[0].DialogueId);
            Assert.Equal("Ann", this.game.EntityManager.GetComponent<HeroComponent>(quest.Heroes[0].EntityId).Name);
        }

        [Fact]
        public void PartyMembersAreAddedRemovedAndReplaced()
        {
            this.Start("First");
            int ann = this.Hero("HeroAnn"), bob = this.Hero("HeroBob");

            // Worked sequence: Ann into slot 0; Ann again into slot 1, since one hero may fill two
            // slots, and that second fill completes the two-slot party; Bob into the occupied slot
            // 1, which first removes Ann from it and then completes the party again; slot 0
            // emptied, making the party incomplete; and slot 0 emptied a second time, which is
            // expected to raise nothing.
            this.Send(HeroCastingEvent.AddPartyMember, new PartyMemberEventData { HeroId = ann, SlotIndex = 0 });
            this.Send(HeroCastingEvent.AddPartyMember, new PartyMemberEventData { HeroId = ann, SlotIndex = 1 });
            this.Send(HeroCastingEvent.AddPartyMember, new PartyMemberEventData { HeroId = bob, SlotIndex = 1 });
            this.Send(HeroCastingEvent.RemovePartyMemeber, new PartyMemberEventData { SlotIndex = 0 });
            this.Send(HeroCastingEvent.RemovePartyMemeber, new PartyMemberEventData { SlotIndex = 0 });

            Assert.Equal(
                new[]
                    {
                        "PartyMemberAdded " + ann + "@0", "PartyMemberAdded " + ann + "@1", "PartyComplete",
                        "PartyMemberRemoved " + ann + "@1", "PartyMemberAdded " + bob + "@1", "PartyComplete",
                        "PartyMemberRemoved " + ann + "@0", "PartyIncomplete"
                    },
                this.events.Where(e => e.EventType.ToString().StartsWith("Party")).Select(Describe));
        }

        [Fact]
        public void StartQuestReportsTheResult()
        {
            this.Start("First");
            this.Party("HeroAnn", "HeroBob");

            // Ann meets Climb and Bob meets Fight, so both targets succeed; each target's text is
            // followed by a blank line, giving "Ann climbs\n\nBob fights\n\n".
            this.Send(HeroCastingEvent.StartQuest);

            var result = (QuestFinishedEventData)this.Single(HeroCastingEvent.QuestFinished).EventData;
            Assert.True(result.IsSuccessful);
            Assert.Equal(2, result.SuccessfulTargets);
            Assert.Equal("Ann climbs\n\nBob fights\n\n", result.Text);
            Assert.Equal(this.game.SystemManager.GetSystem<QuestSystem>().Quests[0], result.QuestId);
        }

        [Fact]
        public void IncompletePartyGivesDebugAndNoResult()
        {
            this.Start("First");
            // Only slot 0 of two is filled, so starting must finish no quest; the reason comes as
            // a framework Debug event instead.
            this.Party("HeroAnn");

            this.Send(HeroCastingEvent.StartQuest);

            Assert.DoesNotContain(this.events, e => e.EventType.Equals(HeroCastingEvent.QuestFinished));
            Assert.Equal("Party not complete", this.events.Last(e => e.EventType.Equals(FrameworkEventType.Debug)).EventData);
        }

        [Fact]
        public void EvaluationStopsAtTheFirstTargetNoPartyHeroMeets()
        {
            this.Start("First");
            // Bob in both slots: ClimbAnn is for Ann and ClimbBob sets no IsSuccessful, so Climb
            // fails; Fight is then never reached, and only "Bob falls" is reported, with zero
            // successes.
            this.Party("HeroBob", "HeroBob");

            this.Send(HeroCastingEvent.StartQuest);

            var result = (QuestFinishedEventData)this.Single(HeroCastingEvent.QuestFinished).EventData;
            Assert.False(result.IsSuccessful);
            Assert.Equal(0, result.SuccessfulTargets);
            Assert.Equal("Bob falls\n\n", result.Text);
        }

        [Fact]
        public void ChangeQuestActivatesTheOtherQuestWithANewParty()
        {
            this.Start("First");
            this.Party("HeroAnn", "HeroBob");
            int second = this.game.SystemManager.GetSystem<QuestSystem>().Quests[1];

            // The party was filled for the first quest; after ChangeQuest the same StartQuest ends
            // with "Party not complete", so the new quest must start with empty slots.
            this.Send(HeroCastingEvent.ChangeQuest, second);
            this.Send(HeroCastingEvent.StartQuest);

            Assert.Equal(second, ((QuestEventData)this.events.Last(e => e.EventType.Equals(HeroCastingEvent.ActiveQuestChanged)).EventData).QuestId);
            Assert.Equal(2, this.game.EntityManager.GetComponent<QuestComponent>(second).Heroes.Count);
            Assert.Equal("Party not complete", this.events.Last().EventData);
        }

        [Fact]
        public void DialogueGoesThroughItsLayersToItsEnd()
        {
            this.Start("First");
            // Heroes[0] is Ann, whose dialogue starts at the layer Greeting with the options
            // WhoAreYou and Bye.
            int dialogue = this.game.EntityManager.GetComponent<QuestComponent>(this.ActiveQuest()).Heroes[0].DialogueId;

            this.Send(HeroCastingEvent.DialogueSelected, dialogue);
            Assert.Equal("Ann", this.game.EntityManager.GetComponent<DialogueComponent>((int)this.Single(HeroCastingEvent.DialogueStarted).EventData).HeroName);
            Assert.Equal(new[] { "Who are you?", "Bye" }, this.Options());

            // WhoAreYou moves to the layer Talk, which offers only Bye.
            this.Send(HeroCastingEvent.DialogueOptionSelected, this.Option("Who are you?"));
            Assert.Equal(new[] { "Bye" }, this.Options());

            this.Send(HeroCastingEvent.DialogueOptionSelected, this.Option("Bye"));
            Assert.Equal(HeroCastingEvent.DialogueEnded, this.events.Last().EventType);
        }

        [Fact]
        public void AnOptionThatEndsTheDialogueWinsOverItsNewLayer()
        {
            this.Start("First");
            int dialogue = this.game.EntityManager.GetComponent<QuestComponent>(this.ActiveQuest()).Heroes[0].DialogueId;
            this.Send(HeroCastingEvent.DialogueSelected, dialogue);
            // The events are cleared after Bye's id is taken, so the assertion sees exactly the
            // selection and the end, with no DialogueLayerChanged although Bye also names a new
            // layer.
            int bye = this.Option("Bye");
            this.events.Clear();

            this.Send(HeroCastingEvent.DialogueOptionSelected, bye);

            Assert.Equal(new object[] { HeroCastingEvent.DialogueOptionSelected, HeroCastingEvent.DialogueEnded }, this.events.Select(e => e.EventType));
        }

        [Fact]
        public void AnUnknownBlueprintFailsWithItsName()
        {
            // This test skips Start: only the broken quest exists, no listeners are registered and
            // no quest list is configured.
            this.Blueprint("Broken", typeof(QuestComponent), QuestComponent.AttributeTargetBlueprints, new List<string> { "NoSuchTarget" });
            var configuration = new AttributeTable();
            configuration[QuestSystem.AttributeInitialQuest] = "Broken";
            this.game.StartGame(configuration);

            // StartGame is expected not to throw; the missing target blueprint is looked up in the
            // first Update, and the KeyNotFoundException names it.
            var exception = Assert.Throws<KeyNotFoundException>(() => this.game.Update(0));
            Assert.Contains("NoSuchTarget", exception.Message);
        }

        #endregion

        #region Methods

        private static string Describe(Event e)
        {
            // Party events carry PartyMemberEventData and become e.g. "PartyMemberAdded 5@1" for
            // hero 5 in slot 1; any other event, such as PartyComplete, is just its type name.
            var data = e.EventData as PartyMemberEventData;
            return data == null ? e.EventType.ToString() : string.Format("{0} {1}@{2}", e.EventType, data.HeroId, data.SlotIndex);
        }

        private int ActiveQuest()
        {
            // The last ActiveQuestChanged wins, so after ChangeQuest this returns the new quest.
            return ((QuestEventData)this.events.Last(e => e.EventType.Equals(HeroCastingEvent.ActiveQuestChanged)).EventData).QuestId;
        }

        private void Blueprint(string id, Type componentType, params object[] attributes)
        {
            var blueprint = new Blueprint();
            blueprint.ComponentTypes.Add(componentType);
            // Attributes come as key, value pairs; an odd count makes attributes[i + 1] run past
            // the end and throw. Numbers and booleans are given as strings such as "2" and "true",
            // lists as List<string>.
            for (int i = 0; i < attributes.Length; i += 2)
            {
                blueprint.AttributeTable[(string)attributes[i]] = attributes[i + 1];
            }

            this.game.BlueprintManager.AddBlueprint(id, blueprint);
        }

        private int Hero(string blueprint)
        {
            QuestComponent quest = this.game.EntityManager.GetComponent<QuestComponent>(this.ActiveQuest());
            // Single throws unless exactly one hero of the active quest was made from this
            // blueprint.
            return quest.Heroes.Single(hero => hero.Blueprint == blueprint).EntityId;
        }

        private int Option(string question)
        {
            // A later layer can add the same question again, as Talk does with Bye, so the last
            // matching id is the option now shown. If GetComponent gives null for an id, ?. makes
            // that id not match instead of throwing.
            return this.events.Where(e => e.EventType.Equals(HeroCastingEvent.DialogueOptionAdded))
                .Select(e => (int)e.EventData)
                .Last(id => this.game.EntityManager.GetComponent<DialogueOptionComponent>(id)?.Question == question);
        }

        private IEnumerable<string> Options()
        {
            // Takes the current layer id, skips every event before the DialogueLayerChanged
            // carrying it (object.Equals compares the boxed ints by value), and keeps the options
            // added from there on.
            int layer = (int)this.events.Last(e => e.EventType.Equals(HeroCastingEvent.DialogueLayerChanged)).EventData;
            return this.events.SkipWhile(e => !Equals(e.EventData, layer) || !e.EventType.Equals(HeroCastingEvent.DialogueLayerChanged))
                .Where(e => e.EventType.Equals(HeroCastingEvent.DialogueOptionAdded))
                .Select(e => this.game.EntityManager.GetComponent<DialogueOptionComponent>((int)e.EventData).Question);
        }

        private void Party(params string[] heroes)
        {
            for (int i = 0; i < heroes.Length; i++)
            {
                // Hero i goes into slot i, so Party("HeroBob", "HeroBob") puts Bob into both
                // slots.
                this.Send(HeroCastingEvent.AddPartyMember, new PartyMemberEventData { HeroId = this.Hero(heroes[i]), SlotIndex = i });
            }
        }

        private void Send(object eventType, object eventData = null)
        {
            // One update of 0.1 seconds follows each queued event; callers then read its effects
            // straight from the events list.
            this.game.EventManager.QueueEvent(eventType, eventData);
            this.game.Update(0.1f);
        }

        private Event Single(HeroCastingEvent eventType)
        {
            // Throws unless the event was raised exactly once, so this also catches duplicates.
            return this.events.Single(e => e.EventType.Equals(eventType));
        }

        /// <summary>
        /// Two quests: "First" with two slots and two targets, "Second" with one of them; Ann and
        /// Bob each meet one target and fail the other, and each has a dialogue of two layers.
        /// </summary>
        private void Start(string initialQuest)
        {
            this.Blueprint("HeroAnn", typeof(HeroComponent), HeroComponent.AttributeName, "Ann");
            this.Blueprint("HeroBob", typeof(HeroComponent), HeroComponent.AttributeName, "Bob");
            this.Blueprint("ClimbAnn", typeof(HeroTargetComponent), HeroTargetComponent.AttributeHeroBlueprint, "HeroAnn", HeroTargetComponent.AttributeIsSuccessful, "true", HeroTargetComponent.AttributeText, "Ann climbs");
            // ClimbBob sets no AttributeIsSuccessful;
            // EvaluationStopsAtTheFirstTargetNoPartyHeroMeets expects that to count as a failure.
            this.Blueprint("ClimbBob", typeof(HeroTargetComponent), HeroTargetComponent.AttributeHeroBlueprint, "HeroBob", HeroTargetComponent.AttributeText, "Bob falls");
            this.Blueprint("FightAnn", typeof(HeroTargetComponent), HeroTargetComponent.AttributeHeroBlueprint, "HeroAnn", HeroTargetComponent.AttributeIsSuccessful, "false", HeroTargetComponent.AttributeText, "Ann flees");
            this.Blueprint("FightBob", typeof(HeroTargetComponent), HeroTargetComponent.AttributeHeroBlueprint, "HeroBob", HeroTargetComponent.AttributeIsSuccessful, "true", HeroTargetComponent.AttributeText, "Bob fights");
            this.Blueprint("Climb", typeof(TargetComponent), TargetComponent.AttributeHeroTargetBlueprints, new List<string> { "ClimbAnn", "ClimbBob" });
            this.Blueprint("Fight", typeof(TargetComponent), TargetComponent.AttributeHeroTargetBlueprints, new List<string> { "FightAnn", "FightBob" });
            var dialogues = new List<string> { "DialogueAnn", "DialogueBob" };
            this.Blueprint("First", typeof(QuestComponent), QuestComponent.AttributeSlots, "2", QuestComponent.AttributeTargetBlueprints, new List<string> { "Climb", "Fight" }, QuestComponent.AttributeDialogueBlueprints, dialogues);
            this.Blueprint("Second", typeof(QuestComponent), QuestComponent.AttributeSlots, "2", QuestComponent.AttributeTitle, "The second quest", QuestComponent.AttributeTargetBlueprints, new List<string> { "Fight" }, QuestComponent.AttributeDialogueBlueprints, dialogues);
            this.Blueprint("DialogueAnn", typeof(DialogueComponent), DialogueComponent.AttributeHeroName, "Ann", DialogueComponent.AttributeInitialDialogueLayer, "Greeting");
            this.Blueprint("DialogueBob", typeof(DialogueComponent), DialogueComponent.AttributeHeroName, "Bob", DialogueComponent.AttributeInitialDialogueLayer, "Greeting");
            this.Blueprint("Greeting", typeof(DialogueLayerComponent), DialogueLayerComponent.AttributeOptions, new List<string> { "WhoAreYou", "Bye" });
            this.Blueprint("Talk", typeof(DialogueLayerComponent), DialogueLayerComponent.AttributeOptions, new List<string> { "Bye" });
            this.Blueprint("WhoAreYou", typeof(DialogueOptionComponent), DialogueOptionComponent.AttributeQuestion, "Who are you?", DialogueOptionComponent.AttributeNewDialogueLayer, "Talk");
            // Bye both ends the dialogue and names Talk as a new layer, the case
            // AnOptionThatEndsTheDialogueWinsOverItsNewLayer checks.
            this.Blueprint("Bye", typeof(DialogueOptionComponent), DialogueOptionComponent.AttributeQuestion, "Bye", DialogueOptionComponent.AttributeEndDialogue, "true", DialogueOptionComponent.AttributeNewDialogueLayer, "Talk");

            var configuration = new AttributeTable();
            configuration[QuestSystem.AttributeInitialQuest] = initialQuest;
            // Quest blueprint ids are separated by semicolons, and their order is the order of
            // QuestSystem.Quests.
            configuration[QuestSystem.AttributeQuestBlueprints] = "First;Second";
            // Listeners are added before StartGame so that events from starting are recorded too;
            // events of any type outside these two enums are not recorded.
            foreach (object eventType in Enum.GetValues(typeof(HeroCastingEvent)).Cast<object>().Concat(Enum.GetValues(typeof(FrameworkEventType)).Cast<object>()))
            {
                this.game.EventManager.RegisterListener(eventType, this.events.Add);
            }

            this.game.StartGame(configuration);
            // The tests look for ActiveQuestChanged and the quests only after this Update;
            // AnUnknownBlueprintFailsWithItsName shows quest blueprints are resolved in Update,
            // not in StartGame.
            this.game.Update(0.1f);
        }

        #endregion
    }
}
