/*
 * Relays Unity's enable and disable callbacks to two optional Action fields, so other code can
 * react when this object is shown or hidden; a null field is skipped.
 */
namespace BrareVo.MiniPoker
{
    using System;

    using UnityEngine;

    public class MiniPokerInGame : MonoBehaviour
    {
        public Action onEnableListener = null;
        public Action onDisableListener = null;

        #region Unity
        void OnEnable()
        {
            if (this.onEnableListener != null)
            {
                this.onEnableListener.Invoke();
            }
        }

        void OnDisable()
        {
            if (this.onDisableListener != null)
            {
                this.onDisableListener.Invoke();
            }
        }

        #endregion
    }
}
