/*
 * Plays named text animation states on the attached Animator and keeps one optional callback for
 * each of the start-bet, open-bowl and about-to-start effects. The public underscore methods
 * invoke the matching stored callback if one is set, so whatever calls them decides when the
 * callback fires.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class BauCuaTextInGameEffect : MonoBehaviour {

	public Action onAnimatedStartBet;
	public Action onAnimatedOpenBowl;
	public Action onAnimatedIsAboutInStart;

	public void _AnimatedStartBet(){
		if (onAnimatedStartBet != null) {
			onAnimatedStartBet ();
		}
	}

	public void _AnimatedOpenBowl(){
		if (onAnimatedOpenBowl != null) {
			onAnimatedOpenBowl ();
		}
	}

	public void _AnimatedIsAboutInStart(){
		if (onAnimatedIsAboutInStart != null) {
			onAnimatedIsAboutInStart ();
		}
	}

	public void PlayIdle(){
		GetComponent<Animator> ().Play ("TextInGameEffect_Idle");
	}

	/// <summary>
	/// A null action keeps the earlier callback, so playing again without an action fires the
	/// callback set before.
	/// </summary>
	public void PlayStartBet(Action action = null){
		if (action != null) {
			this.onAnimatedStartBet = action;
		}
		GetComponent<Animator> ().Play ("TextInGameEffect_StartBet");
	}

	public void PlayOpenBowl(Action action = null){
		if (action != null) {
			this.onAnimatedOpenBowl = action;
		}
		GetComponent<Animator> ().Play ("TextInGameEffect_OpenBowl");
	}

	public void PlayIsAboutInStart(Action action = null){
		if (action != null) {
			this.onAnimatedIsAboutInStart = action;
		}
		GetComponent<Animator> ().Play ("TextInGameEffect_IsAboutToStart");
	}

}
