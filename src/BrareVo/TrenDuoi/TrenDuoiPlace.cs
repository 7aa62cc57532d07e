/*
 * Runs the result area of a round through three phases that the server sends in Data. Status 1
 * shows the countdown until the result. Status 2 hides everything, plays a reveal animation after
 * 2 seconds and starts the countdown to the next turn. Status 3 shows the dice and total at once
 * and opens the bowl. The winner is highlighted either directly or, when TrenDuoiScript reports
 * IsNanEnable, only after the bowl opens through the listener registered in Start.
 * coroutineCountDown holds the single running timer, so each phase stops the previous one first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using epic.common;
using static epic.common.Utils;

namespace BrareVo.TrenDuoi
{
    public class TrenDuoiPlace : MonoBehaviour
    {
        [Header("Text")]
        [SerializeField]
        private Text textTimeCountDown;
        [SerializeField]
        private Text textNumber;
        [SerializeField]
        private Text textTimeLeftNewTurn;

        [Header("Image")]
        [SerializeField]
        private Image imgNumber;
        [SerializeField]
        private Image imgTextTime;
        [SerializeField]
        private Image imgUp;
        [SerializeField]
        private Image imgDown;
        [SerializeField]
        private Image imgAnimate;

        [Header("Transform")]
        [SerializeField]
        private Transform tfResultDices;

        [SerializeField]
        private TrenDuoiBowl bowl;

        [Header("Sprite")]
        [SerializeField]
        private Sprite[] sprDice1;
        [SerializeField]
        private Sprite[] sprDice2;
        [SerializeField]
        private Sprite[] sprDice3;

        /// <summary>
        /// Sprite sets per die position, filled in Start in the order sprDice1, sprDice2, sprDice3.
        /// </summary>
        List<Sprite[]> sprDices = new List<Sprite[]>();

        [Header("")]
        [SerializeField]
        private TrenDuoiToast toast;

        Coroutine coroutineCountDown;

        /// <summary>
        /// Hooks for outside code: the first fires after the status 1 countdown, the second after
        /// the next-turn countdown, and the third when the reveal animation ends.
        /// </summary>
        public Action onTimeLeftShowResultEnded;
        public Action onTimeLeftNewTurnEnded;
        public Action onAnimShowResultEnded;

        /// <summary>
        /// Null until the first UpdatePlace call; _AnimShowResultEnded checks for that before using
        /// it.
        /// </summary>
        Data data;

        private void Start()
        {
            sprDices.Add(sprDice1);
            sprDices.Add(sprDice2);
            sprDices.Add(sprDice3);

            // The reveal animation reports its end back here through TrenDuoiAnimateListener.
            imgAnimate.GetComponent<TrenDuoiAnimateListener>().onEnded = _AnimShowResultEnded;

            // Runs on the bowl's first open after each Show or Hidden. It reveals the total and
            // starts the winning side's animator: Up when win is 0, Down otherwise.
            bowl.AddOpenBowlListener(this, () =>
            {
                imgNumber.gameObject.SetActive(true);
                if (data.win == 0)
                {
                    imgUp.GetComponent<Animator>().enabled = true;
                }
                else
                {
                    imgDown.GetComponent<Animator>().enabled = true;
                }
            });
        }

        private void ShowResult(long timeLeft)
        {
            // Hides the bowl and the result parts and clears any earlier highlight; the result
            // returns through the animation two seconds later.
            bowl.Hidden();
            tfResultDices.gameObject.SetActive(false);

            imgTextTime.gameObject.SetActive(false);
            imgNumber.gameObject.SetActive(false);
            textTimeCountDown.gameObject.SetActive(false);

            imgUp.transform.localScale = Vector3.one;
            imgUp.color = Color.white;
            imgDown.transform.localScale = Vector3.one;
            imgDown.color = Color.white;
            imgUp.GetComponent<Animator>().enabled = false;
            imgDown.GetComponent<Animator>().enabled = false;


            toast.Show("Trả tiền cân kèo.");

            Utils.delayTime(this, 2, () =>
            {
                imgAnimate.gameObject.SetActive(true);
            });


            if (coroutineCountDown != null)
            {
                StopCoroutine(coroutineCountDown);
            }
            // The next-turn countdown starts now and runs alongside the 2 s delay and the
            // animation.
            coroutineCountDown = StartCoroutine(_CountDownTimeLeftNewTurn(timeLeft, onTimeLeftNewTurnEnded));


        }

        private void SetResult(byte[] dices)
        {
            int resultNumber = 0;
            for (int i = 0; i < dices.Length; i++)
            {
                // Die values are 1-based, hence the -1. Example: dices {2, 5, 6} picks
                // sprDice1[1], sprDice2[4] and sprDice3[5], and the total shown is 13.
                tfResultDices.GetChild(i).GetComponent<Image>().sprite = sprDices[i][dices[i] - 1];
                resultNumber += dices[i];
            }
            textNumber.text = resultNumber.ToString();
        }

        /// <summary>
        /// With the default -1, only the visuals are reset and no timer starts; a value of 0 or
        /// more replaces the running timer.
        /// </summary>
        private void CountDownTimeLeftShowResult(long timeLeft = -1)
        {
            bowl.Hidden();

            imgUp.GetComponent<Animator>().enabled = false;
            imgUp.transform.localScale = Vector3.one;
            imgUp.color = Color.white;
            imgDown.GetComponent<Animator>().enabled = false;
            imgDown.transform.localScale = Vector3.one;
            imgDown.color = Color.white;

            tfResultDices.gameObject.SetActive(false);
            imgTextTime.gameObject.SetActive(false);
            imgNumber.gameObject.SetActive(false);
            imgAnimate.gameObject.SetActive(false);
            textTimeCountDown.gameObject.SetActive(true);

            if (timeLeft >= 0)
            {
                if (coroutineCountDown != null)
                {
                    StopCoroutine(coroutineCountDown);
                }
                coroutineCountDown = StartCoroutine(_CountDown(new Text[] { textTimeCountDown }, timeLeft, onTimeLeftShowResultEnded));
            }
        }

        private void CountDownTimeLeftNewTurn(long timeLeft = -1)
        {
            imgUp.GetComponent<Animator>().enabled = false;
            imgUp.transform.localScale = Vector3.one;
            imgDown.GetComponent<Animator>().enabled = false;
            imgDown.transform.localScale = Vector3.one;

            tfResultDices.gameObject.SetActive(true);

            imgTextTime.gameObject.SetActive(true);
            imgAnimate.gameObject.SetActive(false);
            textTimeCountDown.gameObject.SetActive(false);


            // Without the bowl feature, the result is shown right away. With it, the bowl listener
            // from Start shows the result when the bowl opens.
            if (!TrenDuoiScript.Instance.IsNanEnable())
            {
                imgNumber.gameObject.SetActive(true);
                if (data.win == 0)
                {
                    imgUp.GetComponent<Animator>().enabled = true;
                }
                else
                {
                    imgDown.GetComponent<Animator>().enabled = true;
                }
            }

            if (timeLeft >= 0)
            {
                if (coroutineCountDown != null)
                {
                    StopCoroutine(coroutineCountDown);
                }

                // StartCoroutine cannot run on an inactive object, so the timer starts only while
                // this object is active.
                if (gameObject.activeSelf)
                    coroutineCountDown = StartCoroutine(_CountDownTimeLeftNewTurn(timeLeft, onTimeLeftNewTurnEnded));
            }
        }

        public void UpdatePlace(Data data)
        {
            this.data = data;

            // Values match EState. Any other status only stores data and leaves the display as it
            // was.
            switch (data.status)
            {
                case 1:
                    CountDownTimeLeftShowResult(data.time);
                    break;

                case 2:
                    SetResult(data.dices);
                    ShowResult(data.time);
                    imgUp.GetComponent<Animator>().enabled = false;
                    imgDown.GetComponent<Animator>().enabled = false;

                    break;

                case 3:
                    SetResult(data.dices);
                    CountDownTimeLeftNewTurn(data.time);
                    // Open sets the flag and calls the listeners without moving the bowl. If the
                    // timer already force-opened the bowl because time was 5 or less, this call
                    // returns early.
                    bowl.Open();
                    break;
            }
        }

        #region AnimateListener 
        /// <summary>
        /// Called when the reveal animation ends. Passing no time keeps the next-turn countdown
        /// that ShowResult started.
        /// </summary>
        public void _AnimShowResultEnded()
        {
            if (onAnimShowResultEnded != null)
            {
                onAnimShowResultEnded();
            }

            if (data != null)
            {
                SetResult(data.dices);
                CountDownTimeLeftNewTurn();
            }

            if (TrenDuoiScript.Instance.IsNanEnable())
            {
                // With the bowl feature on, the cover is placed over the dice and the highlight
                // waits for the bowl to open.
                bowl.Show();
            }
            else
            {
                if (data != null)
                {
                    // Only statuses 2 and 3 carry a result to highlight.
                    if (data.status == 2 || data.status == 3)
                    {
                        if (data.win == 0)
                        {
                            imgUp.GetComponent<Animator>().enabled = true;
                        }
                        else
                        {
                            imgDown.GetComponent<Animator>().enabled = true;
                        }
                    }

                }

            }

        }

        #endregion

        #region CountDown 

        private IEnumerator _CountDown(Text[] texts, long time, Action done = null)
        {
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i].text = GetFormattedTime(time);
            }

            // Inclusive countdown: time 3 shows 3, 2, 1, 0 one second apart, then waits 0.2 s more
            // before done, about 4.2 s in all.
            for (long i = time; i >= 0; i--)
            {
                for (int j = 0; j < texts.Length; j++)
                {
                    texts[j].text = GetFormattedTime(i);
                }
                yield return new WaitForSecondsRealtime(1);

            }

            yield return new WaitForSecondsRealtime(0.2f);
            if (done != null)
            {

                done();
            }

            yield return null;
        }

        private IEnumerator _CountDownTimeLeftNewTurn(long time, Action done = null)
        {
            textTimeLeftNewTurn.text = GetFormattedTime(time);
            // The bowl is forced open once 5 seconds or fewer remain, including when the timer
            // starts in that range. Example: time 8 opens it about 3 s in; later ForceOpen calls
            // return early.
            if (time <= 5)
            {
                bowl.ForceOpen();
            }
            for (long i = time; i >= 0; i--)
            {
                if (i <= 5)
                {
                    bowl.ForceOpen();
                }

                textTimeLeftNewTurn.text = GetFormattedTime(i);
                yield return new WaitForSecondsRealtime(1);

            }

            yield return new WaitForSecondsRealtime(0.2f);
            if (done != null)
            {
                done();
            }

            yield return null;
        }
        #endregion

        /// <summary>
        /// Values of Data.status, the cases of UpdatePlace.
        /// </summary>
        public static class EState { public const int NEW_TURN = 1, SHOW_RESULT = 2, TIME_LEFT_NEW_TURN = 3; }

        /// <summary>
        /// State for one UpdatePlace call: status from EState, one die value per result slot, win 0
        /// for the Up side and anything else for Down, and the seconds for the current timer.
        /// </summary>
        public class Data
        {
            public int status;
            public byte[] dices;
            public int win;
            public long time;
        }
    }

}
