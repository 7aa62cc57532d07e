/*
 * Moves a form up when one of its inputs is selected, so the field sits at a fixed height on
 * screen, and slides it back on deselect. Start hooks every input in listInput to this dialog; the
 * target height comes from rectDetectScreen's height and is turned into a world position through a
 * temporary object.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace BrareVo.Home.Util
{
    public class UtilMoveUpInputDialog : MonoBehaviour
    {
        public RectTransform rectDetectScreen;
        public Transform container;
        public GridLayoutGroup grid;

        public List<UtilMovableInput> listInput;

        private float moveDelta;

        /// <summary>
        /// Handlers receive the input that raised the event.
        /// </summary>
        public delegate void UtilInputDelegate(UtilMovableInput input);

        // Use this for initialization
        void Start()
        {
            // Only inputs already in listInput when Start runs are hooked up.
            moveDelta = grid.spacing.y / 2;
            for (int i = 0; i < listInput.Count; i++)
            {
                listInput[i].OnSelectHandler = OnInputSelected;
                listInput[i].OnDeselectHandler = OnInputDeselected;
                listInput[i].OnSubmitHandler = OnInputSubmitted;
            }
        }

        private void OnInputSelected(UtilMovableInput input)
        {
            // For height 1000: collapsePos 900, startPos -500, bounding 400, move 400; move is 0.4
            // × height, so it is positive whenever the height is.
            float collapsePos = rectDetectScreen.rect.height * 4.5f / 5;
            float keyboardRatio = 1;
            float startPos = rectDetectScreen.rect.height / 2 * -1;
            float bounding = startPos + collapsePos;
            float move = bounding * keyboardRatio;

            if (move > 0)
            {
                for (int i = 0; i < listInput.Count; i++)
                {
                    // An input that is not in listInput leaves the container where it is.
                    if (input.Equals(listInput[i]))
                    {
                        // create a debug game object for aligning detected position.
                        GameObject _debugObj = new GameObject("DEBUG" + i);
                        _debugObj.transform.parent = container.parent;
                        _debugObj.transform.localScale = Vector3.zero;
                        _debugObj.transform.localPosition = new Vector3(0f, move, 0f);

                        float targetY = _debugObj.transform.position.y;

                        // Keeps the input's offset from the container: with targetY 4, input at 1
                        // and container at 0, the container goes to 3, so the input ends at 4.
                        container.transform.DOMoveY(targetY - (input.transform.position.y - container.transform.position.y), 0.3f);
                        Object.Destroy(_debugObj);
                        break;
                    }
                }
            }
        }

        private void OnInputDeselected(UtilMovableInput input)
        {
            // Restores the form by assuming its rest position is local Y 0.
            container.transform.DOLocalMoveY(0, 0.3f);
        }

        /// <summary>
        /// Submit does not move the container.
        /// </summary>
        private void OnInputSubmitted(UtilMovableInput input)
        {
        }
    }
}
