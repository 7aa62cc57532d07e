/*
 * Runs a floating button that opens a panel of mini-game shortcuts. A tap on the button toggles
 * the panel, but only when the player has a display name and the drag handler reports no drag; the
 * panel background and the close button hide it. Every game button first hides the panel, then
 * does nothing more for a logged-out player. CaoThap and MiniPoker prefabs are loaded from an
 * asset bundle on first use and kept in their fields, so later taps reuse them. TrenDuoi and
 * FourSpirits open only through references set in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using epic.common;
using AssetBundles;
using BrareVo.Home.Wheel;
using BrareVo.MiniPoker;
using BrareVo.TrenDuoi;
using BrareVo.CaoThap;
using DG.Tweening;
using GameProtocol;
using GameProtocol.ATH;
using Base.Utils;

namespace BrareVo.Home
{
    public class ButtonMiniGameScript : MonoBehaviour
    {
        #region Params

        /// <summary>
        /// Set in Awake to the first instance; later instances do not replace it.
        /// </summary>
        public static ButtonMiniGameScript Instance;

        [SerializeField]
        public ButtonMiniGameDragHandler btnButton;

        [SerializeField]
        private Button btnPanel;

        [SerializeField]
        private Transform tfPanelContainer;

        [SerializeField]
        private Button btnClose;

        [SerializeField]
        private Button btnMiniPoker;

        [SerializeField]
        private Button btnCaoThap;

        [SerializeField]
        private Button btnTrenDuoi;

        [SerializeField]
        private Button btnVQMM;

        [SerializeField]
        private Button btnFourSpirits;

        [SerializeField]
        private Transform minigameHolder;

        [SerializeField]
        private MiniPokerScript miniPokerScript;

        [SerializeField]
        private FourSpiritsView fourSpiritsView;

        [SerializeField]
        private CaoThapScript caoThapScript;

        [SerializeField]
        private TrenDuoiScript trenDuoiScript;

        public static Dictionary<string, GameConfig> DicGameConfig = new Dictionary<string, GameConfig>();

        private bool isShow = false;

        private Animator animator;

        private bool isShowMiniGame;

        #endregion

        #region UnityEvent

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
        }

        private void Start()
        {
            animator = GetComponent<Animator>();

            // The drag handler clears isDraged on each pointer-down and sets it once the button
            // moves more than 10 units. A release that ends a drag therefore does not toggle the
            // panel.
            btnButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                if (string.IsNullOrEmpty(AppConfig.ClientConfig.UserInfo.DISPLAY_NAME))
                {
                    return;
                }
                if (!btnButton.isDraged)
                {
                    SetShow(!isShowMiniGame);
                }
            });

            btnPanel.onClick.AddListener(() =>
            {
                SetShow(false);
            });

            btnClose.onClick.AddListener(() =>
            {
                SetShow(false);
            });

            AddButtonListener();
        }

        #endregion

        #region Private Methods

        private void AddButtonListener()
        {
            btnTrenDuoi.onClick.AddListener(BtnTrenDuoiClicked);
            btnMiniPoker.onClick.AddListener(BtnMiniPokerClicked);
            btnCaoThap.onClick.AddListener(BtnCaoThapClicked);
            btnVQMM.onClick.AddListener(BtnSpinClicked);
            btnFourSpirits.onClick.AddListener(BtnFourSpiritsClicked);
        }
        /// <summary>
        /// Showing hides the floating button, shows the panel, fades it in, rotates it from -90° to
        /// 0° and scales it from 0.5 to 1 with OutBack over 0.2 s. Hiding reverses this, and when
        /// done swaps the two objects back.
        /// </summary>
        private void SetShow(bool show)
        {
            if (show == true)
            {
                btnButton.gameObject.SetActive(false);
                btnPanel.gameObject.SetActive(true);
                CanvasGroup panelCG = tfPanelContainer.GetComponent<CanvasGroup>();
                panelCG.alpha = 0;
                panelCG.DOFade(1f, 0.2f);
                panelCG.transform.Rotate(new Vector3(0, 0, -90));
                panelCG.transform.DORotate(Vector3.zero, 0.2f);
                panelCG.transform.localScale = Vector3.one / 2;
                panelCG.transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack);
            }
            else
            {
                CanvasGroup panelCG = tfPanelContainer.GetComponent<CanvasGroup>();
                panelCG.DOFade(0, 0.2f);
                // Rotating by zero changes nothing; the tween below turns the panel to -90°.
                panelCG.transform.Rotate(Vector3.zero);
                panelCG.transform.DORotate(new Vector3(0, 0, -90), 0.2f);
                panelCG.transform.DOScale(Vector3.one / 2, 0.2f).SetEase(Ease.InBack).OnComplete(() =>
                {
                    btnPanel.gameObject.SetActive(false);
                    btnButton.gameObject.SetActive(true);
                    // Rotating +90° on completion returns the panel to 0°, so the next show's -90°
                    // turn starts from the same angle.
                    panelCG.transform.Rotate(new Vector3(0, 0, 90));
                });
            }
            // Set at once rather than after the tween, so a quick second tap toggles against the
            // intended state.
            isShowMiniGame = show;
        }
        #endregion

        #region OnClickEvent
        /// <summary>
        /// Unlike the other game buttons, this one opens the wheel without checking login.
        /// </summary>
        public void BtnSpinClicked()
        {
            SetShow(false);
            if (SpinWheelInitializer.Instance)
            {
                SpinWheelInitializer.Instance.ShowPopup();
            }
        }
        public void BtnCaoThapClicked()
        {
            SetShow(false);
            if (!AppConfig.ClientConfig.UserInfo.IS_LOGGED_IN)
            {
                return;
            }
            if (caoThapScript != null)
            {
                caoThapScript.Show(true);
                return;
            }

            // The loading overlay stays up until the prefab callback runs. The loaded object is
            // placed under minigameHolder with unit scale and zero position, renamed, and cached
            // in caoThapScript. If the prefab lacks CaoThapScript, the field stays null and the
            // next tap loads it again.
            Static.Instance.ShowLoading(true);
            LoadAssetBundle.LoadPrefab(TagAssetBundle.Tag_Prefab.TAG_PREFAB_MINIGAME, "CaoThap", (GameObject go) =>
             {
                 Static.Instance.ShowLoading(false);

                 go.transform.SetParent(minigameHolder);
                 go.transform.localScale = Vector3.one;
                 go.transform.localPosition = Vector3.zero;
                 go.name = "CaoThap";

                 caoThapScript = go.GetComponent<CaoThapScript>();
                 if (caoThapScript != null)
                 {
                     caoThapScript.Show(true);
                 }
             });
        }
        public void BtnMiniPokerClicked()
        {
            SetShow(false);
            if (!AppConfig.ClientConfig.UserInfo.IS_LOGGED_IN)
            {
                return;
            }
            if (miniPokerScript != null)
            {
                miniPokerScript.Show(true);
                return;
            }

            // Same load-and-cache path as CaoThap, keyed by the "MiniPoker" prefab and stored in
            // miniPokerScript.
            Static.Instance.ShowLoading(true);
            LoadAssetBundle.LoadPrefab(TagAssetBundle.Tag_Prefab.TAG_PREFAB_MINIGAME, "MiniPoker", (GameObject go) =>
             {
                 Static.Instance.ShowLoading(false);

                 go.transform.SetParent(minigameHolder);
                 go.transform.localScale = Vector3.one;
                 go.transform.localPosition = Vector3.zero;
                 go.name = "MiniPoker";

                 miniPokerScript = go.GetComponent<MiniPokerScript>();
                 if (miniPokerScript != null)
                 {
                     miniPokerScript.Show(true);
                 }
             });
        }
        public void BtnFourSpiritsClicked()
        {
            SetShow(false);
            if (!AppConfig.ClientConfig.UserInfo.IS_LOGGED_IN)
            {
                return;
            }
            // No loading path here; a null reference means the tap only hides the panel.
            if (fourSpiritsView != null)
            {
                fourSpiritsView.Show(true);
            }
        }

        private void BtnTrenDuoiClicked()
        {
            SetShow(false);
            if (!AppConfig.ClientConfig.UserInfo.IS_LOGGED_IN)
            {
                return;
            }
            // Opens only through the inspector reference; when it is null, the tap just hides the
            // panel.
            if (trenDuoiScript != null)
            {
                trenDuoiScript.Show(true);
            }
        }

        #endregion
    }
}
