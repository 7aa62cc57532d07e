using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Utilites;
using DG.Tweening;

namespace View.GamePlay.TaiXiu
{
    /// <summary>
    /// Shows one betting door. It holds the chips placed on it, shows the table total and the local
    /// player's own bet, and shows a highlight effect. It also runs the coroutines that move its
    /// chips either to the dealer or to the winning players.
    /// </summary>
    public class DoorBettingView : MonoBehaviour
    {
        public delegate void ClickDoor(int index);
        /// <summary>
        /// Assigned by DoorBettingManager.Awake; ClickBetting calls it with this door's position.
        /// </summary>
        public ClickDoor dlgClickDoor;

        [SerializeField]
        Text txtTotal;
        [SerializeField]
        Text txtMybet;

        public List<ChipPlayerInfo> listChipInDoor;

        /// <summary>
        /// The door's rect size, read once in Awake and used by GetPos.
        /// </summary>
        Vector2 size;
        Transform tranEffect;

        int pos=0;

        long mybet = 0;

        public int POS
        {
            set { pos = value; }
        }
        private void Awake()
        {
            listChipInDoor = new List<ChipPlayerInfo>();
            this.size = GetComponent<RectTransform>().sizeDelta;
            tranEffect = this.transform.Find("Effect");
            GetComponent<UIButtonHover>().onClick.AddListener(ClickBetting);
        }


        private void Start()
        {
        }

        public Vector2 GetPos()
        {
            // Random local point inset 20 px from each side and 35 px from the top and bottom. For
            // a 200×150 door, x falls in [-80, 80] and y in [-40, 40].
            Vector2 vec2 = new Vector2(Random.Range(-size.x / 2 + 20, size.x / 2 - 20), Random.Range(-size.y / 2 + 35, size.y / 2 - 35));
            return vec2;
        }

        public void UpdateTotalMoney(long money)
        {
            if (money <= 0)
            {
                this.txtTotal.text = string.Empty;
            }
            else
            {
                // Sets the total outright, while UpdateMyBet adds to a running sum.
                txtTotal.text = MoneyHelper.FormatRelativelyWithoutUnit(money);
            }
        }

        public void UpdateMyBet(long money)
        {
            // Accumulates: 500 and then 1000 shows "1500". A total of zero or less blanks the
            // text.
            mybet += money;
            if (mybet <= 0)
            {
                this.txtMybet.text = string.Empty;
            }
            else
            {
                txtMybet.text = MoneyHelper.FormatRelativelyWithoutUnit(mybet);
            }
        }

        /// <summary>
        /// Clears only the numbers and texts; chips in listChipInDoor stay where they are.
        /// </summary>
        public void ResetDataBet()
        {
            this.mybet = 0;
            this.txtTotal.text = string.Empty;
            this.txtMybet.text = string.Empty;
        }

        public IEnumerator GatherChipToDealer(Transform parrent)
        {
            // Count is read once, and the list is cleared only at the end, so each index stays
            // valid across the wait.
            int count = this.listChipInDoor.Count;
            ResetDataBet();
            for (int i = 0; i < count; i++)
            {
                if (this.listChipInDoor[i] != null)
                {
                    this.listChipInDoor[i].transform.SetParent(parrent);
                    // The tween is not yielded, so all chips move to the target's local origin
                    // together over 0.5 s.
                    this.listChipInDoor[i].transform.DOLocalMove(Vector3.zero, 0.5f).SetEase(Ease.Linear).WaitForCompletion();
                }
            }

            // The 1 s wait outlasts the 0.5 s tweens before the chips return to the pool.
            yield return new WaitForSecondsRealtime(1f);

            for (int i = 0; i < count; i++)
            {
                if (this.listChipInDoor[i] != null)
                {
                    Co.ObjectPool.Recycle(this.listChipInDoor[i].gameObject);
                }
            }
            yield return null;
            this.listChipInDoor.Clear();
        }

        public IEnumerator MoveChipToPlayerWin()
        {
            try
            {
                int count = this.listChipInDoor.Count;

                // A player found by OWNER gets the chip as a child, and a chip whose owner is not
                // found goes back to the pool.
                for (int i = 0; i < count; i++)
                {
                    string uname = this.listChipInDoor[i].OWNER;
                    Transform tranPlayer = TaiXiuViewScript.Instance.GetPlayer(uname);

                    if (tranPlayer == null)
                    {
                        if (this.listChipInDoor[i] != null)
                        {
                            Co.ObjectPool.Recycle(this.listChipInDoor[i].gameObject);
                        }
                    }
                    else
                        if (this.listChipInDoor[i] != null)
                        {
                            this.listChipInDoor[i].transform.SetParent(tranPlayer);
                            this.listChipInDoor[i].transform.DOLocalMove(Vector3.zero, 0.5f).SetEase(Ease.Linear).WaitForCompletion();
                        }
                }
            }
            catch { }
            // The wait sits outside the try because C# does not allow yield return inside a try
            // block that has a catch clause.
            ResetDataBet();
            yield return new WaitForSecondsRealtime(1f);

            // Clearing drops the references only; chips moved here stay parented under their
            // player.
            this.listChipInDoor.Clear();
        }

        public void ShowEffect(bool isShow)
        {
            this.tranEffect.gameObject.SetActive(isShow);
            // Hiding the effect also resets the bet numbers.
            if (!isShow)
            {
                ResetDataBet();
            }
        }

        public void ClickBetting()
        {
            if (dlgClickDoor != null)
            {
                dlgClickDoor(pos);
            }
        }
    }
}
