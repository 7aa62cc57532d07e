/*
 * Displays one pickable ball that is either closed or opened to reveal a creature image or a cash
 * amount. IsOpen records the state so that a caller can ignore repeat picks.
 */
using DG.Tweening;
using epic.common;
using System;
using UnityEngine;
using UnityEngine.UI;
namespace BrareVo.Pokemon
{
    public class PokemonBall : MonoBehaviour
    {
        [SerializeField] Sprite sprNormal;
        [SerializeField] Sprite sprOpen;

        [SerializeField] Image img;
        [SerializeField] Image imgPokemon;
        [SerializeField] Text text;

        [NonSerialized]
        public bool IsOpen;
        public void Open(long cash, Sprite sprite)
        {
            img.sprite = sprOpen;
            // A sprite takes priority over cash: when a sprite is given, the amount is not shown
            // at all.
            if(sprite != null)
            {
                imgPokemon.sprite = sprite;
                imgPokemon.gameObject.SetActive(true);
                text.gameObject.SetActive(false);
                text.text = string.Empty;
            }
            else
            {
                imgPokemon.sprite = null;
                imgPokemon.gameObject.SetActive(false);
                text.gameObject.SetActive(true);
                text.text = "0";
                // With no sprite, the label counts up from 0 to cash over one second, so opening
                // with 5000 shows rising numbers that settle on the formatted 5000.
                DOTween.To((float money) => {
                    text.text = Utils.formatNumber(money);
                }, 0, cash, 1f);
            }
            IsOpen = true;
        }
        public void Close()
        {
            img.sprite = sprNormal;
            imgPokemon.gameObject.SetActive(false);
            text.gameObject.SetActive(false);
            text.text = string.Empty;
            imgPokemon.sprite = null;
            IsOpen = false;
        }
    }
}
