/*
 * Counts steps until currentStep reaches stepRequired. It then activates one object list, disables
 * another, plays its sfx and deactivates itself when destroySelf is set. IsVariableFinished
 * reports completion, and InvenVarAdder reads it to decide about its own clip.
 */
using UnityEngine;

public class InventoryVariable : ActivateVariable
{
    [SerializeField] private GameObject[] ObjectToActivate;
    [SerializeField] private GameObject[] objToDisable;
    [SerializeField] private bool destroySelf;
    private bool targetAcquired;

    public AudioClip sfx;

    public override void AddVariable() {
        currentStep++;
        if (currentStep >= stepRequired) {
            print(currentStep + " and " + stepRequired + " so its done");
            targetAcquired = true;
            foreach (var obj in ObjectToActivate) {
                obj.SetActive(true);
            }
            foreach (var obj in objToDisable) {
                obj.SetActive(false);
            }
            if (sfx) SoundManager.instance.PlaySFX(sfx);
            gameObject.SetActive(!destroySelf);
        }
    }

    public bool IsVariableFinished() {
        return targetAcquired;
    }
}
