/*
 * Shows a settings popup with paired on/off buttons for sound and music, where only one button of
 * each pair is visible and it reflects the flags in AppConfig.ClientConfig.Sound. Clicking either
 * button of a pair flips the flag and swaps which button is visible. The language button only
 * shows an alert. There is no controller, because the popup makes no requests.
 */
using UnityEngine;
using UnityEngine.UI;
using Interface;
using epic.common;
using Debug = UnityEngine.Debug;
using UnityEngine.Events;

namespace epic.popup
{
    public class PopupSettings : PopupViewScript
    {
        [Header("Container")]
        [SerializeField]
        private Button btnSoundOn;
        [SerializeField]
        private Button btnSoundOff;
        [SerializeField]
        private Button btnMusicOn;
        [SerializeField]
        private Button btnMusicOff;
        [SerializeField]
        private Button btnChangeLanguage;

        protected override IController CreateController()
        {
            // Returns null because this popup sends no network requests.
            return null;
        }

        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();

            // Both buttons of a pair call the same toggle, since whichever one is visible already
            // shows the current state.
            btnSoundOn.onClick.AddListener(delegate ()
            {
                ToggleSound();
            });
            btnSoundOff.onClick.AddListener(delegate ()
            {
                ToggleSound();
            });
            btnMusicOn.onClick.AddListener(delegate ()
            {
                ToggleMusic();
            });
            btnMusicOff.onClick.AddListener(delegate ()
            {
                ToggleMusic();
            });
            btnChangeLanguage.onClick.AddListener(delegate ()
            {
                AlertDialog.Create("Chức năng sắp ra mắt.").Show();
            });
        }

        public override void OnStartShow()
        {
            base.OnStartShow();
            // Re-synced on every show, in case the flags changed elsewhere. The off button is
            // derived from the on button's activeSelf, so exactly one button of each pair is
            // active.
            btnSoundOn.gameObject.SetActive(AppConfig.ClientConfig.Sound.ENABLE);
            btnSoundOff.gameObject.SetActive(!btnSoundOn.gameObject.activeSelf);

            btnMusicOn.gameObject.SetActive(AppConfig.ClientConfig.Sound.ENABLE_BGSOUND);
            btnMusicOff.gameObject.SetActive(!btnMusicOn.gameObject.activeSelf);
        }

        /// <summary>
        /// Flips the flag first, then applies the same on/off visibility rule that OnStartShow
        /// uses.
        /// </summary>
        private void ToggleSound()
        {
            AppConfig.ClientConfig.Sound.ENABLE = !AppConfig.ClientConfig.Sound.ENABLE;
            btnSoundOn.gameObject.SetActive(AppConfig.ClientConfig.Sound.ENABLE);
            btnSoundOff.gameObject.SetActive(!btnSoundOn.gameObject.activeSelf);
        }

        private void ToggleMusic()
        {
            AppConfig.ClientConfig.Sound.ENABLE_BGSOUND = !AppConfig.ClientConfig.Sound.ENABLE_BGSOUND;
            btnMusicOn.gameObject.SetActive(AppConfig.ClientConfig.Sound.ENABLE_BGSOUND);
            btnMusicOff.gameObject.SetActive(!btnMusicOn.gameObject.activeSelf);
        }
    }
}
