using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// The bowl over the dice: lifting it shows the dice, lowering it covers them again.
/// </summary>
public class BauCuaPlateBowl : MonoBehaviour
{
    [SerializeField]
    Transform tfBowl;

    [SerializeField]
    float liftHeight = 220;

    Vector3 closedPosition;
    bool hasClosedPosition = false;
    Tween tweenBowl;

    /// <summary>
    /// Stops any lift or drop and leaves the bowl closed over the plate.
    /// </summary>
    public void PlayIdle()
    {
        Move(0, 0, null);
    }

    public void PlayOpen(Action onComplete)
    {
        Move(liftHeight, 0.5f, onComplete);
    }

    public void PlayClose(Action onComplete)
    {
        Move(0, 0.5f, onComplete);
    }

    /// <summary>
    /// Moves the bowl to height above its closed position over duration seconds, then calls
    /// onComplete. The closed position is the bowl's position at first use.
    /// </summary>
    void Move(float height, float duration, Action onComplete)
    {
        if (!hasClosedPosition)
        {
            closedPosition = tfBowl.localPosition;
            hasClosedPosition = true;
        }
        if (tweenBowl != null)
        {
            tweenBowl.Kill();
            tweenBowl = null;
        }
        Vector3 target = closedPosition + new Vector3(0, height, 0);
        if (duration <= 0)
        {
            tfBowl.localPosition = target;
            if (onComplete != null)
            {
                onComplete();
            }
            return;
        }
        tweenBowl = tfBowl.DOLocalMove(target, duration).SetEase(Ease.OutSine).OnComplete(() =>
            {
                tweenBowl = null;
                if (onComplete != null)
                {
                    onComplete();
                }
            });
    }
}
