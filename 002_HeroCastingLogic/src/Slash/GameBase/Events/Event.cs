namespace Slash.GameBase.Events
{
    /// <summary>
    /// Something that happened in the game, with the data that goes with it.
    /// </summary>
    public class Event
    {
        #region Constructors and Destructors

        public Event(object eventType, object eventData)
        {
            this.EventType = eventType;
            this.EventData = eventData;
        }

        #endregion

        #region Public Properties

        public object EventData { get; private set; }

        public object EventType { get; private set; }

        #endregion

        #region Public Methods and Operators

        public override string ToString()
        {
            return string.Format("{0}: {1}", this.EventType, this.EventData);
        }

        #endregion
    }
}
