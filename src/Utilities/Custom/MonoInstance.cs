using UnityEngine;

namespace Utilities.Custom
{
    /// <summary>
    /// Global MonoBehaviour that code without an object of its own (controllers) runs coroutines
    /// on. Created on first use and kept across scene loads.
    /// </summary>
    public class MonoInstance : MonoBehaviour
    {
        private static MonoInstance instance;

        public static MonoInstance Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject("MonoInstance");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<MonoInstance>();
                }
                return instance;
            }
        }

        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
        }

        private void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
