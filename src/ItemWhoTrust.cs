/*
 * Fills one pooled row of the trust list from a WhoTrusts record: the trust count, a shortened
 * nickname, a language flag, an avatar fetched over HTTP, and an optional message counter. Tapping
 * the row opens that user's profile popup.
 */
using UnityEngine;
using epic.common;
using UnityEngine.UI;
using GameProtocol.ACC;
using AssetBundles;

public class ItemWhoTrust : MonoBehaviour
{
    [SerializeField]
    private Image imageAvatar;
    [SerializeField]
    private Image imageFlag;
    [SerializeField]
    private Text textStar;
    [SerializeField]
    private Text textFullName;

    [SerializeField]
    private Text textMsgNumber;

    private int id;


    public void SetData(WhoTrusts whoTrusts)
    {
        textStar.text = string.Format("{0}", whoTrusts.Trust);
        // Names longer than 8 characters keep their first 9 characters and get "...". For example,
        // "ABCDEFGHIJK" (11 characters) becomes "ABCDEFGHI...". Shorter names are only trimmed.
        textFullName.text = whoTrusts.Nickname.Length > 8 ? string.Format("{0}...", whoTrusts.Nickname.Substring(0, 9).Trim()) : whoTrusts.Nickname.Trim();
        imageFlag.sprite = Static.Instance.GetSpriteFlagSmall(whoTrusts.Language);
        // Clearing the sprite first stops a reused row from showing the previous user's avatar
        // while the new one loads.
        imageAvatar.sprite = null;
        // Unity cannot start a coroutine on an inactive object, so an inactive row keeps a null
        // avatar.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(ImageLoader.HTTPLoadImage(imageAvatar, whoTrusts.Avatar, (Sprite sprite) =>
            {
                imageAvatar.sprite = sprite;
            }));
        }

        // Rows are reused, so old click handlers are removed first. Otherwise one tap would open
        // several profiles.
        GetComponent<Button>().onClick.RemoveAllListeners();
        GetComponent<Button>().onClick.AddListener(() =>
        {
            epic.popup.PopupProfileScript.Create("" + whoTrusts.UserId);
        });

        if (textMsgNumber != null)
        {
            textMsgNumber.text = "" + whoTrusts.totalMsg;
            // The counter's parent object is shown only when there is at least one message.
            textMsgNumber.transform.parent.gameObject.SetActive(whoTrusts.totalMsg > 0);
        }
    }
}
