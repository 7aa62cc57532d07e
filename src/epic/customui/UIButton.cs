/*
 * Button that reports press state through onPressed while keeping normal Button behaviour. It
 * fires true on pointer down and false on pointer up. While the pointer is held it fires false on
 * leaving the button and true on coming back, so a listener can show a pressed look that follows
 * the finger.
 */
namespace epic.customui
{
    using System;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class UIButton : Button
    {
        public Action<bool> onPressed;

        /// <summary>
        /// Set between down and up; enter and exit report only while this is true.
        /// </summary>
        private bool pointerDown = false;

        public override void OnPointerDown(PointerEventData eventData)
        {
            if (onPressed != null)
            {
                onPressed(true);
            }
            pointerDown = true;
            base.OnPointerDown(eventData);
        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            if (onPressed != null && pointerDown)
            {
                onPressed(true);
            }
            base.OnPointerEnter(eventData);
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            if (onPressed != null && pointerDown)
            {
                onPressed(false);
            }
            base.OnPointerExit(eventData);
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            if (onPressed != null)
            {
                onPressed(false);
            }
            pointerDown = false;
            base.OnPointerUp(eventData);
        }
        
    }
}
