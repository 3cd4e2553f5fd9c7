/*
 * Picks a target pattern at random from three fixed nine-value layouts, then serves the PressBlock
 * cells. Cells call ProcessBlock to flip neighbours by index and CheckAnswer after each press.
 * When every cell's Up matches the target, objectToAtivate is shown and the manager hides itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class PressBlockManager : MonoBehaviour
{
    public static PressBlockManager instance;

    [SerializeField] bool[] answer;

    [SerializeField] PressBlock[] blocks;

    [SerializeField] GameObject objectToAtivate;

    List<bool[]> possibleAnswer = new List<bool[]>();
    bool[] xAnswer = { true, false, true, false, true, false, true, false, true };
    bool[] uAnswer = { true, false, true, true, false, true, true, true, true };
    bool[] oAnswer = { true, true, true, true, false, true, true, true, true };

    // Start is called before the first frame update
    void Start()
    {
        possibleAnswer.Add(xAnswer);
        possibleAnswer.Add(uAnswer);
        possibleAnswer.Add(oAnswer);
        answer = possibleAnswer[Random.Range(0, possibleAnswer.Count)];



        instance = this;
    }
    public void ProcessBlock(int blockNum)
    {
        blocks[blockNum].ChangeState();
    }

    public void CheckAnswer()
    {
        bool yesAnswer = true;
        // Cells are compared with answer by position, so blocks must be ordered by numBlock and
        // hold at most nine entries.
        for (int i = 0; i < blocks.Length; i++)
        {
            if (blocks[i].Up != answer[i])
            {
                yesAnswer = false;
                break;
            }
        }

        if (yesAnswer == true)
        {
            Debug.Log("BERHASIL");
            objectToAtivate.SetActive(true);
            gameObject.SetActive(false);
        }

    }
}
