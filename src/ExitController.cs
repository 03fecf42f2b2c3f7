/*
 * Escape toggles a pause screen that freezes time; the static flag also stops buff timers from
 * counting while paused.
 */
using UnityEngine;

public class ExitController : MonoBehaviour
{
    public GameObject exitScreen;
    /// <summary>
    /// Static, so the paused state outlives a scene reload.
    /// </summary>
    public static bool GameIsPaused = false;

    public void Update()
    {
        // Update still runs at timeScale 0, so Escape is read while paused and can resume the
        // game.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameIsPaused)
            {
                Resume();
            } else
            {
                Pause();
            }
        }
    }

    public void Resume()
    {
        exitScreen.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
    }

    public void Pause()
    {
        exitScreen.SetActive(true);
        Time.timeScale = 0f;
        GameIsPaused = true;
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
