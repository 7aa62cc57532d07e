/*
 * Creates the inbox popup on first use and reuses it while it exists. ShowPopup instantiates the
 * prefab under this object, resets its scale and position, and opens it. InboxScript destroys its
 * own GameObject when it closes, after which Unity's null check on view fails, so the next
 * ShowPopup builds a fresh popup.
 */
using BrareVo.Home.Inbox;
using UnityEngine;

namespace BrareVo.Home.Inbox
{
    public class InboxInitializer : MonoBehaviour
    {
        public static InboxInitializer Instance;
        public GameObject prefab;
        InboxScript view;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
        }

        public void ShowPopup()
        {
            if (view != null)
            {
                view.ShowPopup(true);
            }
            else
            {
                GameObject obj = Instantiate(prefab, Vector3.zero, Quaternion.identity, transform);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                view = obj.GetComponent<InboxScript>();
                if (view != null)
                {
                    view.ShowPopup(true);
                }
                
            }
        }

        public void HidePopup()
        {
            if (view != null)
            {
                view.ShowPopup(false);
            }
        }
    }
}
