/*
 * Keeps one music controller that drives an FMOD Studio event emitter. On start it sets Chapter
 * from the current level; callers later set Fadeout or ask it to destroy itself one second after
 * the request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OwlFMODController : MonoBehaviour
{
    public static OwlFMODController instance;
    FMODUnity.StudioEventEmitter emitter;

    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // A second copy removes its own GameObject, but the rest of Start still runs this
            // frame.
            Destroy(gameObject);
        }

        emitter = GetComponent<FMODUnity.StudioEventEmitter>();
        SetupMusic();
    }

    void SetupMusic()
    {
        emitter.SetParameter("Chapter", GameData.instance.GetCurrentLevel());
    }

    public void FadeLevelBGM(float value)
    {
        emitter.SetParameter("Fadeout", value);
    }

    public void StopFMOD()
    {
        StartCoroutine(DestroyCoroutine());
    }

    IEnumerator DestroyCoroutine()
    {
        yield return new WaitForSeconds(1);
        Destroy(gameObject);
    }
}
