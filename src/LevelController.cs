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
        // Pressing e on the last scene or q on the first asks for a build index that does not
        // exist.
        if (Input.GetKey("r"))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        if (Input.GetKey("e"))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        if (Input.GetKey("q"))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
        }
    }
}
