/*
 * Plays the intro movie full screen, waits one frame, then loads RoleScene. Players whose stored
 * LoginTime exceeds 1 can skip it by clicking, and on Android the Escape key quits.
 */
using UnityEngine;
using System.Collections;

public class MovieManager : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(playMovie());
    }

    IEnumerator playMovie()
    {
        Handheld.PlayFullScreenMovie("donghua.mp4", Color.black, FullScreenMovieControlMode.Hidden);
        yield return 1;
        Application.LoadLevel("RoleScene");
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && PlayerPrefs.GetInt("LoginTime") > 1)
        {
            Application.LoadLevel("RoleScene");
        }
        dealQuit();
    }

    void dealQuit()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }
        }
    }
}
