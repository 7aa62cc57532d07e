using UnityEngine.UI;

namespace CoUp.View
{
    /// <summary>
    /// The project's button: a UI Button (click, interactable) used by the screens.
    /// </summary>
    public class UIButton : Button
    {
    }
}
