/*
 * A popup that offers a set of effect buttons for one user. Show stores the user id and a
 * callback. Each effect button calls the callback with the user id and the button's GameObject
 * name, then hides the popup. Tapping the background closes the popup and calls the callback with
 * a null name. Tapping the avatar opens the profile. The effects array is a name-keyed list
 * searched by FindEffectByName.
 */
using UnityEngine;
using UnityEngine.UI;
using epic.common;
using GameProtocol.TAC;
using System;

public class PopupEffects : MonoBehaviour
{
    [SerializeField]
    private Transform tfBackground;
    [SerializeField]
    private Transform tfContainer;
    [SerializeField]
    private Transform tfButtons;
    [SerializeField]
    private Image imageAvatar;
    [SerializeField]
    private GameObject[] effects;

    private System.Action<long, string> action;
    /// <summary>
    /// A value of -1 means no user is set. Hidden puts this value back.
    /// </summary>
    private long userId = -1;
    private void Awake()
    {
        // Each direct child of tfButtons must have a Button on its first child. That button's name
        // is the key passed to the callback.
        foreach (Transform tf in tfButtons)
        {
            var btn = tf.GetChild(0).GetComponent<Button>();
            btn.onClick.AddListener(() =>
            {
                if (action != null)
                {
                    // The callback runs before Hidden because Hidden sets action to null.
                    action(userId, btn.name);
                }
                Hidden();
            });
        }

        tfBackground.GetComponent<Button>().onClick.AddListener(() =>
        {
            // The background path does not call Hidden, so action and userId stay set until the
            // next Show or Hidden call.
            tfBackground.gameObject.SetActive(false);
            tfContainer.gameObject.SetActive(false);
            if (action != null)
            {
                action(userId, null);
            }
        });

        imageAvatar.transform.parent.GetComponent<Button>().onClick.AddListener(() =>
        {
            epic.popup.PopupProfileScript.Create("" + userId);
            Hidden();

        });
    }


    public void Show(long userId, Sprite sprAvatar, Action<long, string> action)
    {
        this.action = action;
        this.userId = userId;
        tfBackground.gameObject.SetActive(true);
        tfContainer.gameObject.SetActive(true);
        imageAvatar.sprite = sprAvatar;
    }

    public void Hidden()
    {
        action = null;
        userId = -1;
        tfBackground.gameObject.SetActive(false);
        tfContainer.gameObject.SetActive(false);
    }

    /// <summary>
    /// A linear search by GameObject name that returns the first match. If nothing matches, it logs
    /// an error and returns null.
    /// </summary>
    public GameObject FindEffectByName(string name)
    {
        for (int i = 0; i < effects.Length; i++)
        {
            if (effects[i].name == name) return effects[i];
        }

        Debug.LogError(string.Format("Effect {0} not found!", name));
        return null;
    }

}
