/*
 * Shows a countdown in a child Text. CountDownTime restarts the coroutine, which counts down once
 * per timer interval and then calls TaiXiuViewScript.ShowState with state 1. StopCountTime stops
 * it and shows "0" without making that call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace View.GamePlay.TaiXiu
{
    public class CountTime : MonoBehaviour
    {
        Text txtCountTime;
        float remainTime;
        /// <summary>
        /// Seconds between decrements.
        /// </summary>
        float timer = 1f;

        Coroutine coroutineCountDown;

        

        private void Awake()
        {
            this.txtCountTime = this.GetComponentInChildren<Text>();

        }

        public void CountDownTime(long remaintime, bool isYellow)
        {
            this.remainTime = remaintime;

            // Stopping the previous coroutine keeps only one countdown writing to the text at a
            // time.
            if (this.coroutineCountDown != null)
            {
                StopCoroutine(this.coroutineCountDown);
            }

            this.coroutineCountDown = StartCoroutine(this.IECountDownTime(remaintime, isYellow));
        }

        public void StopCountTime()
        {
            this.remainTime = 0;
            this.txtCountTime.text = "0";
            if (this.coroutineCountDown != null)
            {
                StopCoroutine(this.coroutineCountDown);
            }
        }

        IEnumerator IECountDownTime(long _remaintime, bool isYellow)
        {
            if (this.txtCountTime)
            {
                this.txtCountTime.text = string.Format("{0}", _remaintime);
                // The isYellow flag chooses between yellow and red text for the whole countdown.
                this.txtCountTime.color = isYellow ? Color.yellow : Color.red;
            }
            long time = _remaintime;

            // Starting at 3, the text shows "3", "2", "1" and "0" one interval apart. A value of 0
            // or less skips the loop and moves to the next state at once.
            for (int i = 0 ; i < time; i++)
                {
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(this.timer));
                _remaintime--;
                if (this.txtCountTime)
                {
                    this.txtCountTime.text = string.Format("{0}", _remaintime);
                }
            }
            if (TaiXiuViewScript.Instance)
            {
                // The state change fires only when the count reaches its end; StopCountTime
                // cancels the coroutine before this point.
                TaiXiuViewScript.Instance.ShowState(new object[] { (byte)1 });
            }
            this.txtCountTime.text = "0";
        }
    }
}
