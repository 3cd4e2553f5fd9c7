/*
 * Spins a fan until Switch turns it off. Turning it off zeroes its rotation, mutes its audio and
 * enables a collider so an item can be taken. Switching back on restores the volume and disables
 * that collider.
 */
using UnityEngine;

public class ExofanBehaviour : MonoBehaviour
{
    bool isTurnedOff;
    [SerializeField] private Collider2D itemToGet;
    [SerializeField] private float degree;
    [SerializeField] AudioSource source;

    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();  
    }

    // Update is called once per frame
    void Update()
    {
        if (isTurnedOff) return;
        // Turns by degree once per frame, so the spin rate follows the frame rate.
        transform.Rotate(new Vector3 (0, 0, -degree));
    }

    public void Switch() {
        isTurnedOff = !isTurnedOff;
        if (isTurnedOff) {
            transform.localEulerAngles = new Vector3 (0, 0, 0);
            source.volume = 0;
            if (itemToGet)
                itemToGet.enabled = true;
        }
        else {
            source.volume = 1;
            if (itemToGet)
                itemToGet.enabled = false;
        }
    }
}
