namespace Slash.GameBase.Events
{
    /// <summary>
    /// Events of the framework itself, beside the game's own event types.
    /// </summary>
    public enum FrameworkEventType
    {
        /// <summary>
        /// The game has started; systems set up their entities.
        /// </summary>
        GameStarted,

        /// <summary>
        /// A message for the log, as event data.
        /// </summary>
        Debug,
    }
}
