/*
 * Runs a tone-collecting cutscene. Update spawns tone objects at intervals into free slots, and
 * each tone reports its click through ToneClicked. A click then advances either a phase counter
 * (c1) or a walking figure (c2). A slot's posFilled flag is set when a tone spawns there and
 * cleared when that tone is clicked. Once the goal is reached, EndToneCollecting sends a Fungus
 * message and fades every remaining tone. currentPhase goes to each spawned tone and to FMOD as
 * the CutscenePhase parameter.
 */
using UnityEngine;
using DG.Tweening;

public class InteractToneCutscene : MonoBehaviour
{
    [SerializeField] private TipeCutscene tipeCutscene;
    /// <summary>
    /// Click counts at which the c1 phase changes; reaching the last one, 40, ends the collecting.
    /// </summary>
    int[] toneCounter = {10, 20, 30, 40};

    public static InteractToneCutscene instance;
    int currentPhase = 1;
    [Space]
    [Header("Properties For C1")]
    [SerializeField] private SpriteRenderer edaSR;
    [SerializeField] private SpriteRenderer[] edaPortrait;
    [SerializeField] private string fungusMessage;

    [FMODUnity.EventRef]
    [SerializeField] private string sfx;
    [SerializeField] private FMODUnity.StudioEventEmitter emitter;

    [Space]
    [Header("Properties For C2")]
    [SerializeField] private Transform EdaTransform;
    [SerializeField] private Transform violinTransform;
    [SerializeField] private SpriteRenderer[] EdaRenderer;
    /// <summary>
    /// X position the figure tweens toward; it shifts 0.4 left on each tone click.
    /// </summary>
    float nextTargetEda;

    [Space]
    [Header("General Properties For Tone Purpose")]
    [SerializeField] private Transform[] tonePos;
    [SerializeField] private GameObject[] toneToSpawn;
    int maxSpawnedTone;
    int currentAvailableTone;
    int clickedTone;
    [SerializeField] private bool[] posFilled;
    /// <summary>
    /// Starts false and becomes true when a phase portrait fade completes; GetClick exposes it.
    /// </summary>
    bool canBeClicked;
    [SerializeField] float delayBetween = 0.75f;
    float timer;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        // The slot count is fixed here from tonePos, so every slot array has the same length.
        posFilled = new bool[tonePos.Length];
        maxSpawnedTone = tonePos.Length;
        timer = delayBetween;
        if (EdaTransform) { 
            nextTargetEda = EdaTransform.position.x;
            // A c2 setup is recognised by EdaTransform being assigned, and it starts at phase 5;
            // c1 only ever sets phases 1 to 4.
            currentPhase = 5;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Spawning pauses while the live tone count equals the slot count; each click lowers the
        // count, and spawning resumes after the timer.
        if (currentAvailableTone >= maxSpawnedTone) return;
        if (timer <= 0)
        {
            timer = delayBetween;
            currentAvailableTone++;
            // Each new tone spawns at this object's x and y with z -2 and then drifts toward the
            // slot it is given below.
            var spawnedObj = Instantiate(toneToSpawn[Random.Range(0, toneToSpawn.Length)], new Vector3(transform.position.x, transform.position.y, -2), Quaternion.identity).GetComponent<InteractToneObject>();
            spawnedObj.phase = currentPhase;
            int nextPos = Random.Range(0, tonePos.Length);
            // Keeps drawing random slots until it finds a free one, relying on the count check
            // above to leave at least one slot free.
            while (posFilled[nextPos]) {
                nextPos = Random.Range(0, tonePos.Length);
            }
            spawnedObj.parentPos = tonePos[nextPos];
            posFilled[nextPos] = true;
        }
        else
            timer -= Time.deltaTime;
    }

    public void ToneClicked(Transform pos) {
        // Every click plays the tone sound, with the current phase passed as CutscenePhase.
        FMOD.Studio.EventInstance fmodSFX = FMODUnity.RuntimeManager.CreateInstance(sfx);
        fmodSFX.setParameterValue("CutscenePhase", currentPhase);
        fmodSFX.start();
        currentAvailableTone--;
        // Frees the clicked tone's slot, matched by Transform reference.
        for (int i = 0; i < tonePos.Length; i++) {
            if (tonePos[i] == pos) {
                posFilled[i] = false;
                break;
            }
        }
        if (tipeCutscene == TipeCutscene.c1) CountToneClicked();
        else MoveEda();
    }

    #region C1
    void CountToneClicked() {
        clickedTone++;
        // Acts only on the click that reaches a threshold, so each phase change runs once.
        for (int i = toneCounter.Length - 1; i >= 0; i--)
        {
            // Trace: on the 40th click this ends collecting on the first pass; on the 20th, i = 1
            // matches and currentPhase becomes 3.
            if (clickedTone == toneCounter[toneCounter.Length - 1]) {
                EndToneCollecting();
                break;
            }
            if (clickedTone == toneCounter[i] && i < toneCounter.Length - 1)
            {
                canBeClicked = false;
                currentPhase = i + 2;
                // Fades out the current portrait while the next one fades in; edaSR then points at
                // the new portrait, so the next phase fades that one out.
                edaSR.DOFade(0, 2f).SetEase(Ease.Linear);
                print("showing i ke " + i + ", current phase " + currentPhase);
                emitter.SetParameter("CutscenePhase", currentPhase);
                // On the 30th click (i = 2), the last portrait also fades in alongside
                // edaPortrait[2].
                if (i == toneCounter.Length - 2) { //reveal heasley
                    edaPortrait[edaPortrait.Length - 1].DOFade(1, 1f).SetEase(Ease.Linear);
                }
                // canBeClicked turns true again only when this two-second fade finishes.
                edaPortrait[i].DOFade(1, 2f).SetEase(Ease.Linear).
                    OnComplete(delegate { canBeClicked = true; });
                edaSR = edaPortrait[i];
                print(edaSR.name + " " + edaPortrait[i].name);
                break;
            }
        }
    }
    #endregion

    #region C2
    public void MoveEda() {
        // The tween starts from the current position, so the distance below is read before the
        // move takes effect.
        nextTargetEda -= 0.4f;
        EdaTransform.DOMoveX(nextTargetEda, 0.5f);
        Vector3 edaPos = EdaTransform.position;
        Vector3 violinPos = violinTransform.position;
        print("current pos " + edaPos.x + " - " + violinPos.x + " = " + (edaPos.x - violinPos.x));

        // For example, a figure at 5.2 and a violin at 0 give a dis of 5.2, which triggers neither
        // branch yet.
        float dis = edaPos.x - violinPos.x;

        // At 5 or less, the first renderer fades out over one second and the second appears at
        // once.
        if (dis <= 5) {
            EdaRenderer[0].DOFade(0, 1);
            EdaRenderer[1].DOFade(1, 0);
        }
        // At 4.15 or less, the figure tweens to 3 units right of the violin over 2 seconds and the
        // collecting ends.
        if (dis <= 4.15f) {
            EdaTransform.DOMoveX(violinPos.x + 3, 2);
            EndToneCollecting();
        }
    }
    #endregion


    public bool GetClick() {
        return canBeClicked;
    }

    void EndToneCollecting() {
        Fungus.Flowchart.BroadcastFungusMessage(fungusMessage);
        // Erases every tone object in the scene, including tones still fading in.
        foreach (var obj in FindObjectsOfType<InteractToneObject>()) {
            obj.EraseTone();
        }
    }

    /// <summary>
    /// c1 steps through portrait phases by counting clicks; c2 moves the figure toward the violin.
    /// </summary>
    public enum TipeCutscene {
        c1,
        c2
    }
}
