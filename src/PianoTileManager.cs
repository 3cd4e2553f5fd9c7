/*
 * Checks piano tile presses against an answer sequence. A matching press advances currentStrike
 * and any other press resets it to 0. Completing the sequence activates the unlock object and
 * restarts the count. Leaving view also resets progress.
 */
using UnityEngine;

public class PianoTileManager : MonoBehaviour
{
    [Range(1, 7)]
    [SerializeField] private int[] answer;
    public static PianoTileManager instance;
    [SerializeField] private GameObject objectToUnlock;
    [SerializeField] int currentStrike;

    void Start()
    {
        instance = this;
    }

    public void TilePressed(int tileNum) {
        if (tileNum == answer[currentStrike]) {
            currentStrike++;
        }
        else
            currentStrike = 0;
        if (currentStrike >= answer.Length) {
            Finish();
            currentStrike = 0;
            Debug.Log("BERHASIL");
        }
    }

    void Finish() {
        objectToUnlock.SetActive(true);
    }

    private void OnBecameInvisible() {
        currentStrike = 0;
    }
}
