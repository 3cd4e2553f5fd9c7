/*
 * Toggles a plug on each click. Each toggle swaps its sprite and plays an FMOD event, or the Unity
 * clip when no event is set. It then shows or hides linked objects and reports the new state to
 * the BlenderInteract singleton, which acts only while the plug is in. The plug starts out
 * unplugged.
 */
using UnityEngine;

public class BlenderColokan : MonoBehaviour
{
    [SerializeField] private Sprite colokanOn;
    [SerializeField] private Sprite colokanOff;
    [SerializeField] private GameObject[] affectedObj;
    private SpriteRenderer sr;
    bool isPluggedIn;

    [SerializeField] AudioClip sfxClip;

    [FMODUnity.EventRef]
    [SerializeField] private string fmodSFX;

    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        sr.sprite = isPluggedIn ? colokanOn : colokanOff;
    }

    private void OnMouseDown() {
        print("Clicked");
        isPluggedIn = !isPluggedIn;
        sr.sprite = isPluggedIn ? colokanOn : colokanOff;
        if (!string.IsNullOrEmpty(fmodSFX)) {
            FMODUnity.RuntimeManager.CreateInstance(fmodSFX).start();
        }
        else if (sfxClip) {
            SoundManager.instance.PlaySFX(sfxClip);
        }
        foreach (var obj in affectedObj) {
            obj.SetActive(isPluggedIn);
        }
        BlenderInteract.instance.SetColokan(isPluggedIn);
    }
}
