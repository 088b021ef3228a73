/*
 * Shows a quest result popup. Init looks up the quest's component by id, sets the text and title,
 * and swaps the anchor's children for a diamond holder sized to the quest's target count. It then
 * lights one diamond per successful target. The GameBehaviour it reads is cached in Awake, so Init
 * must be called after Awake.
 */
using HeroCasting.Logic.Components;
using HeroCasting.Logic.Events;
using HeroCasting.Unity.Core;
using HeroCasting.Unity.UI.Popup;
using Slash.GameBase;
using Slash.Unity.Common.Utils;
using UnityEngine;

namespace HeroCasting.Unity.UI.Result
{
    /// <summary>
    /// Represents a result of a quest encounter.
    /// </summary>
    public class QuestResultBehaviour : PopupBehaviour
    {
        public GameObject DiamondHolderAnchor;

        public GameObject[] DiamondHolderPrefabs;

        private GameBehaviour gameBehaviour;

        #region Public Methods and Operators

        /// <summary>
        /// Init this result with data.
        /// </summary>
        /// <param name="questResult">Data for this result.</param>
        public void Init(QuestFinishedEventData questResult)
        {
            var questComponent = gameBehaviour.Game.EntityManager.GetComponent<QuestComponent>(questResult.QuestId);
            this.Text = questResult.Text;
            this.TitleLabel.text = questComponent.Title;

            // Set diamond prefab.
            int sum = questComponent.Targets.Count;
            // The prefab is indexed by the number of targets, so the array needs Targets.Count + 1
            // entries. For example, 4 targets use DiamondHolderPrefabs[4].
            GameObject diamondPrefab = this.DiamondHolderPrefabs[sum];

            // Reset awards.
            this.DiamondHolderAnchor.DestroyChildren();

            // Add diamonds.
            GameObject diamondHolder = NGUITools.AddChild(this.DiamondHolderAnchor, diamondPrefab);
            for (int i = 0; i < questComponent.Targets.Count; i++)
            {
                // Find diamond (maybe their number varies).
                Transform diamondTransform = diamondHolder.transform.FindChild(string.Format("Diamond{0}", i));
                if (diamondTransform != null)
                {
                    // With SuccessfulTargets 2 of 4, Diamond0 and Diamond1 are shown and Diamond2
                    // and Diamond3 are hidden.
                    diamondTransform.gameObject.SetActive(i < questResult.SuccessfulTargets);
                }
                else
                {
                    // Unlike the overview slots, a missing diamond here is reported as a warning.
                    Debug.LogWarning("Diamond " + i + " not found");
                }
            }
        }

        #endregion

        #region Methods

        protected override void Awake()
        {
            base.Awake();

            this.gameBehaviour = (GameBehaviour)FindObjectOfType(typeof(GameBehaviour));
        }

        #endregion
    }
}
