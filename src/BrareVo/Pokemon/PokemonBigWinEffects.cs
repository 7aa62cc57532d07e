/*
 * Runs the full big-win celebration. It picks one creature effect from the current bet and the
 * requested creature, then shows one of three title banners and plays the creature's entrance.
 * After that it drops the banner into place and counts the win up in a cash label, then hides
 * everything after a pause and calls back. The chosen effect supplies the positions for the banner
 * and the cash label, so each list must hold an effect for all five creatures. Only one banner is
 * visible at a time, because all three are hidden at the start of each Show.
 */
using DG.Tweening;
using epic.common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace BrareVo.Pokemon
{
    public class PokemonBigWinEffects : MonoBehaviour
    {
        /// <summary>
        /// Each value maps, by its order, to an index 0–4 in whichever effect list the bet selects.
        /// </summary>
        public enum EPokemonEffect
        {
            PKM1,
            PKM2,
            PKM3,
            PKM4,
            PKM5,
        }
        public enum EBigWinType
        {
            JACKPOT,
            MEGAWIN,
            BIGWIN
        }
        [SerializeField] Transform backgroundColor;

        [SerializeField] Text textCash;
        [SerializeField] Transform tfTextBigWin;
        [SerializeField] Transform tfTextMegaWin;
        [SerializeField] Transform tfTextJackpot;

        [SerializeField] List<PokemonBigWinEffect> pokemonBigWinEffectsLv1;
        [SerializeField] List<PokemonBigWinEffect> pokemonBigWinEffectsLv2;
        [SerializeField] List<PokemonBigWinEffect> pokemonBigWinEffectsLv3;

        long winCash;
        public void Show(EPokemonEffect ePokemonEffect, EBigWinType bigWinType, long winCash, Action finished = null)
        {
            tfTextBigWin.gameObject.SetActive(false);
            tfTextJackpot.gameObject.SetActive(false);
            tfTextMegaWin.gameObject.SetActive(false);
            backgroundColor.gameObject.SetActive(true);
            this.winCash = winCash;
            PokemonBigWinEffect pokemonEffect = null;
            // A bet of 100 uses the first list, 1000 uses the second and any other value uses the
            // third. For example, a bet of 1000 with PKM3 picks pokemonBigWinEffectsLv2[2].
            switch (PokemonScript.staticBet)
            {
                case 100:
                    switch (ePokemonEffect)
                    {
                        case EPokemonEffect.PKM1: pokemonEffect = pokemonBigWinEffectsLv1[0]; break;
                        case EPokemonEffect.PKM2: pokemonEffect = pokemonBigWinEffectsLv1[1]; break;
                        case EPokemonEffect.PKM3: pokemonEffect = pokemonBigWinEffectsLv1[2]; break;
                        case EPokemonEffect.PKM4: pokemonEffect = pokemonBigWinEffectsLv1[3]; break;
                        case EPokemonEffect.PKM5: pokemonEffect = pokemonBigWinEffectsLv1[4]; break;
                        default: break;
                    }
                    break;
                case 1000:
                    switch (ePokemonEffect)
                    {
                        case EPokemonEffect.PKM1: pokemonEffect = pokemonBigWinEffectsLv2[0]; break;
                        case EPokemonEffect.PKM2: pokemonEffect = pokemonBigWinEffectsLv2[1]; break;
                        case EPokemonEffect.PKM3: pokemonEffect = pokemonBigWinEffectsLv2[2]; break;
                        case EPokemonEffect.PKM4: pokemonEffect = pokemonBigWinEffectsLv2[3]; break;
                        case EPokemonEffect.PKM5: pokemonEffect = pokemonBigWinEffectsLv2[4]; break;
                        default: break;
                    }
                    break;
                default:
                    switch (ePokemonEffect)
                    {
                        case EPokemonEffect.PKM1: pokemonEffect = pokemonBigWinEffectsLv3[0]; break;
                        case EPokemonEffect.PKM2: pokemonEffect = pokemonBigWinEffectsLv3[1]; break;
                        case EPokemonEffect.PKM3: pokemonEffect = pokemonBigWinEffectsLv3[2]; break;
                        case EPokemonEffect.PKM4: pokemonEffect = pokemonBigWinEffectsLv3[3]; break;
                        case EPokemonEffect.PKM5: pokemonEffect = pokemonBigWinEffectsLv3[4]; break;
                        default: break;
                    }
                    break;
            }
            Transform tfBigWin = null;
            switch (bigWinType) {
                case EBigWinType.JACKPOT: tfBigWin = tfTextJackpot;break;
                case EBigWinType.MEGAWIN: tfBigWin = tfTextMegaWin; break;
                // BIGWIN and any other value fall back to the big-win banner.
                default:tfBigWin = tfTextBigWin; break;
            }
            tfBigWin.gameObject.SetActive(true);
            // The banner starts at the effect's title x but at a fixed height of 409. It drops to
            // the effect's own title height once the entrance finishes.
            tfBigWin.transform.localPosition = new Vector3(pokemonEffect.pointTextBigWin.localPosition.x, 409);

            pokemonEffect.PlayEffect(() => {
                tfBigWin.DOLocalMoveY(pokemonEffect.pointTextBigWin.localPosition.y, .5f).SetEase(Ease.OutBack);
                textCash.transform.parent.gameObject.SetActive(true);
                long startValue = 0;
                // Counts a long from 0 to the win over 1.2 s and writes the formatted value on
                // each update. The final text is set again on completion, so the label ends on the
                // exact amount.
                DOTween.To(() => startValue, (long x) => startValue = x, winCash, 1.2f)
                    .OnUpdate(() =>
                    {
                        textCash.text = Utils.formatNumber(startValue);
                    })
                    .OnComplete(() =>
                    {
                        textCash.text = Utils.formatNumber(winCash);
                        var sequence = DOTween.Sequence();
                        // An empty sequence with a 3 s delay acts as a timer. About 0.78 + 1.2 + 3
                        // s after Show, everything is hidden, the effect is reset and finished is
                        // called.
                        sequence.SetDelay(3);
                        sequence.OnComplete(() =>
                        {
                            textCash.transform.parent.gameObject.SetActive(false);
                            backgroundColor.gameObject.SetActive(false);
                            tfBigWin.gameObject.SetActive(false);
                            pokemonEffect.Hidden();
                            if (finished != null) finished();
                        });
                    });
            });
            // The cash label's parent is activated only in the completion callback, which runs
            // later, so the label is already in position when it appears.
            textCash.transform.parent.localPosition = pokemonEffect.pointTextCash.localPosition;
        }
    }
}
