/*
 * One cell of a three-by-three grid numbered 0 to 8. A click flips this cell, flips its in-bounds
 * orthogonal neighbours through PressBlockManager, then has the manager compare the grid with the
 * answer. Sprite alpha follows Up and is set instantly.
 */
using DG.Tweening;
using UnityEngine;

public class PressBlock : MonoBehaviour
{
    [SerializeField] int numBlock;
    public bool Up;
    SpriteRenderer sr;
    [SerializeField] int grup;

    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        sr.DOFade(Up == false ? 0 : 1, 0);

        // grup is the 1-based row: 0–2 give 1, 3–5 give 2, 6–8 give 3, so numBlock 4 gives 2.
        if (numBlock >= 6)
        {
            grup = 3;
        }
        else if (numBlock >= 3)
        {
            grup = 2;
        }
        else
        {
            grup = 1;
        }
    }

    private void OnMouseDown()
    {
        Pressed();
    }

    public void ChangeState()
    {
        Up = !Up;
        if (Up == true)
        {
            sr.DOFade(1, 0);
        }
        else
        {
            sr.DOFade(0, 0);
        }
    }

    void CheckVertical()
    {
        if (numBlock + 3 < 9)
        {
            PressBlockManager.instance.ProcessBlock(numBlock + 3);
        }
        if (numBlock - 3 >= 0)
        {
            PressBlockManager.instance.ProcessBlock(numBlock - 3);
        }
    }
    void CheckHorizontal()
    {
        // Row bounds keep horizontal neighbours in the same row: numBlock 5 in row 2 flips 4,
        // which is at least 3, but not 6, which is above 5.
        if (numBlock + 1 <= 3 * grup - 1)
        {
            PressBlockManager.instance.ProcessBlock(numBlock + 1);
        }
        if (numBlock - 1 >= 3 * (grup - 1))
        {
            PressBlockManager.instance.ProcessBlock(numBlock - 1);
        }
    }
    void Pressed()
    {
        ChangeState();
        CheckHorizontal();
        CheckVertical();
        PressBlockManager.instance.CheckAnswer();
    }
}
