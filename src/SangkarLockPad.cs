/*
 * Tracks tiles entered through TilePressed against answer; a Finish call after a complete match
 * hides objectToDisable and shows objectToUnlock.
 */
using UnityEngine;

public class SangkarLockPad : MonoBehaviour
{
    [Range(0, 9)]
    [SerializeField] int[] answer;

    int currentStrike;

    public static SangkarLockPad instance;
    [SerializeField] GameObject[] objectToDisable;
    [SerializeField] GameObject[] objectToUnlock;

    public bool correctCombination;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    public void TilePressed(int tileNum)
    {
        // A wrong tile resets progress without restarting from that tile, so with answer 1,2,3 the
        // input 1,1,2,3 does not match.
        if (currentStrike < answer.Length && tileNum == answer[currentStrike])
        {
            currentStrike++;
        }
        else if (currentStrike >= answer.Length)
        {
            currentStrike = 0;
            correctCombination = false;
        }
        else
        {
            currentStrike = 0;
        }

        if (currentStrike == answer.Length)
        {
            correctCombination = true;
        }
    }

    public void Finish()
    {
        if (correctCombination == true)
        {
            foreach (var item in objectToDisable)
            {
                item.SetActive(false);
            }

            foreach (var item in objectToUnlock)
            {
                item.SetActive(true);
            }
        }
        else
        {
            currentStrike = 0;
        }
    }
}
