/*
 * A door that, on click, hands its SpriteRenderer and an open-door sprite to GameData to move
 * either to the owl room or to the current level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class SceneMover : MonoBehaviour
{
    public enum GoToType { OwlRoom, LevelRoom }
    public GoToType GoTo;
    [SerializeField] Sprite[] pintu;
    SpriteRenderer sr;
    [SerializeField] Sprite[] pintuBuka;
    [SerializeField] float[] levelStartDoor = new float[5];

    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        if (GoTo == GoToType.LevelRoom)
        {
            // The arrays are indexed by current level minus one, so level 1 uses element 0 and
            // each array needs an entry for every level.
            sr.sprite = pintu[GameData.instance.GetCurrentLevel() - 1];
        }
    }

    private void OnMouseDown()
    {
        switch (GoTo)
        {
            case GoToType.OwlRoom:
                GameData.instance.GoToOwlRoom(sr, sr.sprite, pintuBuka[0]);
                break;

            case GoToType.LevelRoom:
                GameData.instance.GoToLevels(levelStartDoor[GameData.instance.GetCurrentLevel() - 1], sr, pintuBuka[GameData.instance.GetCurrentLevel()-1]);
                break;
        }
    }
}
