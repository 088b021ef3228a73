/*
 * Manages quests and the hero party through the game's event manager. Init reads quest blueprint
 * names from configuration and registers handlers. When the game starts, one quest entity is
 * created per blueprint and the initial one is made active. Activating a quest builds its targets,
 * hero targets, heroes and dialogues as entities, and resets the party to one empty slot (-1) per
 * quest slot. Add and remove requests fill or clear slots and announce whether the party is
 * complete; a start request evaluates the active quest against the party and queues the result.
 */
using System.Collections.Generic;
using System.Linq;

using HeroCasting.Logic.Components;
using HeroCasting.Logic.Events;

using Slash.Collections;
using Slash.Collections.AttributeTables;
using Slash.Collections.Utils;
using Slash.GameBase;
using Slash.GameBase.Events;
using Slash.GameBase.Inspector.Attributes;
using Slash.GameBase.Systems;

namespace HeroCasting.Logic.Systems {

    [InspectorType]
    public class QuestSystem : SystemBase {

        #region Constants

        /// <summary>
        /// Configuration key whose value names the blueprint of the quest made active when the game
        /// starts.
        /// </summary>
        public const string AttributeInitialQuest = "QuestSystem.InitialQuestBlueprint";

        /// <summary>
        /// Configuration key whose value is a semicolon-separated list of quest blueprint names,
        /// for example "A;B".
        /// </summary>
        public const string AttributeQuestBlueprints = "QuestSystem.QuestBlueprints";

        public const string DefaultInitialQuestBlueprint = "TestQuest";

        public const List<string> DefaultQuestBlueprints = null;

        #endregion

        #region Fields

        /// <summary>
        /// Entity id of the active quest; it starts at 0, the int default, and SetQuest skips any
        /// id equal to it.
        /// </summary>
        private int activeQuestId;

        /// <summary>
        /// One entry per slot of the active quest, holding a hero entity id, with -1 marking an
        /// empty slot; SetQuest rebuilds it.
        /// </summary>
        private List<int> party;

        #endregion

        #region Properties

        [InspectorString(AttributeInitialQuest, Description = "Initial quest", Default = DefaultInitialQuestBlueprint)]
        public string InitialQuestBlueprint { get; set; }

        /// <summary>
        /// Counts filled slots only, so a party of three slots holding {5, -1, 7} gives 2.
        /// </summary>
        public int PartyMemberCount { get { return this.party.Count(partyHeroId => partyHeroId != -1); } }

        [InspectorString(AttributeQuestBlueprints, Description = "Quest blueprints", Default = null, List = true)]
        public List<string> QuestBlueprints { get; set; }
        /// <summary>
        /// Entity ids of the created quests, in the order of QuestBlueprints; filled when the game
        /// starts.
        /// </summary>
        public IList<int> Quests { get; set; }

        #endregion

        #region Methods

        public override void Init(IAttributeTable configuration) {
            this.InitialQuestBlueprint = configuration.GetValueOrDefault(AttributeInitialQuest, DefaultInitialQuestBlueprint);
            string optionBlueprintString;
            if (configuration.TryGetValue(AttributeQuestBlueprints, out optionBlueprintString)) {
                // A value of "A;B" gives ["A", "B"]; Split always returns at least one element, so
                // the list is never empty.
                this.QuestBlueprints = optionBlueprintString.Split(';').ToList();
            } else {
                // Without a configured list, the initial quest is the only quest, so game start
                // still has one blueprint to create.
                this.QuestBlueprints = new List<string>() {this.InitialQuestBlueprint};
            }

            this.Game.EventManager.QueueEvent(FrameworkEventType.Debug, "Quests: " + this.QuestBlueprints.Count);

            // Quest entities are created only once GameStarted arrives, not during Init.
            this.Game.EventManager.RegisterListener(FrameworkEventType.GameStarted, this.OnGameStarted);
            this.Game.EventManager.RegisterListener(HeroCastingEvent.AddPartyMember, this.OnAddPartyMember);
            this.Game.EventManager.RegisterListener(HeroCastingEvent.RemovePartyMemeber, this.OnRemovePartyMember);
            this.Game.EventManager.RegisterListener(HeroCastingEvent.StartQuest, this.OnStartQuest);

            this.Game.EventManager.RegisterListener(HeroCastingEvent.ChangeQuest, this.OnChangeQuest);
        }

        /// <summary>
        /// Builds the entity graph for a quest: one entity per target blueprint, per hero target
        /// blueprint of each target, per distinct hero blueprint and per dialogue blueprint. The
        /// component's existing lists are replaced, so a repeated call creates a fresh set.
        /// </summary>
        private void CreateQuest(int questId) {
            var questComponent = this.Game.EntityManager.GetComponent<QuestComponent>(questId);
            questComponent.Heroes = new List<QuestComponent.Hero>();

            // Create targets
            if (questComponent.TargetBlueprints != null) {
                questComponent.Targets = new List<int>();
                foreach (var targetBlueprint in questComponent.TargetBlueprints) {
                    int targetId = this.Game.EntityManager.CreateEntity(this.Game.BlueprintManager.GetBlueprint(targetBlueprint));
                    questComponent.Targets.Add(targetId);
                    var targetComponent = this.Game.EntityManager.GetComponent<TargetComponent>(targetId);

                    // Create hero targets
                    targetComponent.HeroTargets = new List<int>();
                    if (targetComponent.HeroTargetBlueprints != null) {
                        foreach (string heroTargetBlueprint in targetComponent.HeroTargetBlueprints) {
                            int heroTargetId = this.Game.EntityManager.CreateEntity(this.Game.BlueprintManager.GetBlueprint(heroTargetBlueprint));
                            targetComponent.HeroTargets.Add(heroTargetId);
                            var heroTargetComponent = this.Game.EntityManager.GetComponent<HeroTargetComponent>(heroTargetId);

                            // Find or create hero for target
                            var hero = questComponent.Heroes.FirstOrDefault(existingHero => existingHero.Blueprint == heroTargetComponent.HeroBlueprint);
                            if (hero == null) {
                                hero = new QuestComponent.Hero() {Blueprint = heroTargetComponent.HeroBlueprint};
                                hero.EntityId = this.Game.EntityManager.CreateEntity(this.Game.BlueprintManager.GetBlueprint(hero.Blueprint));
                                questComponent.Heroes.Add(hero);
                            }

                            // Set hero ID in target component
                            heroTargetComponent.Hero = hero.EntityId;
                        }
                    }
                }
            }

            // Register dialogues for heroes
            questComponent.Dialogues = new List<int>();
            if (questComponent.DialogueBlueprints != null) {
                foreach (string dialogueBlueprint in questComponent.DialogueBlueprints) {
                    int dialogueId = this.Game.EntityManager.CreateEntity(this.Game.BlueprintManager.GetBlueprint(dialogueBlueprint));
                    questComponent.Dialogues.Add(dialogueId);
                    var dialogueComponent = this.Game.EntityManager.GetComponent<DialogueComponent>(dialogueId);

                    // Assigns the dialogue to each hero whose HeroComponent name matches; if
                    // several dialogues match one hero, the last one processed wins.
                    foreach (var hero in questComponent.Heroes) {
                        var heroComponent = this.Game.EntityManager.GetComponent<HeroComponent>(hero.EntityId);
                        if (heroComponent.Name == dialogueComponent.HeroName) {
                            hero.DialogueId = dialogueId;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks the targets in order, counting only hero targets whose hero is in the party. A
        /// target takes a random success text if any counted hero target succeeded, otherwise a
        /// random failure text, or a generic message if no party hero is involved. Texts are joined
        /// with blank lines, and the first unsuccessful target stops evaluation.
        /// </summary>
        private QuestFinishedEventData EvaluateQuest(QuestComponent questComponent, List<int> heroes) {
            // QuestId comes from the active quest field, not from the passed component.
            var questFinishedEventData = new QuestFinishedEventData {QuestId = this.activeQuestId};
            foreach (int targetId in questComponent.Targets) {
                var targetComponent = this.Game.EntityManager.GetComponent<TargetComponent>(targetId);
                var successfulHeroTargets = new List<HeroTargetComponent>();
                var failedHeroTargets = new List<HeroTargetComponent>();
                foreach (int heroTargetId in targetComponent.HeroTargets) {
                    var heroTargetComponent = this.Game.EntityManager.GetComponent<HeroTargetComponent>(heroTargetId);
                    if (!heroes.Contains(heroTargetComponent.Hero)) {
                        continue;
                    }

                    if (heroTargetComponent.IsSuccessful) {
                        successfulHeroTargets.Add(heroTargetComponent);
                    } else {
                        failedHeroTargets.Add(heroTargetComponent);
                    }
                }

                bool isTargetSuccessful = false;
                string text;
                if (successfulHeroTargets.Any()) {
                    text = successfulHeroTargets.RandomItem().Text;
                    isTargetSuccessful = true;
                } else if (failedHeroTargets.Any()) {
                    text = failedHeroTargets.RandomItem().Text;
                } else {
                    text = "Your quest failed!";
                }

                // Text starts null, and string concatenation treats null as empty, so the first
                // target's text has no prefix.
                questFinishedEventData.Text = questFinishedEventData.Text + text + "\n\n";

                if (isTargetSuccessful) {
                    questFinishedEventData.SuccessfulTargets++;
                } else {
                    // Later targets are neither evaluated nor added to the text. Example: with
                    // three targets where the second has no successful hero target, text covers
                    // two targets, SuccessfulTargets is 1 and IsSuccessful is false.
                    break;
                }
            }

            // Success requires every target to be counted, which the early break makes equivalent
            // to no target failing.
            questFinishedEventData.IsSuccessful = questComponent.Targets.Count == questFinishedEventData.SuccessfulTargets;
            return questFinishedEventData;
        }

        /// <summary>
        /// Puts the requested hero into a slot. Any hero already there is announced as removed
        /// first, so listeners see PartyMemberRemoved before PartyMemberAdded. SlotIndex indexes
        /// the party list directly and must lie within the active quest's slots.
        /// </summary>
        private void OnAddPartyMember(Event e) {
            var eventData = (PartyMemberEventData)e.EventData;
            int existingHero = this.party[eventData.SlotIndex];
            if (existingHero != -1) {
                this.Game.EventManager.QueueEvent(HeroCastingEvent.PartyMemberRemoved, new PartyMemberEventData {HeroId = existingHero, SlotIndex = eventData.SlotIndex});
            }
            this.party[eventData.SlotIndex] = eventData.HeroId;
            this.Game.EventManager.QueueEvent(HeroCastingEvent.PartyMemberAdded, new PartyMemberEventData {HeroId = eventData.HeroId, SlotIndex = eventData.SlotIndex});

            // Queued on every add that leaves the filled count equal to Capacity, including
            // replacing a hero in an already full party.
            if (this.PartyMemberCount == this.party.Capacity) {
                this.Game.EventManager.QueueEvent(HeroCastingEvent.PartyComplete);
            }
        }

        private void OnChangeQuest(Event e) {
            // The event data must be a boxed int quest entity id; otherwise the cast throws.
            var questId = (int)e.EventData;
            this.SetQuest(questId);
        }

        /// <summary>
        /// Activates the quest whose blueprint equals InitialQuestBlueprint. With duplicate names
        /// the last match wins, and if none matches the first created quest is used.
        /// </summary>
        private void OnGameStarted(Event e) {
            this.Quests = new List<int>(this.QuestBlueprints.Count);
            int initialQuestId = -1;
            foreach (string questBlueprint in this.QuestBlueprints) {
                int questId = this.Game.EntityManager.CreateEntity(this.Game.BlueprintManager.GetBlueprint(questBlueprint));
                this.Quests.Add(questId);
                if (questBlueprint == this.InitialQuestBlueprint) {
                    initialQuestId = questId;
                }
            }

            this.SetQuest(initialQuestId > -1 ? initialQuestId : this.Quests.First());
        }

        private void OnRemovePartyMember(Event e) {
            var eventData = (PartyMemberEventData)e.EventData;
            int existingHero = this.party[eventData.SlotIndex];
            // Clearing an already empty slot queues nothing.
            if (existingHero == -1) {
                return;
            }
            this.party[eventData.SlotIndex] = -1;
            this.Game.EventManager.QueueEvent(HeroCastingEvent.PartyMemberRemoved, new PartyMemberEventData {HeroId = existingHero, SlotIndex = eventData.SlotIndex});

            // Queued on every successful removal that leaves fewer filled entries than Capacity.
            if (this.PartyMemberCount < this.party.Capacity) {
                this.Game.EventManager.QueueEvent(HeroCastingEvent.PartyIncomplete);
            }
        }

        /// <summary>
        /// Evaluates only if each of the quest's slots holds a hero. Otherwise it reports through a
        /// Debug event and queues no QuestFinished.
        /// </summary>
        private void OnStartQuest(Event e) {
            var activeQuestComponent = this.Game.EntityManager.GetComponent<QuestComponent>(this.activeQuestId);
            for (int i = 0; i < activeQuestComponent.Slots; i++) {
                if (this.party[i] == -1) {
                    this.Game.EventManager.QueueEvent(FrameworkEventType.Debug, "Party not complete");
                    return;
                }
            }

            // Only heroes placed in party slots can satisfy hero targets, since the party list is
            // what EvaluateQuest checks against.
            var eventData = this.EvaluateQuest(activeQuestComponent, this.party);
            this.Game.EventManager.QueueEvent(HeroCastingEvent.QuestFinished, eventData);
        }

        /// <summary>
        /// Re-selecting the active quest does nothing and keeps its party. Otherwise the quest's
        /// entities are built and the party is replaced by empty entries, dropping previous members
        /// without PartyMemberRemoved events.
        /// </summary>
        private void SetQuest(int questId) {
            if (questId == this.activeQuestId) {
                return;
            }
            this.CreateQuest(questId);

            this.activeQuestId = questId;
            var questComponent = this.Game.EntityManager.GetComponent<QuestComponent>(this.activeQuestId);
            // Capacity stays equal to Slots because exactly Slots entries are added; the
            // completeness checks compare against it. Example: Slots 3 gives {-1, -1, -1} with
            // Capacity 3.
            this.party = new List<int>(questComponent.Slots);
            for (int i = 0; i < questComponent.Slots; i++) {
                this.party.Add(-1);
            }

            // Queued after the party reset, so listeners see the new quest together with an empty
            // party.
            this.Game.EventManager.QueueEvent(HeroCastingEvent.ActiveQuestChanged, new QuestEventData {QuestId = this.activeQuestId});
        }

        #endregion

    }

}
