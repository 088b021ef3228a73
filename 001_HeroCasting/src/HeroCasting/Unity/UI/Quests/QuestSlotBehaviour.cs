using System;
using UnityEngine;

namespace HeroCasting.Unity.UI.Quests
{
    /// <summary>
    /// Represents an quest slot.
    /// </summary>
    public class QuestSlotBehaviour : MonoBehaviour
    {
        public UISprite Background;

        public UISprite Sprite;

        /// <summary>
        /// Backing field so setting the id also updates the sprite.
        /// </summary>
        private int questId;

        #region Events

        /// <summary>
        /// Is invoked when the quest slot got clicked.
        /// </summary>
        public event ClickDelegate Click;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the id of the quest belonging to this slot.
        /// </summary>
        public int QuestId
        {
            get
            {
                return this.questId;
            }

            // The sprite name is built from the id, so quest 4 shows the sprite "Quest4", which
            // must exist in the atlas.
            set
            {
                this.questId = value;

                // Set image depending on quest.
                this.Sprite.spriteName = string.Format("Quest{0}", value);
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Called when the slot got clicked.
        /// </summary>
        public void OnClick()
        {
            // Copied to a local so a handler removed between the null check and the call cannot
            // cause a null call.
            var clickHandler = this.Click;
            if (clickHandler != null)
            {
                clickHandler(this);
            }
        }

        #endregion

        /// <summary>
        /// Delegate for invoking click events.
        /// </summary>
        public delegate void ClickDelegate(QuestSlotBehaviour questSlotBehaviour);
    }
}
