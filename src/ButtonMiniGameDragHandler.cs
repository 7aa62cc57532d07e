/*
 * Lets a UI button be dragged freely across the canvas and, on release, tweens it to the nearest
 * left or right edge, kept inside a margin. Pointer positions are divided by the canvas scale
 * factor to get canvas units. isDraged is cleared on every pointer-down and set once the button
 * moves more than 10 units. A click handler can read it to ignore a release that ended a drag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ButtonMiniGameDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
, IPointerDownHandler
{
    [SerializeField]
    private RectTransform rtSpaceParent;

    private Vector2 posBeginDrag;

    private Vector2 oldPosition;

    private float margin = 40f;

    private RectTransform rt;
    public bool isDraged { get; set; }

    private float scaleFactor;

    private Coroutine coroutine;

    private Tweener tweener;

    void Start()
    {
        rt = GetComponent<RectTransform>();
        // Read once in Start, so a later change to the canvas scale factor is not seen.
        scaleFactor = GetComponentInParent<Canvas>().scaleFactor;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        oldPosition = rt.anchoredPosition;
        Vector2 cacheAnchoredPos = rt.anchoredPosition;

        posBeginDrag = Vector2.zero;
        // Stores the offset between the pointer, in canvas units, and the button so the button
        // keeps that offset rather than jumping to the pointer. For example, with scale 2, pointer
        // x 600 becomes 300; with anchored x 250 the offset is 50.
        posBeginDrag.x = eventData.position.x / scaleFactor - cacheAnchoredPos.x;
        posBeginDrag.y = eventData.position.y / scaleFactor - cacheAnchoredPos.y;
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 posEndDrag = eventData.position / scaleFactor;
        posEndDrag.x -= posBeginDrag.x;
        posEndDrag.y -= posBeginDrag.y;
        rt.anchoredPosition = posEndDrag;


        if (!isDraged)
        {
            // Movements of 10 units or less on both axes still count as a tap.
            if (Mathf.Abs(oldPosition.x - rt.anchoredPosition.x) > 10f
                || Mathf.Abs(oldPosition.y - rt.anchoredPosition.y) > 10f)
            {
                isDraged = true;
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        EndUpdatePosition();
    }

    private void EndUpdatePosition()
    {
        Vector2 posEndDrag = rt.anchoredPosition;
        // Snaps by the sign of x. For example, parent width 1080 and margin 40 give x = -500 or
        // +500, while y is only clamped to ±(height/2 - 40).
        if (posEndDrag.x < 0)
        {
            posEndDrag.x = -rtSpaceParent.sizeDelta.x / 2 + margin;
        }
        else
        {
            posEndDrag.x = rtSpaceParent.sizeDelta.x / 2 - margin;
        }

        if (posEndDrag.y < (-rtSpaceParent.sizeDelta.y / 2 + margin))
        {
            posEndDrag.y = -rtSpaceParent.sizeDelta.y / 2 + margin;
        }
        else if (posEndDrag.y > (rtSpaceParent.sizeDelta.y / 2 - margin))
        {
            posEndDrag.y = rtSpaceParent.sizeDelta.y / 2 - margin;
        }

        // Kills a running snap so two tweens do not move the button at once.
        if ((object)tweener != null)
        {
            tweener.Kill();
        }
        tweener = rt.transform.DOLocalMove(posEndDrag, 0.4f).SetEase(Ease.OutSine);
    }

    /// <summary>
    /// Applies the new margin at once by snapping again.
    /// </summary>
    public void SetMargin(float margin)
    {
        this.margin = margin;
        EndUpdatePosition();
    }

    IEnumerator MoveTo(Vector2 pos, float duration)
    {
        float currentTime = 0;
        Vector2 startPos = rt.anchoredPosition;
        while (currentTime <= duration)
        {
            currentTime += Time.deltaTime;
            rt.anchoredPosition = Vector2.Lerp(startPos, pos, currentTime / duration);
            yield return null;
        }
    }

    /// <summary>
    /// Clears the drag flag at the start of every press so each tap starts undragged.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        isDraged = false;
    }
}
