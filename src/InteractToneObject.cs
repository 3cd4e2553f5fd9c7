/*
 * Shows a floating tone that fades in, wanders around its assigned slot and reports a click to the
 * cutscene singleton before it pops and destroys itself. Its collider stays off until the fade-in
 * ends. The clicked flag keeps it from reporting more than once, and EraseTone sets the same flag.
 */
using UnityEngine;
using DG.Tweening;

public class InteractToneObject : MonoBehaviour
{
    SpriteRenderer sr;
    public Transform parentPos;
    Sequence movement;
    Collider2D col;
    public int phase;
    bool clicked;

    private void Start() {
        col = GetComponent<Collider2D>();
        sr = GetComponent<SpriteRenderer>();
        col.enabled = false;

        sr.DOFade(1, 1.8f).SetEase(Ease.InExpo)
            .OnComplete(delegate {
                col.enabled = true;
            });

        NextPosition();
        NextRotation();
    }

    void NextPosition() {
        // Each move picks a point within 1 unit on x and -0.8 to +1 on y around the slot, at z
        // -0.8, and starts the next move when it completes.
        transform.DOMove(new Vector3(Random.Range(parentPos.position.x - 1, parentPos.position.x + 1), Random.Range(parentPos.position.y - 0.8f, parentPos.position.y + 1), -0.8f), 2).SetEase(Ease.Linear)
            .OnComplete(NextPosition);
    }

    void NextRotation() {
        // The rotation loop likewise chains itself, tilting to a random angle between -30 and 29
        // degrees each second.
        transform.DORotate(new Vector3(0, 0, Random.Range(-30, 30)), 1).SetEase(Ease.Linear)
            .OnComplete(NextRotation);
    }

    private void OnMouseDown() {
        if (clicked) return;
        clicked = true;
        // Pauses the tweens on this transform so the wander loops stop before the scale-out.
        transform.DOPause();
        movement.Kill();
        InteractToneCutscene.instance.ToneClicked(parentPos);
        transform.DOScale(1.5f, 0.15f).OnComplete(
            delegate {
                transform.DOScale(0f, 0.15f).OnComplete(delegate { Destroy(gameObject); });
            }
        );
    }

    public void EraseTone() {
        clicked = true;
        sr.DOFade(0, 1.8f).SetEase(Ease.InCubic).OnComplete(
            delegate { Destroy(gameObject); }
        );
    }
}
