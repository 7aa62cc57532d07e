/*
 * Plays an Animator-driven effect on demand: the animator is disabled in Awake until Run enables
 * it and starts playback. The other public methods destroy the object or play the clip, at volume
 * 0 when sound is off.
 */
using UnityEngine;

public class InGameEffect : MonoBehaviour
{
    [SerializeField] private AudioClip audioClip;

    private void Awake()
    {
        GetComponent<Animator>().enabled = false;
    }

    public void Run()
    {
        GetComponent<Animator>().enabled = true;
        GetComponent<Animator>().Play(0);
    }

    public void EndAnimationDestroyGameObject()
    {
        Destroy(gameObject);
    }

    public void PlaySound()
    {
        if (audioClip != null)
        {
            AudioSource.PlayClipAtPoint(audioClip, Vector3.zero, AppConfig.ClientConfig.Sound.ENABLE ? 1 : 0);
        }
    }
}
