/*
 * Each click flips an open flag, shows only the first water object while open, and swaps the
 * sprite between the two keranSprite entries.
 */
using UnityEngine;

public class Kran : MonoBehaviour
{
    SpriteRenderer sr;
    [SerializeField] Sprite[] keranSprite;
    [SerializeField] GameObject[] water;

    bool isOpen;

    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    private void OnMouseDown()
    {
        isOpen = !isOpen;
        // Every water object is hidden first, so at most the first one stays visible.
        foreach (var item in water)
        {
            item.SetActive(false);
        }
        water[0].SetActive(isOpen);
        sr.sprite = isOpen == false ? keranSprite[1] : keranSprite[0];
    }
}
