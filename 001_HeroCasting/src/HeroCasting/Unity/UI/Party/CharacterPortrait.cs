/*
 * Replaces the contents of an anchor object with one portrait sprite: a hero's image looked up by
 * entity id, or a given placeholder name when the id is -1. PartyBehaviour calls Init for a slot
 * whenever that slot's hero changes.
 */
namespace HeroCasting.Unity.UI.Party
{
    using HeroCasting.Logic.Components;
    using HeroCasting.Unity.Core;
    using HeroCasting.Unity.Util;

    using Slash.GameBase;
    using Slash.Unity.Common.Utils;

    using UnityEngine;

    /// <summary>
    /// Shows a character's portrait.
    /// </summary>
    public class CharacterPortrait : MonoBehaviour
    {
        #region Fields

        public GameObject Anchor;
        #endregion

        #region Public Methods and Operators

        public void Init(Game game, int heroId, string placeholderSpriteName)
        {
            string portraitName;

            // -1 is the empty-slot id used across the party code; PartyBehaviour passes null as
            // the placeholder, so empty slots call AddPortrait with a null name.
            if (heroId != -1)
            {
                var hero = game.EntityManager.GetComponent<HeroComponent>(heroId);
                portraitName = hero.Image;
            }
            else
            {
                portraitName = placeholderSpriteName;
            }

            this.Anchor.DestroyChildren();
            SpriteUtils.AddPortrait(this.Anchor, portraitName);
        }
        #endregion

        #region Methods

        private void SetupDragObject(HeroDragDropData dragDropData)
        {
            var gameBehaviour = (GameBehaviour)FindObjectOfType(typeof(GameBehaviour));
            this.Init(gameBehaviour.Game, dragDropData.HeroId, null);
        }

        #endregion
    }
}
