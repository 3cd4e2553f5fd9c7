using UnityEngine;

public class InventoryManager : MonoBehaviour
{
    public static InventoryManager instance;
    [SerializeField] private InventoryItem[] slots;

    void Awake()
    {
        instance = this;
        // Each slot keeps its own index, which RemoveItem takes back.
        for (int i = 0; i < slots.Length; i++) {
            slots[i].inventoryIndex = i;
        }
    }

    /// <summary>
    /// Shows the item's inventory image in the first empty slot.
    /// </summary>
    public void AddItem(InventoryItem item) {
        foreach (var slot in slots) {
            if (!slot.sr.sprite) {
                slot.sr.sprite = item.inventoryImage;
                return;
            }
        }
    }

    public void RemoveItem(int index) {
        slots[index].sr.sprite = null;
    }
}
