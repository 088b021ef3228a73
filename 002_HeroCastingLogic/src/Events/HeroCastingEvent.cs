/*
 * Event identifiers passed through the game's event manager; the quest system handles requests
 * such as AddPartyMember, StartQuest and ChangeQuest and queues notifications like
 * PartyMemberAdded and QuestFinished.
 */
namespace HeroCasting.Logic.Events {

    public enum HeroCastingEvent {
        DialogueStarted,
        DialogueLayerChanged,
        DialogueSelected,
        ActiveQuestChanged,
        DialogueOptionAdded,
        DialogueOptionSelected,
        DialogueEnded,
        AddPartyMember,
        RemovePartyMemeber,
        PartyMemberAdded,
        PartyMemberRemoved,
        StartQuest,
        QuestFinished,
        PartyComplete,
        PartyIncomplete,
        ChangeQuest,
    }

}
