using UnityEngine;

/// <summary>
/// An inventory slot that the player drags onto scene objects, or an item's definition:
/// sr shows the item the slot holds, inventoryImage is how an item looks in the inventory.
/// </summary>
public class InventoryItem : MonoBehaviour
{
    public SpriteRenderer sr;
    public int inventoryIndex;
    public Sprite inventoryImage;

    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
    }
}
