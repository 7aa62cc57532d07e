/*
 * Holds references to one row's icon, game name and money text, for other code to fill in.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BrareVo.Home.TopHu
{
    public class ThItemScript : MonoBehaviour
    {
        public Image iconImage;
        public Text gameName;
        public Text moneyTxt;
    }
}
