/*
 * Makes a draggable cover that the player pulls aside to reveal what lies beneath, and reports the
 * first reveal to registered callbacks. OnBeginDrag records the pointer's offset from the cover.
 * OnDrag moves the cover while keeping that offset, and calls Open once the cover is 95 units from
 * its resting spot on either axis. Open and ForceOpen share the isOpen flag, so the listeners run
 * once per Show or Hidden cycle.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BrareVo.TrenDuoi
{
    public class TrenDuoiBowl : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        private float scaleFactor = 1;
        private bool isOpen;

        private Vector2 posBeginDrag;
        private Vector2 startPos;

        /// <summary>
        /// Keyed by the owning component, so each owner holds at most one callback; calling
        /// AddOpenBowlListener again with the same owner replaces the earlier callback.
        /// </summary>
        Dictionary<MonoBehaviour, Action> openBowlListeners = new Dictionary<MonoBehaviour, Action>();

        public void AddOpenBowlListener(MonoBehaviour target, Action listener)
        {
            if (openBowlListeners.ContainsKey(target))
            {
                openBowlListeners[target] = listener;
            }
            else
            {
                openBowlListeners.Add(target, listener);
            }
        }

        public void RemoveOpenBowlListener(MonoBehaviour target)
        {
            if (openBowlListeners.ContainsKey(target))
            {
                openBowlListeners.Remove(target);
            }
        }

        private void Start()
        {
            // Pointer positions arrive in screen pixels; dividing by the canvas scale factor puts
            // them in the same units as localPosition.
            scaleFactor = GetComponentInParent<Canvas>().scaleFactor;
            // Resting position from the scene layout. Hidden returns the cover here, and OnDrag
            // measures the 95-unit reveal distance from it.
            startPos = transform.localPosition;
        }

        public void Hidden()
        {
            isOpen = false;
            transform.localPosition = startPos;
            gameObject.SetActive(false);
        }

        public void Show()
        {
            isOpen = false;
            gameObject.SetActive(true);
            // Show places the cover at the parent's origin, while Hidden puts it back at startPos;
            // the two need not be the same point.
            transform.localPosition = Vector3.zero;
        }

        public void Open()
        {
            if (isOpen) return;
            isOpen = true;

            foreach (var item in openBowlListeners)
            {
                item.Value.Invoke();
            }
        }

        /// <summary>
        /// Same as Open, but also slides the cover to (-150, 150); TrenDuoiPlace calls this from
        /// its timer rather than from a drag.
        /// </summary>
        public void ForceOpen()
        {
            if (isOpen) return;
            isOpen = true;

            transform.localPosition = new Vector2(-150, 150);
            foreach (var item in openBowlListeners)
            {
                item.Value.Invoke();
            }
        }

        #region  IPointerDownHandler

        public void OnPointerDown(PointerEventData eventData)
        {

        }
        #endregion

        #region  IBeginDragHandler

        public void OnBeginDrag(PointerEventData eventData)
        {
             
            Vector2 localPos = transform.localPosition;

            posBeginDrag = Vector2.zero;
            // Offset between the pointer in canvas units and the cover. Example: scale factor 2,
            // pointer at (400, 300) and cover at (0, 0) give (200, 150).
            posBeginDrag.x = eventData.position.x / scaleFactor - localPos.x;
            posBeginDrag.y = eventData.position.y / scaleFactor - localPos.y;

        }
        #endregion

        #region  IDragHandler

        public void OnDrag(PointerEventData eventData)
        {
            Vector2 position = eventData.position / scaleFactor;

            position.x -= posBeginDrag.x;
            position.y -= posBeginDrag.y;

            transform.localPosition = position;

            // Continuing the example, a pointer at (600, 300) moves the cover to (100, 0). If
            // startPos is (0, 0), the x distance of 100 reaches 95 and the bowl opens.
            if (Mathf.Abs(transform.localPosition.x - startPos.x) >= 95 || Mathf.Abs(transform.localPosition.y - startPos.y) >= 95)
            {
                if (!isOpen)
                    Open();
            }
        }
        #endregion

        #region  IEndDragHandler

        public void OnEndDrag(PointerEventData eventData)
        {

        }

        #endregion

    }
}
