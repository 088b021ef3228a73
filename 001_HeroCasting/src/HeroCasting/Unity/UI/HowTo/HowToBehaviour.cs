// ReSharper disable CheckNamespace
namespace HeroCasting.Unity.UI.HowTo
// ReSharper restore CheckNamespace
{
    using HeroCasting.Unity.Core;
    using HeroCasting.Unity.UI.Popup;

    using UnityEngine;

    /// <summary>
    /// Uses the popup's OK button to return to ReturnToScene.
    /// </summary>
    public class HowToBehaviour : PopupBehaviour
    {
    }
}
