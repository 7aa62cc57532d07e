/*
 * Fills one session row in the Tai Xiu history: the session number, the names of the winning doors
 * and three dice faces.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Utilites;

namespace View.GamePlay.TaiXiu
{
    public class ItemTaiXiuHistory : MonoBehaviour
    {
        [SerializeField]
        Text txtSession;

        [SerializeField]
        Text[] txtDoorWin;

        [SerializeField]
        Image[] imgResult;

        void Awake() { }

        public void InitData(long session, byte[] doorwin, byte[] dices, Dictionary<byte, string> mapDoor)
        {
            // Session 123 is shown as "#123".
            txtSession.text = string.Format("#{0}", session);
            for (int i = 0 ; i < txtDoorWin.Length; i++)
            {
                txtDoorWin[i].text = string.Empty;
            }

            // Every byte in doorwin must be a key in mapDoor, and doorwin can be no longer than
            // txtDoorWin. Slots after the last winning door keep the blank set just above.
            for (int i = 0 ; i < doorwin.Length; i++)
            {
                txtDoorWin[i].text = mapDoor[doorwin[i]];
            }

            // Draws exactly three dice, so dices needs at least three values.
            for (int i = 0 ; i < 3; i++)
            {
                TaiXiuViewScript.Instance.GetAtlasDice(imgResult[i], dices[i]);
            }
        }
    }
}
