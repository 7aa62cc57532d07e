/*
 * Shows a win panel whose steps are driven from outside. Show stores the amount and an optional
 * callback and activates the panel. _AnimShowText counts the label from 0 to that amount over one
 * second, so it relies on Show having set the amount first. _AnimEnded runs the callback once,
 * then clears the state and hides everything.
 */
using DG.Tweening;
using epic.common;
using System;
using UnityEngine;
using UnityEngine.UI;
namespace BrareVo.Pokemon
{
    public class PokemonBigWin : MonoBehaviour
    {
        [SerializeField] Text textCash;

        long winCash;
        Action finished;
        public void Show(long winCash, Action finished = null)
        {
            this.winCash = winCash;
            this.finished = finished;
            gameObject.SetActive(true);
        }
        public void _AnimShowText()
        {
            textCash.gameObject.SetActive(true);
            DOTween.To((float money) => { textCash.text = Utils.formatNumber(money); }, 0, winCash, 1f);
        }
        public void _AnimEnded()
        {
            if (finished != null)
            {
                finished();
                finished = null;
            }
            Hidden();
        }
        void Hidden()
        {
            winCash = 0;
            finished = null;
            textCash.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}
