/*
 * Controls one reel column of three result images through its Animator. Spin plays the rolling
 * clip, and SetResult sets the three sprites. ShowResult plays the reveal clip. When
 * AnimShowResultEnded is called, it passes the column's sibling index to the stored callback.
 * Start must have run before Spin or ShowResult, because it fetches the Animator.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace BrareVo.Pokemon
{
    public class PokemonColumn : MonoBehaviour
    {
        [SerializeField]
        public Image imgResult1;
        [SerializeField]
        public Image imgResult2;
        [SerializeField]
        public Image imgResult3;

        private Animator animator;
        public Action<int> onAnimShowResultEnded;
        // Use this for initialization
        void Start()
        {
            animator = GetComponent<Animator>();
        }

        public void Spin()
        {
            animator.Play("AminColumnRoll");
        }

        /// <summary>
        /// Needs at least three sprites; only indices 0 to 2 are used.
        /// </summary>
        public void SetResult(Sprite[] sprites)
        {
            imgResult1.sprite = sprites[0];
            imgResult2.sprite = sprites[1];
            imgResult3.sprite = sprites[2];
        }

        public void ShowResult(Action<int> onAnimShowResultEnded = null)
        {
            // Passing null keeps the callback stored earlier instead of clearing it.
            if(onAnimShowResultEnded != null) {
                this.onAnimShowResultEnded = onAnimShowResultEnded;
            }
            animator.Play("Column1ShowResult");
        }

        public void AnimShowResultEnded()
        {
            if (onAnimShowResultEnded != null)
            {
                // The column reports its position among its siblings, so hierarchy order
                // identifies which column finished.
                onAnimShowResultEnded(this.transform.GetSiblingIndex());
            }
        }
    }
}
