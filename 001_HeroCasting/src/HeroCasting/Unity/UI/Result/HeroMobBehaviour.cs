/*
 * Moves the object along x at Speed units per second for Duration seconds, then turns it 180
 * degrees about y and moves it back. It destroys the object once the elapsed time exceeds twice
 * Duration.
 */
using UnityEngine;

namespace HeroCasting.Unity.UI.Result
{
    /// <summary>
    /// A mob which appears in the result screen.
    /// </summary>
    public class HeroMobBehaviour : MonoBehaviour
    {
        public float Speed;
        public float Duration;
        private bool returning;
        private float elapsed;

        #region Methods

        private void Update()
        {
            this.elapsed += Time.deltaTime;
            if (this.elapsed > this.Duration)
            {
                // Return.
                this.returning = true;
                this.transform.localRotation = Quaternion.Euler(0, 180, 0);
            }

            if (this.elapsed > 2 * this.Duration)
            {
                // Destroy.
                Destroy(this.gameObject);
            }

            // Destroy is deferred, so the object still moves on its last frame.
            this.transform.position += new Vector3(this.Speed * Time.deltaTime * (this.returning ? -1 : 1), 0, 0);
        }

        #endregion
    }
}
