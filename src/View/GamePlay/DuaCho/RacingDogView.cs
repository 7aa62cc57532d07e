using UnityEngine;

namespace View.GamePlay.DuaCho
{
    /// <summary>
    /// Root script of the dog racing scene (DuaChoScene). Panels opened over it (the help panel)
    /// raise its canvas order and put it back with SetOrderSortCanvas.
    /// </summary>
    public class RacingDogView : MonoBehaviour
    {
        public static RacingDogView Instance;

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            if (Instance == this)
                Instance = null;
        }

        public void SetOrderSortCanvas(int order)
        {
            GetComponent<Canvas>().sortingOrder = order;
        }
    }
}
