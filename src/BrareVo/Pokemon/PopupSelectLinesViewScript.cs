/*
 * Lets the player pick paylines. In Awake it clones the first grid child once per sprite in
 * sprBtnLines and deletes the original, and each clone toggles its own colour when pressed.
 * Selection lives only in the button colours, and GetLinesSelected turns them into 1-based line
 * numbers. Every change, including the preset buttons for even, odd, all and none, sends
 * "ChangedLines" to PokemonScript.instance, and Close is clickable only while at least one line is
 * chosen.
 */
using CoreBase;
using DG.Tweening;
using Interface;
using UnityEngine;
using UnityEngine.UI;

namespace BrareVo.Pokemon
{
    public class PopupSelectLinesViewScript : ViewScript
    {
        [SerializeField]
        private Button btnClose;

        [SerializeField]
        private Transform background, container;

        [Header("Button")]
        [SerializeField]
        private Button btnDongChan;

        [SerializeField]
        private Button btnDongLe, btnTatCa, btnBoChon;

        [Header("Transform")]
        [SerializeField]
        private Transform tfGridBtns;

        private CanvasGroup cgContainer;
        private Image imgBackground;
        private float TIME_SHOW_UP = 0.35f;

        /// <summary>
        /// Selection is decided by comparing an Image colour with colorSelected, so a button tinted
        /// with any other colour counts as unselected.
        /// </summary>
        private Color32 colorSelected = new Color32(255, 255, 255, 255);
        private Color32 colorNormal = new Color32(128, 128, 128, 255);

        [Header("Data")]
        [SerializeField]
        private System.Collections.Generic.List<Sprite> sprBtnLines = new System.Collections.Generic.List<Sprite>();

        protected override IController CreateController()
        {
            return null;
        }

        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();
            // Buttons are built in Awake so that GetLinesSelected already sees them before Start
            // runs.
            this.Init();
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();

            this.AddButtonListener();

            this.container.localScale = Vector3.zero;
            this.cgContainer = container.GetComponent<CanvasGroup>();
            this.imgBackground = background.GetComponent<Image>();
        }

        private void Init()
        {
            var item = tfGridBtns.GetChild(0).gameObject;
            for (int i = 0; i < this.sprBtnLines.Count; i++)
            {
                var line = Instantiate(item, tfGridBtns);
                var img = line.GetComponent<Image>();
                img.sprite = this.sprBtnLines[i];
                // img is captured per iteration, so each listener toggles only its own button.
                line.GetComponent<Button>().onClick.AddListener(() =>
                {
                    img.color = (img.color == colorSelected) ? colorNormal : colorSelected;

                    // Clearing the last selected line disables Close, so at least one line must be
                    // chosen before the popup can be closed.
                    this.btnClose.interactable = this.GetLinesSelected().Length > 0;
                    ((IView)PokemonScript.instance).OnUpdateView("ChangedLines");
                });
            }
            // Removing the template immediately leaves exactly one child per sprite, so from here
            // on child i is line i + 1.
            DestroyImmediate(item);
        }

        private void AddButtonListener()
        {
            if (btnClose)
            {
                this.btnClose.onClick.AddListener(BtnCloseClicked);
            }
            if (btnDongChan)
            {
                this.btnDongChan.onClick.AddListener(BtnDongChanClicked);
            }
            if (btnDongLe)
            {
                this.btnDongLe.onClick.AddListener(BtnDongLeClicked);
            }
            if (btnTatCa)
            {
                this.btnTatCa.onClick.AddListener(BtnTatCaClicked);
            }
            if (btnBoChon)
            {
                this.btnBoChon.onClick.AddListener(BtnBoChonClicked);
            }
        }

        // EVENT CLICK
        private void BtnCloseClicked()
        {
            // Notifies again on close so the main view reads the final selection.
            this.Show(false);
            ((IView)PokemonScript.instance).OnUpdateView("ChangedLines");
        }

        private void BtnDongChanClicked()
        {
            for (int i = 0; i < tfGridBtns.childCount; i++)
            {
                // Child i is line i + 1, so this selects even line numbers (2, 4, …) and clears
                // the rest.
                tfGridBtns.GetChild(i).GetComponent<Image>().color = (i + 1) % 2 == 0 ? colorSelected : colorNormal;
            }
            this.btnClose.interactable = true;
            ((IView)PokemonScript.instance).OnUpdateView("ChangedLines");
        }

        private void BtnDongLeClicked()
        {
            for (int i = 0; i < tfGridBtns.childCount; i++)
            {
                // Selects odd line numbers (1, 3, …) and clears the rest.
                tfGridBtns.GetChild(i).GetComponent<Image>().color = (i + 1) % 2 != 0 ? colorSelected : colorNormal;
            }
            this.btnClose.interactable = true;
            ((IView)PokemonScript.instance).OnUpdateView("ChangedLines");
        }

        private void BtnTatCaClicked()
        {
            for (int i = 0; i < tfGridBtns.childCount; i++)
            {
                tfGridBtns.GetChild(i).GetComponent<Image>().color = colorSelected;
            }
            this.btnClose.interactable = true;
            ((IView)PokemonScript.instance).OnUpdateView("ChangedLines");
        }

        private void BtnBoChonClicked()
        {
            for (int i = 0; i < tfGridBtns.childCount; i++)
            {
                tfGridBtns.GetChild(i).GetComponent<Image>().color = colorNormal;
            }
            // With nothing selected, Close stays disabled until a line is picked again.
            this.btnClose.interactable = false;
            ((IView)PokemonScript.instance).OnUpdateView("ChangedLines");
        }

        /// <summary>
        /// Inactive children are skipped. Selected children 0, 2 and 3 give {1, 3, 4}.
        /// </summary>
        public byte[] GetLinesSelected()
        {
            System.Collections.Generic.List<byte> result = new System.Collections.Generic.List<byte>();
            for (byte i = 0; i < tfGridBtns.childCount; i++)
            {
                var tf = tfGridBtns.GetChild(i);
                if (tf.gameObject.activeSelf 
                    && tf.GetComponent<Image>().color == colorSelected)
                {
                    result.Add((byte)(i + 1));
                }
            }
            return result.ToArray();
        }

        public void Show(bool show)
        {
            // Running tweens are killed first. Opening fades the background to half alpha and
            // scales the container in with OutBack; closing deactivates both panels after the
            // tween ends.
            this.imgBackground.DOKill();
            this.cgContainer.DOKill();
            this.container.DOKill();
            if (show)
            {
                background.gameObject.SetActive(true);
                container.gameObject.SetActive(true);

                this.cgContainer.alpha = 0;
                this.imgBackground.DOFade(0.5f, this.TIME_SHOW_UP);
                this.cgContainer.DOFade(1, this.TIME_SHOW_UP);
                this.container.DOScale(Vector3.one, this.TIME_SHOW_UP).SetEase(Ease.OutBack).OnComplete(() =>
                {
                    
                });
            }
            else
            {
                this.imgBackground.DOFade(0, this.TIME_SHOW_UP);
                this.cgContainer.DOFade(0, this.TIME_SHOW_UP);
                this.container.DOScale(Vector3.zero, this.TIME_SHOW_UP).SetEase(Ease.InBack).OnComplete(() =>
                {
                    background.gameObject.SetActive(false);
                    container.gameObject.SetActive(false);
                });
            }
        }
    }
}
