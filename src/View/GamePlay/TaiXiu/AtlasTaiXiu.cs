/*
 * Maps Tai Xiu values to sprites set in the inspector: dice faces, chip denominations and
 * notification images. Each lookup indexes an array directly, so an index outside its array
 * throws.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace View.GamePlay.TaiXiu
{
    public class AtlasTaiXiu : MonoBehaviour
    {
        [SerializeField]
        Sprite[] sprDices;
        [SerializeField]
        Sprite[] sprChips;
        [SerializeField]
        Sprite[] sprNoty;

        /// <summary>
        /// Built in Awake, so GetSprChip called before Awake throws NullReferenceException.
        /// </summary>
        Dictionary<long, int> dictionaryChip;
        private void Awake()
        {
            dictionaryChip = new Dictionary<long, int>() { { 100, 0 }, { 500, 1 }, { 1000, 2 }, { 2000, 3 }, { 5000, 4 }, { 10000, 5 }, { 50000, 6 }, { 100000, 7 }, { 500000, 8 }, { 1000000, 9 }, { 5000000, 10 }, { 10000000, 11 },{ 50000000, 12} ,{1000000000,12 } };
        }

        public void GetSpriteDices(Image img, byte dice)
        {
            // The dice value itself is the index, so sprDices must be ordered by value: a die
            // showing 3 uses sprDices[3].
            img.sprite = sprDices[dice];
        }

        public Sprite GetSprChip(long chip)
        {
            // Only exact denominations match: 5000 gives sprChips[4], while 7000 has no key and
            // returns null.
            if (dictionaryChip.ContainsKey(chip))
            {
                return sprChips[dictionaryChip[chip]];  
            }
            return null;    
        }

        public Sprite GetSprNoty(int index)
        {
            return sprNoty[index];
        }
    }

}
