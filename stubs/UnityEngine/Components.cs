// Stand-in for the Unity engine (Animator and its clip events, AudioSource, CanvasGroup, Canvas, Camera, ParticleSystem): not the real engine.
using System;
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
        public void Play(string stateName, int layer, float normalizedTime)
        {
            this.stateName = stateName;
            stateHash = stateName == null ? 0 : stateName.GetHashCode();
            if (stateName != null && isActiveAndEnabled) Clips.Play(gameObject.ExistingComponent<MonoBehaviour>(), stateName);
        }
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

namespace UnityEngine
{
    /// <summary>
    /// Animation-clip events: a table line "clip KEY: SECONDS METHOD, ..." (KEY = an Animator state played, or the full
    /// name of a script whose object is enabled, i.e. its default clip) calls METHOD on the object's scripts that many
    /// seconds later, as the clip's event would. The call is dropped when the object is disabled first.
    /// </summary>
    internal static class Clips
    {
        internal static void Play(MonoBehaviour host, string key)
        {
            Assets.Entry e = host == null ? null : Assets.Find("clip", key);
            if (e == null) return;
            foreach (string clipEvent in e.types)
            {
                string[] parts = clipEvent.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                host.StartCoroutine(Call(host.gameObject, float.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture), parts[1]));
            }
        }

        static System.Collections.IEnumerator Call(GameObject go, float seconds, string method)
        {
            yield return new WaitForSeconds(seconds);
            foreach (MonoBehaviour b in go.components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c))
            {
                System.Reflection.MethodInfo m = b.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { m.Invoke(b, null); }
                catch (System.Reflection.TargetInvocationException ex) { EngineLoop.ReportException(ex.InnerException ?? ex, b); }
            }
        }
    }
}
