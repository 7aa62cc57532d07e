/*
 * Plays the Tai Xiu table animations. Awake finds the dealer and dice Animators by child path, and
 * the two public coroutines play dice clips and sounds at fixed delays. A caller can yield each
 * coroutine to wait for the whole sequence to finish.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace View.GamePlay.TaiXiu
{
    public class BackgroundAnimation : MonoBehaviour
    {
        Animator _AnimDealer;
        Animator _AnimDice;

        private void Awake()
        {
            // Transform.Find returns null for a missing path, so Awake throws if
            // "Background/Dealer" or "Background/Dices" is absent.
            _AnimDealer = transform.Find("Background/Dealer").GetComponent<Animator>();
            _AnimDice = transform.Find("Background/Dices").GetComponent<Animator>();
        }

        public IEnumerator AnimationXocDia()
        {
            // Layer 0 with a normalized time of 0 restarts the clip from its first frame, even if
            // it is already playing.
            _AnimDice.Play("AnimHighLightDices", 0, 0);
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.35f));
            // The shake sound plays twice, at 0.35 s and at 0.85 s, and the waits add up to 1.85
            // s.
            AppConfig.ClientConfig.Sound.PlaySound(AppConfig.ClientConfig.Sound.SoundId.TaiXiu_shake);
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));
            AppConfig.ClientConfig.Sound.PlaySound(AppConfig.ClientConfig.Sound.SoundId.TaiXiu_shake);
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1f));
        }

        public IEnumerator AnimOpenDice()
        {
            // The waits add up to 5.5 s. The bowl-open sound plays 0.5 s after the dice start
            // moving to the centre, and the dice begin moving back 4.5 s after that.
            _AnimDice.Play("AnimDiceMoToCenter", 0, 0);
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));
            AppConfig.ClientConfig.Sound.PlaySound(AppConfig.ClientConfig.Sound.SoundId.TaiXiu_OpenBowl);
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(4.5f));
            _AnimDice.Play("AnimDiceMoToBegin", 0, 0);
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));
        }

    }
}
