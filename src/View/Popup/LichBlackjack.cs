/*
 * Parameterless callback with no return value.
 */
namespace View.Popup
{
    public delegate void OnButtonClick();
}
