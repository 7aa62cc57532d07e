/*
 * Fills a history detail popup from one Slot5History: session, time, blind, total bet,
 * comma-joined winning line numbers and total win. It then paints the saved 5 by 3 grid with
 * sprites from the set that matches the blind. No controller is created.
 */
using GameProtocol.SLF;
using BrareVo.MiniPoker;
using UnityEngine;
using UnityEngine.UI;

namespace BrareVo.Pokemon
{
    public class PopupHistoryDetailScript : PopupScript
    {
        [SerializeField]
        private Text textSession, textTime, textBet, textNumberLines, textWinLines, textTotalWin;

        [SerializeField]
        private Transform tfMaps;

        protected override Interface.IController CreateController()
        {
            return null;
        }

        public void Show(Slot5History history)
        {
            Show(true);
            this.textSession.text = string.Format("Phiên: #{0}", history.GameSession);
            this.textTime.text = history.CreateTime;
            this.textBet.text = string.Format("Mức cược: {0}", history.Blind);
            this.textNumberLines.text = string.Format("Tổng cược: {0}", history.TotalBet);

            var lines = "Dòng thắng: ";
            for (int i = 0; i < history.WinLines.Length; i++)
            {
                lines += history.WinLines[i];
                if (i < history.WinLines.Length - 1)
                {
                    lines += ",";
                }
            }
            this.textWinLines.text = lines;
            this.textTotalWin.text = string.Format("Tổng thắng: {0} Epic", history.WinCash);

            System.Collections.Generic.List<Sprite> sprites = null;
            // A blind of 100 uses the level 1 sprites, 1000 uses level 2, and any other value uses
            // level 3.
            switch (history.Blind) {
                case 100:
                    sprites = PokemonScript.instance.sprResultsLv1;
                    break;
                case 1000:
                    sprites = PokemonScript.instance.sprResultsLv2;
                    break;
                default:
                    sprites = PokemonScript.instance.sprResultsLv3;
                    break;
            }
            for (int j = 0; j < 5; j++)
            {
                for (int k = 0; k < 3; k++)
                {
                    // tfMaps children are columns, their children are rows, and the first child of
                    // each cell holds the Image. Slot values are 1-based, so symbol 1 takes
                    // sprites[0].
                    tfMaps.GetChild(j).GetChild(k).GetChild(0).GetComponent<Image>().sprite = sprites[history.Slot[j][k] - 1];
                }
            }
        }
    }
}
