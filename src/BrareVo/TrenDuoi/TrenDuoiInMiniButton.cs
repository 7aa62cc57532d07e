/*
 * Drives a small status button that is visible while the main game view is hidden. UpdateState
 * shows or hides the button. It then either runs a countdown in textTime or shows which side won,
 * and it keeps the countdown coroutine so the next call can stop it first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static epic.common.Utils;

namespace BrareVo.TrenDuoi
{
    public class TrenDuoiInMiniButton : MonoBehaviour
    {
        [SerializeField]
        public Image imgTime;

        [SerializeField]
        public Text textTime;

        [SerializeField]
        public Image imgWinUp;

        [SerializeField]
        public Image imgWinDown;

        public Coroutine coroutine;

        /// <summary>
        /// gameState 0 means a countdown is running; any other value shows the result image chosen
        /// by winUp.
        /// </summary>
        public void UpdateState(MonoBehaviour target, bool gameIsShow, byte gameState, long time, bool winUp)
        {
            if (gameIsShow)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }

            if (coroutine != null)
            {
                target.StopCoroutine(coroutine);
            }

            if (gameState == 0)
            {
                // The coroutine runs on target rather than on this object, so it can start while
                // the button is inactive. It must be stopped through the same target, as the check
                // above does.
                coroutine = target.StartCoroutine(_CountDown(new Text[] { textTime }, time));
                imgWinUp.gameObject.SetActive(false);
                imgWinDown.gameObject.SetActive(false);
                imgTime.gameObject.SetActive(true);
            }
            else
            {
                imgTime.gameObject.SetActive(false);
                imgWinUp.gameObject.SetActive(winUp);
                imgWinDown.gameObject.SetActive(!winUp);
            }
        }

        public IEnumerator _CountDown(Text[] texts, long time, Action done = null)
        {
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i].text = GetFormattedTime(time);
            }

            // Counts down inclusively: time 3 shows 3, 2, 1, 0 one second apart, so done runs
            // about 4 seconds after the start. A negative time skips the loop.
            for (long i = time; i >= 0; i--)
            {
                for (int j = 0; j < texts.Length; j++)
                {
                    texts[j].text = GetFormattedTime(i);
                }
                yield return new WaitForSecondsRealtime(1);

            }

            if (done != null)
            {
                done();
            }

            yield return null;
        }
    }
}
