namespace BrareVo.CaoThap
{
    using System;

    using UnityEngine;

    /// <summary>
    /// Forwards the game panel's enable and disable to the listeners CaoThapScript attaches;
    /// either may be left null.
    /// </summary>
    public class CaoThapInGame : MonoBehaviour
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
