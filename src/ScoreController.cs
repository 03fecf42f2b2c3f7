/*
 * Shows the current score, the stored best for this scene and the score on the death screen, and
 * adds an enemy's score when it enters this object's trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScoreController : MonoBehaviour
{
    private PlayerFigure player;
    public Text TextScore;
    public Text TextHighscore;
    public Text TextDeathscore;
    private int HighScore
    {
        // Stored per scene, e.g. build index 2 uses key best_2, which defaults to 0.
        get { return PlayerPrefs.GetInt(string.Format("best_{0}", SceneManager.GetActiveScene().buildIndex), 0); }
        set { PlayerPrefs.SetInt(string.Format("best_{0}", SceneManager.GetActiveScene().buildIndex), value); }
    }

    void Start()
    {
        player = FindObjectOfType<PlayerFigure>();
        TextScore.text = player.score.ToString();
        TextHighscore.text = HighScore.ToString();
        TextDeathscore.text = player.score.ToString();
    }

    private void FixedUpdate()
    {
        TextScore.text = player.score.ToString();

        // Saves as soon as the score passes the best, so the record survives a restart.
        if (player.score > HighScore)
        {
            HighScore = player.score;
            TextHighscore.text = player.score.ToString();
        }

        TextDeathscore.text = player.score.ToString();
    }

    private void OnTriggerEnter(Collider other)
    {
        other.gameObject.TryGetComponent(out MonoBehaviour script);
        if (script is EnemyFigure enemy)
        {
            player.AddScore(enemy.score);
        }
    }
}
