/*
 * Fills one row of the Mini Poker history list from a PokerHistory: the session number prefixed
 * with "#", the time, the formatted bet and win, and one card sprite per card. It also holds a
 * helper that renders a card code as rank and suit text.
 */
namespace BrareVo.MiniPoker
{
    using GameProtocol.MPK;
    using UnityEngine;
    using UnityEngine.UI;

    using epic.common;

    public class MiniPokerItemHistoryScript : MonoBehaviour
    {
        [SerializeField]
        Text textSession;
        [SerializeField]
        Text textTime;
        [SerializeField]
        Text textBet;
        [SerializeField]
        Text textEat;
        [SerializeField]
        Transform tfCards;

        public void SetData(PokerHistory history)
        {
            this.textSession.text = "#" + history.GameSession;
            this.textTime.text = history.CreateTime;
            this.textBet.text = Utils.formatNumber(history.Blind);
            this.textEat.text = Utils.formatNumber(history.WinCash);

            // Child i of tfCards shows card i, so tfCards needs at least as many children as
            // history.Cards has entries; MiniPokerScript's CardToPos gives the sprite index.
            for (int i = 0; i < history.Cards.Length; i++)
            {
                int identity = MiniPokerScript.Instance.CardToPos(history.Cards[i]);

                this.tfCards.GetChild(i).GetComponent<Image>().sprite = MiniPokerScript.Instance.sprCards[identity];
            }
        }

        /// <summary>
        /// Ex convert 33 -> 3♠
        /// </summary>
        /// <param name="card"></param>
        /// <returns></returns>
        string CardToString(int card)
        {
            string[] suit =     { string.Empty, "♠", "♦", "♣", "♥" };
            string[] number =   { string.Empty, "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };

            string strCard = card.ToString();

            // The last digit is the suit code and the rest is the rank; e.g. 33 gives suit digit
            // 3, remapped to 1 (♠), and rank 3, so "3♠".
            int tempSuit = int.Parse(strCard.Substring(strCard.Length - 1, 1));

            switch (tempSuit)
            {
                case 0: tempSuit = 4; break;
                case 1: tempSuit = 2; break;
                case 2: tempSuit = 3; break;
                case 3: tempSuit = 1; break;
            }

            int tempNumber = int.Parse(strCard.Substring(0, strCard.Length - 1));

            // Rank 14 means ace and becomes index 1; e.g. 140 gives suit digit 0 → 4 (♥) and rank
            // 14 → 1, so "A♥".
            if (tempNumber == 14)
            {
                tempNumber = 1; // card ace info from backend is 14 -> change ace to  1 
            }

            string result = number[tempNumber] + suit[tempSuit];

            return result;
        }
    }
}
