/*
 * One seat that switches between an empty slot view and an occupied view with an avatar loaded
 * over HTTP. Reset sets userId to -1, which marks the seat as free for FourSpiritsPlayersManager.
 */
using UnityEngine;
using UnityEngine.UI;
using epic.common;

public class FourSpiritsPlayer : MonoBehaviour
{
    public Transform tfSlot;

    public Transform tfActive;

    public Image imageAvatar;

    Coroutine coroutineLoadAvatar;

    [System.NonSerialized]
    public long userId;

    public void SetUser(long userId, string avatar)
    {
        tfSlot.gameObject.SetActive(false);
        tfActive.gameObject.SetActive(true);
        this.userId = userId;
        // Stops any earlier avatar load, so a slower download cannot replace the new user's
        // picture.
        if (this != null && coroutineLoadAvatar != null)
        {
            StopCoroutine(coroutineLoadAvatar);
        }
        // Coroutines start only on an active object, so an inactive seat skips the load and keeps
        // its previous sprite.
        if (this != null && this.gameObject.activeInHierarchy)
        {
            coroutineLoadAvatar = StartCoroutine(
                    ImageLoader.HTTPLoadImage(imageAvatar, avatar, (sprite) =>
                    {
                    }));
        }
    }

    public void Reset()
    {
        userId = -1;

        tfSlot.gameObject.SetActive(true);
        tfActive.gameObject.SetActive(false);
        GetComponent<Button>().onClick.RemoveAllListeners();        
        if (this != null && coroutineLoadAvatar != null)
        {
            StopCoroutine(coroutineLoadAvatar);
        }
    }

    public void SetOnClickListener(System.Action<long, string> action)
    {
        GetComponent<Button>().onClick.RemoveAllListeners();
        GetComponent<Button>().onClick.AddListener(() =>
            {
                // userId and the sprite are read at click time, so the popup gets whoever occupies
                // the seat then.
                Static.Instance.popupEffects.Show(userId, imageAvatar.sprite, action);
            });
    }
}
