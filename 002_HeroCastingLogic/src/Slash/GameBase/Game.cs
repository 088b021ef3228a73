namespace Slash.GameBase
{
    using Slash.Collections.AttributeTables;
    using Slash.GameBase.Blueprints;
    using Slash.GameBase.Events;
    using Slash.GameBase.Systems;

    /// <summary>
    /// A game: its entities, events, blueprints and systems.
    /// </summary>
    public class Game
    {
        #region Constructors and Destructors

        public Game()
        {
            this.EntityManager = new EntityManager();
            this.EventManager = new EventManager();
            this.BlueprintManager = new BlueprintManager();
            this.SystemManager = new SystemManager();
        }

        #endregion

        #region Public Properties

        public BlueprintManager BlueprintManager { get; private set; }

        public EntityManager EntityManager { get; private set; }

        public EventManager EventManager { get; private set; }

        public SystemManager SystemManager { get; private set; }

        #endregion

        #region Public Methods and Operators

        public T AddSystem<T>() where T : SystemBase, new()
        {
            var system = new T { Game = this };
            this.SystemManager.AddSystem(system);
            return system;
        }

        /// <summary>
        /// Adds the systems of the game.
        /// </summary>
        public virtual void InitGame()
        {
        }

        /// <summary>
        /// Adds the systems, inits each with the configuration and queues GameStarted, which is
        /// passed on with the next update.
        /// </summary>
        public void StartGame(IAttributeTable configuration)
        {
            this.InitGame();
            foreach (SystemBase system in this.SystemManager)
            {
                system.Init(configuration);
            }

            this.EventManager.QueueEvent(FrameworkEventType.GameStarted);
        }

        public void Update(float dt)
        {
            this.EventManager.ProcessEvents();
        }

        #endregion
    }
}
