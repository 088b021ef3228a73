namespace Slash.Unity.NGUIExt.Interaction
{
    using UnityEngine;

    /// <summary>
    /// Takes objects dropped on it, by their drag and drop data, where IsDroppable allows them.
    /// </summary>
    public class UIGenericDropContainer : MonoBehaviour
    {
        #region Public Methods and Operators

        public virtual void Drop(GameObject dragObject, UIDragDropData dragDropData)
        {
        }

        public virtual bool IsDroppable(GameObject dragObject, UIDragDropData dragDropData)
        {
            return true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// NGUI's message for an object dropped on this one.
        /// </summary>
        private void OnDrop(GameObject dropped)
        {
            var dragDropData = dropped.GetComponent<UIDragDropData>();
            if (dragDropData != null && this.IsDroppable(dropped, dragDropData))
            {
                this.Drop(dropped, dragDropData);
            }
        }

        #endregion
    }
}
