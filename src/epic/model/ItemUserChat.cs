/*
 * One chat row with a left half and a right half. SetMessage shows only one half and fills its
 * avatar and text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace epic.model
{
    public class ItemUserChat : MonoBehaviour
    {
        [SerializeField]
        private Transform tfLeft;
        [SerializeField]
        private Transform tfRight;
        [SerializeField]
        private Image imgAvatarLeft;
        [SerializeField]
        private Image imgAvatarRight;
        [SerializeField]
        private Text textMsgLeft;
        [SerializeField]
        private Text textMsgRight;


        public void SetMessage(Sprite avatar, string msg, bool isLeft)
        {
            // Both halves are hidden first so a reused row never shows both sides.
            tfLeft.gameObject.SetActive(false);
            tfRight.gameObject.SetActive(false);
            if (isLeft)
            {

                tfLeft.gameObject.SetActive(true);
                // A null avatar keeps whatever sprite the reused row already had.
                if (avatar != null)
                {
                    imgAvatarLeft.sprite = avatar;
                }
                textMsgLeft.text = msg;
            }
            else
            {
                tfRight.gameObject.SetActive(true);
                if (avatar != null)
                {
                    imgAvatarRight.sprite = avatar;
                }
                textMsgRight.text = msg;
            }
        }
    }

}
