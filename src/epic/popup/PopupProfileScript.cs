/*
 * Shows a user's profile in a popup and lets the player act on it: add, confirm or cancel a
 * friend, chat, like, or open social links. Create loads the prefab once and stores it on
 * Static.Instance; Show stores the user id, and the base show then leads to OnStartShow.
 * OnStartShow hides and resets the info view and asks PopupProfileController for the profile.
 * OnResponseGetProfile fills UserInfoView, chooses action buttons from IsFriend, Myself, ChatAble
 * and IsLiked, wires their listeners and fills achievement counts. Each action reply clears the
 * loading indicator, shows any alert and, in the cases coded below, fetches the profile again so
 * the buttons match the new state.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Interface;
using Broadcast;
using System.Collections.Generic;
using epic.common;
using DG.Tweening;

namespace epic.popup
{
    public class PopupProfileScript : PopupViewScript
    {
        public static readonly string TAB_NAME_INFO = "info";
        public static readonly string TAB_NAME_SECURITY = "security";

        private PopupProfileController controller;

        [Header("Container")]
        [SerializeField]
        UserInfoView userInfoView;

        /// <summary>
        /// These flags are static, so the profile popup is built at most once and reused through
        /// Static.Instance.popupProfile.
        /// </summary>
        static bool inited = false;
        static bool initing = false;
        string tab = TAB_NAME_INFO;
        /// <summary>
        /// Set by Show, then reused by OnStartShow and by every refetch after an action, so the
        /// refetches ask for the profile on screen.
        /// </summary>
        string userId = string.Empty;

        /// <summary>
        /// Maps the names of the achievement children to their transforms so that game CNIDs from
        /// the reply can be matched by name.
        /// </summary>
        Dictionary<string, Transform> dicAchievements = new Dictionary<string, Transform>();

        public static void Create(string userId)
        {
            Debug.Log("userId: " + userId);

            if (inited == false)
            {
                if (initing || inited)
                    return;

                initing = true;

                Static.Instance.ShowLoading(true, 30f);


                // initing is cleared even when go is null, so a failed load can be retried; inited
                // is set only when the prefab arrives.
                LoadAssetBundle.LoadPrefab(AssetBundles.TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "PopupProfile", delegate (GameObject go)
                {
                    initing = false;
                    Static.Instance.ShowLoading(false, 30f);

                    if (go != null)
                    {
                        inited = true;

                        go.transform.SetParent(Static.Instance.tfPopupFeatures);
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = Vector3.zero;

                        Static.Instance.popupProfile = go.GetComponent<PopupProfileScript>();
                        Static.Instance.popupProfile.Show(userId);

                    }
                }, null);
            }
            else
            {
                // Making the popup the last sibling puts it above other open feature popups before
                // it is shown for the new user.
                Static.Instance.popupProfile.transform.SetSiblingIndex(Static.Instance.tfPopupFeatures.childCount - 1);
                Static.Instance.popupProfile.Show(userId);
            }
        }

        protected override IController CreateController()
        {
            if (controller == null)
            {
                controller = new PopupProfileController(this);
            }
            return controller;
        }

        public override void OnShowed()
        {
            base.OnShowed();

        }

        public override void OnStartShow()
        {
            base.OnStartShow();

            // The view stays hidden until OnResponseGetProfile succeeds, so fields from the
            // previous user are not shown while the request is pending.
            userInfoView.transform.gameObject.SetActive(false);
            userInfoView.Reset();

            controller.Request_GetDataProfileACC0(userId);
        }

        public void Show(string userId, string tab = null)
        {
            // A null tab falls back to the info tab.
            this.tab = (tab == null) ? TAB_NAME_INFO : tab;
            this.userId = userId;
            if (controller == null)
            {
                controller = new PopupProfileController(this);
            }

            // userId must be set before this call, because OnStartShow sends the request with it.
            base.Show(Effect.NORMAL);
        }

        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();

            // Dictionary.Add throws on a repeated key, so every child of tfGridAchievements needs
            // a distinct name.
            foreach (Transform tf in userInfoView.tfGridAchievements)
            {
                dicAchievements.Add(tf.name, tf);
            }
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
            userInfoView.Reset();
        }

        public void ShowAlertDialog(string msg)
        {
            AlertDialog alert = AlertDialog.Create(msg);
            alert.Show(PopupViewScript.Effect.NORMAL);
        }

        /// <summary>
        /// Fills the avatar, name, id and cash from the local user cache and the home screen
        /// sprite, not from a profile reply. An empty msg skips the alert.
        /// </summary>
        public void UpdateInfo(string msg)
        {
            //update info tren home
            userInfoView.imageAvatar.sprite = BrareVo.Home.View.HomeScript.Instance.SPRITE_USER_AVATAR;
            userInfoView.textFullName.text = AppConfig.ClientConfig.UserInfo.DISPLAY_NAME;
            userInfoView.textId.text = string.Format("{0} {1}", AppConfig.ClientConfig.Language.GetText("ID:"), AppConfig.ClientConfig.UserInfo.USER_ID);
            userInfoView.textCash.text = epic.common.Utils.formatNumber(AppConfig.ClientConfig.UserInfo.CASH_GOLD);

            if (!string.IsNullOrEmpty(msg))
                ShowAlertDialog(msg);
        }
       
        public void OnResponseGetProfile(GameProtocol.ACC.ACC0_Response response)
        {
            // On an error the view stays hidden, as OnStartShow left it.
            if (response.ErrorCode != 0)
                return;

            // Reset hides the chat, add, confirm, cancel and like buttons, so only the checks
            // below can turn them back on.
            userInfoView.Reset();

            // USER INFO VIEW
            userInfoView.textId.text = string.Format("{0} {1}", AppConfig.ClientConfig.Language.GetText("ID:"), response.UserId);
            userInfoView.textAge.text = string.Format("{0}", response.Age);
            userInfoView.textGender.text = string.Format("{0}", response.Gender);
            userInfoView.textMaritalStatus.text = string.Format("{0}", response.Married);
            userInfoView.textLevel.text = string.Format("{0}", response.Level);
            userInfoView.textLikes.text = string.Format("{0}", response.Like);
            userInfoView.textPhone.text = string.Format("{0}", response.PhoneNumber);
            userInfoView.textDescMsg.transform.parent.gameObject.SetActive(!string.IsNullOrEmpty(response.Description));
            userInfoView.textDescMsg.text = response.Description;
            // Names longer than 8 characters are cut to the first 9 and followed by "...". A
            // 12-character name shows its first 9 characters and the ellipsis.
            userInfoView.textFullName.text = response.Nickname.Length > 8 ? string.Format("{0}...", response.Nickname.Substring(0, 9).Trim()) : response.Nickname.Trim();
            userInfoView.textStatus.text = string.Format("{0}", response.Online);
            userInfoView.textTrust.text = string.Format("{0}", response.Trust);
            userInfoView.textCash.text = string.Format("{0}", epic.common.Utils.formatNumber(response.Cash));
            userInfoView.imageFlag.sprite = epic.common.Static.Instance.GetSpriteFlagSmall(response.Language);
            // The old avatar is cleared first; the coroutine sets the new sprite in its callback
            // when the download finishes.
            userInfoView.imageAvatar.sprite = null;
            StartCoroutine(ImageLoader.HTTPLoadImage(userInfoView.imageAvatar, response.Avatar, delegate (Sprite sprite)
            {
                userInfoView.imageAvatar.sprite = sprite;
            }));
            userInfoView.UpdateVipDetails(response.VipPoint, response.VipDetails);
            Debug.Log("ACC response.IsFriend: " + response.IsFriend);
            Debug.Log("ACC response.IsLiked: " + response.IsLiked);
            Debug.Log("ACC response.Myself: " + response.Myself);
            // IsFriend 10 shows only add friend. Each button below first removes its old
            // listeners, because refetches run this method again on the same buttons.
            if (response.IsFriend == 10 && !response.Myself)
            {
                //Nếu false thì show gửi lời mời kết bạn. 
                userInfoView.btnAddFriend.transform.gameObject.SetActive(true);
                userInfoView.btnAddFriend.onClick.RemoveAllListeners();
                userInfoView.btnAddFriend.onClick.AddListener(() =>
                {
                    Static.Instance.ShowLoading(true, 30f);
                    controller.RequestAddFriend_ACC10(response.UserId);
                });
            }
            // IsFriend 1 shows confirm here and cancel in the next block; 2 or 3 show cancel and,
            // when ChatAble, chat. No button of this group appears for your own profile.
            if (response.IsFriend == 1)
            {
                //Nếu true thì show chấp nhận
                if (!response.Myself)
                {
                    userInfoView.btnConfirmFriend.transform.gameObject.SetActive(true);
                    userInfoView.btnConfirmFriend.onClick.RemoveAllListeners();
                    userInfoView.btnConfirmFriend.onClick.AddListener(() =>
                    {
                        Static.Instance.ShowLoading(true, 30f);
                        controller.Request_ConfirmFriendRequestACC15(response.UserId);
                    });
                }
            }

            if (response.IsFriend == 1 || response.IsFriend == 2 || response.IsFriend == 3)
            {
                //Nếu true thì show từ chối
                if (!response.Myself)
                {

                    userInfoView.btnCancelFriend.transform.gameObject.SetActive(true);
                    userInfoView.btnCancelFriend.onClick.RemoveAllListeners();
                    userInfoView.btnCancelFriend.onClick.AddListener(() =>
                    {
                        Static.Instance.ShowLoading(true, 30f);
                        // The second argument is true for 2 or 3 and false for 1, so the server
                        // can tell the two kinds of cancel apart.
                        controller.Request_CancelFriendRequestACC17(response.UserId, response.IsFriend == 2 || response.IsFriend == 3);
                    });
                }
            }

            if (response.IsFriend == 2 || response.IsFriend == 3)
            {
                //Nếu true thì show chat
                if (response.ChatAble && !response.Myself)
                {
                    userInfoView.btnChat.transform.gameObject.SetActive(true);
                    userInfoView.btnChat.onClick.RemoveAllListeners();
                    userInfoView.btnChat.onClick.AddListener(() =>
                    {
                        // The avatar sprite is read at click time, so it is null if the download
                        // has not finished yet.
                        PopupChatWithOtherUser.Create(response.UserId, userInfoView.imageAvatar.sprite);
                    });
                }
            }

            if (!response.IsLiked && !response.Myself)
            {
                //Nếu false cho phép bấm thích.
                userInfoView.btnLike.transform.gameObject.SetActive(true);
                userInfoView.btnLike.onClick.RemoveAllListeners();
                userInfoView.btnLike.onClick.AddListener(() =>
                {
                    Static.Instance.ShowLoading(true, 30f);
                    controller.Request_LikeACC16(response.UserId);
                });
            }

            // Social buttons are not touched by Reset; their visibility is set here from the URL.
            // The listener checks again for an empty URL before opening it.
            userInfoView.btnFacebook.transform.gameObject.SetActive(!string.IsNullOrEmpty(response.UrlFacebook));
            userInfoView.btnFacebook.onClick.RemoveAllListeners();
            userInfoView.btnFacebook.onClick.AddListener(()=> 
            {
                if (string.IsNullOrEmpty(response.UrlFacebook))
                {
                    return;
                }
                Application.OpenURL(response.UrlFacebook);
            });

            userInfoView.btnTwitter.transform.gameObject.SetActive(!string.IsNullOrEmpty(response.UrlTwitter));
            userInfoView.btnTwitter.onClick.RemoveAllListeners();
            userInfoView.btnTwitter.onClick.AddListener(() =>
            {
                if (string.IsNullOrEmpty(response.UrlTwitter))
                {
                    return;
                }
                Application.OpenURL(response.UrlTwitter);
            });

            //ACHIEVEMENTS VIEW
            foreach (KeyValuePair<string, Transform> item in dicAchievements)
            {
                item.Value.Find("TextTurnNumber").GetComponent<Text>().text = "0";
            }

            for (int i = 0; i < response.Games.Count; i++)
            {
                var rs = response.Games[i];
                // Games whose CNID has no matching child are skipped.
                if (dicAchievements.ContainsKey(rs.CNID))
                {
                    dicAchievements[rs.CNID].Find("TextTurnNumber").GetComponent<Text>().text = epic.common.Utils.formatNumber(rs.Total);
                }
            }

            userInfoView.transform.gameObject.SetActive(true);
        }

        /// <summary>
        /// The profile is fetched again whatever the ErrorCode, and ErrorMsg is shown in both
        /// cases.
        /// </summary>
        public void OnResponseAddFriend(GameProtocol.ACC.ACC10_Response response)
        {
            Static.Instance.ShowLoading(false, 30f);
            controller.Request_GetDataProfileACC0(userId);
            AlertDialog alert = AlertDialog.Create(response.ErrorMsg);
            alert.Show(PopupViewScript.Effect.NORMAL);
        }
        /// <summary>
        /// Both branches show ErrorMsg; only success fetches the profile again to update the
        /// buttons.
        /// </summary>
        public void OnResponse_ConfirmFriends(GameProtocol.ACC.ACC15_Response response)
        {
            Static.Instance.ShowLoading(false, 30f);
            if (response.ErrorCode != 0)
            {

                AlertDialog alert = AlertDialog.Create(response.ErrorMsg);
                alert.Show(PopupViewScript.Effect.NORMAL);
            }
            else
            {
                AlertDialog alert = AlertDialog.Create(response.ErrorMsg);
                alert.Show(PopupViewScript.Effect.NORMAL);
                controller.Request_GetDataProfileACC0(userId);
            }            
        }
        /// <summary>
        /// Works like confirm: the refetch after success hides the cancel button and any chat
        /// button in line with the new IsFriend value.
        /// </summary>
        public void OnResponse_CancelFriends(GameProtocol.ACC.ACC17_Response response)
        {
            Static.Instance.ShowLoading(false, 30f);
            if (response.ErrorCode != 0)
            {
                AlertDialog alert = AlertDialog.Create(response.ErrorMsg);
                alert.Show(PopupViewScript.Effect.NORMAL);

            }
            else
            {
                AlertDialog alert = AlertDialog.Create(response.ErrorMsg);
                alert.Show(PopupViewScript.Effect.NORMAL);
                controller.Request_GetDataProfileACC0(userId);
            }
        }
        public void OnResponse_Like(GameProtocol.ACC.ACC16_Response response)
        {
            Static.Instance.ShowLoading(false, 30f);
            controller.Request_GetDataProfileACC0(userId);
        }

        #region USER INFO
        /// <summary>
        /// Holds the serialized references for one profile layout; Reset and UpdateVipDetails work
        /// only on these fields.
        /// </summary>
        [System.Serializable]
        public class UserInfoView
        {
            public Transform transform;
            public Transform tfGridAchievements;


            public Text textFullName;
            public Text textTrust;
            public Text textStatus;
            public Text textId;
            public Text textDescMsg;
            public Text textGender;
            public Text textAge;
            public Text textMaritalStatus;
            public Text textPhone;
            public Text textLevel;
            public Text textLikes;

            public Text textCash;

            public Button btnFacebook;
            public Button btnTwitter;
            public Button btnChat;
            public Button btnAddFriend;
            public Button btnGiftCard;
            public Button btnConfirmFriend; //button chấp nhận lời mời kết bạn
            public Button btnCancelFriend; //button huỷ kết bạn/ huỷ lời mời kết bạn
            public Button btnLike; //button thích



            public Image imageAvatar;
            public Image imageFlag;

            // VIP
            public Sprite[] IconVipSprites;
            public Transform[] listVip;
            public Image imgCurrentVip;
            public Text txtVipLevel;
            public Text txtVipPoint;
            public Slider progressVip;


            /// <summary>
            /// Only the relationship and like buttons and the VIP bar are cleared; texts and the
            /// social buttons are overwritten by each profile reply.
            /// </summary>
            public void Reset()
            {
                btnChat.gameObject.SetActive(false);
                btnAddFriend.gameObject.SetActive(false);
                btnConfirmFriend.gameObject.SetActive(false);
                btnCancelFriend.gameObject.SetActive(false);

                btnLike.gameObject.SetActive(false);

                progressVip.value = 0f;
            }

            /// <summary>
            /// Fills the label of each tier and sets the slider so that each gap between tiers
            /// takes an equal share. The position inside the current gap is in proportion to the
            /// points.
            /// </summary>
            public void UpdateVipDetails(int vipPoint, GameProtocol.ACC.VipDetail[] vipDetails)
            {
                // A tier count that differs from the slots in listVip leaves the labels and slider
                // unchanged.
                if (vipDetails.Length != listVip.Length)
                {
                    return;
                }

                int subVip = 0;
                int distanceVipPoint = 0;
                int indexVip = 0;

                for (int i = 0; i < vipDetails.Length; i++)
                {
                    listVip[i].Find("value").GetComponent<Text>().text = epic.common.Utils.formatNumber(vipDetails[i].MinVip);
                    listVip[i].Find("name").GetComponent<Text>().text = vipDetails[i].VipName;
                    // The last tier whose MinVip is at or below vipPoint wins, so the result
                    // follows list order, and the trace below assumes ascending MinVip.
                    if (vipPoint >= vipDetails[i].MinVip)
                    {
                        indexVip = i;
                        subVip = vipPoint - vipDetails[i].MinVip;
                        if (i <= vipDetails.Length - 2)
                            distanceVipPoint = vipDetails[i + 1].MinVip - vipDetails[i].MinVip;
                        else
                            distanceVipPoint = 0;
                    }
                }
                // With MinVip 0, 100 and 300 and 150 points, tier index 1 wins with subVip 50 and
                // a distance of 200. Each gap is 1/2, so the value is 0.5 + 50/200 × 0.5 = 0.625.
                float valuePerBlock = 1f / (vipDetails.Length - 1);
                float valuePerBlockByCreep = indexVip * valuePerBlock;
                if (subVip > 0)
                {
                    float valueByCreep = (float)subVip / (float)distanceVipPoint * valuePerBlock;
                    progressVip.value = valuePerBlockByCreep + valueByCreep;
                }
                else
                {
                    progressVip.value = valuePerBlockByCreep;
                }
            }

        }
        #endregion
    }
}
