/*
 * Shows a free-spin banner with the count as text, for example "x5" for 5, and activates it. When
 * _AnimShowEnded is called, it runs the stored callback and then hides the banner.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BrareVo.Pokemon
{
    public class PokemonFreeSpin : MonoBehaviour
    {
        [SerializeField]
        private Text textNumberFreeSpin;

        private Action cbShowEnded;

        public void Show(int numberFreeSpin, Action cbShowEnded = null)
        {
            textNumberFreeSpin.text = string.Format("x{0}", numberFreeSpin);
            gameObject.SetActive(true);
            this.cbShowEnded = cbShowEnded;
        }


        public void _AnimShowEnded()
        {
            if(cbShowEnded != null)
            {
                cbShowEnded();
            }
            // The callback runs before the banner is hidden.
            gameObject.SetActive(false);
        }

    }

}
