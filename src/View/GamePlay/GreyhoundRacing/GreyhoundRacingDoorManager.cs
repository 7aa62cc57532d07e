/*
 * Numbers six serialized door betting views by their array index when Awake runs. Each view's
 * click is passed to the shared racing view as a betting request.
 */
using UnityEngine;
using Utilites;
using Utilites;

namespace View.GamePlay.GreyhoundRacing
{
    public class GreyhoundRacingDoorManager : MonoBehaviour
    {
        [SerializeField]
        private GreyhoundRacingDoorBettingView[] racingDogDoorBettingViews;

        void Awake()
        {
            // This needs at least six serialized views, and each view's POS equals its array
            // index.
            for(int i = 0;i< 6;i++)
            {
                racingDogDoorBettingViews[i].POS = i;
                racingDogDoorBettingViews[i].dlgClickDoor = DoorBettingClick;
            }
        }

        public GreyhoundRacingDoorBettingView GetDoorBetByPos(int pos)
        {
            // An out-of-range position returns null instead of throwing, so callers must check the
            // result.
            if(pos < 0 || pos >= racingDogDoorBettingViews.Length)
                return null;
            return racingDogDoorBettingViews[pos];
        }

        public void DoorBettingClick(int index)
        {
            // A click is ignored when no racing view instance exists.
            if(GreyhoundRacingView.Instance != null)
            GreyhoundRacingView.Instance.RequestBetting(index);
        }
        public void ResetDataDoorBet()
        {
            for(int i = 0; i < 6; i++)
            {
                racingDogDoorBettingViews[i].ResetData();
            }
        }
    }
}
