/*
 * Shows the slot's win highlights. There are 27 payline objects in WinLines that can be toggled
 * one at a time or all hidden. Animator states cover idle, normal win, no-hu, big win and mega
 * win. Each win tier has an EffectText whose count-up range is preset. Awake caches the first
 * Animator found on the object or its children and the four EffectText labels by child path. The
 * Update methods only set DURATION, START_VALUE and END_VALUE; running the count-up is left to
 * EffectText.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using View.GamePlay.DuaCho;
using CoUp.View;

namespace View.GamePlay.Slot
{
    public class HighLightResultView : MonoBehaviour
    {
        private EffectText effectText;
        private EffectText effectTextNoHu;
        private EffectText effectTextBigWin;
        private EffectText effectTextMegaWin;
        public Transform[] WinLines;
        private Animator _animator;
        private void Awake()
        {
            _animator = GetComponentInChildren<Animator>();
            effectText = transform.Find("EffectWin/bgMoneyWin/Text").GetComponent<EffectText>();
            effectTextNoHu = transform.Find("EffectWin/EffectNoHu/txtMoney").GetComponent<EffectText>();
            effectTextBigWin = transform.Find("EffectWin/EffectBigWin/Text").GetComponent<EffectText>();
            effectTextMegaWin = transform.Find("EffectWin/EffectMeGaWin/Text").GetComponent<EffectText>();
        }

        // Use this for initialization
        void Start()
        {

        }

        #region ControllLine
        public void ShowOneLine(int index)
        {
            // Valid indices are 0 to 26, matching the 27 iterations in HideAllLine, so WinLines
            // must hold at least 27 entries; index 27 or -1 is ignored.
            if (index < 0 || index > 26)
                return;
            WinLines[index].gameObject.SetActive(true);
        }
        public void HideOneLine(int index)
        {
            if (index < 0 || index > 26)
                return;
            WinLines[index].gameObject.SetActive(false);
        } 
        public void HideAllLine()
        {
            for (int i = 0; i < 27; i++)
            {
                WinLines[i].gameObject.SetActive(false);
            }
        }
        #endregion

        #region Effect
        public void ShowEffectIDLE()
        {
            // Playing on layer 0 at normalized time 0 restarts the state from its beginning, even
            // when the animator is already in that state.
            _animator.Play("EffectIDLE", 0, 0);
        }
        public void ShowEffectWinNomarl()
        {
            _animator.Play("EffectWinNormal", 0, 0);
        }
        public void ShowEffectNoHu()
        {
            _animator.Play("EffectNoHU", 0, 0);
        }
        public void ShowEffectBigWin()
        {
            _animator.Play("EffectBigWin", 0, 0);
        }
        public void ShowEffectMegaWin()
        {
            _animator.Play("EffectMeGaWin", 0, 0);
        }
        #endregion

        #region UpdateText
        public void UpdateMoneyWinNomarl(long money)
        {
            // Sets the normal-win label to count from 0 up to money; for example 1500 gives the
            // range 0 to 1500 with DURATION 0.5. The other three tiers follow the same pattern on
            // their own labels.
            effectText.DURATION = 0.5f;
            effectText.START_VALUE = 0;
            effectText.END_VALUE = money;
        }
        public void UpdateMoneyBigWin(long money)
        {
            effectTextBigWin.DURATION = 0.5f;
            effectTextBigWin.START_VALUE = 0;
            effectTextBigWin.END_VALUE = money;
        }
        public void UpdateMoneyMegawin(long money)
        {
            effectTextMegaWin.DURATION = 0.5f;
            effectTextMegaWin.START_VALUE = 0;
            effectTextMegaWin.END_VALUE = money;
        }
        public void UpdateMoneyNoHu(long money)
        {
            effectTextNoHu.DURATION = 0.5f;
            effectTextNoHu.START_VALUE = 0;
            effectTextNoHu.END_VALUE = money;
        } 
        #endregion
    }
} 
