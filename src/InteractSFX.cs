/*
 * Plays a sound on click, using the FMOD event path when one is set and the Unity clip otherwise.
 */
using UnityEngine;

public class InteractSFX : MonoBehaviour
{
    [SerializeField] private AudioClip clip;

    [FMODUnity.EventRef]
    [SerializeField] private string sfx;

    private void OnMouseDown() {
        if (!string.IsNullOrEmpty(sfx)) {
            FMODUnity.RuntimeManager.CreateInstance(sfx).start();
        }
        else if (clip) {
            SoundManager.instance.PlaySFX(clip);
        }
    }
}
