/*
 * Plays four named states on this object's Animator to show in-game banner text, and passes three
 * animation-event calls on to callbacks that callers register. Each Play method that is given an
 * action stores it in the matching field before starting its state. Passing null keeps the action
 * stored earlier. The underscore methods invoke the stored action only when one is set.
 */
using UnityEngine;
using System;

public class GreyhoundRacingInGameEffect : MonoBehaviour
{
    /// <summary>
    /// These are only replaced by a later non-null Play argument and are never cleared after they
    /// fire, so one callback can run on many plays.
    /// </summary>
    public System.Action onAnimatedStartBet;
    public System.Action onAnimatedBettingTimeEnd;
    public System.Action onAnimatedIsAboutInStart;
    public void _AnimatedStartBet()
    {
        if(onAnimatedStartBet != null)
        {
            onAnimatedStartBet();
        }
    }
    public void _AnimatedBettingTimeEnd()
    {
        if(onAnimatedBettingTimeEnd != null)
        {
            onAnimatedBettingTimeEnd();
        }
    }
    public void _AnimatedIsAboutInStart()
    {
        if (onAnimatedIsAboutInStart != null)
        {
            onAnimatedIsAboutInStart();
        }
    }
    
    public void PlayIdle()
    {
        this.GetComponent<Animator>().Play("TextInGameEffect_Idle");
    }
    public void PlayStartBet(System.Action action = null)
    {
        if (action != null)
        {
            onAnimatedStartBet = action;
        }
        this.GetComponent<Animator>().Play("TextInGameEffect_StartBet");
    }
    public void PlayBettingTimeEnd(System.Action action = null)
    {
        if (action != null)
        {
            onAnimatedBettingTimeEnd = action;
        }
        this.GetComponent<Animator>().Play("TextInGameEffect_BettingTimeEnd");
    }
    public void PlayIsAboutInStart(System.Action action = null)
    {
        if (action != null)
        {
            onAnimatedIsAboutInStart = action;
        }
        this.GetComponent<Animator>().Play("TextInGameEffect_IsAboutToStart");
    }
}
