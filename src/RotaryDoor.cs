/*
 * A dial whose face index runs from 0 to numberOfRotation minus one, starting on a random face
 * with matching z rotation. Unless the manager reports the puzzle finished, a click advances this
 * dial and each child dial by one face and one angle step, then asks RotaryDoorManager to check.
 */
using UnityEngine;

public class RotaryDoor : MonoBehaviour
{
    float degree;

    [SerializeField] RotaryDoor[] child;

    [SerializeField] int currentFace;
    [SerializeField] int numberOfRotation = 5;



    // Start is called before the first frame update
    void Start()
    {
        // With the default five faces each step is 72 degrees, so face 3 starts at 216.
        degree = (360f / numberOfRotation);
        currentFace = Random.Range(0, numberOfRotation);

        Vector3 newRot = transform.localEulerAngles;
        newRot.z = currentFace * degree;

        transform.localEulerAngles = newRot;
    }

    public int GetCurrentFace()
    {
        return currentFace;
    }

    public void AddNumber()
    {
        currentFace++;
        if (currentFace >= numberOfRotation)
        {
            currentFace = 0;
        }
    }

    private void OnMouseDown()
    {
        RotateDoor();
    }

    void RotateDoor()
    {
        if (RotaryDoorManager.instance.GetFinished() == true) { return; }

        foreach (var item in child)
        {
            item.AddNumber();
            print(item.transform.rotation.z + " + " + degree + " = " + (item.transform.rotation.z + degree));
            item.transform.rotation = Quaternion.Euler(0f, 0f, item.transform.localEulerAngles.z + degree);
        }

        AddNumber();
        transform.rotation = Quaternion.Euler(0f, 0f, transform.localEulerAngles.z + degree);

        RotaryDoorManager.instance.CheckAnswer();
    }
}
