/*
 * Feeds a matching dropped inventory item into an InventoryVariable step counter. Each match adds
 * one step, activates the linked objects and may play a clip. It then hides this object when
 * destroyFinished is set and removes the item. A drop matches when the item's sprite equals the
 * required item's image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InvenVarAdder : MonoBehaviour
{
    [SerializeField] private InventoryVariable script;
    [SerializeField] private InventoryItem requiredItem;
    [SerializeField] private GameObject[] objectToActivate;
    [SerializeField] private AudioClip clip;
    [SerializeField] private bool destroyFinished = true;

    public void Interact(InventoryItem item) {
        if (item.sr.sprite == requiredItem.inventoryImage) {
            script.AddVariable();
            foreach (var obj in objectToActivate) {
                obj.SetActive(true);
            }
            if (clip) {
                // The clip is skipped only when this step finished the counter and the counter has
                // its own sfx, so only the counter's sound plays on the final step.
                if (script.IsVariableFinished() && !script.sfx) {
                    SoundManager.instance.PlaySFX(clip);
                }
                else if (!script.IsVariableFinished()) {
                    SoundManager.instance.PlaySFX(clip);
                }
            }
            // With destroyFinished true, which is the default, this adder deactivates after one
            // use.
            gameObject.SetActive(!destroyFinished);
            InventoryManager.instance.RemoveItem(item.inventoryIndex);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        InventoryItem item = collision.GetComponent<InventoryItem>();
        print("item " + transform.name + " " + item.sr.sprite.ToString());
        if (item.sr.sprite == requiredItem.inventoryImage) {
            StartCoroutine(InteractWait(item));
        }
    }

    IEnumerator InteractWait(InventoryItem item) {
        // The 0.01 second wait runs Interact in a later frame instead of inside the trigger
        // callback.
        yield return new WaitForSeconds(0.01f);
        Interact(item);
    }
}
