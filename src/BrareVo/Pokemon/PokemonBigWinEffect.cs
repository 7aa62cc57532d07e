/*
 * Plays one creature's entrance. The image starts at the from point with zero scale and grows to
 * full size in 0.3 s while it slides to the to point in 0.3 s. It then shakes through sixteen 0.03
 * s hops around that point and settles on it, after which the particles turn on and the optional
 * callback runs. The whole move takes 0.3 + 16 × 0.03 = 0.78 s. The caller reads the other points
 * to place the title and the cash text for this creature. Hidden turns the particles off, puts the
 * image back at the start and deactivates the effect.
 */
using DG.Tweening;
using epic.common;
using System;
using UnityEngine;
using UnityEngine.UI;
namespace BrareVo.Pokemon
{
    public class PokemonBigWinEffect : MonoBehaviour
    {
        //Text
        public Transform pointTextCash;

        //Pokemon
        public Transform pointFromPokemon;
        public Transform pointToPokemon;
        public Transform pointTextBigWin;
        //particle
        public Transform tfParticles;
        //Pokemon Image
        public Image imgPokemon;
        public void PlayEffect(Action cb = null)
        {
            gameObject.SetActive(true);
            imgPokemon.transform.localPosition = pointFromPokemon.localPosition;
            imgPokemon.transform.localScale = Vector3.zero;
            // The offsets below are added to this target in local units, so each hop lands at most
            // 20 units off it along either axis.
            var pos = pointToPokemon.localPosition;
            // The particles stay off until the sequence completes, so they appear only once the
            // creature has landed.
            tfParticles.gameObject.SetActive(false);
            imgPokemon.transform.DOScale(Vector3.one, .3f);
            var sequence = DOTween.Sequence();
            sequence.Append(imgPokemon.transform.DOLocalMove(pos, .3f));
            sequence.Append(imgPokemon.transform.DOLocalMove(pos + new Vector3(-10, 10), .03f));
            sequence.Append(imgPokemon.transform.DOLocalMove(pos + new Vector3(10, 0), .03f));
            sequence.Append(imgPokemon.transform.DOLocalMove(pos + new Vector3(10, 10), .03f));
            sequence.Append(imgPokemon.transform.DOLocalMove(pos + new Vector3(-20, 0), .03f));
            sequence.Append(imgPokemon.transform.DOLocalMove(pos + new Vector3(-10, 10), .03f));
            sequence.Append(imgPokemon.transform.DOLocalMove(pos + new Vector3(-10, 10), .03f));
            sequence.Append(imgPokemon.transform.DOLocalMove(pos + new Vector3(10, 0), .03f));
            sequence.Append(imgPokemon.transform.DOLocalMove(pos + new Vector3(10, 10), .03f));
            sequence.Append(imgPokemon.transform.DOLocalMove(pos + new Vector3(-20, 0), .03f));
            sequence.Append(imgPokemon.transform.DOLocalMove(pos + new Vector3(-10, 10), .03f));
            sequence.Append(imgPokemon.transform.DOLocalMove(pos + new Vector3(-10, 10), .03f));
            sequence.Append(imgPokemon.transform.DOLocalMove(pos + new Vector3(10, 0), .03f));
            sequence.Append(imgPokemon.transform.DOLocalMove(pos + new Vector3(10, 10), .03f));
            sequence.Append(imgPokemon.transform.DOLocalMove(pos + new Vector3(-20, 0), .03f));
            sequence.Append(imgPokemon.transform.DOLocalMove(pos + new Vector3(-10, 10), .03f));
            // The last step returns exactly to the target, so the shake leaves no offset behind.
            sequence.Append(imgPokemon.transform.DOLocalMove(pos, .03f));
            sequence.OnComplete(() => {
                tfParticles.gameObject.SetActive(true);
                if (cb != null) cb();
            });
        }

        public void Hidden()
        {
            tfParticles.gameObject.SetActive(false);
            imgPokemon.transform.localPosition = pointFromPokemon.localPosition;
            gameObject.SetActive(false);
        }
    }
}
