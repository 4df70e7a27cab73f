using UnityEngine;
using TMPro;

public class ScoreScript : MonoBehaviour
{
    //public variables
    public static int playerScore;
    /// <summary>
    /// Loaded once in Start. addScore compares against this loaded value and writes new bests
    /// straight to PlayerPrefs.
    /// </summary>
    public int highscore;

    // for the score text
    public TMP_Text scoreText;
    public TMP_Text highscoreText;

    private string highscoreKey = "highscore";

    [SerializeField] private AudioClip clip;


    // Start is called before the first frame update
    void Start()
    {
        highscore = PlayerPrefs.GetInt(highscoreKey, 0);
        highscoreText.text = "Highscore: " + highscore.ToString();
    }

    // new function that lets you test out increasing the score in the inspector.
    [ContextMenu("Increase score")]

    // lets us add score from another script and changes the score text to the playerScore
    public void addScore(int score)
    {
        // Static, so it persists across scene loads unless ScenceManagerScript resets it.
        playerScore = playerScore + score;
        scoreText.text = playerScore.ToString();
        // Saves on every point past the loaded best, not only at game end.
        if(highscore < playerScore)
        {
            PlayerPrefs.SetInt(highscoreKey, playerScore);
        }
        AudioManagerScript.instance.playSound(clip);
    }
}
