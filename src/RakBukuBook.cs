/*
 * Makes a shelf book that, on click, plays an FMOD event or else a clip, then passes itself and
 * its offset to the RakBukuManager.
 */
using UnityEngine;

public class RakBukuBook : MonoBehaviour
{
    [SerializeField] private RakBukuManager manager;
    [SerializeField] private AudioClip clip;
    [SerializeField] private Vector3 customPos;

    [FMODUnity.EventRef]
    [SerializeField] private string fmodSFX;

    private void OnMouseDown() {
        if (!string.IsNullOrEmpty(fmodSFX)) {
            FMODUnity.RuntimeManager.CreateInstance(fmodSFX).start();
        }
        else if (clip) {
            SoundManager.instance.PlaySFX(clip);
        }
        manager.InteractBook(gameObject, customPos);
    }
}
