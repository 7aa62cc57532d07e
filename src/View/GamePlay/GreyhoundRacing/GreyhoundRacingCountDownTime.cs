using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace View.GamePlay.GreyhoundRacing
{
    /// <summary>
    /// Stage countdown text, ticking once a second down to 0.
    /// </summary>
    public class GreyhoundRacingCountDownTime : MonoBehaviour
    {
        Text txtCountTime;
        Coroutine coroutineCountDown;

        void Awake()
        {
            txtCountTime = GetComponent<Text>();
        }

        /// <summary>
        /// Restarts the countdown from seconds; yellow while bets are open, red otherwise.
        /// </summary>
        public void CountTime(long seconds, bool isYellow)
        {
            if (coroutineCountDown != null)
            {
                StopCoroutine(coroutineCountDown);
            }
            txtCountTime.color = isYellow ? Color.yellow : Color.red;
            coroutineCountDown = StartCoroutine(IECountTime(seconds));
        }

        IEnumerator IECountTime(long seconds)
        {
            for (long time = seconds; time > 0; time--)
            {
                txtCountTime.text = time.ToString();
                yield return new WaitForSeconds(1f);
            }
            txtCountTime.text = "0";
            coroutineCountDown = null;
        }
    }
}
