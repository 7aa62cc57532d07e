/*
 * Raises optional callbacks when this GameObject is enabled or disabled, so other code can react
 * to it being shown or hidden.
 */
using UnityEngine;

public class FourSpiritsInGame : MonoBehaviour
{
    public System.Action onEnableListener;
    public System.Action onDisableListener;

    void OnEnable()
    {
        if (onEnableListener != null)
        {
            onEnableListener();
        }
    }

    void OnDisable()
    {
        if (onDisableListener != null)
        {
            onDisableListener();
        }
    }
}
