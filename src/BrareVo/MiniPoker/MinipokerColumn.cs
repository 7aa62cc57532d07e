/*
 * One card column driven by an Animator. Spin and ShowResult play named states, SetResult swaps
 * the card sprite, and AnimShowedResult reports the column's sibling index to whatever callback
 * the owner set.
 */
using UnityEngine;

namespace BrareVo.MiniPoker
{
    public class MinipokerColumn : MonoBehaviour
    {
        public delegate void OnColumnShowedResult(int idx);
        public OnColumnShowedResult onColumnShowedResult;

        [SerializeField]
        private Sprite sprCardDefault;

        [SerializeField]
        private UnityEngine.UI.Image imgResult;

        private Animator animator;

        private void Start()
        {
            // The Animator is fetched in Start, so Spin and ShowResult need Start to have run;
            // ResetUI checks for it because it may run earlier.
            animator = GetComponent<Animator>();
        }

        public void Spin()
        {
            animator.Play("AminColumnSpin");
        }

        public void SetResult(Sprite sprite)
        {
            imgResult.sprite = sprite;
        }

        public void ShowResult()
        {
            animator.Play("AminColumnShowResult");
        }

        public void AnimShowedResult()
        {
            if (onColumnShowedResult != null)
            {
                // Reports the sibling index rather than the list index, so callers compare it with
                // their own column order.
                onColumnShowedResult(transform.GetSiblingIndex());
            }
        }

        public void ResetUI()
        {
            SetResult(sprCardDefault);
            if (animator)
            {
                animator.Play("Idle");
            }
        }
    }


}
