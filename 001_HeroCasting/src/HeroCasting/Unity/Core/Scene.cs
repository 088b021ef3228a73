namespace HeroCasting.Unity.Core
{
    /// <summary>
    /// The screens of the game, each a child of the scene management object with the same name.
    /// </summary>
    public enum Scene
    {
        /// <summary>
        /// No screen; a popup whose ReturnToScene is None stays.
        /// </summary>
        None,

        MainMenu,

        Credits,

        HowTo,

        Game,

        Dialogue,

        QuestOverview,

        QuestResult,
    }
}
