using UnityEngine;

/// <summary>
/// Counts steps from 0 towards stepRequired; each subclass decides what a step does.
/// </summary>
public abstract class ActivateVariable : MonoBehaviour
{
    protected int currentStep;
    [SerializeField] protected int stepRequired;

    public abstract void AddVariable();
}
