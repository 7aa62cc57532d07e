using System;
using UnityEngine;
using UnityEngine.UI;

namespace View.GamePlay.GreyhoundRacing
{
    /// <summary>
    /// The racing screen's sprites: each dog (by dog id), each dog's podium picture, and the chips
    /// by value (sprChips[i] draws chipValues[i]).
    /// </summary>
    public class AtlasGreyhoundRacing : MonoBehaviour
    {
        [SerializeField]
        Sprite[] sprDogs;
        [SerializeField]
        Sprite[] sprTopDogs;
        [SerializeField]
        Sprite[] sprChips;

        static readonly long[] chipValues = { 100, 500, 1000, 2000, 5000, 10000, 50000, 100000, 500000, 1000000, 5000000, 10000000, 50000000, 1000000000 };

        /// <summary>
        /// The sprite of a chip value; null for a value without a chip.
        /// </summary>
        public Sprite GetSprChip(long value)
        {
            int index = Array.IndexOf(chipValues, value);
            return index >= 0 && index < sprChips.Length ? sprChips[index] : null;
        }

        public void GetDog(Image image, int dogId)
        {
            image.sprite = dogId >= 0 && dogId < sprDogs.Length ? sprDogs[dogId] : null;
        }

        public void GetSprTopDog(Image image, int dogId)
        {
            image.sprite = dogId >= 0 && dogId < sprTopDogs.Length ? sprTopDogs[dogId] : null;
        }
    }
}
