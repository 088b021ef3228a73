/*
 * Event payload for a finished quest: a success flag, result text, the count of successful targets
 * and the quest id. ToString prints the first three but leaves out QuestId.
 */
using Slash.Collections.AttributeTables;

namespace HeroCasting.Logic.Events
{
    public class QuestFinishedEventData
    {
        public bool IsSuccessful { get; set; }

        public int SuccessfulTargets { get; set; }

        public string Text { get; set; }

        public int QuestId { get; set; }

        public override string ToString()
        {
            return string.Format(
                "IsSuccessful: {0}, Text: {1}, SuccessfulTargets: {2}",
                IsSuccessful,
                Text,
                SuccessfulTargets);
        }
    }
}
