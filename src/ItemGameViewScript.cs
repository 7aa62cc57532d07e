/*
 * Fills five reel rows with sprites for the chosen theme and starts their spin animations one
 * after another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ItemGameViewScript : MonoBehaviour {
	public enum TypeSpin{
		ANGRYBIRD,
		POKEMON,
	}
	[SerializeField]
	private Sprite[] sprAngryBird;
	[SerializeField]
	private Sprite[] sprPokermon;
	[SerializeField]
	private RowGameSpin[] rowGameSpin;
	public TypeSpin typeSpin;
	public void InitSpin ()
	{
		switch (typeSpin) {
		case TypeSpin.ANGRYBIRD:
			// Rows 0 to 2 get sprites 0 to 4, and rows 3 and 4 get sprites 5 to 8. So sprAngryBird
			// needs at least nine entries and rowGameSpin at least five.
			Sprite[] sprEnd = new Sprite[] {sprAngryBird[5], sprAngryBird[6], sprAngryBird[7], sprAngryBird[8] };
			Sprite[] lstSrpite = new Sprite[] { sprAngryBird[0], sprAngryBird[1], sprAngryBird[2], sprAngryBird[3], sprAngryBird[4] };
			for (int i = 0; i < 5; i++) {
				if (i < 3) {
					rowGameSpin [i].SetSprite (lstSrpite);
				} else {
					rowGameSpin [i].SetSprite (sprEnd);
				}
			}
			StartCoroutine (IePlayAngryBird ());
			break;
		// Any value other than ANGRYBIRD, including POKEMON, takes this branch.
		default:
			for (int i = 0; i < 5; i++) {
				rowGameSpin [i].SetSprite (sprPokermon);
			}
			StartCoroutine (IePlayPokerMon ());
			break;
		}
	}

	private IEnumerator IePlayAngryBird ()
	{
		for (int i = 0; i < 3; i++) {
			// Playing with normalized time 0 restarts the clip on layer 0. Waiting for the end of
			// each frame staggers the rows by one frame, and the half-second pause separates the
			// first three rows from the last two.
			rowGameSpin [i].GetComponent<Animator> ().Play ("AnimSpin", 0, 0);
			yield return new WaitForEndOfFrame ();
		}
		yield return new WaitForSeconds(.5f);
		for (int i = 3; i < 5; i++) {
			rowGameSpin [i].GetComponent<Animator> ().Play ("AnimSpin", 0, 0);
			yield return new WaitForEndOfFrame ();
		}
	}

	private IEnumerator IePlayPokerMon ()
	{
		for (int i = 0; i < 5; i++) {
			rowGameSpin [i].GetComponent<Animator> ().Play ("AnimSpin", 0, 0);
			yield return new WaitForEndOfFrame ();
		}
		yield return null;
	}
}
