/*
 * Makes a piano key that hides its sprite at once while pressed, reports its number to the
 * PianoTileManager singleton and plays its clip.
 */
using UnityEngine;
using DG.Tweening;

public class PianoTilePart : MonoBehaviour
{
    [SerializeField] private int tileNum;
    SpriteRenderer sr;

    [SerializeField] private AudioClip clip;

    private void Start() {
        sr = GetComponent<SpriteRenderer>();
    }

    private void OnMouseDown() {
        sr.DOFade(0, 0);
        PianoTileManager.instance.TilePressed(tileNum);
        SoundManager.instance.PlaySFX(clip);
    }

    private void OnMouseUp() {
        sr.DOFade(1, 0);
    }
}
