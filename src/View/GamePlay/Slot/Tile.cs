/*
 * Caches the Animator in Awake and plays one of two named states on layer 0 from time 0, so each
 * call restarts the animation.
 */
using UnityEngine;
namespace View.GamePlay.Slot
{
public class Tile : MonoBehaviour {
  private Animator _animator;
  
  private void Awake(){
   _animator = GetComponent<Animator>();
  }
  
  public void ShowAnimWin(){
   _animator.Play("AnimWinItem", 0, 0);
  }   
  
  public void ShowAnimIDLE(){
   _animator.Play("AnimNomarlItem", 0, 0);
  }      
}
}
