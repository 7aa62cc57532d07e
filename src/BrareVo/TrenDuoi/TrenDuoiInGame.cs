/*
 * Passes Unity's enable and disable events for this object to two callbacks set by other code; if
 * a callback is null, nothing happens.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BrareVo.TrenDuoi
{
    public class TrenDuoiInGame : MonoBehaviour
    {
        public Action onEnableListener;
        public Action onDisableListener;

        private void OnEnable()
        {
            if (onEnableListener != null)
            {
                onEnableListener();
            }
        }

        private void OnDisable()
        {
            if (onDisableListener != null)
            {
                onDisableListener();
            }
        }
    }
}
