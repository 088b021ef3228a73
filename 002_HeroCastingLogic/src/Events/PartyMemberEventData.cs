/*
 * Event payload carrying a hero id and a slot index as two integers.
 */
using Slash.Collections.AttributeTables;

namespace HeroCasting.Logic.Events
{
    public class PartyMemberEventData
    {
        public int HeroId { get; set; }

        public int SlotIndex { get; set; }
    }
}
