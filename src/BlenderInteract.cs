/*
 * Runs the blender action once. A click flips every linked object's active state and plays a clip,
 * but only after the plug has reported power, while the first linked object is active and before
 * the action has already run.
 */
using UnityEngine;

public class BlenderInteract : MonoBehaviour
{
    bool blenderOn;
    [SerializeField] private GameObject[] affectedObj;
    [SerializeField] private AudioClip clip;
    public static BlenderInteract instance;
    bool doneBlender;

    private void Start() {
        // Sets the static instance that BlenderColokan calls to pass in the plug state.
        instance = this;
    }

    private void OnMouseDown() {
        if (!blenderOn) return;
        if (!affectedObj[0].active) return;
        if (doneBlender) return;
        foreach (var obj in affectedObj) {
            obj.SetActive(!obj.activeSelf);
        }
        if (clip) {
            SoundManager.instance.PlaySFX(clip);
        }
        doneBlender = true;
    }

    public void SetColokan(bool yes) {
        blenderOn = yes;
    }
}
