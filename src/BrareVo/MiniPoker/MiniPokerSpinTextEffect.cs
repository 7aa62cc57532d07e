/*
 * Shows the stake as a negative amount and, once AnimEnded runs, hides itself and calls the
 * optional callback given to Show.
 */
using UnityEngine;

namespace BrareVo.MiniPoker
{
    public class MiniPokerSpinTextEffect : MonoBehaviour
    {
        private System.Action onEnded;

        public void Show(long cash, System.Action onEnded = null)
        {
            this.onEnded = onEnded;
            GetComponent<UnityEngine.UI.Text>().text = "-" + epic.common.Utils.formatNumber(cash);
            gameObject.SetActive(true);
        }

        public void AnimEnded()
        {
            gameObject.SetActive(false);

            if (onEnded != null)
            {
                onEnded();
            }
        }

    }
}
