/*
 * Shows the TopHu popup. The prefab is instantiated under this object on first use, and the cached
 * TopHuScript is reused afterwards; the first instance to wake becomes the static Instance.
 */
using UnityEngine;
using GameProtocol.ATH;

namespace BrareVo.Home.TopHu
{
    public class TopHuInitializer : MonoBehaviour
    {
        public static TopHuInitializer Instance;
        public GameObject prefab;
        TopHuScript view;
        public static GameConfig[] GameConfigs;

        void Awake()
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
                // The popup is spawned at the world origin under this transform. Its local scale
                // and position are then reset so it sits on the parent unscaled.
                GameObject go = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity, transform);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                view = go.GetComponent<TopHuScript>();
                if (view != null)
                    view.ShowPopup(true);
            }
        }

        public void HidePopup()
        {
        }
    }
}
