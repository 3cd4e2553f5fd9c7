/*
 * A block with an up/down flag that starts down; Switch flips the flag and shows the matching
 * sprite, and GetUp lets the manager read the flag.
 */
using UnityEngine;

public class SwitchBlock_Block : MonoBehaviour
{
    bool isUp;
    SpriteRenderer sr;
    [SerializeField] Sprite Up;
    [SerializeField] Sprite Down;

    public bool GetUp()
    {
        return isUp;
    }

    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        sr.sprite = Down;
    }

    public void Switch()
    {
        isUp = !isUp;
        if (isUp == true)
        {
            sr.sprite = Up;
        }
        else
        {
            sr.sprite = Down;
        }
    }
}
