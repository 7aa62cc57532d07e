/*
 * Shows the win banner for a hand rank. It uses one sprite per rank above the lowest one and keeps
 * the completion callback until AnimShowed hides the banner.
 */
using UnityEngine;

namespace BrareVo.MiniPoker
{
    public class MiniPokerWinEffect : MonoBehaviour
    {
        /// <summary>
        /// Spined maps the integer rank from the spin reply onto these values; in Spined the last
        /// value triggers the jackpot effect instead of this one.
        /// </summary>
        public enum RankDefine : int
        {
            HIGHT_CARD = 0,
            ONE_PAIR,
            TWO_PAIR,
            THREE_OF_AKIND,
            STRAIGHT,
            FLUSH,
            FULL_HOUSE,
            FOUR_OF_AKIND,
            ROYAL_FLUSH,
            LOW_ROYAL_FLUSH,
            HIGHT_ROYAL_FLUSH
        }

        public delegate void OnShowed();
        private OnShowed onShowed;

        [SerializeField] private Sprite[] sprEffects;

        public void Show(RankDefine rank, long winCash, OnShowed onShowed)
        {
            // Each rank from ONE_PAIR up maps to a sprite at its own value minus one, so
            // sprEffects needs 10 entries.
            int rankIdx = -1;
            switch (rank)
            {
                case RankDefine.HIGHT_CARD:
                    rankIdx = -1;
                    break;
                case RankDefine.ONE_PAIR:
                    rankIdx = 0;
                    break;
                case RankDefine.TWO_PAIR:
                    rankIdx = 1;
                    break;
                case RankDefine.THREE_OF_AKIND:
                    rankIdx = 2;
                    break;
                case RankDefine.STRAIGHT:
                    rankIdx = 3;
                    break;
                case RankDefine.FLUSH:
                    rankIdx = 4;
                    break;
                case RankDefine.FULL_HOUSE:
                    rankIdx = 5;
                    break;
                case RankDefine.FOUR_OF_AKIND:
                    rankIdx = 6;
                    break;
                case RankDefine.ROYAL_FLUSH:
                    rankIdx = 7;
                    break;
                case RankDefine.LOW_ROYAL_FLUSH:
                    rankIdx = 8;
                    break;
                case RankDefine.HIGHT_ROYAL_FLUSH:
                    rankIdx = 9;
                    break;
            }
            this.onShowed = onShowed;
            // A high card shows nothing and calls the callback at once, so the caller continues
            // without waiting for an animation.
            if (rankIdx >= 0)
            {
                transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "+" + epic.common.Utils.formatNumber(winCash);
                transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = sprEffects[rankIdx];
                gameObject.SetActive(true);
            }
            else
            {
                if (this.onShowed != null)
                    this.onShowed();
            }
        }

        /// <summary>
        /// Hides the banner and then runs the stored callback; this is how Spined learns the effect
        /// has ended.
        /// </summary>
        public void AnimShowed()
        {
            gameObject.SetActive(false);
            if (onShowed != null)
            {
                onShowed();
            }
        }
    }
}
