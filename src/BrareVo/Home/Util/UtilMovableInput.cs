/*
 * An InputField that records its focus and, after the base handling, passes its select, deselect
 * and submit events to handlers set from outside, which UtilMoveUpInputDialog uses to move its
 * form.
 */
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;

namespace BrareVo.Home.Util
{
    public class UtilMovableInput : InputField
    {
        public UtilMoveUpInputDialog.UtilInputDelegate OnSubmitHandler;
        public UtilMoveUpInputDialog.UtilInputDelegate OnSelectHandler;
        public UtilMoveUpInputDialog.UtilInputDelegate OnDeselectHandler;

        /// <summary>
        /// True from select until deselect or submit.
        /// </summary>
        private bool isFocus = false;

        /**
         * Select && Deselect func
         */
        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            isFocus = true;
            // Handlers are optional; a null one is skipped.
            if (OnSelectHandler != null)
                OnSelectHandler(this);
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            base.OnDeselect(eventData);
            isFocus = false;
            if (OnDeselectHandler != null)
                OnDeselectHandler(this);

        }

        public override void OnSubmit(BaseEventData eventData)
        {
            base.OnSubmit(eventData);
            isFocus = false;
            if (OnSubmitHandler != null)
                OnSubmitHandler(this);
        }
    }
}
