/*
 * Holds the two images of one card; FourSpiritsCardsManager chooses the point and suite sprites
 * passed in.
 */
using UnityEngine;
using UnityEngine.UI;

public class FourSpiritsCard : MonoBehaviour
{
    [SerializeField]
    Image cardSuite;

    [SerializeField]
    Image cardPoint;

    public void SetPointAndSuite(Sprite sprCard, Sprite sprSuite)
    {
        cardSuite.sprite = sprSuite;
        cardPoint.sprite = sprCard;
    }
}
