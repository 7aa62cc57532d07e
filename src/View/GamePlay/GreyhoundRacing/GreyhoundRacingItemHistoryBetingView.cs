/*
 * Fills one row of the betting history: the session number, the time, the dogs' finishing order,
 * the bet on each door, the total bet and the amount won. Label references are found by child name
 * in Awake. If the public InitData runs before that, it finds them at that point.
 */
using UnityEngine;
using UnityEngine.UI;

namespace View.GamePlay.GreyhoundRacing
{
    public class GreyhoundRacingItemHistoryBetingView : MonoBehaviour
    {
        private Text txtSession;
        private Text txtTime;
        private Text txtTotalBet;
        private Text txtWin;
        [SerializeField]
        private Transform[] sprDogs;

        [SerializeField]
        private Text[] txtBetDoor;

        int[] vector2;

        void Awake()
        {
            InitData();
        }

        void InitData()
        {
            txtSession = this.transform.Find("txtPhien").GetComponent<Text>();
            txtTime = this.transform.Find("txtTime").GetComponent<Text>();
            txtTotalBet = this.transform.Find("txtTotalBet").GetComponent<Text>();
            txtWin = this.transform.Find("txtWin").GetComponent<Text>();
            // These are the x offsets for the finishing places, 60 units apart. Entry i is where
            // the dog in place i is put.
            vector2 = new int[] { -90, -30, 30, 90, 150, 210 };
        }

        public void InitData(long session, string timer, byte[] dogs, long[] moneydoor, long moneywin)
        {
            // txtWin is found last, so null here means the lookups have not all run yet.
            if(txtWin == null)
                InitData();
            txtSession.text = string.Format("#{0}", session);
            txtTime.text = timer;
            Debug.Log("dogs: " + dogs.Length);
            // dogs[i] is an index into sprDogs, and i is that dog's place. For example, dogs = {3,
            // 0, ...} moves sprDogs[3] to x -90 and sprDogs[0] to x -30, both at y 2.
            for(int i = 0;i< dogs.Length;i++)
            {

                Vector2 oldV = new Vector2(vector2[i], 2);
                sprDogs[(int)dogs[i]].localPosition = oldV;
            }
            long total = 0;
            // Every door label is cleared first, so doors past the end of moneydoor stay blank.
            for(int i = 0; i < txtBetDoor.Length; i++)
            {
                txtBetDoor[i].text = string.Empty;
            }
            for(int i = 0;i< moneydoor.Length; i++)
            {
                // The total adds the raw amounts before any formatting, so bets of 100 and 250
                // show 350.
                total += moneydoor[i];
                txtBetDoor[i].text = Utilites.MoneyHelper.FormatNumberAbsolute(moneydoor[i]);
            }
            txtTotalBet.text = Utilites.MoneyHelper.FormatNumberAbsolute(total);
            txtWin.text = Utilites.MoneyHelper.FormatNumberAbsolute(moneywin);
        }
        
    }
}
