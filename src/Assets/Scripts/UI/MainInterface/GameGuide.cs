/*
 * Starts the game, then removes the guide background and this guide.
 */
using UnityEngine;

public class GameGuide : MonoBehaviour 
{
    public void ObButttonClick()
    {
        GameSceneManager.Instance.startGame();
        Destroy(GameSceneManager.Instance.guideBg);
        Destroy(this.gameObject);
    }
}
