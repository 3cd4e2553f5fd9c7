/*
 * Uses up a matching inventory item dropped on this trigger to change the scene. A match flips
 * every linked object's active state and plays an FMOD event, or the Unity clip when no event is
 * set. It then removes the item and hides this object when destroyFinished is set. A drop matches
 * when the item's sprite equals the required item's image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InteractItemEnvironment : MonoBehaviour
{
    [SerializeField] private InventoryItem itemToUnlock;
    [SerializeField] private GameObject[] affectedObject;

    [SerializeField] private AudioClip sfx;
    [FMODUnity.EventRef]
    [SerializeField]
    private string fmodSFX;

    [SerializeField] private bool destroyFinished = true;

    public void InteractItem(InventoryItem item) {
        if (item.sr.sprite == itemToUnlock.inventoryImage) {
            foreach (var obj in affectedObject) {
                obj.SetActive(!obj.activeSelf);
            }
            if (!string.IsNullOrEmpty(fmodSFX)) {
                FMODUnity.RuntimeManager.CreateInstance(fmodSFX).start();
            }
            else if (sfx) {
                SoundManager.instance.PlaySFX(sfx);
            }
            InventoryManager.instance.RemoveItem(item.inventoryIndex);
            // With destroyFinished true, which is the default, the object deactivates; false
            // leaves it active.
            gameObject.SetActive(!destroyFinished);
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
        // The 0.01 second wait moves the interaction out of the trigger callback and into a later
        // frame.
        yield return new WaitForSeconds(0.01f);
        InteractItem(item);
    }
}
