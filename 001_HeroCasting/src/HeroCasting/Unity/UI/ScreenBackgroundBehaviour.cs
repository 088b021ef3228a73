using UnityEngine;

namespace HeroCasting.Unity.UI
{
    /// <summary>
    /// Represents the in-game screen background.
    /// </summary>
    public class ScreenBackgroundBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Duration of a movement to a certain position.
        /// </summary>
        public float TweenDuration;

        /// <summary>
        /// Recomputed on each tween so every tween lasts about TweenDuration regardless of
        /// distance.
        /// </summary>
        private float TweenSpeed;

        /// <summary>
        /// Target position the screen background should move to.
        /// </summary>
        private Vector3 targetPosition;

        /// <summary>
        /// True if the screen background is currently tweening towards the current target position.
        /// </summary>
        private bool tweening;

        #region Public Methods and Operators

        /// <summary>
        /// Tween to the given position.
        /// </summary>
        /// <param name="position">Target position.</param>
        public void TweenToPosition(Vector3 position)
        {
            Vector3 currentPosition = this.transform.localPosition;
            this.targetPosition = position;

            // A distance of 600 with TweenDuration 0.5 gives a speed of 1200 units per second. A
            // zero duration divides by zero.
            this.TweenSpeed = (this.targetPosition - currentPosition).magnitude / this.TweenDuration;

            this.tweening = true;
        }

        #endregion

        #region Methods

        private void Update()
        {
            if (!this.tweening)
            {
                return;
            }

            Vector3 movement = this.targetPosition - this.transform.localPosition;
            // Within 10 units it snaps to the target; this stops overshoot jitter when one frame's
            // step exceeds the remaining distance.
            if (movement.magnitude > 10)
            {
                // Constant speed along the direction, so a new TweenToPosition call mid-tween
                // keeps moving from the current spot.
                movement = movement.normalized * this.TweenSpeed * Time.deltaTime;
                this.transform.localPosition += movement;
            }
            else
            {
                // Reached position.
                this.transform.localPosition = this.targetPosition;
                this.tweening = false;
            }
        }

        #endregion
    }
}
