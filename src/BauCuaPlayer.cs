using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using epic.common;

/// <summary>
/// One seat at the dice table: avatar, balance and the win/lose amount of the last round.
/// </summary>
public class BauCuaPlayer : MonoBehaviour
{
    public Transform tfSlot;

    public Transform tfActive;

    public Image imageAvatar;

    public Text textCash;

    public Text textCashWin;

    Coroutine coroutineLoadAvatar;

    Coroutine coroutineCashWin;

    /// <summary>
    /// -1 marks an empty seat; BauCuaPlayerManager.GetEmptyPlayer relies on this value.
    /// </summary>
    [System.NonSerialized]
    public long userId = -1;

    /// <summary>
    /// A running avatar load is stopped first so a slow earlier load can't overwrite the new user's
    /// picture.
    /// </summary>
    public void SetUser(long userId, string avatar)
    {
        tfSlot.gameObject.SetActive(false);
        tfActive.gameObject.SetActive(true);
        this.userId = userId;
        if (coroutineLoadAvatar != null)
        {
            StopCoroutine(coroutineLoadAvatar);
        }
        if (gameObject.activeInHierarchy)
        {
            coroutineLoadAvatar = StartCoroutine(ImageLoader.HTTPLoadImage(imageAvatar, avatar, null));
        }
    }

    public void SetCash(long cash)
    {
        textCash.text = Utils.formatNumber(cash);
    }

    /// <summary>
    /// Shows the round's result ("+1.000" or "-500") for 2 seconds; 0 shows nothing.
    /// </summary>
    public void SetCashWin(long cash)
    {
        if (coroutineCashWin != null)
        {
            StopCoroutine(coroutineCashWin);
        }
        textCashWin.text = (cash > 0 ? "+" : string.Empty) + Utils.formatNumber(cash);
        textCashWin.gameObject.SetActive(cash != 0);
        if (cash != 0 && gameObject.activeInHierarchy)
        {
            coroutineCashWin = StartCoroutine(IEHideCashWin());
        }
    }

    IEnumerator IEHideCashWin()
    {
        yield return new WaitForSeconds(2);
        textCashWin.gameObject.SetActive(false);
    }

    /// <summary>
    /// Frees the seat: empty look, no user, no click handler.
    /// </summary>
    public void Reset()
    {
        userId = -1;
        tfSlot.gameObject.SetActive(true);
        tfActive.gameObject.SetActive(false);
        textCash.text = string.Empty;
        textCashWin.gameObject.SetActive(false);
        GetComponent<Button>().onClick.RemoveAllListeners();
        if (coroutineLoadAvatar != null)
        {
            StopCoroutine(coroutineLoadAvatar);
        }
    }

    public void SetOnClickListener(System.Action<long, string> action)
    {
        GetComponent<Button>().onClick.RemoveAllListeners();
        GetComponent<Button>().onClick.AddListener(() =>
            {
                // userId is read when the click happens, so it follows later SetUser calls.
                if (userId >= 0)
                {
                    Static.Instance.popupEffects.Show(userId, imageAvatar.sprite, action);
                }
            });
    }
}
