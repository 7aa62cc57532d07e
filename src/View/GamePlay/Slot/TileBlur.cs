/*
 * Places the object vertically by index, either instantly at seq times height or by a 0.07 s
 * linear DOTween to a point 315 units lower.
 */
using UnityEngine;
using DG.Tweening;
namespace View.GamePlay.Slot
  {
public class TileBlur : MonoBehaviour
{
    public int idx;
    public float height = 105;

    private Transform tf;
    
	private void Awake () {
        tf = transform;
    }
	
    public void MoveTo(int seq)
    {
        tf.localPosition = Vector3.up * (seq * height);
    }
    
    public void TweenMoveTo(int seq)
    {
      transform.localPosition = tf.localPosition;
      // With the default height of 105, seq 3 gives -315 + 315 = 0.
      var target = Vector3.up * (-315 + seq * height);
      transform.DOLocalMoveY(target.y, 0.07f).SetEase(Ease.Linear);
    }
}
}
