/*
 * Represents one player seat. SetUser stores the user id and cancels any avatar load still
 * running. A negative id empties the seat through Reset. Any other id shows the avatar frame and
 * loads the image over HTTP in a coroutine. A userId of -1 marks an empty seat, which
 * PlayersManager checks for.
 */
using UnityEngine;
using UnityEngine.UI;

namespace View.GamePlay.Slot
{
    public class ItemPlayer : MonoBehaviour
    {
        [SerializeField] private Image imageAvatar;

        /// <summary>
        /// After Reset this holds -1, the value PlayersManager.GetEmptyPlayer looks for.
        /// </summary>
        [System.NonSerialized]
        public long userId;

        Coroutine coroutineLoadAvatar;

        public void SetUser(long userId, string avatar)
        {
            this.userId = userId;
            // Stopping the earlier load keeps an older avatar request from still running and
            // setting the image after the seat has changed.
            if (this != null && coroutineLoadAvatar != null)
            {
                StopCoroutine(coroutineLoadAvatar);
            }
            // Reset clears the listeners and sets userId to -1. Execution then returns, leaving
            // the seat empty.
            if (userId < 0)
            {
                Reset();
                return;
            }
            imageAvatar.transform.parent.gameObject.SetActive(true);
            coroutineLoadAvatar = StartCoroutine(ImageLoader.HTTPLoadImage(imageAvatar, avatar, null));
        }

        public void SetOnClickListener(System.Action<long, string> action)
        {
            GetComponent<Button>().onClick.RemoveAllListeners();
            // The lambda reads userId when clicked, not when added, so it follows later SetUser
            // calls without being re-registered.
            GetComponent<Button>().onClick.AddListener(() =>
            {
                epic.common.Static.Instance.popupEffects.Show(userId, imageAvatar.sprite, action);
            });
        }

        public void Reset()
        {
            GetComponent<Button>().onClick.RemoveAllListeners();
            if (this != null && coroutineLoadAvatar != null)
            {
                StopCoroutine(coroutineLoadAvatar);
            }
            imageAvatar.transform.parent.gameObject.SetActive(false);
            userId = -1;
        }
    }
}
