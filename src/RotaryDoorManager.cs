/*
 * Holds the target face for each RotaryDoor and checks the doors in order after every turn. On a
 * full match it sets finished at once, which stops further door clicks, then after one second
 * shows objectToActivate and hides itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotaryDoorManager : MonoBehaviour
{
    [Range(0, 5)]
    [SerializeField] int[] answer;

    [SerializeField] RotaryDoor[] rotaryDoors;

    bool isRotating;
    bool finished;

    [SerializeField] GameObject objectToActivate;
    public static RotaryDoorManager instance;

    // Start is called before the first frame update
    void Start()
    {
        // Only the first manager keeps the static instance; a later one destroys its GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void SetRotate(bool yes)
    {
        isRotating = yes;
    }


    public void CheckAnswer()
    {
        bool yesAnswer = true;
        // answer needs at least as many entries as rotaryDoors.
        for (int i = 0; i < rotaryDoors.Length; i++)
        {
            if (rotaryDoors[i].GetCurrentFace() != answer[i])
            {
                yesAnswer = false;
                break;
            }
        }

        if (yesAnswer == true)
        {
            StartCoroutine(Success());
        }

    }

    public bool GetFinished()
    {
        return finished;
    }

    IEnumerator Success()
    {
        finished = true;
        yield return new WaitForSeconds(1);
        objectToActivate.SetActive(true);
        gameObject.SetActive(false);
        Debug.Log("BERHASIL");
    }
}
