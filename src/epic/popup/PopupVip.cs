/*
 * Shows a VIP ranking in a fixed set of row children under tfGrid. Each show hides all rows and
 * requests ACC18 through PopupVipController. The reply comes back through OnResponse_GetListVip,
 * which fills rows in order: the first three show rank badges, and later rows show the rank as
 * text.
 */
using UnityEngine;
using epic.common;
using Interface;
using UnityEngine.UI;
using GameProtocol.ACC;

namespace epic.popup
{
    public class PopupVip : PopupViewScript
    {
        [Header("Container")]
        [SerializeField]
        public Transform tfGrid;
        [SerializeField]
        public Sprite[] sprVips;
        private PopupVipController controller;

        /// <summary>
        /// Creates the controller lazily. OnStartShow repeats the same check, so whichever runs
        /// first creates the single shared instance.
        /// </summary>
        protected override IController CreateController()
        {
            if (this.controller == null)
            {
                this.controller = new PopupVipController(this);
            }
            return controller;
        }

        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
        }

        public override void OnStartShow()
        {
            base.OnStartShow();
            if (this.controller == null)
            {
                this.controller = new PopupVipController(this);
            }
            // Rows are hidden before the request, so entries from an earlier show are not visible
            // while the reply is awaited.
            foreach (Transform tf in tfGrid)
            {
                tf.gameObject.SetActive(false);
            }

            controller.Request_GetListVipACC18();
        }

        public void OnResponse_GetListVip(ACC18_Response response)
        {
            // On an error code it returns and every row stays hidden.
            if (response.ErrorCode != 0)
            {
                return;
            }
            // Extra entries are dropped. Example: 25 histories with 20 rows shows the first 20.
            int count = response.Histories.Length;
            if (count > tfGrid.childCount)
            {
                count = tfGrid.childCount;
            }
            for (int i = 0; i < tfGrid.childCount; i++)
            {
                Transform tf = tfGrid.GetChild(i);
                if (i < count)
                {
                    tf.gameObject.SetActive(true);
                    tf.Find("Number1").gameObject.SetActive(false);
                    tf.Find("Number2").gameObject.SetActive(false);
                    tf.Find("Number3").gameObject.SetActive(false);
                    tf.Find("TextNumber").gameObject.SetActive(false);

                    // Rows 0 to 2 show the Number1 to Number3 objects; all four rank objects were
                    // turned off just above, so only one remains visible.
                    if (i < 3)
                    {
                        if (i == 0)
                        {
                            tf.Find("Number1").gameObject.SetActive(true);
                        }
                        else if (i == 1)
                        {
                            tf.Find("Number2").gameObject.SetActive(true);
                        }
                        else if (i == 2)
                        {
                            tf.Find("Number3").gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        tf.Find("TextNumber").gameObject.SetActive(true);
                        // The shown rank is one-based: i = 3 shows "4".
                        tf.Find("TextNumber").GetComponent<Text>().text = string.Empty + (i + 1);
                    }

                    tf.Find("TextFullname").GetComponent<Text>().text = response.Histories[i].Nickname;
                    // VIP points are abbreviated with one decimal place by Utils.abbreviateNumber.
                    tf.Find("TextLevel").GetComponent<Text>().text = string.Format("Point.{0}", Utils.abbreviateNumber(response.Histories[i].VipPoint, 1));
                    // Vip indexes sprVips directly, so a value outside the array throws
                    // IndexOutOfRangeException.
                    tf.Find("ImageVip").GetComponent<Image>().sprite = sprVips[response.Histories[i].Vip];
                    tf.Find("TextVipName").GetComponent<Text>().text = response.Histories[i].VipName;
                    Image image = tf.Find("AvatarMask/Image").GetComponent<Image>();
                    StartCoroutine(ImageLoader.HTTPLoadImage(image, response.Histories[i].Avatar));
                }
                else
                {
                    tf.gameObject.SetActive(false);
                }
            }
        }
    }
}
