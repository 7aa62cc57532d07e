/*
 * Holds sprite references for a slot game's reels and control buttons. The two GetSprite methods
 * assign a sprite to an Image by index and leave the Image unchanged when the index is outside the
 * array.
 */
using UnityEngine;
using UnityEngine.UI;

namespace View.GamePlay.Slot
{
    public class AtlasSlotAngryBird : MonoBehaviour
    {
        public Sprite[] sprites;
        public Sprite[] sprites2X3;

        //More
        public Sprite sprStopSpeed;
        public Sprite sprSpeedUp;
        public Sprite sprAuto;
        public Sprite sprStopAuto;
        public Sprite sprTrialPlay;
        public Sprite sprStopTrial;
        public Sprite sprEnableMusic;
        public Sprite sprDisableMusic;
        public Sprite sprEnableSound;
        public Sprite sprDisableSound;

        /// <summary>
        /// Out-of-range indices, including negative ones, are ignored rather than throwing.
        /// </summary>
        public void GetSprite(int index, Image img)
        {
            if (index < 0 || index >= sprites.Length)
            {
                return;
            }
            img.sprite = this.sprites[index];
        }
        /// <summary>
        /// Same bounds rule as GetSprite, applied to the sprites2X3 array.
        /// </summary>
        public void GetSprite2X3(int index, Image img)
        {
            if (index < 0 || index >= sprites2X3.Length)
            {
                return;
            }
            img.sprite = this.sprites2X3[index];
        }
    }
}
