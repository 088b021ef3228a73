/*
 * Drag payload for a hero: the hero's entity id and the party slot it came from, both -1 when
 * unset; ToString appends them to the base text for logging.
 */
namespace HeroCasting.Unity.UI.Party
{
    using global::System.Text;

    using Slash.Unity.NGUIExt.Interaction;

    /// <summary>
    /// Contains hero drag-n-drop data.
    /// </summary>
    public class HeroDragDropData : UIDragDropData
    {
        #region Fields

        public int HeroId = -1;

        public int SlotIndex = -1;
        #endregion

        #region Public Methods and Operators

        public override string ToString()
        {
            return string.Format("{0}, HeroId: {1}, SlotIndex: {2}", base.ToString(), this.HeroId, this.SlotIndex);
        }

        #endregion
    }
}
