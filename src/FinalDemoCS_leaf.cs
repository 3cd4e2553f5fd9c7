/*
 * Moves a leaf upward in a loop. On reaching posYLimit it jumps to the mirrored negative height at
 * a random x within 2 units of where it started. After StopLooping, it stops once it is above the
 * limit.
 */
using UnityEngine;

public class FinalDemoCS_leaf : MonoBehaviour
{
    [SerializeField] private float speed;
    [SerializeField] private float posYLimit;
    float startX;
    bool end;

    // Start is called before the first frame update
    void Start()
    {
        startX = transform.position.x;
    }

    // Update is called once per frame
    void Update()
    {
        if (end && transform.position.y > posYLimit) return;
        transform.Translate(new Vector2(0, speed * Time.deltaTime));

        if (transform.position.y >= posYLimit) {
            if (end) return;
            Vector3 tempNewPos = transform.position;
            // For example, y 5 becomes -5, so the leaf restarts its climb from below.
            tempNewPos.y *= -1;
            tempNewPos.x = Random.Range(startX - 2, startX + 2);
            transform.position = tempNewPos;
        }
    }

    public void StopLooping() {
        end = true;
    }
}
