/*
 * Drives one betting panel: it shows total and current bet amounts and a row of history dots.
 * After a round it shows the win or lose badge, the score and three result cards. Init must run
 * first, since it prepares the history pool that UpdateHistory and Reset use, and then clears the
 * panel. SetResult asks a FourSpiritsCardsManager from the caller for the card sprites, so that
 * manager's Init must already have run.
 */
using UnityEngine;
using UnityEngine.UI;
using epic.customui;
using epic.common;

public class FourSpiritsBtnPayBet : MonoBehaviour
{
    /// <summary>
    /// Outcome passed to SetResult. WIN and WINX2 show the same badge, and JACKPOT shows
    /// imageChicken.
    /// </summary>
    public enum EWinType
    {
        LOSE,
        WIN,
        WINX2,
        SAP,
        JACKPOT,
    }

    [SerializeField]
    Text textTotalBet;

    [SerializeField]
    Text textCurrentBet;

    [SerializeField]
    Text textCashWin;

    [SerializeField]
    Transform tfCards;

    [SerializeField]
    Text textScore;

    [SerializeField]
    Image imageWin;

    [SerializeField]
    Image imageLose;

    [SerializeField]
    Image imageSap;

    [SerializeField]
    Image imageChicken;
    [SerializeField]
    public UIButton button;
    [SerializeField]
    Transform tfButtonHover;

    [SerializeField]
    ObjectPool historiesObjectPool;

    public void Init()
    {
        historiesObjectPool.Init();        
        Reset();
        // The hover overlay follows the button's pressed state: it is shown while pressed and
        // hidden on release.
        button.onPressed = (pressed) => 
            {
                tfButtonHover.gameObject.SetActive(pressed);
            };
    }

    /// <summary>
    /// Both labels are hidden by Reset and made visible again here on the first update after it.
    /// </summary>
    public void UpdateBetting(long currentCash, long totalCash)
    {
        textTotalBet.gameObject.SetActive(true);
        textCurrentBet.gameObject.SetActive(true);
        textTotalBet.text = Utils.formatNumber(totalCash);
        textCurrentBet.text = Utils.formatNumber(currentCash);
    }

    /// <summary>
    /// Clears the pool and takes one dot per entry, in order. An entry of 1 gets the red sprite and
    /// any other value gets the gray one.
    /// </summary>
    public void UpdateHistory(int[] histories, Sprite sprDotRed, Sprite sprDotGray)
    {
        historiesObjectPool.Reset();
        byte result;
        foreach (int r in histories)
        {
            result = (byte)r;
            GameObject dotHistory = historiesObjectPool.Get();
            dotHistory.GetComponent<Image>().sprite = (result == 1) ? sprDotRed : sprDotGray;
        }
    }

    public void SetResult(FourSpiritsCardsManager cardsManager, EWinType winType, int score, int[] cards)
    {       
        // All four badges are hidden before the switch, so at most one badge shows afterwards and
        // a previous result does not linger.
        imageWin.gameObject.SetActive(false);
        imageLose.gameObject.SetActive(false);
        imageSap.gameObject.SetActive(false);
        imageChicken.gameObject.SetActive(false);
        switch (winType)
        {
            case EWinType.LOSE:
                imageLose.gameObject.SetActive(true);                
                break;
            case EWinType.WIN:
                imageWin.gameObject.SetActive(true);
                break;
            case EWinType.WINX2:
                imageWin.gameObject.SetActive(true);
                break;
            case EWinType.SAP:
                imageSap.gameObject.SetActive(true);
                break;
            case EWinType.JACKPOT:
                imageChicken.gameObject.SetActive(true);
                break;
            default:
                break;
        }

        textScore.transform.parent.gameObject.SetActive(true);
        textScore.text = string.Format("{0}", score);
        tfCards.gameObject.SetActive(true);
        // Reads the first three children of tfCards. Each must hold a FourSpiritsCard, and cards
        // needs at least three ids.
        for (int i = 0; i < 3; i++)
        {
            FourSpiritsCard fourSpiritsCard = tfCards.GetChild(i).GetComponent<FourSpiritsCard>();
            cardsManager.SetCard(fourSpiritsCard, cards[i]);
        }
    }

    /// <summary>
    /// Returns the panel to its empty state: labels hidden and zeroed, history dots back in the
    /// pool, result area and badges hidden, and the button component disabled.
    /// </summary>
    public void Reset()
    {
        textTotalBet.gameObject.SetActive(false);
        textCurrentBet.gameObject.SetActive(false);
        historiesObjectPool.Reset();
        tfCards.gameObject.SetActive(false);
        textScore.transform.parent.gameObject.SetActive(false);
        imageWin.gameObject.SetActive(false);
        imageLose.gameObject.SetActive(false);
        imageSap.gameObject.SetActive(false);
        imageChicken.gameObject.SetActive(false);
        textCashWin.gameObject.SetActive(false);

        textTotalBet.text = "0";
        textCurrentBet.text = "0";
        textCashWin.gameObject.SetActive(false);
        
        button.enabled = false;
    }
}
