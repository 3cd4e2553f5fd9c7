/*
 * Trades one inventory item for another when the required item is dropped on this trigger. A drop
 * matches when the item's current sprite equals the required item's inventory image. On a match it
 * plays a clip, flips the linked objects, removes the used item and adds the reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InteractItemAutoGet : MonoBehaviour
{
    [SerializeField] private InventoryItem itemToUnlock;
    [SerializeField] private InventoryItem itemToGet;
    [SerializeField] private GameObject[] affectedObject;
    [SerializeField] private AudioClip sfx;

    public void InteractItem(InventoryItem item) {
        if (item.sr.sprite == itemToUnlock.inventoryImage) {
            if (sfx) SoundManager.instance.PlaySFX(sfx);
            foreach (var obj in affectedObject) {
                obj.SetActive(!obj.activeSelf);
            }
            InventoryManager.instance.RemoveItem(item.inventoryIndex);
            InventoryManager.instance.AddItem(itemToGet);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        InventoryItem item = collision.GetComponent<InventoryItem>();
        print("item " + transform.name + " " + item.sr.sprite.ToString());
        if (item.sr.sprite == itemToUnlock.inventoryImage) {
            StartCoroutine(InteractWait(item));
        }
    }

    IEnumerator InteractWait(InventoryItem item) {
        // Waits 0.01 seconds, so the trade runs in a later frame rather than inside the trigger
        // callback.
        yield return new WaitForSeconds(0.01f);
        InteractItem(item);
    }
}
