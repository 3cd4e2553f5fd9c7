/*
 * Cycles through a sprite list with a sound on each click, except after the level is finished.
 * currentSprite starts at -1, so the first click shows sprites[0], and the modulo wraps back to 0
 * after the last sprite.
 */
using UnityEngine;

public class InteractibleSprite : MonoBehaviour
{
    [SerializeField]
    private Sprite[] sprites;
    SpriteRenderer sr;

    [SerializeField]
    private AudioClip sfx;
    [FMODUnity.EventRef]
    [SerializeField] private string fmodSFX;

    int currentSprite = -1;

    private void Start() {
        sr = GetComponent<SpriteRenderer>();
    }

    private void OnMouseDown() {
        if (GameData.instance.isLevelFinished) return;
        currentSprite++;
        currentSprite %= sprites.Length;
        if (!string.IsNullOrEmpty(fmodSFX)) {
            FMODUnity.RuntimeManager.CreateInstance(fmodSFX).start();
        }
        else if (sfx) {
            SoundManager.instance.PlaySFX(sfx);
        }
        sr.sprite = sprites[currentSprite];
    }
}
