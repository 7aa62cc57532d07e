/*
 * Fills the first six icon images with sprites chosen independently at random from the given
 * array, so repeats can occur.
 */
using UnityEngine;
using UnityEngine.UI;

public class RowGameSpin : MonoBehaviour
{
    [SerializeField] private Image[] imgIcon;
    void Start()
    {

    }

    public void SetSprite(Sprite[] spr)
    {
        for (int i = 0; i < 6; i++)
        {
            int rxRandom = Random.Range(0, spr.Length);
            imgIcon[i].sprite = spr[rxRandom];
        }
    }
}
