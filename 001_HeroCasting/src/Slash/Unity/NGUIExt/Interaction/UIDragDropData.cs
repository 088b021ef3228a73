namespace Slash.Unity.NGUIExt.Interaction
{
    using UnityEngine;

    /// <summary>
    /// Carries the data of an object that can be dragged and dropped.
    /// </summary>
    public class UIDragDropData : MonoBehaviour
    {
    }
}
