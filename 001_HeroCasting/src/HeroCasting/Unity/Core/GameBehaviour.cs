/*
 * Builds and runs the game. Start parses the HeroCasting text resource as XML and reads its
 * Configuration element into an attribute table. It reads each Blueprint element into a blueprint
 * registered under its Id, adds debug logging and starts the game. It then raises GameChanged with
 * the new and the previous game, so other behaviours can move their event listeners. Unity runs
 * Start before the first Update, and Update is where Game.Update hands out every queued event,
 * GameStarted included.
 */
namespace HeroCasting.Unity.Core
{
    using System.Linq;
    using System.Xml.Linq;

    using HeroCasting.Logic.Core;

    using Slash.Collections.AttributeTables;
    using Slash.GameBase;
    using Slash.GameBase.Blueprints;
    using Slash.GameBase.Events;

    using UnityEngine;

    /// <summary>
    /// Makes the game from the game data when it starts, and updates it every frame.
    /// </summary>
    public class GameBehaviour : MonoBehaviour
    {
        #region Constants

        /// <summary>
        /// Resource holding the game configuration and the blueprints.
        /// </summary>
        private const string GameDataResource = "HeroCasting";

        #endregion

        #region Delegates

        public delegate void GameChangedDelegate(Game newGame, Game oldGame);

        #endregion

        #region Events

        public event GameChangedDelegate GameChanged;

        #endregion

        #region Public Properties

        public Game Game { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Each child element is an attribute named by its tag: a list of its Item elements' texts
        /// if it has any, else its text.
        /// </summary>
        private static void ReadAttributes(XElement element, AttributeTable attributeTable)
        {
            foreach (XElement attribute in element.Elements())
            {
                // For example, <Tags><Item>a</Item><Item>b</Item></Tags> stores "Tags" as a list
                // of "a" and "b", and <Name>Bob</Name> stores "Name" as "Bob". A tag that appears
                // twice keeps its last value, and XML attributes such as Id are not read.
                attributeTable[attribute.Name.LocalName] = attribute.HasElements
                                                               ? attribute.Elements("Item").Select(item => item.Value).ToList()
                                                               : (object)attribute.Value;
            }
        }

        private void OnDebug(Event e)
        {
            Debug.Log(e.EventData);
        }

        private void Start()
        {
            var game = new HeroCastingGame();
            var configuration = new AttributeTable();
            XElement gameData = XElement.Parse(((TextAsset)Resources.Load(GameDataResource)).text);
            // The resource must have a Configuration element; its children become the
            // configuration that every system's Init receives.
            ReadAttributes(gameData.Element("Configuration"), configuration);
            foreach (XElement element in gameData.Elements("Blueprint"))
            {
                var blueprint = new Blueprint();
                // Components holds type names separated by spaces, looked up in the assembly of
                // HeroCastingGame; with throwOnError set, an unknown name throws and loading stops
                // there.
                blueprint.ComponentTypes.AddRange(
                    ((string)element.Attribute("Components")).Split(' ')
                        .Select(typeName => typeof(HeroCastingGame).Assembly.GetType(typeName, true)));
                ReadAttributes(element, blueprint.AttributeTable);
                // An Id used twice makes AddBlueprint throw.
                game.BlueprintManager.AddBlueprint((string)element.Attribute("Id"), blueprint);
            }

            // Registered before StartGame, so Debug events that systems queue during Init are
            // logged on the first update.
            game.EventManager.RegisterListener(FrameworkEventType.Debug, this.OnDebug);
            game.StartGame(configuration);

            Game oldGame = this.Game;
            this.Game = game;
            // Raised only after StartGame, so listeners that register in response are in place
            // before the first Update passes on GameStarted.
            var handler = this.GameChanged;
            if (handler != null)
            {
                handler(game, oldGame);
            }
        }

        private void Update()
        {
            // Queued events reach their listeners here, once per frame.
            this.Game.Update(Time.deltaTime);
        }

        #endregion
    }
}
