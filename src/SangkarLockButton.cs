/*
 * Clicking it asks SangkarLockPad to check the entered tile sequence.
 */
using UnityEngine;

public class SangkarLockButton : MonoBehaviour
{
    private void OnMouseDown()
    {
        SangkarLockPad.instance.Finish();
    }
}
