/*
 * Event payload holding a quest id; ToString renders id 7 as "QuestId: 7".
 */
using Slash.Collections.AttributeTables;

namespace HeroCasting.Logic.Events
{
    public class QuestEventData
    {
        public int QuestId { get; set; }

        public override string ToString()
        {
            return string.Format("QuestId: {0}", QuestId);
        }
    }
}
