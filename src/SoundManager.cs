using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    AudioSource source;

    void Awake()
    {
        instance = this;
        source = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Plays the clip once on this object's AudioSource.
    /// </summary>
    public void PlaySFX(AudioClip clip) {
        source.PlayOneShot(clip);
    }
}
