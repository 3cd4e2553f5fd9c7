/*
 * Waits a quarter second, then checks GameData. Without new-game-plus, it fades the front screen,
 * locks camera control and starts the newgame Fungus flow; otherwise it starts the newgame+ flow.
 */
using UnityEngine;
using DG.Tweening;

public class MainMenu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Invoke("setup", 0.25f);
    }

    void setup() {
        if (!GameData.instance.GetNewGamePlus()) {
            CameraMovement.instance.frontScreen.DOFade(0, 0.25f);
            CameraMovement.instance.LockControl(true);
            Fungus.Flowchart.BroadcastFungusMessage("newgame");
        }
        else {
            Fungus.Flowchart.BroadcastFungusMessage("newgame+");
        }
    }
}
