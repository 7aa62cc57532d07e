using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using CoUp.View;
using Utilites;

namespace View.GamePlay.GreyhoundRacing
{
    /// <summary>
    /// One betting door (one dog): the table total, the player's own running bet and the dog's
    /// odds. A tap reports the door's position through dlgClickDoor.
    /// </summary>
    public class GreyhoundRacingDoorBettingView : MonoBehaviour
    {
        [NonSerialized]
        public Action<int> dlgClickDoor;
        [NonSerialized]
        public int POS;

        [SerializeField]
        Text txtTotal;
        [SerializeField]
        Text txtMyBet;
        [SerializeField]
        Text txtWinFactor;

        long mybet;

        void Awake()
        {
            GetComponent<UIButton>().onClick.AddListener(() =>
            {
                if (dlgClickDoor != null)
                    dlgClickDoor(POS);
            });
        }

        /// <summary>
        /// Random point inside the door (40 px in from its edges) where a chip lands.
        /// </summary>
        public Vector3 GetPos()
        {
            Vector2 size = GetComponent<RectTransform>().sizeDelta;
            int x = Math.Max(0, (int)size.x / 2 - 40);
            int y = Math.Max(0, (int)size.y / 2 - 40);
            return new Vector3(UnityEngine.Random.Range(-x, x + 1), UnityEngine.Random.Range(-y, y + 1), 0f);
        }

        /// <summary>
        /// Replaces the shown total; zero or below shows blank.
        /// </summary>
        public void UpdateTotalMoney(long cash)
        {
            txtTotal.text = cash <= 0 ? string.Empty : MoneyHelper.FormatRelativelyWithoutUnit(cash);
        }

        /// <summary>
        /// Adds to the running bet rather than replacing it.
        /// </summary>
        public void UpdateMyBet(long cash)
        {
            mybet += cash;
            txtMyBet.text = mybet <= 0 ? string.Empty : MoneyHelper.FormatRelativelyWithoutUnit(mybet);
        }

        public void ResetMyBet()
        {
            mybet = 0;
            txtMyBet.text = string.Empty;
        }

        /// <summary>
        /// Shows the dog's odds, e.g. { 1.8, 3 } as "x1.8 x3".
        /// </summary>
        public void UpdateWinFactors(float[] factors)
        {
            StringBuilder sb = new StringBuilder();
            if (factors != null)
            {
                foreach (float factor in factors)
                {
                    sb.Append(sb.Length > 0 ? " x" : "x").Append(factor.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            txtWinFactor.text = sb.ToString();
        }

        /// <summary>
        /// Clears the total and the own bet for a new round.
        /// </summary>
        public void ResetData()
        {
            ResetMyBet();
            UpdateTotalMoney(0);
        }
    }
}
