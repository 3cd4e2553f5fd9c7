/*
 * Runs a clock puzzle. Each hand click advances the time, rotates that hand and checks the result
 * against the target time. On a match it disables both hands' colliders, flips the linked objects
 * and plays a clip.
 */
using UnityEngine;

public class JamManager : MonoBehaviour
{
    [Range(1,12)]
    [SerializeField] int jamAnswer;
    [Range(1,60)]
    [SerializeField] int menitAnswer;
    [SerializeField] private Transform jam, menit;
    [SerializeField] int curJam, curMenit;

    [FMODUnity.EventRef]
    [SerializeField] private string clockSound;

    [SerializeField] private GameObject[] affectedObject;
    [SerializeField] private AudioClip clip, turningClock;

    public void UbahMenit() {
        // Minutes step by 5 and wrap at 60, so a menitAnswer that is not a multiple of 5 is never
        // reached; for example, 55 then 0.
        curMenit += 5;
        curMenit %= 60;
        Vector3 angle = menit.localEulerAngles;
        // 6 degrees per minute, negated so the hand turns clockwise; for example, 15 minutes gives
        // a z of -90.
        angle.z = 6 * curMenit;
        menit.localEulerAngles = -angle;
        CheckAnswer();
    }

    public void UbahJam() {
        curJam++;
        curJam %= 12;
        Vector3 angle = jam.localEulerAngles;
        // 30 degrees per hour; for example, hour 3 gives -90.
        angle.z = 30 * curJam;
        jam.localEulerAngles = -angle;
        CheckAnswer();
    }

    void CheckAnswer() {
        FMODUnity.RuntimeManager.CreateInstance(clockSound).start();

        // The hands wrap to 0, so an answer of 12 hours or 60 minutes is met at 0.
        if (curJam == jamAnswer % 12 && curMenit == menitAnswer % 60) {
            jam.GetComponent<Collider2D>().enabled = false;
            menit.GetComponent<Collider2D>().enabled = false;
            foreach (var obj in affectedObject) {
                obj.SetActive(!obj.activeSelf);
            }
            SoundManager.instance.PlaySFX(clip);
        }
    }
}
