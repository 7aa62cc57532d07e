using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace BrareVo
{
    /// <summary>
    /// Short message over a mini-game panel (Tren Duoi, Cao Thap, Mini Poker): Show puts the text
    /// up and the toast hides itself again after showTime seconds of real time.
    /// </summary>
    public class TrenDuoiToast : MonoBehaviour
    {
        [SerializeField]
        private Text textMessage;
        [SerializeField]
        private float showTime = 2f;

        private Coroutine coroutineHide;

        /// <summary>
        /// A second message while one is shown replaces it and restarts the timer.
        /// </summary>
        public void Show(string message)
        {
            gameObject.SetActive(true);
            transform.SetAsLastSibling();
            textMessage.text = message;

            if (coroutineHide != null)
            {
                StopCoroutine(coroutineHide);
            }
            coroutineHide = StartCoroutine(_Hide());
        }

        private IEnumerator _Hide()
        {
            yield return new WaitForSecondsRealtime(showTime);
            coroutineHide = null;
            gameObject.SetActive(false);
        }
    }
}
