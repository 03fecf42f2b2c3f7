using UnityEngine;
using UnityEngine.SceneManagement;

public class DeathController : MonoBehaviour
{
    public GameObject DeathScreen;

    private void FixedUpdate()
    {
        // Keeps time frozen for as long as the death screen is shown.
        if (DeathScreen.activeSelf)
        {
            Time.timeScale = 0;
        }
    }

    public void RestartGame()
    {
        // Time must be unfrozen before reloading, because timeScale and the paused flag carry over
        // across scene loads.
        Time.timeScale = 1;
        ExitController.GameIsPaused = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
