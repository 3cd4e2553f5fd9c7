using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwitchBlock_Manager : MonoBehaviour
{
    public static SwitchBlock_Manager instance;
    [SerializeField] SwitchBlock_Block[] blocks;
    [SerializeField] GameObject objectToUnlock;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    public void CheckAnswer()
    {
        // Solved only when every listed block is up.
        bool yesAnswer = true;
        for (int i = 0; i < blocks.Length; i++)
        {
            if (blocks[i].GetUp() != true)
            {
                yesAnswer = false;
                break;
            }
        }
        // A press before the two seconds are up cancels the pending win.
        StopAllCoroutines();
        if (yesAnswer == true)
        {
            // The next object appears two seconds later, then this manager disables itself.
            StartCoroutine(win());

        }
    }

    IEnumerator win()
    {
        yield return new WaitForSeconds(2);
        objectToUnlock.SetActive(true);
        gameObject.SetActive(false);
    }
}
