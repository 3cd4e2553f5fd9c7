using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's progress, kept across scene loads; a later copy destroys itself.
/// </summary>
public class GameData : MonoBehaviour
{
    public static GameData instance;
    [SerializeField] private int currentLevel = 1;
    [SerializeField] private bool newGamePlus;
    public bool isLevelFinished;
    /// <summary>
    /// The x at which the level's camera starts, given by the door that leads there.
    /// </summary>
    public float startDoor;

    void Awake()
    {
        if (instance != null && instance != this) {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public int GetCurrentLevel() {
        return currentLevel;
    }

    public bool GetNewGamePlus() {
        return newGamePlus;
    }

    public void GoToOwlRoom(SpriteRenderer door, Sprite closed, Sprite open) {
        door.sprite = open;
        SceneManager.LoadScene("OwlRoom");
    }

    public void GoToLevels(float startDoor, SpriteRenderer door, Sprite open) {
        this.startDoor = startDoor;
        door.sprite = open;
        SceneManager.LoadScene("Level" + currentLevel);
    }
}
