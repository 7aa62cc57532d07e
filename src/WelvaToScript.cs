/*
 * Animates a promo popup in and out and fills its image from a downloaded texture. Showing fades
 * the container in while it shrinks from 1.5 to full size, then shows the background blocker;
 * hiding fades out while it grows, then collapses it to zero scale and hides the blocker.
 * LoadWelvaToImg runs as a coroutine that waits for the download and sets the sprite.
 */
using CoreBase;
using CoUp.View;
using DG.Tweening;
using Interface;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WelvaToScript : MonoBehaviour
{
    [SerializeField]
    GameObject bgHide;

    [SerializeField]
    GameObject container;

    [SerializeField]
    Image panelImage;

    [SerializeField]
    UIButton btnDeSau;
    [SerializeField]
    public UIButton btnWelvaTo;

    void Start()
    {
        // The close button is optional; when one is assigned it hides the popup.
        if (btnDeSau)
            btnDeSau.onClick.AddListener(() => ShowPopup(false));
    }

    public void ShowPopup(bool isShow)
    {
        if (isShow)
        {
            // Starts enlarged with z 0 and tweens to Vector3.one over 0.2 s.
            container.transform.localScale = new Vector3(1.5f, 1.5f, 0);
            container.GetComponent<CanvasGroup>().alpha = 0;
            container.GetComponent<CanvasGroup>().DOFade(1, 0.2f);
            container.transform.DOScale(Vector3.one, 0.2f).OnComplete(delegate ()
            {
                // The blocker appears only after the scale-in has finished.
                bgHide.gameObject.SetActive(true);
            });
        }
        else
        {
            container.GetComponent<CanvasGroup>().DOFade(0, 0.2f);
            container.transform.DOScale(new Vector3(1.5f, 1.5f, 1), 0.2f).OnComplete(delegate ()
            {
                // Ends at zero scale, so the container takes up no space until shown again.
                container.transform.localScale = Vector3.zero;
                bgHide.gameObject.SetActive(false);
            });
        }
    }

    public IEnumerator LoadWelvaToImg(string url)
    {
        if (!string.IsNullOrEmpty(url))
        {
            // The coroutine waits here until the download ends.
            WWW www = new WWW(url);
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                if (panelImage != null)
                {
                    // The sprite covers the whole texture, with its pivot at the bottom-left
                    // corner.
                    panelImage.sprite = Sprite.Create(www.texture,
                        new Rect(0, 0, www.texture.width, www.texture.height), Vector2.zero);
                    Color iconColor = panelImage.color;
                    // Sets alpha to 1 so the image is opaque even if it started transparent.
                    iconColor.a = 1.0f;
                    panelImage.color = iconColor;
                }
            }
            else
            {
                // On error the image is left as it was.
                Debug.LogError("Load Event Image on Lobby ERROR:: " + www.error);
            }
        }

        yield return null;
    }
}
