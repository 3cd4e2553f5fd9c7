using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public static CameraMovement instance;
    public SpriteRenderer frontScreen;
    [SerializeField] private float speed = 5;
    bool isLocked;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // The camera starts at the door the player came through.
        Vector3 pos = transform.position;
        pos.x = GameData.instance.startDoor;
        transform.position = pos;
    }

    // Update is called once per frame
    void Update()
    {
        // Pans along x with the horizontal input unless control is locked.
        if (isLocked) return;
        transform.Translate(new Vector3(Input.GetAxis("Horizontal") * speed * Time.deltaTime, 0, 0));
    }

    public void LockControl(bool yes) {
        isLocked = yes;
    }
}
