/*
 * A party slot drop target that accepts only hero payloads with a real hero id and, after the base
 * drop handling, raises HeroDrop with itself and the payload so PartyBehaviour can queue the party
 * change. SlotIndex tells the listener which slot was hit.
 */
namespace HeroCasting.Unity.UI.Party
{
    using Slash.Unity.NGUIExt.Interaction;

    using UnityEngine;

    /// <summary>
    /// Can drop heroes into it.
    /// </summary>
    public sealed class HeroDropContainer : UIGenericDropContainer
    {
        #region Delegates

        public delegate void HeroDropDelegate(HeroDropContainer dropContainer, HeroDragDropData dragDropData);

        #endregion

        #region Properties

        public int SlotIndex { get; set; }

        #endregion

        #region Events

        public event HeroDropDelegate HeroDrop; 

        #endregion

        #region Public Methods and Operators

        private void OnHeroDrop(HeroDragDropData dragDropData)
        {
            var handler = this.HeroDrop;
            if (handler != null)
            {
                handler(this, dragDropData);
            }
        }
        public override void Drop(GameObject dragObject, UIDragDropData dragDropData)
        {
            base.Drop(dragObject, dragDropData);

            var heroDropData = (HeroDragDropData)dragDropData;

            Debug.Log("Dropped hero " + heroDropData.HeroId);

            this.OnHeroDrop(heroDropData);
        }

        public override bool IsDroppable(GameObject dragObject, UIDragDropData dragDropData)
        {
            // Empty slots carry HeroId -1, so a payload from an empty slot, like any non-hero
            // payload, is refused.
            return dragDropData is HeroDragDropData && ((HeroDragDropData) dragDropData).HeroId != -1;
        }
        #endregion
    }
}
