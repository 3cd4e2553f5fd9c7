/*
 * Makes a clock hand that, on click, asks the JamManager to advance the minutes or the hours,
 * depending on its hand type.
 */
using UnityEngine;

public class JamJarum : MonoBehaviour
{
    public jenisJarum jarum;
    [SerializeField] private JamManager jam;

    private void OnMouseDown() {
        if (jarum == jenisJarum.menit) {
            jam.UbahMenit();
        }
        else
            jam.UbahJam();
    }

    public enum jenisJarum {
        menit,
        jam
    }
}
