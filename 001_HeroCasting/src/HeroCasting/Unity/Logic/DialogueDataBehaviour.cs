/*
 * Holds a dialogue id and a hero id on a game object, which DialogueSelectionUIBehaviour reads
 * when a selection fires.
 */
namespace HeroCasting.Unity.Logic
{
    using UnityEngine;

    public class DialogueDataBehaviour : MonoBehaviour
    {
        #region Properties

        public int DialogueId { get; set; }

        public int HeroId { get; set; }

        #endregion
    }
}
