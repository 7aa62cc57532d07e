/*
 * Lets an animated object report its end: _AnimEnded calls onEnded when one is set.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TrenDuoiAnimateListener : MonoBehaviour
{
    public Action onEnded;

    public void _AnimEnded()
    {
        if (onEnded != null)
        {
            onEnded();
        }
    }
}
