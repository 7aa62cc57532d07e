using System.Collections.Generic;
using System.Reflection;
using AppConfig;
using UnityEngine;

namespace CoUp.Modules.Sound
{
    /// <summary>
    /// Loads the clip of every ClientConfig.Sound.SoundId from Resources (the path in its
    /// StringValue) into MapSound and hands itself to ClientConfig.Sound, which plays the clips
    /// through AudioSources on this object. The first helper lives on across scenes; later copies
    /// remove themselves.
    /// </summary>
    public class SoundHelper : MonoBehaviour
    {
        private static SoundHelper instance;

        public Dictionary<ClientConfig.Sound.SoundId, AudioClip> MapSound { get; set; }

        void Awake()
        {
            if (instance != null && instance != this)
            {
                Destroy(gameObject);
                return;
            }
            instance = this;
            DontDestroyOnLoad(gameObject);

            MapSound = new Dictionary<ClientConfig.Sound.SoundId, AudioClip>();
            foreach (FieldInfo field in typeof(ClientConfig.Sound.SoundId).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                ClientConfig.StringValueAttribute path = field.GetCustomAttribute<ClientConfig.StringValueAttribute>();
                AudioClip clip = path == null ? null : Resources.Load<AudioClip>(path.Value);
                if (clip != null)
                {
                    MapSound[(ClientConfig.Sound.SoundId)field.GetValue(null)] = clip;
                }
            }
            ClientConfig.Sound.InitSound(this);
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
