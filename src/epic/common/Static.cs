/*
 * Scene-wide holder for popup parents, loading overlays, popup references and small flag sprites,
 * reached through the static Instance that Awake sets and OnDestroy clears. ShowLoading pairs the
 * loading overlay with an optional timeout coroutine that hides it if nothing else does first.
 */
using UnityEngine;
using System;
using epic.popup;
using epic.home;
using System.Collections;

namespace epic.common
{
    public class Static : MonoBehaviour
    {
        [SerializeField] public Transform tfPopups;
        [SerializeField] public Transform tfPopupFeatures;
        [SerializeField] GameObject goLoadingConnecting;
        [SerializeField] GameObject goLoading;
        [SerializeField] public PopupEffects popupEffects;

        [SerializeField] Sprite[] sprFlagSmalls;

        [NonSerialized] public PopupChatWithOtherUser popupChatWithOtherUser;
        [NonSerialized] public ChatAdminDialog popupChatAdmin;
        [NonSerialized] public PopupWhoTrustScript popupWhoTrust;
        [NonSerialized] public PopupProfileScript popupProfile;
        [NonSerialized] public PopupFriendsScript popupFriends;
        [NonSerialized] public PopupSafes popupSafes;

        public static Static Instance;

        /// <summary>
        /// Holds the pending auto-hide so that a new ShowLoading call, or a hide, can stop it
        /// before it fires.
        /// </summary>
        private Coroutine coroutineTimeOutLoading;

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {

        }

        void OnDestroy()
        {
            Instance = null;
        }

        public void ShowLoadingConnect(bool show)
        {
            goLoadingConnecting.SetActive(show);
        }
       
        /// <summary>
        /// With show true, the overlay hides itself after timeOut seconds, and a value of zero or
        /// less turns the timer off. Any earlier timer is stopped first, so a later call with 10
        /// replaces a pending 30-second hide.
        /// </summary>
        public void ShowLoading(bool show, float timeOut = 30)
        {
            goLoading.SetActive(show);
            if (!show)
            {
                if (coroutineTimeOutLoading != null)
                {
                    StopCoroutine(coroutineTimeOutLoading);
                }
                goLoading.SetActive(false);
            }
            else
            {
                goLoading.SetActive(true);
                if (coroutineTimeOutLoading != null)
                {
                    StopCoroutine(coroutineTimeOutLoading);
                }
                if (timeOut > 0)
                {
                    coroutineTimeOutLoading = StartCoroutine(TimeOutLoading(timeOut));
                }
            }
        }

        IEnumerator TimeOutLoading(float timeOut)
        {
            yield return new WaitForSeconds(timeOut);
            goLoading.SetActive(false);
        }

        /// <summary>
        /// Returns the first sprite whose name ends with the code, case-sensitively, so "flag_us"
        /// matches "us". A null or unmatched code falls back to the first sprite, or to null when
        /// the array is empty.
        /// </summary>
        public Sprite GetSpriteFlagSmall(string contryCode)
        {
            if (contryCode == null) return (sprFlagSmalls.Length > 0) ? sprFlagSmalls[0] : null;
            foreach (Sprite spr in sprFlagSmalls)
            {
                if (spr.name.EndsWith(contryCode))
                {
                    return spr;
                }
            }
            return (sprFlagSmalls.Length > 0) ? sprFlagSmalls[0] : null;
        }

    }
}
