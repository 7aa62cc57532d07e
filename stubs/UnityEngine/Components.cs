// Stand-in for the Unity engine (Animator, AudioSource, CanvasGroup, Canvas, Camera, ParticleSystem): not the real engine.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Holds the state it is told to play and its parameters; no animation runs.</summary>
    public class Animator : Behaviour
    {
        internal string stateName;
        internal int stateHash;
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public float speed { get; set; } = 1f;

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { this.stateName = stateName; stateHash = stateName == null ? 0 : stateName.GetHashCode(); }
        public void Play(int stateNameHash) { stateName = null; stateHash = stateNameHash; }
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    /// <summary>Holds clip/volume/loop and a playing flag; no sound is made.</summary>
    public class AudioSource : Behaviour
    {
        internal bool playing;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;

        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor { get; set; } = 1f;
        public int sortingOrder { get; set; }
    }

    /// <summary>Renders nothing; the target texture is kept.</summary>
    public class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }
        public void Render() { }
    }

    public class ParticleSystem : Component
    {
        internal bool playing;
        public void Play() { playing = true; }
    }
}
