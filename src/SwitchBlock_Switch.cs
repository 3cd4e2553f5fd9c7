/*
 * A button that flips every linked block on click, alternates between the first two button
 * sprites, then asks SwitchBlock_Manager to check whether all blocks are up.
 */
using UnityEngine;

public class SwitchBlock_Switch : MonoBehaviour
{
    [SerializeField] SwitchBlock_Block[] blocks;

    SpriteRenderer sr;
    [SerializeField] Sprite[] button;
    int curSprite;



    // Start is called before the first frame update
    void Start()
    {
        curSprite = 0;
        sr = GetComponent<SpriteRenderer>();
        sr.sprite = button[curSprite];
    }

    private void OnMouseDown()
    {
        foreach (var item in blocks)
        {
            item.Switch();
        }

        curSprite++;
        curSprite %= 2;
        sr.sprite = button[curSprite];

        SwitchBlock_Manager.instance.CheckAnswer();
    }
}
