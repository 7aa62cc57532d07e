/*
 * Shows one history row. SetData keeps the record and fills the text fields. The session shows as
 * "#" plus its number, for example "#42", the time as given, and the amounts through
 * Utils.formatNumber. Start connects the detail button to open a popup for the stored record.
 */
using epic.common;
using GameProtocol.SLF;
using UnityEngine;
using UnityEngine.UI;

namespace BrareVo.Pokemon
{

    public class PokemonItemHistoryScript : MonoBehaviour
    {
        [SerializeField]
        private Text textSession;
        [SerializeField]
        private Text textTime;
        [SerializeField]
        private Text textBet;
        [SerializeField]
        private Text textTotalBet;
        [SerializeField]
        private Text textWin;
        [SerializeField]
        private Button btnDetail;
        [SerializeField]
        private PopupHistoryDetailScript popupHistoryDetail;

        private Slot5History history;

        // Use this for initialization
        void Start()
        {
            btnDetail.onClick.AddListener(delegate () {
                // Clicks before SetData has run do nothing.
                if(history != null)
                {
                    popupHistoryDetail.Show(history);
                }
            });
        }

        public void SetData(Slot5History history)
        {
            this.history = history;
            textSession.text = string.Format("#{0}", history.GameSession);
            textTime.text = history.CreateTime;
            textBet.text = Utils.formatNumber(history.Blind);
            textTotalBet.text = Utils.formatNumber(history.TotalBet);
            textWin.text = Utils.formatNumber(history.WinCash);
        }

    }

}
