/*
 * Counts clicked books. Each click hides the book and reveals the next scattered-book object in
 * order. After the last one, the inventory item appears at the final book's position plus that
 * book's offset.
 */
using UnityEngine;

public class RakBukuManager : MonoBehaviour
{
    [SerializeField] private GameObject InventoryToActivate;
    [SerializeField] private GameObject[] semburatBooks;
    int bookInteracted;

    public void InteractBook(GameObject loc, Vector3 customPos) {
        semburatBooks[bookInteracted].SetActive(true);
        loc.SetActive(false);
        bookInteracted++;
        if (CheckTotalBook()) {
            Vector3 newPos = loc.transform.position;
            newPos += customPos;
            InventoryToActivate.transform.position = newPos;
            InventoryToActivate.SetActive(true);
        }
    }

    private bool CheckTotalBook() {
        if (bookInteracted == semburatBooks.Length) return true;
        return false;
    }
}
