/*
 * Represents one three-cell reel column in either the 3x3 or the 2x3 grid, chosen by columType.
 * Init caches the three imgResult images, the Animator and the three Tile components.
 * ShowResultColumn sets the cell sprites through SlotAngryBirdViewScript, using GetSprite for
 * Slot33 and GetSprite2x3 otherwise. The show and hide methods play the animator state that
 * matches the column type. The win methods drive the individual tiles.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

namespace View.GamePlay.Slot
{
    public class SlotAngryBirdColumnResultView : MonoBehaviour
    {
        public ColumType columType;
        Tile[] tranItems;//33:0,1,2

        Image imgResult1, imgResult2, imgResult3;
        Animator _aimation;
        private void Awake()
        {
            Init();
        }

        void Init()
        {
            imgResult1 = transform.Find("Item_1/imgResult").GetComponent<Image>();
            imgResult2 = transform.Find("Item_2/imgResult").GetComponent<Image>();
            imgResult3 = transform.Find("Item_3/imgResult").GetComponent<Image>();
            _aimation = GetComponent<Animator>();
            tranItems = new Tile[3];
            tranItems[0] = transform.Find("Item_1").GetComponent<Tile>();
            tranItems[1] = transform.Find("Item_2").GetComponent<Tile>();
            tranItems[2] = transform.Find("Item_3").GetComponent<Tile>();
        }

        public void ShowResultColumn(int index1,int index2, int index3)
        {
            try
            {
                // Nothing changes when the shared SlotAngryBirdViewScript instance is absent, and
                // any exception while setting sprites is swallowed.
                if (SlotAngryBirdViewScript.Instance != null)
                {
                    // Any type other than Slot33 uses the 2x3 sprite set.
                    if (columType == ColumType.Slot33)
                    {
                        SlotAngryBirdViewScript.Instance.GetSprite(imgResult1, index1);
                        SlotAngryBirdViewScript.Instance.GetSprite(imgResult2, index2);
                        SlotAngryBirdViewScript.Instance.GetSprite(imgResult3, index3);
                    }
                    else
                    {
                        SlotAngryBirdViewScript.Instance.GetSprite2x3(imgResult1, index1);
                        SlotAngryBirdViewScript.Instance.GetSprite2x3(imgResult2, index2);
                        SlotAngryBirdViewScript.Instance.GetSprite2x3(imgResult3, index3);
                    }
                }
            }
            catch
            {
            }
        }

        public void HideResult()
        {
            // Only Slot33 and Slot2x have states; any other value plays nothing.
            switch (columType)
            {
                case ColumType.Slot33:
                    _aimation.Play("AnimShowHideResultColum",0,0);
                    break;
                case ColumType.Slot2x:
                    _aimation.Play("AnimShowHideResult2x3",0,0);
                    break;
            }
        }

        public void ShowAnimItemWin(int index)
        {
            // index 0 to 2 maps to Item_1 to Item_3; any other value throws.
            tranItems[index].ShowAnimWin();
        }

        public void StopAnimItemWin()
        {
            for (int i = 0; i < 3; i++)
            {
                // Returns all three tiles to idle, whichever ones were playing a win animation.
                tranItems[i].ShowAnimIDLE(); 
            }
        }

        public void ShowAnimationResult()
        {
            switch (columType)
            {
                case ColumType.Slot33:
                    _aimation.Play("AnimShowResultColum", 0, 0);
                    break;
                case ColumType.Slot2x:
                    _aimation.Play("AnimShowResultColum2x3", 0, 0);
                    break;
            }
        }
        public enum ColumType
        {
            Slot33,
            Slot2x,
        }
    }
}
