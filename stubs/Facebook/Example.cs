// Stand-in for the Facebook SDK for Unity sample scene (Facebook.Unity.Example: ConsoleBase, MenuBase): not the real SDK; no GUI is drawn.
using UnityEngine;

namespace Facebook.Unity.Example
{
    public class ConsoleBase : MonoBehaviour
    {
        /// <summary>No immediate-mode GUI here: a button is never pressed.</summary>
        protected bool Button(string label) { return false; }
    }

    public abstract class MenuBase : ConsoleBase
    {
        protected abstract void GetGui();

        protected void HandleResult(IResult result)
        {
            if (result == null) Debug.Log("Null Response");
            else if (!string.IsNullOrEmpty(result.Error)) Debug.LogError("Error Response: " + result.Error);
            else if (result.Cancelled) Debug.Log("Cancelled Response: " + result.RawResult);
            else Debug.Log("Success Response: " + result.RawResult);
        }
    }
}
