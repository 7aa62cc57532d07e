/*
 * Drives the spin animation of one reel column, running the animator at 1.5x speed while
 * SlotData.isSpeedUp is set and at 1x otherwise.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using System.Collections;

namespace View.GamePlay.Slot
{
    public class SlotAngryBirdColumnSpinView : MonoBehaviour
    {
        private Animator _animator;
        private void Awake()
        {
            Init();
        }
        private IEnumerator Start()
        {
            yield return new WaitForEndOfFrame();
        }
        void Init()
        {
            _animator = GetComponent<Animator>();
        }

        public void ShowAnimationSpin()
        {
            // Speed is set before every Play, so toggling SlotData.isSpeedUp takes effect on the
            // next spin or stop rather than partway through one.
            _animator.speed = SlotData.isSpeedUp ? 1.5f : 1f;
            _animator.Play("AnimSpinColum", 0, 0);
        }
        public void ShowAnimationStopSpin()
        {
            _animator.speed = SlotData.isSpeedUp ? 1.5f : 1f;
            _animator.Play("AnimStopColumBlur", 0, 0);
        }
    }
}
