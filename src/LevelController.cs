/*
 * Shows the scene name and lets keys load scenes: r reloads, e goes to the next build index, q to
 * the previous one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelController : MonoBehaviour
{
    public Text levelName;
    private void Start()
    {
        levelName.text = SceneManager.GetActiveScene().name;
    }

    private void FixedUpdate()
    {
        // GetKey holds for every step the key is down, so a load can be triggered repeatedly.
        if (Input.GetKey("r"))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        // The bounds checks keep e and q inside the build list, e.g. with three scenes e does
        // nothing on index 2.
        if (Input.GetKey("e") && SceneManager.GetActiveScene().buildIndex + 1 < SceneManager.sceneCountInBuildSettings)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        if (Input.GetKey("q") && SceneManager.GetActiveScene().buildIndex > 0)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
        }
    }
}
