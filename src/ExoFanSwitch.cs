/*
 * Drives a switch that spins an outer fan body through physics and toggles the linked
 * ExofanBehaviour on each click. isMuter starts true, so the switch begins on, unflipped and
 * turning.
 */
using UnityEngine;

public class ExoFanSwitch : MonoBehaviour
{
    [SerializeField] private Rigidbody2D outerFan;
    [SerializeField] private ExofanBehaviour fan;
    [SerializeField] private AudioClip switchON, switchOFF;
    SpriteRenderer sr;
    float speed;

    bool isMuter = true;

    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        sr.flipY = isMuter ? false : true;
        speed = isMuter ? 100 : 0; 
    }

    void FixedUpdate()
    {
        // Subtracting the step turns the fan clockwise at 100 degrees per second; a speed of 0
        // holds it still.
        outerFan.MoveRotation(outerFan.rotation - speed * Time.fixedDeltaTime);
    }

    private void OnMouseDown() {
        isMuter = !isMuter;
        sr.flipY = isMuter ? false: true;
        speed = isMuter ? 100 : 0;
        SoundManager.instance.PlaySFX(isMuter ? switchON : switchOFF);
        fan.Switch();
    }
}
