/*
 * Turns numeric card ids into point and suite sprites, looked up by sprite name. Init fills two
 * name-keyed dictionaries from the serialized arrays and must run before GetCard or SetCard.
 * GetCard instantiates a new card under a parent, while SetCard repaints an existing
 * FourSpiritsCard. Both split the id the same way, but SetCard first swaps suite digits 3 and 4.
 */
using System.Collections.Generic;
using UnityEngine;
using epic.common;

public class FourSpiritsCardsManager : MonoBehaviour
{
    [SerializeField]
    FourSpiritsCard cardTemp;

    [SerializeField]
    Sprite[] cardPoints;

    [SerializeField]
    Sprite[] cardSuites;

    Dictionary<string, Sprite> dicSuites = new Dictionary<string, Sprite>();

    Dictionary<string, Sprite> dicPoints = new Dictionary<string, Sprite>();

    /// <summary>
    /// Keys are sprite names, so two sprites sharing a name, or a second call to Init, make
    /// Dictionary.Add throw.
    /// </summary>
    public void Init()
    {
        foreach (Sprite s in cardPoints)
        {
            dicPoints.Add(s.name, s);
        }

        foreach (Sprite s in cardSuites)
        {
            dicSuites.Add(s.name, s);
        }
    }

    public FourSpiritsCard GetCard(int cardId, Transform parent)
    {
        string cardIdString = cardId.ToString();

        // Ids with a single character return null.
        if (cardIdString.Length < 2)
        {
            return null;
        }

        // The last digit is the suite and the rest is the point: id 123 gives suite "3" and point
        // "12".
        string cardSuiteIndex = cardIdString.Substring(cardIdString.Length - 1, 1);
        string cardPointIndex = cardIdString.Substring(0, cardIdString.Length - 1);

        // Tinh suiteIndex
        int suiteId = Utils.StringToInt(cardSuiteIndex);

        // Tinh pointIndex
        int pointId = Utils.StringToInt(cardPointIndex);

        // Points above 10 use a suite sprite specific to that point, and suites above 2 use the _r
        // point sprite. For id 123 this gives card_suite_3_12 and card_point_12_r.
        string cardSuiteName = (pointId > 10) ?
            string.Format("card_suite_{0}_{1}", cardSuiteIndex, cardPointIndex) :
            string.Format("card_suite_{0}", cardSuiteIndex);
        string cardPointName = (suiteId > 2) ?
            string.Format("card_point_{0}_r", cardPointIndex) :
            string.Format("card_point_{0}_b", cardPointIndex);

        // A missing name is logged and nothing is instantiated, so callers must handle a null
        // result.
        if (!dicPoints.ContainsKey(cardPointName)
            || !dicSuites.ContainsKey(cardSuiteName))
        {
            Debug.Log("cardSuite: " + cardSuiteName);
            Debug.Log("cardPoint: " + cardPointName);
            Debug.Log("Card suite or point error");
            return null;
        }

        GameObject cardGo = Instantiate(cardTemp.gameObject, parent);
        cardGo.gameObject.SetActive(true);
        FourSpiritsCard fourSpiritsCard = cardGo.GetComponent<FourSpiritsCard>();
        fourSpiritsCard.SetPointAndSuite(dicPoints[cardPointName], dicSuites[cardSuiteName]);
        return fourSpiritsCard;
    }

    public void SetCard(FourSpiritsCard fourSpiritsCard, int cardId)
    {
        if (fourSpiritsCard == null)
        {
            Debug.Log("Card fourSpiritsCard null");
            return;
        }

        string cardIdString = cardId.ToString();

        // Ids with a single character leave the card unchanged.
        if (cardIdString.Length < 2)
        {
            return;
        }

        string cardSuiteIndex = cardIdString.Substring(cardIdString.Length - 1, 1);
        string cardPointIndex = cardIdString.Substring(0, cardIdString.Length - 1);

        // Tinh suiteIndex
        int suiteId = Utils.StringToInt(cardSuiteIndex);
        // Tinh pointIndex
        int pointId = Utils.StringToInt(cardPointIndex);

        // Suite digits 3 and 4 are exchanged before the names are built. Id 123 becomes
        // card_suite_4_12 with card_point_12_r, and id 124 becomes card_suite_3_12, still with the
        // _r point sprite.
        if (suiteId == 3)
        {
            suiteId = 4;
            cardSuiteIndex = "4";
        }
        else if (suiteId == 4)
        {
            suiteId = 3;
            cardSuiteIndex = "3";
        }

        string cardSuiteName = (pointId > 10) ?
            string.Format("card_suite_{0}_{1}", cardSuiteIndex, cardPointIndex) :
            string.Format("card_suite_{0}", cardSuiteIndex);
        string cardPointName = (suiteId > 2) ?
            string.Format("card_point_{0}_r", cardPointIndex) :
            string.Format("card_point_{0}_b", cardPointIndex);

        if (!dicPoints.ContainsKey(cardPointName)
            || !dicSuites.ContainsKey(cardSuiteName))
        {
            Debug.Log("cardSuite: " + cardSuiteName);
            Debug.Log("cardPoint: " + cardPointName);
            Debug.Log("Card suite or point error");
            return;
        }

        fourSpiritsCard.SetPointAndSuite(dicPoints[cardPointName], dicSuites[cardSuiteName]);
    }
}
