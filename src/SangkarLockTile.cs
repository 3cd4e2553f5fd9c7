/*
 * A keypad tile that turns fully transparent while held, reports its tileNum to SangkarLockPad on
 * press, and turns opaque again on release.
 */
using DG.Tweening;
using UnityEngine;

public class SangkarLockTile : MonoBehaviour
{
    [SerializeField] int tileNum;
    SpriteRenderer sr;

    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    private void OnMouseDown()
    {
        sr.DOFade(0, 0);
        SangkarLockPad.instance.TilePressed(tileNum);
    }

    private void OnMouseUp()
    {
        sr.DOFade(1, 0);
    }
}
