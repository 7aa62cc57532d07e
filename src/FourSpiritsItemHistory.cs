/*
 * Fills one history row from an LPGHistory: session, time, dealer score and signed win amount. It
 * also sets four bet amounts and the cards of four positions plus the dealer, all drawn through
 * the given FourSpiritsCardsManager.
 */
using UnityEngine;
using UnityEngine.UI;
using GameProtocol.LPG;
using epic.common;

public class FourSpiritsItemHistory : MonoBehaviour
{
    [SerializeField]
    Text textSession;
    
    [SerializeField]
    Text textTime;

    [SerializeField]
    Text textDealerScore;

    [SerializeField]
    Text textWin;

    [SerializeField]
    Text[] textBets;

    [SerializeField]
    Transform[] tfCards;

    [SerializeField]
    Transform tfCardsDealer;

    public void SetData(FourSpiritsCardsManager cardsManager, LPGHistory history)
    {
        textSession.text = string.Format("#{0}", history.GameSession);
        textTime.text = history.GameTime;
        textDealerScore.text = "Điểm: " + history.RootPoint;

        // Only positive amounts get a plus sign; zero is shown without one.
        textWin.text = (history.WinCash > 0 ? "+" : string.Empty) + Utils.formatNumber(history.WinCash);

        // Needs four Betting entries, four tfCards groups, and Result rows 0 to 3 with three ids
        // each. Each group's first three children must hold a FourSpiritsCard.
        for (int i = 0; i < 4; i++)
        {
            textBets[i].text = Utils.abbreviateNumber(history.Betting[i], 2);
            for (int cardIndex = 0; cardIndex < 3; cardIndex++)
            {
                FourSpiritsCard fourSpiritsCard = tfCards[i].GetChild(cardIndex).GetComponent<FourSpiritsCard>();
                cardsManager.SetCard(fourSpiritsCard, history.Result[i][cardIndex]);
            }
        }

        // Result row 4 holds the dealer's three cards.
        for (int cardIndex = 0; cardIndex < 3; cardIndex++)
        {
            FourSpiritsCard fourSpiritsCard = tfCardsDealer.GetChild(cardIndex).GetComponent<FourSpiritsCard>();
            cardsManager.SetCard(fourSpiritsCard, history.Result[4][cardIndex]);
        }
    }
}
